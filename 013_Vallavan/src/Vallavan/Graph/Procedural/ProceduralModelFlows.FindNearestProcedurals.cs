using System.Collections.Frozen;
using System.Collections.Generic;
using Vallavan.License;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Procedural
{
    public static partial class ProceduralModelFlows
    {
        /// True once as many steps were emitted as the limit allows; no limit is never reached.
        internal static bool LimitReached(FSharpOption<int> limit, FSharpRef<int> resultCounter, Unit unitVar) =>
            limit != null && resultCounter.Value >= limit.Value;

        /// True when the node sits at the maximum depth, so its edges lie beyond it and it is not
        /// expanded; the origin is at depth 0.
        internal static bool ExceedsMaxDepth(FSharpOption<int> maxDepth, FlowNode node) =>
            maxDepth != null && node.DepthValue >= maxDepth.Value;
    
        /// <summary>
        /// The procedural scope nodes nearest to a node in the given direction, walking only inside
        /// coverage and stopping at each scope node found.
        /// </summary>
        public static FrozenSet<int> findNearestProcedurals(ProceduralModel model, int nodeId, FrozenSet<int> coverage, FlowDirection direction)
        {
            var result = new HashSet<int>();
            var pending = new Queue<int>();
            foreach (var next in nextNodes(model, nodeId, direction))
                if (coverage.Contains(next)) pending.Enqueue(next);
            CollectReachable(model, direction, coverage, new HashSet<int> { nodeId }, result, pending);
            return result.ToFrozenSet();
        }
    }
}
