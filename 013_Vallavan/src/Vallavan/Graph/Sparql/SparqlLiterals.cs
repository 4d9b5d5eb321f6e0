/*
 * Exposes the SPARQL literal tables through forwarding properties and rewrites FormattableString
 * arguments into their literal forms. The tables are held in SparqlLiteralTables, whose static
 * constructor in turn reads these properties and the two formatter singletons below. Reading any
 * table property therefore triggers that constructor first.
 */
using GraphServerAsync;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Vallavan.Graph.Sparql;

[RequireQualifiedAccess]
public static class SparqlLiterals
{
    public static IEnumerable<string> syntaxChildEdgeLiterals =>
        SparqlLiteralTables.SyntaxChildEdgeNames;
    internal static FSharpFunc<EdgeLabel, string> EdgeLabelLiteral => SparqlLiteralTables.EdgeLabelLiteralizer;
    internal static FrozenSet<EdgeLabel> ContainsSubtypeEdgeLabels => SparqlLiteralTables.ContainsSubtypeEdges;
    public static string syntaxChildPattern =>
        SparqlLiteralTables.SyntaxChildPattern;
    internal static FSharpFunc<string, string> ColonPrefixer => SparqlLiteralTables.PrefixFormatter;

    /// <summary>
    /// Converts each argument with LiteralTranslation.tryOf. An argument that has a literal is
    /// replaced by that string, and any other argument is kept as is. The format text is reused
    /// unchanged, so the placeholder positions still line up with the new arguments.
    /// </summary>
    public static FormattableString literalizeFormattableString(FormattableString line)
    {
        object[] arguments = ArrayModule.Map(FSharpFunc<object, object>.FromConverter(value =>
        {
            FSharpValueOption<string> literal = LiteralTranslation.tryOf(value);
            return literal.IsSome ? literal.Item : value;
        }), line.GetArguments());
        return FormattableStringFactory.Create(line.Format, arguments);
    }

    [Serializable]
    internal sealed class EdgeLabelLiteralizer : FSharpFunc<EdgeLabel, string>
    {
        internal static readonly EdgeLabelLiteralizer Instance = new EdgeLabelLiteralizer();

        internal EdgeLabelLiteralizer()
        {
        }

        /// <summary>
        /// Looks up the label's literal in SemanticMeta.edgeLabels.
        /// </summary>
        public override string Invoke(EdgeLabel value) => SemanticMeta.edgeLabels.Literal(value);
    }

    [Serializable]
    internal sealed class EdgePatternFormatter : FSharpFunc<string, string>
    {
        internal static readonly EdgePatternFormatter Instance = new EdgePatternFormatter();

        internal EdgePatternFormatter()
        {
        }

        /// <summary>
        /// Delegates to ColonPrefixer, which turns "x" into ":x"; this is what gives every
        /// alternative in the syntax child pattern its leading colon.
        /// </summary>
        public override string Invoke(string arg10) => ColonPrefixer.Invoke(arg10);
    }
}
