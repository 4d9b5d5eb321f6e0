using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.License;

namespace Vallavan.Graph.Procedural
{
    /// Directed BFS helpers.
    public static partial class ProceduralModelFlows
    {
        public static FlowDirection opposite(FlowDirection direction) =>
            direction switch
            {
                FlowDirection.Out => FlowDirection.In,
                FlowDirection.In => FlowDirection.Out,
                _ => throw new ArgumentOutOfRangeException(nameof(direction))
            };

        public static ImmutableArray<int> nextNodes(ProceduralModel model, int nodeId, FlowDirection direction) =>
            direction switch
            {
                FlowDirection.Out => model.nodeArray[nodeId].outboundFlowIds,
                FlowDirection.In => model.nodeArray[nodeId].inboundFlowIds,
                _ => throw new ArgumentOutOfRangeException(nameof(direction))
            };

        public static void explore(ProceduralModel model, Queue<int> pending, HashSet<int> coverage, FlowDirection direction)
        {
            while (pending.Count != 0)
            {
                var node = pending.Dequeue();
                // Coverage is marked on dequeue, not enqueue, so a node can sit in the queue
                // several times; Add ignores the repeats and the cost is extra neighbor scans.
                coverage.Add(node);

                foreach (var next in nextNodes(model, node, direction))
                {
                    if (!coverage.Contains(next))
                        pending.Enqueue(next);
                }
            }
        }

        /// Graph traversal that performs BFS traversal starting from origin node.
        public static IEnumerable<int> bfs(ProceduralModel model, int origin, FlowDirection direction)
        {
            var pending = new Queue<int>();
            var visited = new HashSet<int>();
            // Marking on enqueue keeps each node to a single yield, even when it is reachable
            // through many paths.
            visited.Add(origin);
            pending.Enqueue(origin);

            while (pending.Count > 0)
            {
                var currentNode = pending.Dequeue();
                // Yielding comes before expansion, so a caller that stops early never pays for the
                // neighbors of the last node.
                yield return currentNode;

                foreach (var next in nextNodes(model, currentNode, direction))
                {
                    if (visited.Add(next))
                        pending.Enqueue(next);
                }
            }
        }

        /// Filters candidates to minimal nodes (nodes with no predecessors among candidates)
        public static FSharpSet<int> minimalNodes(ProceduralModel model, FSharpSet<int> candidates, FlowDirection closureDirection)
        {
            // A candidate is minimal when no neighbor in the opposite direction is also a
            // candidate, so for a forward closure this checks inbound edges.
            var checkDirection = opposite(closureDirection);
            return SetModule.Filter(
                FuncConvert.FromFunc<int, bool>(n =>
                    nextNodes(model, n, checkDirection)
                        .All(neighbor => !candidates.Contains(neighbor))),
                candidates);
        }

        /// BFS searching for reachable flow AL nodes
        public static IEnumerable<GraphSearchStep> findProceduralGraph(ProceduralModel model, int originNode, FlowDirection direction, FSharpOption<int> limit, FSharpOption<int> maxDepth)
        {
            var queue = new Queue<FlowNode>();
            var seen = new HashSet<int>();

            // Dedup Frontier reporting: each frontier node should be announced at most once per scan.
            // Otherwise a high-fan-in frontier reachable via many paths (e.g. a common subscriber entry)
            // emits the same message N times and drowns the log.
            var reportedFrontier = new HashSet<int>();

            // Total limit counter
            var resultCounter = new FSharpRef<int>(0);

            queue.Enqueue(new FlowNode(originNode, 0));

            // LimitReached and ExceedsMaxDepth are not shown, so this only bounds the loop by the
            // count limit; the depth cutoff happens per node below.
            while (queue.Count > 0 && !LimitReached(limit, resultCounter, null))
            {
                var currentNode = queue.Dequeue();
                var currentNodeId = currentNode.IdValue;

                // A node can be queued more than once before it is dequeued, so only the first
                // dequeue expands it; later copies are dropped here.
                if (seen.Add(currentNodeId))
                {
                    var allNextNodeIds = nextNodes(model, currentNodeId, direction);

                    // Depth validation
                    var nextNodeIds =
                        ExceedsMaxDepth(maxDepth, currentNode)
                            ? ImmutableArray<int>.Empty
                            : allNextNodeIds;

                    // Caps this node's emitted edges at the remaining budget; with limit 10 and 7
                    // already counted, a node with 5 neighbors emits 3 and the other 2 are
                    // reported as frontier below.
                    var emitted = limit == null
                        ? nextNodeIds.Length
                        : Math.Min(nextNodeIds.Length, limit.Value - resultCounter.Value);

                    for (var nextNodeIndex = 0; nextNodeIndex < emitted; nextNodeIndex++)
                    {
                        var nextNode = nextNodeIds[nextNodeIndex];

                        foreach (var step in TraverseEdge(currentNode, nextNode, direction))
                            yield return step;

                        // Terminal counter
                        resultCounter.Value = resultCounter.Value + 1;

                        // Continue BFS while seen doesn't contain the next node
                        if (!seen.Contains(nextNode))
                            queue.Enqueue(new FlowNode(nextNode, currentNode.DepthValue + 1));
                    }

                    // Report the frontier ONCE per node — flag if we had remaining neighbors
                    // cut off by the limit, not on every scan.
                    if (emitted < allNextNodeIds.Length && reportedFrontier.Add(currentNodeId))
                        yield return GraphSearchStep.NewFrontierNode(currentNodeId, allNextNodeIds.Length - emitted);
                }
            }

            // Report any queued-but-unvisited frontier nodes, deduped against what we
            // already announced above.
            foreach (var node in queue)
            {
                // Nodes still queued when the limit stops the loop were never expanded; they are
                // reported with their full neighbor count, and leaf nodes are skipped because
                // nothing was cut off.
                var nextNodesCount = nextNodes(model, node.IdValue, direction).Length;
                if (nextNodesCount > 0 && !seen.Contains(node.IdValue) && reportedFrontier.Add(node.IdValue))
                    yield return GraphSearchStep.NewFrontierNode(node.IdValue, nextNodesCount);
            }
        }

