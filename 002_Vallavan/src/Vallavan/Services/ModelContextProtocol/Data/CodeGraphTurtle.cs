/*
 * Writes code graph node types, node properties, tool flags and edges as RDF Turtle triples into a
 * StringBuilder. Each public overload rents a ZString UTF-8 buffer, passes it by reference to the
 * overload of the same name that writes the triple, copies the text out and disposes the buffer.
 * The shape is identical across overloads, so a change to how one is wrapped should be made to all
 * four.
 */
namespace Vallavan.Services.ModelContextProtocol.Data
{
    using System;

    /// <summary>
    /// Serialization of code graph nodes, properties and edges to RDF Turtle triples.
    /// </summary>
    [Serializable]
    public static partial class CodeGraphTurtle
    {
        /// <summary>Appends a triple declaring the kind label of a node.</summary>
        public static void AppendNodeTypeTriple(System.Text.StringBuilder sb, int nodeId, Vallavan.Graph.NodeLabel label) {
            // The buffer is a struct, so it must be passed by ref for the writes to land in this
            // local.
            var buffer = Cysharp.Text.ZString.CreateUtf8StringBuilder();
            try {
                AppendNodeTypeTriple(ref buffer, nodeId, label);
                sb.Append(buffer.ToString());
            }
            finally {
                // Disposal sits in finally so the pooled buffer is returned even when writing the
                // triple throws.
                buffer.Dispose();
            }
        }

        /// <summary>
        /// Appends the triple that links a source node to a target node through an edge label.
        /// </summary>
        public static void AppendTriple(System.Text.StringBuilder sb, int sourceId, Vallavan.Graph.EdgeLabel label, int targetId) {
            var buffer = Cysharp.Text.ZString.CreateUtf8StringBuilder();
            try {
                AppendTriple(ref buffer, sourceId, label, targetId);
                sb.Append(buffer.ToString());
            }
            finally {
                buffer.Dispose();
            }
        }

        /// <summary>Appends a triple for one node property.</summary>
        public static void AppendTriple(System.Text.StringBuilder sb, int sourceId, Vallavan.Graph.NodePropertyName name, object value) {
            var buffer = Cysharp.Text.ZString.CreateUtf8StringBuilder();
            try {
                AppendTriple(ref buffer, sourceId, name, value);
                sb.Append(buffer.ToString());
            }
            finally {
                buffer.Dispose();
            }
        }

        /// <summary>Appends a <c>tool:</c> triple for one node tool flag.</summary>
        public static void AppendTriple(System.Text.StringBuilder sb, int sourceId, ToolSemanticMeta.ToolLabel name, object value) {
            var buffer = Cysharp.Text.ZString.CreateUtf8StringBuilder();
            try {
                AppendTriple(ref buffer, sourceId, name, value);
                sb.Append(buffer.ToString());
            }
            finally {
                buffer.Dispose();
            }
        }
    }
}
