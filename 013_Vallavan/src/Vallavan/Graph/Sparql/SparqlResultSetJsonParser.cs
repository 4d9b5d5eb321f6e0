/*
 * Converts a SPARQL JSON results document into an async sequence of SparqlResult values, using
 * parseTerm to turn each bound term object into an RdfValue.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

/// <summary>
/// Reads the SPARQL 1.1 query results JSON format ({"head":…,"results":{"bindings":[…]}} or
/// {"boolean":…}) into SparqlResult values.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class SparqlResultSetJsonParser
{
    public static RdfValue parseTerm(JsonElement term)
    {
        // Both value and type must be present; GetProperty throws KeyNotFoundException when either
        // one is missing.
        var value = term.GetProperty("value").GetString();
        switch (term.GetProperty("type").GetString())
        {
            case "uri":
                return RdfValue.NewUri(new RdfUri(value));
            case "bnode":
                return RdfValue.NewBlankNode(new RdfBlankNode(value));
            // Both literal spellings give a Literal. Only datatype is read, and when it is absent
            // the value is ValueNone; any language tag is ignored.
            case "literal":
            case "typed-literal":
                return RdfValue.NewLiteral(new RdfLiteral(value,
                    term.TryGetProperty("datatype", out var dataType)
                        ? FSharpValueOption<string>.NewValueSome(dataType.GetString())
                        : FSharpValueOption<string>.ValueNone));
            case var other:
                throw new JsonException($"Unknown SPARQL term type '{other}'.");
        }
    }

    /// <summary>
    /// One result per row of the set, in order; an ASK answer gives a single Boolean.
    /// </summary>
    public static async IAsyncEnumerable<SparqlResult> parseResultSetAsync(SparqlResultsStream results, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        // The whole document is parsed before the first result is yielded. Strings taken from it
        // by GetString stay valid after the document is disposed at the end of enumeration.
        using var document = await JsonDocument.ParseAsync(results.Stream, default, cancellationToken);
        var root = document.RootElement;
        // A boolean property marks an ASK answer and is checked first, so such a document yields
        // exactly one result.
        if (root.TryGetProperty("boolean", out var answer))
        {
            yield return SparqlResult.NewBoolean(answer.GetBoolean());
            yield break;
        }
        foreach (var row in root.GetProperty("results").GetProperty("bindings").EnumerateArray())
        {
            // Consing builds the list backwards: a row {"s":…,"o":…} gives [o; s], and the reverse
            // below restores [s; o]. Variables absent from a row are simply not in its list.
            var bindings = FSharpList<SparqlVariableBinding>.Empty;
            foreach (var variable in row.EnumerateObject())
                bindings = FSharpList<SparqlVariableBinding>.Cons(new SparqlVariableBinding(variable.Name, parseTerm(variable.Value)), bindings);
            yield return SparqlResult.NewVariables(new SparqlVariableBindings(ListModule.Reverse(bindings)));
        }
    }
}