        /// Coverage walk. Procedural scope nodes are classification breakpoints:
        /// surface them in the result set and stop traversal at each of them.
        internal static void CollectReachable(ProceduralModel model, FlowDirection direction, FrozenSet<int> coverage, HashSet<int> seen, HashSet<int> result, Queue<int> pending)
        {
            while (pending.Count != 0)
            {
                var node = pending.Dequeue();
                seen.Add(node);
                // A scope node goes into the result and its neighbors are not queued, so the walk
                // never passes through a scope node.
                if (Typex_NodeLabel_Classification.IsProceduralScopeLabel(model.nodeArray[node].nodeLabel))
                {
                    result.Add(node);
                }
                else
                {
                    foreach (var next in nextNodes(model, node, direction))
                    {
                        // Only nodes inside coverage are followed, so the result is limited to
                        // what an earlier coverage pass reached.
                        if (!seen.Contains(next) && coverage.Contains(next))
                            pending.Enqueue(next);
                    }
                }
            }
        }

        /// BFS specialization for finding shortest call path between two nodes
        internal static FSharpOption<FSharpList<int>> FindPath(int toNode, ProceduralModel model, Queue<FSharpList<int>> queue, HashSet<int> seen, Unit unit)
        {
            while (true)
            {
                if (queue.Count == 0)
                    return FSharpOption<FSharpList<int>>.None;

                var path = queue.Dequeue();
                // Paths are stored newest node first, so Head is the current node and the path is
                // reversed before it is returned.
                var current = ListModule.Head(path);
                // The target is checked before the seen test, so a path reaching it is returned
                // even if the target was reached before.
                if (current == toNode)
                    return FSharpOption<FSharpList<int>>.Some(ListModule.Reverse(path));

                // Skipping already-seen nodes here keeps the first path, which in BFS order is one
                // of the shortest.
                if (seen.Contains(current))
                    continue;

                seen.Add(current);
                // Call paths always follow forward edges, whatever direction the caller's other
                // searches use.
                foreach (var n in nextNodes(model, current, FlowDirection.Out))
                {
                    if (!seen.Contains(n))
                        queue.Enqueue(FSharpList<int>.Cons(n, path));
                }
            }
        }

        /// Yields each step of a traversal with correct call direction.
        /// Forward: the walk moved from current → next.
        /// Reverse: the walk moved from next → current (e.g. finding callers of a
        /// subscriber), so the step is swapped to keep NewTraversal as (from, to).
        internal static IEnumerable<GraphSearchStep> TraverseEdge(FlowNode current, int next, FlowDirection direction)
        {
            switch (direction)
            {
                case FlowDirection.Out:
                    // The depth on each step is one past the current node, so the origin's edges
                    // have depth 1.
                    yield return GraphSearchStep.NewTraversal(current.IdValue, next, current.DepthValue + 1);
                    break;
                case FlowDirection.In:
                    yield return GraphSearchStep.NewTraversal(next, current.IdValue, current.DepthValue + 1);
                    break;
            }
        }
    }
}
