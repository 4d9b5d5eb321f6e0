/*
 * Builds the SPARQL literal tables once, in a static constructor, from the edge labels that
 * SemanticMeta marks as containing subtypes. SparqlLiterals reads these tables back through its
 * forwarding properties, so the constructor has to assign them in dependency order.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Graph.Sparql;
using System.Collections.Frozen;
using System.Collections.Generic;

namespace GraphServerAsync;

internal static class SparqlLiteralTables
{
    internal static readonly IEnumerable<string> SyntaxChildEdgeNames;
    internal static readonly FSharpFunc<EdgeLabel, string> EdgeLabelLiteralizer;
    internal static readonly FrozenSet<EdgeLabel> ContainsSubtypeEdges;
    internal static readonly string SyntaxChildPattern;
    internal static readonly FSharpFunc<string, string> PrefixFormatter;

    static SparqlLiteralTables()
    {
        EdgeLabelLiteralizer = SparqlLiterals.EdgeLabelLiteralizer.Instance;
        ContainsSubtypeEdges = SemanticMeta.containsSubtypeEdgeLabels;
        SyntaxChildEdgeNames = SeqModule.Map<EdgeLabel, string>(SparqlLiterals.EdgeLabelLiteral, SparqlLiterals.ContainsSubtypeEdgeLabels);
        PrefixFormatter = FSharpFunc<string, string>.FromConverter(text => ":" + text);
        SyntaxChildPattern = string.Join("|", SeqModule.Map<string, string>(SparqlLiterals.EdgePatternFormatter.Instance, SparqlLiterals.syntaxChildEdgeLiterals));
    }
}
