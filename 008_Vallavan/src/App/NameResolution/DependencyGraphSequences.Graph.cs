using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Graph;
using Vallavan.Index;

namespace App.NameResolution
{
    /// <summary>
    /// The edge sequences of ObjectDependencyGraph and of its Usings/Usages helpers. The forward
    /// map goes from a source symbol to its targets by kind, the reverse map from a target node to
    /// its source symbols by kind. A given kind narrows the walk to that kind. Each sequence is lazy
    /// and restartable; the trailing constructor arguments are the empty starting iteration state
    /// the callers pass.
    /// </summary>
    internal static partial class DependencyGraphSequences
    {
        /// <summary>Touched by the comparers' static constructors to run this type's setup first.</summary>
        internal static int Version;

        /// <summary>
        /// The graph's static setup: the shared comparers of usings and usages, then their ready
        /// states (the using comparer's Instance asks for 2, the usage comparer's for 1).
        /// </summary>
        static DependencyGraphSequences()
        {
            ObjectGraphUsingEqualityComparer.instance = new ObjectGraphUsingEqualityComparer(null);
            ObjectGraphUsageEqualityComparer.instance = new ObjectGraphUsageEqualityComparer();
            System.Threading.Volatile.Write(ref ObjectGraphUsingEqualityComparer.staticInitState, 2);
            System.Threading.Volatile.Write(ref ObjectGraphUsageEqualityComparer.staticInitState, 1);
        }

        /// <summary>Base of the sequences below: a fresh iterator on each enumeration.</summary>
        internal abstract class EdgeSequence<T> : IEnumerable<T>
        {
            protected abstract IEnumerable<T> Items();

            public IEnumerator<T> GetEnumerator() => Items().GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>The (kind, targets) groups of a source, all or just the given kind.</summary>
        internal static IEnumerable<KeyValuePair<ObjectDependencyKind, FrozenSet<T>>> KindGroups<K, T>(FrozenDictionary<K, FrozenDictionary<ObjectDependencyKind, FrozenSet<T>>> graph, K key, FSharpOption<ObjectDependencyKind> dependencyType)
        {
            if (!graph.TryGetValue(key, out FrozenDictionary<ObjectDependencyKind, FrozenSet<T>> kinds))
                yield break;
            if (dependencyType == null)
            {
                foreach (KeyValuePair<ObjectDependencyKind, FrozenSet<T>> group in kinds)
                    yield return group;
            }
            else if (kinds.TryGetValue(dependencyType.Value, out FrozenSet<T> only))
            {
                yield return new KeyValuePair<ObjectDependencyKind, FrozenSet<T>>(dependencyType.Value, only);
            }
        }

        /// <summary>The target nodes of a source symbol, of every kind or of the given kind.</summary>
        internal sealed class FilteredNodeSequence : EdgeSequence<ObjectGraphNode>
        {
            internal readonly ObjectDependencyGraph owner;
            internal readonly int source;
            internal readonly FSharpOption<ObjectDependencyKind> dependencyType;
            internal readonly FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph;

            internal FilteredNodeSequence(ObjectDependencyGraph owner, int source, FSharpOption<ObjectDependencyKind> dependencyType, FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, ObjectDependencyKind currentKind, ObjectDependencyKind filterKind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> @enum, IEnumerator<ObjectGraphNode> enum0, IEnumerator<ObjectGraphNode> enum1, int state, ObjectGraphNode current)
            {
                this.owner = owner;
                this.source = source;
                this.dependencyType = dependencyType;
                this.graph = graph;
            }

            protected override IEnumerable<ObjectGraphNode> Items()
            {
                foreach (KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>> group in KindGroups(graph, source, dependencyType))
                    foreach (ObjectGraphNode target in group.Value)
                        if (owner.acceptsTriple(source, group.Key, target))
                            yield return target;
            }
        }

        /// <summary>The target nodes of a source symbol for a set of them (same walk as FilteredNodeSequence).</summary>
        internal sealed class DependentNodeSequence : EdgeSequence<ObjectGraphNode>
        {
            internal readonly FilteredNodeSequence nodes;

