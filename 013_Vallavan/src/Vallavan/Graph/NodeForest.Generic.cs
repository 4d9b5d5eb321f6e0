using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Graph nodes held as a forest in flat arrays: each node has a slot; keyToSlot maps a node id to
/// its slot, parents holds the parent slot of each slot (negative for a root), and the children of
/// slot k are childrenData[childRangeStartByParentSlot[k] .. childRangeStartByParentSlot[k+1]).
/// Equality is structural over the nodes and the shape.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class NodeForest<TNode> : IEquatable<NodeForest<TNode>>, IStructuralEquatable
{
    internal readonly int slotCount;
    internal readonly FrozenDictionary<int, int> keyToSlot;
    internal readonly TNode[] nodesBySlot;
    internal readonly int[] parents;
    internal readonly int[] childRangeStartByParentSlot;
    internal readonly int[] childrenData;
    internal readonly ImmutableArray<int> rootSlots;

    public NodeForest(FrozenDictionary<int, int> keyToSlot, TNode[] nodesBySlot, int[] parents, int[] childRangeStartByParentSlot, int[] childrenData, ImmutableArray<int> rootSlots)
    {
        slotCount = nodesBySlot.Length;
        this.keyToSlot = keyToSlot;
        this.nodesBySlot = nodesBySlot;
        this.parents = parents;
        this.childRangeStartByParentSlot = childRangeStartByParentSlot;
        this.childrenData = childrenData;
        this.rootSlots = rootSlots;
    }

    public bool Equals(NodeForest<TNode> obj, IEqualityComparer comp) =>
        obj is not null
        && ((IStructuralEquatable)nodesBySlot).Equals(obj.nodesBySlot, comp)
        && ((IStructuralEquatable)parents).Equals(obj.parents, comp)
        && ((IStructuralEquatable)childRangeStartByParentSlot).Equals(obj.childRangeStartByParentSlot, comp)
        && ((IStructuralEquatable)childrenData).Equals(obj.childrenData, comp)
        && rootSlots.AsSpan().SequenceEqual(obj.rootSlots.AsSpan());

    public bool Equals(object obj, IEqualityComparer comp) => obj is NodeForest<TNode> other && Equals(other, comp);

    public bool Equals(NodeForest<TNode> obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public override bool Equals(object obj) => obj is NodeForest<TNode> other && Equals(other);

    public int GetHashCode(IEqualityComparer comp) =>
        HashCode.Combine(((IStructuralEquatable)nodesBySlot).GetHashCode(comp), ((IStructuralEquatable)parents).GetHashCode(comp));

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}
