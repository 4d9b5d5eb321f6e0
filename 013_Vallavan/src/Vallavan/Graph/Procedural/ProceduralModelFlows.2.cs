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
    }
}