            internal DependentNodeSequence(ObjectDependencyGraph owner, int source, FSharpOption<ObjectDependencyKind> dependencyType, FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, ObjectDependencyKind currentKind, ObjectDependencyKind filterKind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> @enum, IEnumerator<ObjectGraphNode> enum0, IEnumerator<ObjectGraphNode> enum1, int state, ObjectGraphNode current) =>
                nodes = new FilteredNodeSequence(owner, source, dependencyType, graph, currentKind, filterKind, null, null, null, 0, null);

            protected override IEnumerable<ObjectGraphNode> Items() => nodes;
        }

        /// <summary>The usages (source symbol and kind) of a target node that the graph accepts.</summary>
        internal sealed class TargetUsageSequence : EdgeSequence<ObjectGraphUsage>
        {
            internal readonly ObjectDependencyGraph owner;
            internal readonly ObjectGraphNode target;
            internal readonly FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph;

            internal TargetUsageSequence(ObjectDependencyGraph owner, ObjectGraphNode target, FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, ObjectDependencyKind kind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> @enum, IEnumerator<int> enum0, int state, ObjectGraphUsage current)
            {
                this.owner = owner;
                this.target = target;
                this.graph = graph;
            }

            protected override IEnumerable<ObjectGraphUsage> Items()
            {
                foreach (KeyValuePair<ObjectDependencyKind, FrozenSet<int>> group in KindGroups(graph, target, null))
                    foreach (int source in group.Value)
                        if (owner.acceptsTriple(source, group.Key, target))
                            yield return new ObjectGraphUsage(source, group.Key);
            }
        }

        /// <summary>The usages of a target node for a set of them (same walk as TargetUsageSequence).</summary>
        internal sealed class TargetUsageFilterSequence : EdgeSequence<ObjectGraphUsage>
        {
            internal readonly TargetUsageSequence usages;

            internal TargetUsageFilterSequence(ObjectDependencyGraph owner, ObjectGraphNode target, FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, ObjectDependencyKind kind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> @enum, IEnumerator<int> enum0, int state, ObjectGraphUsage current) =>
                usages = new TargetUsageSequence(owner, target, graph, kind, null, null, 0, default);

            protected override IEnumerable<ObjectGraphUsage> Items() => usages;
        }

        /// <summary>
        /// Forward counterpart of DependencyChooser: the chooser's results over the (source, kind,
        /// target) edges of a source symbol.
        /// </summary>
        internal sealed class ChooseNodesSequence<TResult> : EdgeSequence<TResult>
        {
            internal readonly FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph;
            internal readonly int source;
            internal readonly FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, FSharpValueOption<TResult>> chooser;
            internal readonly FSharpOption<ObjectDependencyKind> dependencyType;

            internal ChooseNodesSequence(FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, int source, FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, FSharpValueOption<TResult>> chooser, FSharpOption<ObjectDependencyKind> dependencyType, ObjectDependencyKind groupKind, ObjectDependencyKind requestedKind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> kindsEnumerator, IEnumerator<ObjectGraphNode> nodesEnumerator, IEnumerator<ObjectGraphNode> requestedNodesEnumerator, int state, TResult current)
            {
                this.graph = graph;
                this.source = source;
                this.chooser = chooser;
                this.dependencyType = dependencyType;
            }

            protected override IEnumerable<TResult> Items()
            {
                foreach (KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>> group in KindGroups(graph, source, dependencyType))
                    foreach (ObjectGraphNode target in group.Value)
                        if (chooser.Invoke(Tuple.Create(source, group.Key, target)) is { IsSome: true } chosen)
                            yield return chosen.Value;
            }
        }

        /// <summary>
        /// Forward counterpart of DependencyFilterMapper: the mapped edges of a source symbol that
        /// pass the filter (map runs only for accepted edges).
        /// </summary>
        internal sealed class FilterMapNodesSequence<TResult> : EdgeSequence<TResult>
        {
            internal readonly FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph;
            internal readonly int source;
            internal readonly FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, bool> filter;
            internal readonly FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, TResult> map;
            internal readonly FSharpOption<ObjectDependencyKind> dependencyType;

