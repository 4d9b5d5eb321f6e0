/*
 * Exposes queries over a procedural graph as deferred F# computations. Most methods only wrap a
 * ClosureHost factory that receives this client and the arguments. No query work happens until the
 * returned async is run or the sequence is enumerated. The type's static constructor resets a
 * diagnostic count held on ClosureHost.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using FSharp.Control;
using AsyncSeq = FSharp.Control.AsyncSeq;
using GraphServerAsync;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph.Procedural;

namespace Vallavan.Graph.Server;

[Serializable]
public partial class ProceduralGraphClient: IDisposable
{
  internal ProceduralGraph graph;
  /// <summary>
  /// trace and TraceCounter are static, so they are shared by every client instance.
  /// </summary>
  internal static Trace<SparqlHttpClient> trace;
  internal static int TraceCounter;

  public FSharpAsync<GraphNodePath> GetNodePathAsync(int nodeId, FSharpFunc<int, bool> isFlowNode)
  {
    throw new Exception("TODO");
  }

  public IAsyncEnumerable<GraphNodePath> GetNodePathsAsync(DataStream<int> nodeIds, FSharpFunc<int, bool> isFlowNode)
  {
    // AsyncSeq.delay calls the factory when enumeration starts, so enumerating the result twice
    // runs the path lookup twice.
    return AsyncSeq.delay<GraphNodePath>((FSharpFunc<Unit, IAsyncEnumerable<GraphNodePath>>) new ClosureHost.GetNodePathsFactory(this, nodeIds, isFlowNode));
  }

  public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> FindImmediateInsightsAsync(FSharpList<int> startNodes)
  {
    // Delay means that creating the async does nothing, and each run of it builds a fresh
    // computation from the factory. Results map each start node id to its insight set.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrozenDictionary<int, FrozenSet<Insight>>>((FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>) new ClosureHost.FindImmediateInsightsFactory(this, startNodes));
  }

  public FSharpAsync<ImmutableArray<Insight>> FindImmediateInsightsAsync(InsightQuery query)
  {
    // This overload takes a query rather than start nodes and returns a flat array of matches
    // instead of a per-node map.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImmutableArray<Insight>>((FSharpFunc<Unit, FSharpAsync<ImmutableArray<Insight>>>) new ClosureHost.FindMatchingInsightsFactory(this, query));
  }

  public FSharpAsync<FSharpSet<int>> FindMinimalNodesAsync(FSharpSet<int> candidates, Vallavan.License.FlowDirection closureDirection)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpSet<int>>((FSharpFunc<Unit, FSharpAsync<FSharpSet<int>>>) new ClosureHost.FindMinimalNodesFactory(this, candidates, closureDirection));
  }

  static ProceduralGraphClient()
  {
    // Runs once before the type is first used and resets the count shared through ClosureHost to
    // zero.
    ClosureHost.ProceduralDiagnosticCount = 0;
  }
}
