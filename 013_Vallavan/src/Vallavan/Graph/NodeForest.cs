/*
 * Answers queries over a forest stored as flat arrays that are addressed by slot. Every lookup
 * first maps a node id to a slot through keyToSlot, then reads nodesBySlot, parents (negative for
 * a root) or the child range. The child range for slot k is
 * childrenData[childRangeStartByParentSlot[k] .. childRangeStartByParentSlot[k+1]). Unknown ids
 * give ValueNone, false or 0 instead of throwing. The nested function classes bind the forest so
 * that slots can be visited from the root downward or projected to keys.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Immutable;
using Vallavan.Basis;
using Microsoft.FSharp.Core;


namespace Vallavan.Graph
{
    [RequireQualifiedAccess]
    public static class NodeForest
    {
        /// <summary>
        /// An unknown id yields ValueNone rather than an exception.
        /// </summary>
        public static FSharpValueOption<TNode> tryFind<TNode>(int nodeId, NodeForest<TNode> source)
        {
            int slot;
            if (source.keyToSlot.TryGetValue(nodeId, out slot))
            {
                return FSharpValueOption<TNode>.NewValueSome(source.nodesBySlot[slot]);
            }
            return FSharpValueOption<TNode>.ValueNone;
        }

        /// <summary>
        /// Delegates to NodeForestIndexer.Item, passing the forest first and the id second.
        /// </summary>
        public static TNode @item<TNode>(int nodeId, NodeForest<TNode> source)
        {
            return NodeForestIndexer.Item(source, nodeId);
        }

        /// <summary>
        /// Returns ValueNone both for an unknown id and for a root, so callers cannot tell those
        /// two cases apart from the result.
        /// </summary>
        public static FSharpValueOption<TNode> tryFindParentByKey<TNode>(int nodeId, NodeForest<TNode> source)
        {
            int k;
            if (source.keyToSlot.TryGetValue(nodeId, out k))
            {
                var parentSlot = source.parents[k];
                // A negative parent slot marks a root.
                if (parentSlot < 0)
                {
                    return FSharpValueOption<TNode>.ValueNone;
                }
                var parent = source.nodesBySlot[parentSlot];
                return FSharpValueOption<TNode>.NewValueSome(parent);
            }
            return FSharpValueOption<TNode>.ValueNone;
        }

        /// <summary>
        /// A node is a leaf when its child range is empty, e.g. offsets [0,2,2] give slot 1 the
        /// range 2..2, so it is a leaf. The offsets array must hold one more entry than there are
        /// slots, because k+1 is read. An unknown id returns false, so it is not reported as a
        /// leaf.
        /// </summary>
        public static bool isLeafByKey<TNode>(int nodeId, NodeForest<TNode> source)
        {
            int k;
            if (source.keyToSlot.TryGetValue(nodeId, out k))
            {
                var start = source.childRangeStartByParentSlot[k];
                var confluence = source.childRangeStartByParentSlot[k + 1];
                return start == confluence;
            }
            return false;
        }

        /// <summary>
        /// The count is the width of the child range, e.g. offsets 3 and 5 give 2 children. An
        /// unknown id returns 0, the same as a real leaf.
        /// </summary>
        public static int childCountByKey<TNode>(int nodeId, NodeForest<TNode> source)
        {
            int k;
            if (source.keyToSlot.TryGetValue(nodeId, out k))
            {
                return source.childRangeStartByParentSlot[k + 1] - source.childRangeStartByParentSlot[k];
            }
            return 0;
        }

        /// <summary>
        /// Walks from the node itself up through the parent slots and returns the first result the
        /// picker accepts, or ValueNone once a root has also been rejected. The parent chain must
        /// end at a negative slot, or the loop never ends.
        /// </summary>
        public static FSharpValueOption<TResult> tryPickAncestorOrSelfByKey<TNode, TResult>(
            int nodeId,
            [InlineIfLambda]FSharpFunc<TNode, FSharpValueOption<TResult>> picker,
            NodeForest<TNode> source)
        {
            int s0;
            if (!source.keyToSlot.TryGetValue(nodeId, out s0))
            {
                return FSharpValueOption<TResult>.ValueNone;
            }
            FSharpValueOption<TResult> res = FSharpValueOption<TResult>.ValueNone;
            int cur = s0;
            while (true)
            {
                var opt = picker.Invoke(source.nodesBySlot[cur]);
                // Tag 1 is the ValueSome case of a value option.
                if (opt.Tag == 1)
                {
                    var x = opt.Item;
                    res = FSharpValueOption<TResult>.NewValueSome(x);
                    break;
                }
                else
                {
                    int ps = source.parents[cur];
                    if (ps < 0)
                    {
                        break;
                    }
                    else
                    {
                        cur = ps;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Walks each tree in rootSlots order, depth-first in pre-order. The action receives each
        /// parent-child edge before the walk descends into that child, so roots never appear as a
        /// child, and a forest made only of lone roots invokes the action zero times. The recursion
        /// depth equals the depth of the tree.
        /// </summary>
        public static void iter<TNode>([InlineIfLambda]FSharpFunc<ParentChild<TNode>, Unit> action, NodeForest<TNode> source)
        {
            void DepthFirst(int parentSlot)
            {
                int startIdx = source.childRangeStartByParentSlot[parentSlot];
                int endIdx = source.childRangeStartByParentSlot[parentSlot + 1];
                var parent = source.nodesBySlot[parentSlot];
                // The bound endIdx - 1 makes this loop the same as j < endIdx, the half-open child
                // range.
                for (int j = startIdx; j <= endIdx - 1; j += 1)
                {
                    int childSlot = source.childrenData[j];
                    action.Invoke(new ParentChild<TNode>(parent, source.nodesBySlot[childSlot]));
                    DepthFirst(childSlot);
                }
            }
            var source_1 = source.rootSlots;
            foreach (int root in source_1)
            {
                DepthFirst(root);
            }
        }

        /// <summary>
        /// Invoke recurses to the parent before it acts, so the action runs from the root down to
        /// the given slot. For a chain 0 → 1 → 2, Invoke(2) acts on 0, then 1, then 2.
        /// </summary>
        [Serializable]
        internal sealed class AncestorFirstVisitor<TNode> : FSharpFunc<int, Unit>
        {
            public FSharpFunc<TNode, Unit> action;
            public NodeForest<TNode> source;

            [DebuggerNonUserCode]
            internal AncestorFirstVisitor(FSharpFunc<TNode, Unit> action,
                                          NodeForest<TNode> source)
                : base()
            {
                this.action = action;
                this.source = source;
            }

            public override Unit Invoke(int s)
            {
                if (source.parents[s] >= 0)
                {
                    Invoke(source.parents[s]);
                }
                return action.Invoke(source.nodesBySlot[s]);
            }
        }

        /// <summary>
        /// Turns a projection over nodes into a function over slots by projecting the node stored
        /// in the given slot.
        /// </summary>
        [Serializable]
        internal sealed class NodeSortKeyProjection<TNode, TSortKey> : FSharpFunc<int, TSortKey>
        {
            public FSharpFunc<TNode, TSortKey> projection;
            public NodeForest<TNode> source;

            [DebuggerNonUserCode]
            internal NodeSortKeyProjection(FSharpFunc<TNode, TSortKey> projection,
                                           NodeForest<TNode> source)
                : base()
            {
                this.projection = projection;
                this.source = source;
            }

            public override TSortKey Invoke(int s)
            {
                return projection.Invoke(source.nodesBySlot[s]);
            }
        }

        /// <summary>
        /// Has the same body as NodeSortKeyProjection: it projects the node held in the given slot.
        /// </summary>
        [Serializable]
        internal sealed class NodeKeyProjection<TNode, TSortKey> : FSharpFunc<int, TSortKey>
        {
            public FSharpFunc<TNode, TSortKey> projection;
            public NodeForest<TNode> source;

            [DebuggerNonUserCode]
            internal NodeKeyProjection(FSharpFunc<TNode, TSortKey> projection,
                                       NodeForest<TNode> source)
                : base()
            {
                this.projection = projection;
                this.source = source;
            }

            public override TSortKey Invoke(int s)
            {
                return projection.Invoke(source.nodesBySlot[s]);
            }
        }
    }
}
