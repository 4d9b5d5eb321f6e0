/*
 * Builds an immutable F# map from integer ids to graph node paths.
 */
using Vallavan.Graph;
using Microsoft.FSharp.Collections;
using System.Collections.Immutable;

namespace Analysis;

static class NodeMapHelpers {
    /// <summary>
    /// The mapper turns each path into an id/path pair; when an id repeats, the later path wins.
    /// </summary>
    internal static FSharpMap<int, GraphNodePath> CreateNodeIndex(ImmutableArray<GraphNodePath> contextualNodes) =>
        MapModule.OfSeq(SeqModule.Map(Telemetry.PathToIdPairMapper.Instance, contextualNodes));
}
