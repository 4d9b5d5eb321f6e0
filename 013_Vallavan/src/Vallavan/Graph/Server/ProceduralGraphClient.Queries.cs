using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph.Procedural;
using Vallavan.License;

namespace Vallavan.Graph.Server;

/// <summary>
/// The queries of the procedural graph client: each walks the in-memory procedural model lazily
/// and streams its results.
/// </summary>
public partial class ProceduralGraphClient
{
    internal Serilog.ILogger logger;

    public ProceduralGraphClient(ProceduralGraph graph, Serilog.ILogger logger)
    {
        this.graph = graph;
        this.logger = logger;
    }

    /// <summary>The client holds only a reference to the shared graph; nothing to release.</summary>
    public void Dispose() { }

    public IAsyncEnumerable<int> FindNodesAsync(int originNode, FlowDirection direction) =>
        FSharp.Control.AsyncSeq.ofSeq(ProceduralModelFlows.bfs(graph.bxl, originNode, direction));

    public IAsyncEnumerable<GraphSearchStep> FindProceduralGraphAsync(int originNode, FlowDirection direction, FSharpOption<int> limit, FSharpOption<int> maxDepth) =>
        FSharp.Control.AsyncSeq.ofSeq(ProceduralModelFlows.findProceduralGraph(graph.bxl, originNode, direction, limit, maxDepth));

    /// <summary>The nodes of one shortest forward path from fromNode to toNode, or none.</summary>
    public IAsyncEnumerable<int> FindShortestPathAsync(int fromNode, int toNode) =>
        FSharp.Control.AsyncSeq.ofSeq(ShortestPath(graph.bxl, fromNode, toNode));

    public IAsyncEnumerable<int> FindCommitsAsync(int originNode) =>
        FSharp.Control.AsyncSeq.ofSeq(ProceduralModelInsights.findCommits(graph.bxl, originNode));

    public IAsyncEnumerable<RimdingAnalysisResult> FindRimdAsync(int originNode, int tableNode) =>
        FSharp.Control.AsyncSeq.ofSeq(ProceduralModelInsights.findRimd(graph.bxl, originNode, tableNode));

    private static IEnumerable<int> ShortestPath(ProceduralModel model, int fromNode, int toNode)
    {
        var queue = new Queue<FSharpList<int>>();
        queue.Enqueue(FSharpList<int>.Cons(fromNode, FSharpList<int>.Empty));
        var path = ProceduralModelFlows.FindPath(toNode, model, queue, new HashSet<int>(), null);
        return path is null ? Array.Empty<int>() : path.Value;
    }
}
