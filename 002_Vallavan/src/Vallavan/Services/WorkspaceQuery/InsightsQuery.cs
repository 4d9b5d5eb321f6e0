/*
 * Builds per-declaration graph metrics for an object together with the objects it extends. The
 * task first maps graph declaration nodes to identifier start offsets and collects immediate
 * insights per node for each object that has a graph node. It then contextualizes each
 * record-operation node once to read its label. Finally it counts commits, user actions and event
 * publishers per declaration. findAsync wraps the task for F# callers, and toMetricsByDecl filters
 * the finished dictionary.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Per-declaration graph metrics of an object and the objects it extends: how many commits, user
/// actions and event publishers a procedure reaches, and which record operations (with their node
/// labels) it performs. Declarations are keyed by their identifier's start offset, the key the
/// graph index files declaration nodes under.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class InsightsQuery
{
    /// <summary>
    /// Delay defers starting the task until the async is run, so building the FSharpAsync value
    /// starts no query.
    /// </summary>
    public static FSharpAsync<FrozenDictionary<int, ProcedureInsightMetrics>> findAsync(InsightsQueryOptions options) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc((Unit _) => FSharpAsync.AwaitTask(findTaskAsync(options))));

    /// <summary>The metrics of every declaration not in excluded.</summary>
    public static FrozenDictionary<int, ProcedureInsightMetrics> toMetricsByDecl(FrozenSet<int> excluded, FrozenDictionary<int, ProcedureInsightMetrics> results) =>
        results.Where(kv => !excluded.Contains(kv.Key)).ToFrozenDictionary(kv => kv.Key, kv => kv.Value);

    static async Task<FrozenDictionary<int, ProcedureInsightMetrics>> findTaskAsync(InsightsQueryOptions options)
    {
        var ct = options.CancellationToken;
        // Graph node id to declaration start offset, merged across all objects; a later object
        // overwrites an equal node id.
        var declarationOfNode = new Dictionary<int, int>();
        var insightsOfNode = new Dictionary<int, FrozenSet<Insight>>();
        // Append puts the object itself last, and Distinct stops it being queried twice when the
        // extended set already holds it.
        foreach (var obj in options.ExtendedObjectSet.Append(options.ObjectSymbol).Distinct())
        {
            if (options.GraphIndex.DeclarationIndices.TryGetValue(obj, out var declarations))
                foreach (var (start, node) in declarations)
                    declarationOfNode[node] = start;
            // An object with no graph node still contributes its declaration mapping but no
            // insights.
            if (!options.GraphIndex.ObjectIndex.TryGetValue(obj, out var objectNode))
                continue;
            // Objects are queried one after another, each awaited before the next starts.
            var found = await FSharpAsync.StartAsTask(options.GraphService.FindImmediateInsightsAsync(objectNode), null, FSharpOption<CancellationToken>.Some(ct));
            foreach (var (node, insights) in found)
                insightsOfNode[node] = insights;
        }

        // Record-operation node ids from every insight, deduplicated, so each node is
        // contextualized only once.
        var rimdNodes = insightsOfNode.Values.SelectMany(static s => s).Where(static i => i.IsRimd).Select(static i => i.NodeId).Distinct().ToList();
        var labels = new Dictionary<int, NodeLabel>();
        // With no record operations the contextualize call is skipped and labels stays empty.
        if (rimdNodes.Count > 0)
        {
            var reader = await FSharpAsync.StartAsTask(options.GraphService.ContextualizeNodesAsync(DataStream<int>.Of(rimdNodes), FSharpOption<CancellationToken>.Some(ct)), null, FSharpOption<CancellationToken>.Some(ct));
            await foreach (var path in reader.ReadAllAsync(ct))
            {
                // A path is treated as either bottom-up or top-down; any other case would fail
                // this cast.
                var nodes = path is GraphNodePath.BottomUp up ? up.Item : ((GraphNodePath.TopDown)path).Item;
                foreach (var node in nodes)
                {
                    // Only runtime and generic nodes supply labels; other node kinds are ignored,
                    // and a node seen on several paths keeps the last label read.
                    if (node is GraphNode.Runtime runtime)
                        labels[runtime.Id] = runtime.label;
                    else if (node is GraphNode.Generic generic)
                        labels[generic.Id] = generic.label;
                }
            }
        }

        var metrics = new Dictionary<int, ProcedureInsightMetrics>();
        foreach (var (node, insights) in insightsOfNode)
        {
            // Insight nodes that are not declaration nodes are dropped and produce no metrics.
            if (!declarationOfNode.TryGetValue(node, out var declaration))
                continue;
            // A record operation whose node got no label is left out of the list rather than
            // reported without one.
            var rimd = insights.Where(i => i.IsRimd && labels.ContainsKey(i.NodeId)).Select(i => new System.Tuple<int, NodeLabel>(i.NodeId, labels[i.NodeId]));
            // Example: insights Commit, Commit, UserAction and a record operation on labelled node
            // 7 give metrics (2, 1, 0, [(7, label)]).
            metrics[declaration] = new ProcedureInsightMetrics(
                insights.Count(static i => i.IsCommit),
                insights.Count(static i => i.IsUserAction),
                insights.Count(static i => i.IsEventPublisher),
                ListModule.OfSeq(rimd));
        }
        options.Logger?.Debug("Graph insights for {Count} declarations of object {Object}", metrics.Count, options.ObjectSymbol);
        return metrics.ToFrozenDictionary();
    }

    /// <summary>
    /// The graph nodes of a declaration given as (object symbol, local key): its object's node and
    /// its own node; None when the graph has either not.
    /// </summary>
    public static FSharpOption<(int, int)> tryDeclarationNodes(WorkspaceCodeGraphIndex graphIndex, (int, int) declaration) =>
        graphIndex.ObjectIndex.TryGetValue(declaration.Item1, out var objectNode)
        && graphIndex.DeclarationIndices.TryGetValue(declaration.Item1, out var declarations)
        && declarations.TryGetValue(declaration.Item2, out var node)
            ? FSharpOption<(int, int)>.Some((objectNode, node))
            : null;
}
