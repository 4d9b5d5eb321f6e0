/*
 * Writes the code graph as Turtle text, one statement at a time, through a buffered UTF-8 writer.
 * Callers must finish one node or edge before starting the next: start it, write its properties,
 * then stop it. The open flags reject a second start, or a property or stop with nothing open,
 * with InvalidOperationException. A node id is drawn at each node start and returned at its stop.
 * When super edges are asserted, a finished edge can be followed by plain edges for the broader
 * labels it implies.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Rdf
{
    /// <summary>
    /// Writes the code graph as Turtle: a node is aln:{id} with its type (a :{label}) and its
    /// properties (:{name} value); an edge is aln:{source} :{label} aln:{target}, its properties an
    /// RDF-star annotation {| :{name} value |}. The stream starts with the prefixes of all
    /// namespaces; node ids come from the shared NodeIdGenerator.
    /// </summary>
    public sealed class CodeGraphTurtleWriter : ICodeGraphWriter, IDisposable
    {
        readonly TextWriter writer;
        readonly NodeIdGenerator nodeIds;
        readonly bool assertSuperEdges;
        int nodeId;
        bool nodeOpen;
        bool edgeOpen;
        /// <summary>
        /// Set once the first edge property opens the annotation, so later properties are joined
        /// with ; and the stop knows to close it.
        /// </summary>
        bool edgeAnnotated;
        /// <summary>
        /// The open edge's ends and label are kept so the super edges can be written at its stop.
        /// </summary>
        int edgeSource;
        EdgeLabel edgeLabel;
        int edgeTarget;

        public CodeGraphTurtleWriter(Stream stream, NodeIdGenerator nodeIds, FSharpOption<SuperEdgeMaterialization> superEdgeMaterialization)
        {
            // Uses no byte order mark and a 65,536-character buffer. leaveOpen lets disposing this
            // writer leave the stream to its owner. NewLine is set so every WriteLine ends with
            // the Turtle newline.
            writer = new StreamWriter(stream, new UTF8Encoding(false), 1 << 16, leaveOpen: true) { NewLine = Turtle.NewlineString };
            this.nodeIds = nodeIds;
            // A None option arrives as null, so the null test comes first. Super edges are written
            // only when materialization is graph-asserted.
            assertSuperEdges = superEdgeMaterialization is not null && superEdgeMaterialization.Value.IsGraphAsserted;
            RdfNamespaces.writeAllTurtlePrefixes(writer);
            writer.WriteLine();
        }

        static string Node(int id) => Turtle.AlNodePrefix + Turtle.Colon + id.ToString(CultureInfo.InvariantCulture);

        static string Name(string literal) => Turtle.AlPrefix + Turtle.Colon + literal;

        /// <summary>A property value as a Turtle term: labels and names as :names, numbers and booleans bare, the rest quoted.</summary>
        internal static string Term(object value)
        {
            var literal = LiteralTranslation.tryOf(value);
            // Anything LiteralTranslation recognizes becomes a name, ahead of the type checks
            // below.
            if (literal.IsValueSome) return Name(literal.Item);
            switch (value)
            {
                case bool b: return b ? "true" : "false";
                case byte or sbyte or short or ushort or int or uint or long or ulong:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case float or double or decimal:
                    // Floating values become typed decimal literals, so 2.5 is written as
                    // "2.5"^^xsd:decimal.
                    return "\"" + Convert.ToString(value, CultureInfo.InvariantCulture) + "\"^^xsd:decimal";
                // Everything else, strings included, is quoted, and a null text becomes an empty
                // quoted string.
                default: return Quote(Convert.ToString(value, CultureInfo.InvariantCulture) ?? "");
            }
        }

        /// <summary>
        /// Backslashes are escaped first, so any that the later replacements add are not escaped a
        /// second time.
        /// </summary>
        static string Quote(string text) =>
            Turtle.QuoteString
            + text.Replace(Turtle.BackslashString, Turtle.EscapedBackslashString)
                  .Replace(Turtle.QuoteString, Turtle.EscapedQuoteString)
                  .Replace(Turtle.NewlineString, Turtle.EscapedNewlineString)
                  .Replace(Turtle.CarriageReturnString, Turtle.EscapedCarriageReturnString)
            + Turtle.QuoteString;

        public void StartWriteNode(NodeLabel label)
        {
            if (nodeOpen || edgeOpen) throw new InvalidOperationException("A node or edge is still open");
            // The id is drawn at the start, so a node that is never stopped still uses up an id.
            nodeId = nodeIds.Next();
            nodeOpen = true;
            writer.Write(Node(nodeId));
            writer.Write(" a ");
            writer.Write(Name(SemanticMeta.nodeLabels.Literal(label)));
        }

        public void WriteProperty(NodePropertyName name, object value)
        {
            if (!nodeOpen) throw new InvalidOperationException("No node is open");
            // Each property ends the line before it with ; and then goes on an indented new line.
            // A node without properties is therefore one line that ends with its type.
            writer.Write(" ;");
            writer.WriteLine();
            writer.Write("    ");
            writer.Write(Name(SemanticMeta.nodePropertyNames.Literal(name)));
            writer.Write(Turtle.SpaceChar);
            writer.Write(Term(value));
        }

        public int StopWriteNode()
        {
            if (!nodeOpen) throw new InvalidOperationException("No node is open");
            nodeOpen = false;
            writer.Write(" .");
            writer.WriteLine();
            return nodeId;
        }

        public void StartWriteEdge(int sourceId, EdgeLabel label, int targetId)
        {
            if (nodeOpen || edgeOpen) throw new InvalidOperationException("A node or edge is still open");
            edgeOpen = true;
            edgeAnnotated = false;
            edgeSource = sourceId;
            edgeLabel = label;
            edgeTarget = targetId;
            writer.Write(Node(sourceId));
            writer.Write(Turtle.SpaceChar);
            writer.Write(Name(SemanticMeta.edgeLabels.Literal(label)));
            writer.Write(Turtle.SpaceChar);
            writer.Write(Node(targetId));
        }

        public void WriteProperty(EdgePropertyName name, object value)
        {
            if (!edgeOpen) throw new InvalidOperationException("No edge is open");
            // The first property opens the annotation with {| and later ones are joined with ;,
            // giving for example {| :p 1 ; :q 2 |}.
            writer.Write(edgeAnnotated ? " ; " : " {| ");
            edgeAnnotated = true;
            writer.Write(Name(SemanticMeta.edgePropertyNames.Literal(name)));
            writer.Write(Turtle.SpaceChar);
            writer.Write(Term(value));
        }

        public void StopWriteEdge()
        {
            if (!edgeOpen) throw new InvalidOperationException("No edge is open");
            edgeOpen = false;
            // The annotation is closed only if a property opened it, and the statement ends with a
            // period either way.
            if (edgeAnnotated) writer.Write(" |}");
            writer.Write(" .");
            writer.WriteLine();
            if (assertSuperEdges)
            {
                // Each flag set on the label's super edge adds one statement between the same two
                // nodes, with no annotation: Contains first, then ProceduralFlow.
                var superEdges = SemanticMeta.edgeLabels.SuperEdge(edgeLabel);
                if (superEdges.HasFlag(SuperEdge.Contains)) WriteSuperEdge(EdgeLabel.Contains);
                if (superEdges.HasFlag(SuperEdge.ProceduralFlow)) WriteSuperEdge(EdgeLabel.ProceduralFlow);
            }
        }

        void WriteSuperEdge(EdgeLabel label)
        {
            writer.Write(Node(edgeSource));
            writer.Write(Turtle.SpaceChar);
            writer.Write(Name(SemanticMeta.edgeLabels.Literal(label)));
            writer.Write(Turtle.SpaceChar);
            writer.Write(Node(edgeTarget));
            writer.Write(" .");
            writer.WriteLine();
        }

        public void Flush() => writer.Flush();

        /// <summary>
        /// Disposing flushes any text still buffered, but leaves the stream open as set up in the
        /// constructor.
        /// </summary>
        public void Dispose() => writer.Dispose();
    }
}
