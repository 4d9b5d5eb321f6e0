/*
 * Exposes the indexed semantic metadata for node labels, edge labels and their property names,
 * plus edge-label collections, as static properties. The properties are expression-bodied, so they
 * read GraphServerAsync.SemanticMetadataTables again on each access. ContainsSubtypeFilter wraps
 * the Contains super-edge test as an F# function value, shared through one static instance, so F#
 * code can pass it as a predicate.
 */
using System.Collections.Frozen;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

public static class SemanticMeta
{
    public static IndexedSemanticMetadata<NodeLabel> nodeLabels => GraphServerAsync.SemanticMetadataTables.NodeLabelIndex;
    public static IndexedSemanticMetadata<NodePropertyName> nodePropertyNames => GraphServerAsync.SemanticMetadataTables.NodePropertyIndex;
    public static IndexedSemanticMetadata<EdgeLabel> edgeLabels => GraphServerAsync.SemanticMetadataTables.EdgeLabelIndex;
    public static IndexedSemanticMetadata<EdgePropertyName> edgePropertyNames => GraphServerAsync.SemanticMetadataTables.EdgePropertyIndex;

    public static FrozenSet<EdgeLabel> containsSubtypeEdgeLabels => GraphServerAsync.SemanticMetadataTables.SemanticEdgeLabels;

    internal static EdgeLabel[] SuperEdgeLabels => GraphServerAsync.SemanticMetadataTables.EdgeLabels;

    internal sealed class ContainsSubtypeFilter : FSharpFunc<EdgeLabel, bool>
    {
        internal static readonly ContainsSubtypeFilter Instance = new ContainsSubtypeFilter();

        internal ContainsSubtypeFilter()
        {
        }

        /// <summary>
        /// HasFlag is true when every bit of Contains is set, whatever other super-edge flags the
        /// label also carries.
        /// </summary>
        public override bool Invoke(EdgeLabel label) =>
            edgeLabels.SuperEdge(label).HasFlag(SuperEdge.Contains);
    }
}
