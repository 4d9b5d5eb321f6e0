/*
 * Builds a deferred F# async computation that finds a shortest path between two integer graph node
 * IDs and yields a list of ints paired with an array of graph node paths.
 */
namespace Analysis;

using System;
using Microsoft.FSharp.Core;
using System.Collections.Immutable;

internal static class ShortestPathSearch
{
    internal
    static
    Microsoft.FSharp.Control.FSharpAsync<System.Tuple<Microsoft.FSharp.Collections.FSharpList<int>,
        System.Collections.Immutable.ImmutableArray<Vallavan.Graph.GraphNodePath>>> FindShortestPathAsync

        (System.Threading.CancellationToken ct, Vallavan.Graph.ICodeGraphService graphService, int fromNode, int toNode, bool includeContext, Microsoft.FSharp.Core.Unit unitVar0)
    {
        // Delay captures the arguments without starting any graph work. The query closure runs
        // only when the returned async is started, and it runs again on each start.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder
                   .Delay<System.Tuple<Microsoft.FSharp.Collections.FSharpList<int>, System.Collections.Immutable.ImmutableArray<Vallavan.Graph.GraphNodePath>>> (
                        new global::Telemetry.CancellableTaskHelpers.ShortestPathQuery2 (ct, graphService, fromNode, toNode, includeContext));
    }
}
