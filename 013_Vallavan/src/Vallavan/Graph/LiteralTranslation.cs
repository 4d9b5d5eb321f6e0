/*
 * Turns node and edge labels and property names into their literal strings through the matching
 * SemanticMeta index. tryOf picks the index by the value's runtime type and yields ValueNone for
 * any other value, and Of unwraps that result or throws.
 */
using Microsoft.FSharp.Core;
using static Vallavan.Graph.SemanticMeta;

namespace Vallavan.Graph;

public static class LiteralTranslation
{
    public static FSharpValueOption<string> tryOf(object value) =>
        value switch {
            NodeLabel label => FSharpValueOption<string>.NewValueSome(nodeLabels.Literal(label)),
            EdgeLabel label => FSharpValueOption<string>.NewValueSome(edgeLabels.Literal(label)),
            NodePropertyName name => FSharpValueOption<string>.NewValueSome(nodePropertyNames.Literal(name)),
            EdgePropertyName name => FSharpValueOption<string>.NewValueSome(edgePropertyNames.Literal(name)),
            _ => FSharpValueOption<string>.ValueNone
        };

    public static string Of<T>(T value)
    {
        var literal = tryOf(value);
        if (literal.IsValueSome) return literal.Item;
        // A null value also reaches this throw, because null matches none of the four type
        // patterns.
        throw new System.Exception($"Unknown literal translation for {value}");
    }
}
