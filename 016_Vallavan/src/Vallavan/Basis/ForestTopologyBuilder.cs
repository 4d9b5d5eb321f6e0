/*
 * Collects parent–child links between keys into a mutable forest and then freezes it into a
 * ForestTopology. Link checks each new edge before changing anything. It rejects a self-link, and
 * it rejects any link whose child is already an ancestor of the parent, found by walking
 * childParentTopology upward from the parent. It then records root status in nodeTreeMap, each
 * child's single parent in childParentTopology and the child lists in parentChildrenTopology, and
 * in unique mode it guards against repeated pairs with parentChildPairSet. ToImmutable and
 * ToImmutableForest read these dictionaries, and Invariant re-walks every parent chain to confirm
 * there is no cycle.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.OptimizedClosures;

namespace Vallavan.Basis;

[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
[global::System.Serializable]
public sealed partial class ForestTopologyBuilder<TKey>
{
    /// <summary>
    /// When true, Link consults parentChildPairSet so a repeated (parent, child) pair is not
    /// appended twice, and Link returns false for it; when false the set is never touched.
    /// </summary>
    internal bool maintainUniqueLinks;
    /// <summary>
    /// Comparer used by Link for the self-link, cycle and old-parent tests; a null reference here
    /// is F# None and falls back to EqualityComparer&lt;TKey&gt;.Default.
    /// </summary>
    internal FSharpOption<IEqualityComparer<TKey>> keyComparer;
    /// <summary>
    /// Comparer handed to the frozen dictionaries built by ToImmutable; when null,
    /// ToFrozenDictionary uses the default comparer for TKey.
    /// </summary>
    internal IEqualityComparer<TKey>? keyEqComparer;
    /// <summary>
    /// Every key Link has seen, mapped to true while it has appeared only as a parent and set to
    /// false once it appears as a child, so the true entries are the roots.
    /// </summary>
    internal Dictionary<TKey, bool> nodeTreeMap;
    /// <summary>
    /// Ordered children per node; Link gives each node an entry the first time it sees it, so
    /// leaves hold empty builders.
    /// </summary>
    internal Dictionary<TKey, ImmutableArray<TKey>.Builder> parentChildrenTopology;
    /// <summary>
    /// Each child's single current parent; a later Link of the same child overwrites it.
    /// </summary>
    internal Dictionary<TKey, TKey> childParentTopology;
    internal HashSet<Tuple<TKey, TKey>> parentChildPairSet;

    /// <summary>
    /// Returns true when the child was appended to the parent's list, and false only in unique mode
    /// for a pair already present. It throws before any state changes when parent equals child or
    /// when the link would close a cycle. initialParentCapacity sizes the builders created for
    /// newly seen nodes, child as well as parent.
    /// </summary>
    public bool Link(TKey parent, TKey child, [OptionalArgument] FSharpOption<int> initialParentCapacity)
    {
        var @this = this;
        var equalityComparer = keyComparer is null
            ? EqualityComparer<TKey>.Default
            : keyComparer.Value;

        if (equalityComparer.Equals(parent, child))
        {
            string errorMessage = "Node cannot be both parent and child: "
                + PrintfModule.PrintFormatToStringThen<FSharpFunc<TKey, string>>(new PrintfFormat<FSharpFunc<TKey, string>, Unit, string, string, TKey>("%A")).Invoke(parent);

            throw new Exception(errorMessage);
        }

        var pendingKey = parent;
        var isIterating = true;
        var cycleDetected = false;

        // Climbs from the parent through recorded parents until it meets the child or reaches a
        // root. Example: after Link(A, B) and Link(B, C), Link(C, A) visits C, then B, then A,
        // which equals the child, so the cycle is reported.
        while (isIterating && !cycleDetected)
        {
            if (equalityComparer.Equals(pendingKey, child))
            {
                cycleDetected = true;
            }
            else
            {
                switch (childParentTopology.TryGetValue(pendingKey, out var parentKey))
                {
                    case true:
                        pendingKey = parentKey;
                        break;
                    case false:
                        isIterating = false;
                        break;
                }
            }
        }

        if (cycleDetected)
        {
            string errorMessage =
                "Cycle: " + PrintfModule.PrintFormatToStringThen<FSharpFunc<TKey, string>>(new PrintfFormat<FSharpFunc<TKey, string>, Unit, string, string, TKey>("%A")).Invoke(child)
                + " is already an ancestor of "
                + PrintfModule.PrintFormatToStringThen<FSharpFunc<TKey, string>>(new PrintfFormat<FSharpFunc<TKey, string>, Unit, string, string, TKey>("%A")).Invoke(parent);

            throw new Exception(errorMessage);
        }

        // TryAdd leaves an existing value alone, so a node already known as a child keeps false
        // when it later becomes a parent.
        bool addedParent = nodeTreeMap.TryAdd(parent, true);
        bool addedChild = nodeTreeMap.TryAdd(child, false);

        // A node first seen as a parent loses its root status here once it is linked under another
        // node.
        if (!addedChild)
        {
            nodeTreeMap[child] = false;
        }

        // Overwrites any earlier parent of the child and takes the child out of the old parent's
        // children list.
        if (childParentTopology.TryGetValue(child, out var oldParent) && !equalityComparer.Equals(oldParent, parent))
        {
            // Removes every occurrence of the child, including repeats left by non-unique mode, so
            // the old parent no longer lists it.
            parentChildrenTopology[oldParent].RemoveAll(k => equalityComparer.Equals(k, child));

            if (maintainUniqueLinks)
            {
                // Drops the old pair so that a later relink to the old parent is accepted as new.
                parentChildPairSet.Remove(new Tuple<TKey, TKey>(oldParent, child));
            }
        }

        childParentTopology[child] = parent;

        ImmutableArray<TKey>.Builder childLinks;

        // A newly seen child gets an empty children builder, so every node has an entry in
        // parentChildrenTopology.
        if (addedChild)
        {
            childLinks = @this.addLinks(child, initialParentCapacity);
        }

        if (maintainUniqueLinks)
        {
            // A newly seen parent has no builder yet, so one is created; otherwise the existing
            // builder is reused.
            if (addedParent)
            {
                childLinks = @this.addLinks(parent, initialParentCapacity);

                // HashSet.Add returns false for a pair already present, which is the only path
                // where Link returns false; the child list is then left unchanged.
                if (parentChildPairSet.Add(new Tuple<TKey, TKey>(parent, child)))
                {
                    childLinks.Add(child);

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                childLinks = parentChildrenTopology[parent];

                if (parentChildPairSet.Add(new Tuple<TKey, TKey>(parent, child)))
                {
                    childLinks.Add(child);

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            // Without the pair set, relinking the same parent and child appends the child again
            // and still returns true.
            if (addedParent)
            {
                childLinks = @this.addLinks(parent, initialParentCapacity);
                childLinks.Add(child);

                return true;
            }
            else
            {
                childLinks = parentChildrenTopology[parent];
                childLinks.Add(child);

                return true;
            }
        }
    }

    /// <summary>
    /// Each children builder goes through BlockBuilder.moveOrCopyToImmutable, and both topology
    /// dictionaries are frozen with keyEqComparer. The roots are the keys whose nodeTreeMap value
    /// is still true.
    /// </summary>
    public ForestTopology<TKey> ToImmutable()
    {
        var parentChildrenTopologyFrozen =
            parentChildrenTopology
                .Select(kv => (kv.Key, BlockBuilder.moveOrCopyToImmutable(kv.Value)))
                .ToFrozenDictionary(kv => kv.Key, kv => kv.Item2, keyEqComparer);

        var childParentTopologyFrozen = childParentTopology.ToFrozenDictionary(keyEqComparer);

        var nodeTreeMapImmutable =
            nodeTreeMap
                .Where(kv => kv.Value)
                .Select(kv => kv.Key)
                .ToImmutableArray();

        return new(nodeTreeMapImmutable, parentChildrenTopologyFrozen, childParentTopologyFrozen);
    }

    /// <summary>
    /// Pairs the frozen topology with the caller's node lookup and key function. The nodes
    /// dictionary is copied with ToFrozenDictionary and no comparer, so it uses TKey's default
    /// equality rather than keyEqComparer.
    /// </summary>
    public Forest<TKey, TNode> ToImmutableForest<TNode>(
        IReadOnlyDictionary<TKey, TNode> nodes,
        FSharpFunc<TNode, FSharpValueOption<TKey>> getKey)
    {
        var @this = this;

        return new(@this.ToImmutable(), getKey, nodes.ToFrozenDictionary());
    }

    /// <summary>
    /// Throws when a parent walk takes more steps than there are child entries, since an acyclic
    /// chain cannot be that long. Example: with the entries A→B and B→A the count is 2, and the
    /// walk keeps alternating until loopCount reaches 3 and it throws.
    /// </summary>
    public void Invariant()
    {
        var edgeCountPlus1 = childParentTopology.Count;

        foreach (var pair in childParentTopology)
        {
            int loopCount = 0;
            var parentKey = pair.Value;
            var looking = true;

            while (looking)
            {
                if (loopCount > edgeCountPlus1)
                {
                    string errorMessage = 
                        "Cycle detected involving "
                        + PrintfModule.PrintFormatToStringThen<FSharpFunc<TKey, string>>(new PrintfFormat<FSharpFunc<TKey, string>, Unit, string, string, TKey>("%A")).Invoke(pair.Key);

                    throw new Exception(errorMessage);
                }

                switch (childParentTopology.TryGetValue(parentKey, out var superParent))
                {
                    case true:
                        parentKey = superParent;
                        loopCount = loopCount + 1;
                        break;

                    case false:
                        looking = false;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Creates a children builder for id, sized to initialCapacity when one is given, stores it in
    /// parentChildrenTopology over any existing entry and returns it. Link calls it only for nodes
    /// it has just added to nodeTreeMap.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute([1, 1])]
    internal ImmutableArray<TKey>.Builder addLinks(TKey id, FSharpOption<int> initialCapacity)
    {
        var arrayBuilder = initialCapacity is null
            ? ImmutableArray.CreateBuilder<TKey>()
            : ImmutableArray.CreateBuilder<TKey>(initialCapacity.Value);

        parentChildrenTopology[id] = arrayBuilder;

        return arrayBuilder;
    }
}