            internal FilterMapNodesSequence(FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, int source, FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, bool> filter, FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, TResult> map, FSharpOption<ObjectDependencyKind> dependencyType, ObjectDependencyKind groupKind, ObjectDependencyKind requestedKind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> kindsEnumerator, IEnumerator<ObjectGraphNode> nodesEnumerator, IEnumerator<ObjectGraphNode> requestedNodesEnumerator, int state, TResult current)
            {
                this.graph = graph;
                this.source = source;
                this.filter = filter;
                this.map = map;
                this.dependencyType = dependencyType;
            }

            protected override IEnumerable<TResult> Items()
            {
                foreach (KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>> group in KindGroups(graph, source, dependencyType))
                    foreach (ObjectGraphNode target in group.Value)
                    {
                        var edge = Tuple.Create(source, group.Key, target);
                        if (filter.Invoke(edge))
                            yield return map.Invoke(edge);
                    }
            }
        }

        internal sealed partial class UsingsAsNodesFunction
        {
            internal UsingsAsNodesFunction(ObjectDependencyGraph @this) => this.@this = @this;
        }

        internal sealed partial class UsagesOfSymbolFunction
        {
            internal UsagesOfSymbolFunction(ObjectDependencyGraph @this) => this.@this = @this;
        }
    }
}

namespace App.Comparison
{
    /// <summary>The walks ObjectDependencyGraph's topological sort and transitive closures run.</summary>
    internal static class GraphTraversal
    {
        /// <summary>
        /// The kinds a procedure-return chain follows: return types a caller outside the object can
        /// reach (protected, internal, global); a local procedure's return type cannot be chained.
        /// </summary>
        internal static bool IsReturnChainKind(ObjectDependencyKind kind) =>
            kind == ObjectDependencyKind.ReturnTypeProtected || kind == ObjectDependencyKind.ReturnTypeInternal || kind == ObjectDependencyKind.ReturnTypeGlobal;

        internal static void AddToSet(HashSet<ObjectGraphNode> set, ObjectGraphNode node) => set.Add(node);

        /// <summary>
        /// One step of the closure: every node of the frontier joins the closure, and the nodes its
        /// symbol transitions to that were not seen before form the next frontier.
        /// </summary>
        internal static void ExpandClosureStep(FSharpFunc<int, IEnumerable<ObjectGraphNode>> transitions, HashSet<ObjectGraphNode> closure, HashSet<ObjectGraphNode> readyToSearch, HashSet<ObjectGraphNode> discovered, Unit unitVar)
        {
            var next = new List<ObjectGraphNode>();
            foreach (ObjectGraphNode node in readyToSearch)
            {
                closure.Add(node);
                discovered.Add(node);
                if (node is ObjectGraphNode.Symbolic symbolic)
                    foreach (ObjectGraphNode reached in transitions.Invoke(symbolic.item))
                        if (discovered.Add(reached))
                            next.Add(reached);
            }
            readyToSearch.Clear();
            readyToSearch.UnionWith(next);
        }

        /// <summary>
        /// Depth first from each node in the given order: a node is listed after the nodes it uses
        /// (its usings, visited in the comparer's order), each node once.
        /// </summary>
        internal static void VisitInTopologicalOrder(ObjectDependencyGraph graph, IComparer<ObjectGraphNode> comparer, IEnumerable<ObjectGraphNode> nodes, HashSet<ObjectGraphNode> distinctTargets, List<ObjectGraphNode> list)
        {
            foreach (ObjectGraphNode node in nodes)
                Visit(graph, comparer, node, distinctTargets, list);
        }

        static void Visit(ObjectDependencyGraph graph, IComparer<ObjectGraphNode> comparer, ObjectGraphNode node, HashSet<ObjectGraphNode> distinctTargets, List<ObjectGraphNode> list)
        {
            if (!distinctTargets.Add(node))
                return;
            if (node is ObjectGraphNode.Symbolic symbolic)
            {
                var usings = new List<ObjectGraphNode>(graph.UsingsAsNodes(symbolic.item, null));
                usings.Sort(comparer);
                foreach (ObjectGraphNode used in usings)
                    Visit(graph, comparer, used, distinctTargets, list);
            }
            list.Add(node);
        }
    }
}
