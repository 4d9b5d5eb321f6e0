/*
 * Lists the properties an edge may carry, each with a string literal and a PropertyType;
 * Dimensions is an array whose ElementType is Integer.
 */
namespace Vallavan.Graph {

public enum EdgePropertyName {

    /// <summary>
    /// MaxLength has value 0, so it is default(EdgePropertyName).
    /// </summary>
    [SemanticLiteral("maxLength", PropertyType = PropertyType.Integer)]
    MaxLength = 0,
    [SemanticLiteral("temporary", PropertyType = PropertyType.Boolean)]
    Temporary = 1,
    [SemanticLiteral("securityFiltering", PropertyType = PropertyType.String)]
    SecurityFiltering = 2,
    [SemanticLiteral("dimensions", PropertyType = PropertyType.Array, ElementType = PropertyType.Integer)]
    Dimensions = 3,
    [SemanticLiteral("seqNo", PropertyType = PropertyType.Integer)]
    SeqNo = 4

}

}
