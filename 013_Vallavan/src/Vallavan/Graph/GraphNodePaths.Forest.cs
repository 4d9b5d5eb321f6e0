using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Vallavan.Basis;

namespace Vallavan.Graph
{
    public static partial class GraphNodePaths
    {
        /// <summary>
        /// Merges node paths into one forest keyed by node id: each path runs from its root down
        /// (a bottom-up path is read backwards), a node keeps the first parent any path gives it,
        /// and children and roots keep the order in which they are first met.
        /// </summary>
        public static Forest<int, GraphNode> toForest(IEnumerable<GraphNodePath> paths)
        {
            var nodes = new Dictionary<int, GraphNode>();
            var parents = new Dictionary<int, int>();
            var children = new Dictionary<int, List<int>>();
            var roots = new List<int>();
            foreach (GraphNodePath path in paths)
            {
                IEnumerable<GraphNode> steps = path is GraphNodePath.BottomUp bottomUp
                    ? bottomUp.Item.Reverse()
                    : ((GraphNodePath.TopDown)path).Item;
                int? parent = null;
                foreach (GraphNode node in steps)
                {
                    int id = node.Id;
                    if (nodes.TryAdd(id, node))
                    {
                        if (parent.HasValue)
                        {
                            parents[id] = parent.Value;
                            if (!children.TryGetValue(parent.Value, out List<int> siblings))
                                children[parent.Value] = siblings = new List<int>();
                            siblings.Add(id);
                        }
                        else
                            roots.Add(id);
                    }
                    parent = id;
                }
            }
            var topology = new ForestTopology<int>(roots.ToImmutableArray(),
                children.ToFrozenDictionary(kv => kv.Key, kv => kv.Value.ToImmutableArray()), parents.ToFrozenDictionary());
            return new Forest<int, GraphNode>(topology, NodeIdOptionSelector.Instance, nodes.ToFrozenDictionary());
        }
    }
}
