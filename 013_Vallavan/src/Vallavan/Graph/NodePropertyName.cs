/*
 * Lists the properties a node may carry. Each member has a string literal, and most also set a
 * PropertyType. Members with no PropertyType, such as Name or Comment, leave it to the attribute's
 * default.
 */
namespace Vallavan.Graph {

public enum NodePropertyName {

    /// <summary>
    /// LocalKey has value 0, so it is default(NodePropertyName).
    /// </summary>
    [SemanticLiteral("localKey", PropertyType = PropertyType.Integer)]
    LocalKey = 0,
    [SemanticLiteral("name")]
    Name = 1,
    [SemanticLiteral("no", PropertyType = PropertyType.Integer)]
    No = 2,
    /// <summary>
    /// The literals for StringValue, BooleanValue and IntegerValue are the short forms "svalue",
    /// "bvalue" and "ivalue", so the literal is not the member name in camelCase.
    /// </summary>
    [SemanticLiteral("svalue")]
    StringValue = 3,
    [SemanticLiteral("bvalue", PropertyType = PropertyType.Boolean)]
    BooleanValue = 4,
    [SemanticLiteral("ivalue", PropertyType = PropertyType.Integer)]
    IntegerValue = 5,
    [SemanticLiteral("direction")]
    Direction = 6,
    [SemanticLiteral("isVar", PropertyType = PropertyType.Boolean)]
    IsVar = 7,
    [SemanticLiteral("id")]
    Id = 8,
    [SemanticLiteral("publisher")]
    Publisher = 9,
    [SemanticLiteral("version")]
    Version = 10,
    [SemanticLiteral("accessModifier")]
    AccessModifier = 11,
    [SemanticLiteral("type")]
    Type = 12,
    [SemanticLiteral("permissions")]
    Permissions = 13,
    [SemanticLiteral("comment")]
    Comment = 14,
    [SemanticLiteral("locked", PropertyType = PropertyType.Boolean)]
    Locked = 15,
    /// <summary>
    /// MaxLength uses the same "maxLength" literal and Integer type as EdgePropertyName.MaxLength,
    /// but its value here is 16, not 0.
    /// </summary>
    [SemanticLiteral("maxLength", PropertyType = PropertyType.Integer)]
    MaxLength = 16,
    [SemanticLiteral("documentation")]
    Documentation = 17,
    /// <summary>
    /// UpperLimit is 19, so 18 has no member; 25 is also skipped, before Alias.
    /// </summary>
    [SemanticLiteral("upperLimit", PropertyType = PropertyType.Boolean)]
    UpperLimit = 19,
    [SemanticLiteral("filter", PropertyType = PropertyType.Boolean)]
    Filter = 20,
    [SemanticLiteral("negate", PropertyType = PropertyType.Boolean)]
    Negate = 21,
    [SemanticLiteral("calcMethod")]
    CalcMethod = 22,
    [SemanticLiteral("enabled", PropertyType = PropertyType.Boolean)]
    Enabled = 23,
    [SemanticLiteral("sortDirection")]
    SortDirection = 24,
    [SemanticLiteral("alias")]
    Alias = 26,
    [SemanticLiteral("referenceIdentifier")]
    ReferenceIdentifier = 27,
    [SemanticLiteral("procedureKind")]
    ProcedureKind = 28,
    [SemanticLiteral("commitBehavior")]
    CommitBehavior = 29,
    /// <summary>
    /// ProcedureName is the last member, with value 30.
    /// </summary>
    [SemanticLiteral("procedureName")]
    ProcedureName = 30

}

}
