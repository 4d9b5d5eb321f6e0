/*
 * Traces the path from a forest root down to a given node, and supplies reusable F# function
 * objects that read a node's Id.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.TreeTrace;

namespace Vallavan.Graph
{
    public static partial class GraphNodePaths
    {
        /// <summary>
        /// Recurses to the root before tracing, so steps are traced root-first, and parentStep
        /// carries each previous step. For a chain A→B→C called on C, the calls are
        /// TraceStep(initial, A), then (A, B), then (B, C), leaving parentStep as Some C.
        /// </summary>
        internal static void TraceParentSteps(TopologyTreeTracer<GraphNode, int> tracer, Forest<int, GraphNode> source, FSharpRef<FSharpOption<GraphNode>> parentStep, GraphNode step)
        {
            FSharpValueOption<GraphNode> parent = Forest.tryFindParent<GraphNode, int>(step, source);
            if (parent.IsSome)
            {
                TraceParentSteps(tracer, source, parentStep, parent.Item);
            }
            tracer.TraceStep(parentStep.Value, step);
            parentStep.Value = FSharpOption<GraphNode>.Some(step);
        }

        [Serializable]
        internal sealed class NodeIdOptionSelector : FSharpFunc<GraphNode, FSharpValueOption<int>>
        {
            internal NodeIdOptionSelector()
            {
            }

            /// <summary>
            /// Always returns ValueSome and never ValueNone.
            /// </summary>
            public override FSharpValueOption<int> Invoke(GraphNode node)
            {
                return FSharpValueOption<int>.NewValueSome(node.Id);
            }

            /// <summary>
            /// A single shared instance is enough, because the selector holds no state.
            /// </summary>
            internal static readonly NodeIdOptionSelector Instance = new NodeIdOptionSelector();
        }

        [Serializable]
        internal sealed class NodeIdSelector : FSharpFunc<GraphNode, int>
        {
            internal NodeIdSelector()
            {
            }

            public override int Invoke(GraphNode node)
            {
                return node.Id;
            }

            internal static readonly NodeIdSelector Instance = new NodeIdSelector();
        }
    }
}
