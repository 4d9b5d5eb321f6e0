/*
 * Records steps as chains of TopologyTraceNode values and snapshots them as a forest keyed by
 * SequentialTopologyIndex. TraceStep maps each step to a key with getKey and makes the first step
 * the root and cursor. After that it works from the bottom of the cursor's chain: a parentless
 * step becomes a new cursor node unless isTraced finds its key there, and a step with a parent
 * goes to topologyStep. createNode gives every node the next index and records its step in
 * sequenceMap, which ToImmutableForest copies.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.TreeTrace;

[Serializable]
public sealed partial class TopologyTraceNode<T>
{
    internal T tag;

    public TopologyTraceNode(T tag, SequentialTopologyIndex sequenceId)
    {
        this.tag = tag;
        this.sequenceId = sequenceId;
    }

    public T Tag => tag;

    internal SequentialTopologyIndex sequenceId;
    public SequentialTopologyIndex SequenceId => sequenceId;

    /// <summary>
    /// None is stored as null in these options. Each node holds at most one child, so linked nodes
    /// form a line.
    /// </summary>
    internal FSharpOption<TopologyTraceNode<T>> child;

    internal FSharpOption<TopologyTraceNode<T>> parent;

    public FSharpOption<TopologyTraceNode<T>> Parent
    {
        get => parent;
        set => parent = value;
    }

    public TopologyTraceNode<T> Root => SuspendableEvents.TopologyTraceOps.root(this);

    public FSharpOption<TopologyTraceNode<T>> Child => child;

    public bool IsBottom => child is null;

    public TopologyTraceNode<T> Bottom => SuspendableEvents.TopologyTraceOps.bottom(this);

    /// <summary>
    /// Links both directions at once. Any earlier child is replaced, and that child's parent link
    /// is left unchanged.
    /// </summary>
    public void Add(TopologyTraceNode<T> node)
    {
        child = FSharpOption<TopologyTraceNode<T>>.Some(node);

        node.parent = FSharpOption<TopologyTraceNode<T>>.Some(this);
    }

    /// <summary>
    /// Tag 1 starts from this chain's bottom node with bottomUpFrom; any other direction starts
    /// from its root with topDownFrom.
    /// </summary>
    public FSharpList<TopologyTraceNode<T>> Recurse(RecursionDirection direction)
    {
        var root_ = this;

        var newItems_ =
            direction.Tag == 1 ?
            SuspendableEvents.TopologyTraceOps.bottomUpFrom(root_.Bottom) :
            SuspendableEvents.TopologyTraceOps.topDownFrom(root_.Root);

        return newItems_;
    }
}

[Serializable]
public sealed class TopologyTreeTracer<V, K>
{
    internal FSharpFunc<V, K> getKey;

    internal ForestTopologyBuilder<SequentialTopologyIndex> topologyBuilder;

    internal Dictionary<SequentialTopologyIndex, V> sequenceMap;

    internal FSharpOption<TopologyTraceNode<V>> cursor;

    public TopologyTreeTracer(FSharpFunc<V, K> getKey)
    {
        this.getKey = getKey;
        topologyBuilder = new ForestTopologyBuilder<SequentialTopologyIndex>(null, null);
        sequenceMap = new Dictionary<SequentialTopologyIndex, V>();
    }

    public ForestTopology<SequentialTopologyIndex> ToImmutableTopology()
    {
        return topologyBuilder.ToImmutable();
    }

    public Forest<SequentialTopologyIndex, V> ToImmutableForest()
    {
        // Reports an index only when the value is itself a SequentialTopologyIndex; any other V
        // gives ValueNone.
        FSharpFunc<V, FSharpValueOption<SequentialTopologyIndex>> sequenceIdOf =
            FSharpFunc<V, FSharpValueOption<SequentialTopologyIndex>>.FromConverter(
            (V sequence) => sequence is SequentialTopologyIndex seqIdx
                ? FSharpValueOption<SequentialTopologyIndex>.NewValueSome(seqIdx)
                : FSharpValueOption<SequentialTopologyIndex>.ValueNone);

        // The frozen copy is a snapshot, so steps traced after this call do not appear in the
        // returned forest.
        ReadOnlyDictionary<SequentialTopologyIndex, V> sequenceMap_ =
            new(sequenceMap);

        return new(
                                topologyBuilder.ToImmutable(),
                                sequenceIdOf,
                                sequenceMap_.ToFrozenDictionary());
    }

    internal TopologyTraceNode<V> createNode(V step)
    {
        // The index comes from the map's current size, so the first node gets At(0), the next
        // At(1), and so on.
        var newIndex_ = SequentialTopologyIndex.NewAt(sequenceMap.Count);

        var node_ = new TopologyTraceNode<V>(step, newIndex_);

        sequenceMap.Add(newIndex_, step);

        return node_;
    }

    internal void TODO_AddNode()
    {}

    public void TraceStep(FSharpOption<V> parentStep, V step)
    {
        var key_ = this.getKey.Invoke(step);

        // On the first step, parentStep is not consulted.
        if (this.cursor is null)
        {
            var rootNode_ = this.createNode(step);

            this.cursor = FSharpOption<TopologyTraceNode<V>>.Some(rootNode_);

            this.TODO_AddNode();
            return;
        }

        var prevCursorBottom_ = this.cursor.Value.Bottom;

        if (parentStep is null)
        {
            var nodes_ = prevCursorBottom_.Recurse(RecursionDirection.TopDown);

            // A parentless step whose key is already traced among the chain's nodes is skipped,
            // and the cursor stays where it was.
            if (SuspendableEvents.TopologyTraceOps.isTraced(this, key_, nodes_))
            {
                return;
            }

            // The new node becomes the cursor on its own, without being attached to the previous
            // chain through Add.
            var newNode_ = this.createNode(step);

            this.cursor = FSharpOption<TopologyTraceNode<V>>.Some(newNode_);

            this.TODO_AddNode();
            return;
        }

        // With a parent, the step, both keys and the current bottom node are all handed to
        // topologyStep.
        var parentKey_ = this.getKey.Invoke(parentStep.Value);

        SuspendableEvents.TopologyTraceOps.topologyStep(this, step, key_, parentKey_, prevCursorBottom_);
    }
}
