/*
 * Represents an RDF term as a closed union of three sealed cases; each case wraps one item and
 * reports a fixed integer tag that the Is properties test.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

/// <summary>
/// One RDF term bound to a SPARQL variable: a URI, a literal or a blank node.
/// </summary>
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class RdfValue
{
    /// <summary>
    /// The tags follow the case order, and each nested class returns its own constant.
    /// </summary>
    public const int UriTag = 0, LiteralTag = 1, BlankNodeTag = 2;

    public abstract int Tag { get; }
    public bool IsUri => Tag == UriTag;
    public bool IsLiteral => Tag == LiteralTag;
    public bool IsBlankNode => Tag == BlankNodeTag;

    /// <summary>
    /// The case constructors are internal, so outside the assembly these factories are the only way
    /// to build a term.
    /// </summary>
    public static RdfValue NewUri(RdfUri item) => new Uri(item);
    public static RdfValue NewLiteral(RdfLiteral item) => new Literal(item);
    public static RdfValue NewBlankNode(RdfBlankNode item) => new BlankNode(item);

    public sealed class Uri : RdfValue
    {
        internal readonly RdfUri item;
        /// <summary>
        /// The item is stored as given; null is not checked.
        /// </summary>
        internal Uri(RdfUri item) => this.item = item;
        public RdfUri Item => item;
        public override int Tag => UriTag;
    }

    public sealed class Literal : RdfValue
    {
        internal readonly RdfLiteral item;
        internal Literal(RdfLiteral item) => this.item = item;
        public RdfLiteral Item => item;
        public override int Tag => LiteralTag;
    }

    public sealed class BlankNode : RdfValue
    {
        internal readonly RdfBlankNode item;
        internal BlankNode(RdfBlankNode item) => this.item = item;
        public RdfBlankNode Item => item;
        public override int Tag => BlankNodeTag;
    }
}
