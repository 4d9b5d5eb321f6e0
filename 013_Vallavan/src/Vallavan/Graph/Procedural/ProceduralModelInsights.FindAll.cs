/*
 * Answers reachability questions over a procedural model through the breadth-first walks of
 * ProceduralModelFlows.bfs. Walking inward from a node finds the user actions that lead to it.
 * Walking outward finds the commits, event publishers and Rimd nodes it leads to. findAll gathers
 * every kind for many start nodes at once, while findMatchingQuery answers one query and keeps the
 * order of the walk.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.License;

namespace Vallavan.Graph.Procedural;

public static partial class ProceduralModelInsights
{
    /// <summary>A node without the sought ancestor means a malformed model.</summary>
    internal static int FailParentNotFound(int startNode, Unit unitVar) =>
        throw new KeyNotFoundException($"No matching ancestor of procedural node {startNode}.");

    /// <summary>
    /// The insights of each start node: the user actions that reach it, and the commits, event
    /// publishers and record operations it reaches.
    /// </summary>
    public static FrozenDictionary<int, FrozenSet<Insight>> findAll(ProceduralModel model, FSharpList<int> startNodes)
    {
        var result = new Dictionary<int, FrozenSet<Insight>>();
        foreach (int start in startNodes)
        {
            var insights = new List<Insight>();
            insights.AddRange(userActions(model, start));
            foreach (int nodeId in ProceduralModelFlows.bfs(model, start, FlowDirection.Out))
            {
                ProceduralNode node = model.nodeArray[nodeId];
                // A node counts as a commit when any of its outgoing flow ids satisfies
                // model.IsCommit. The insight records this node, not the flow.
                if (node.outboundFlowIds.Any(model.IsCommit)) insights.Add(Insight.NewCommit(nodeId));
                if (node.IsEventPublisher) insights.Add(Insight.NewEventPublisher(nodeId));
                foreach (int target in node.outboundFlowIds)
                    if (model.nodeArray[target].IsRimd) insights.Add(Insight.NewRimd(target, FSharpValueOption<int>.NewValueSome(nodeId)));
            }
            // Repeated insights collapse here. A start listed twice is computed again and its
            // entry replaced with an equal set.
            result[start] = insights.Distinct().ToFrozenSet();
        }
        return result.ToFrozenDictionary();
    }

    /// <summary>The insights one query asks for, in the order the walk finds them.</summary>
    public static ImmutableArray<Insight> findMatchingQuery(ProceduralModel model, InsightQuery query)
    {
        var results = ImmutableArray.CreateBuilder<Insight>();
        switch (query)
        {
            case InsightQuery.UserAction q:
                results.AddRange(userActions(model, q.target));
                break;
            case InsightQuery.Commit q:
                results.AddRange(findCommits(model, q.source).Select(Insight.NewCommit));
                break;
            case InsightQuery.EventPublisher q:
                results.AddRange(ProceduralModelFlows.bfs(model, q.source, FlowDirection.Out)
                    .Where(n => model.nodeArray[n].IsEventPublisher).Select(Insight.NewEventPublisher));
                break;
            case InsightQuery.Rimd q:
                // The reachable nodes are first gathered into a set. That set is passed, with the
                // query and the results builder, to CollectRimdInsights.
                var coverage = ProceduralModelFlows.bfs(model, q.source, FlowDirection.Out).ToFrozenSet();
                CollectRimdInsights(query, model, coverage, results, null);
                break;
        }
        return results.ToImmutable();
    }

    /// <summary>
    /// Walks inward from target and keeps the user-action nodes, in walk order.
    /// </summary>
    static IEnumerable<Insight> userActions(ProceduralModel model, int target) =>
        ProceduralModelFlows.bfs(model, target, FlowDirection.In)
            .Where(n => model.nodeArray[n].IsUserAction).Select(Insight.NewUserAction);
}
