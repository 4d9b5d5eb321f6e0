using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.TreeTrace.SuspendableEvents;

/// <summary>
/// The walks and the linking step behind <see cref="TopologyTraceNode{T}"/> and
/// <see cref="TopologyTreeTracer{V,K}"/>: a node chain runs root → child → … → bottom, and each traced
/// step with a known parent is linked under it in the tracer's topology.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class TopologyTraceOps
{
    public static TopologyTraceNode<T> root<T>(TopologyTraceNode<T> node)
    {
        while (node.parent != null) node = node.parent.Value;
        return node;
    }

    public static TopologyTraceNode<T> bottom<T>(TopologyTraceNode<T> node)
    {
        while (node.child != null) node = node.child.Value;
        return node;
    }

    /// <summary>The chain from the given node up to its root, the given node first.</summary>
    public static FSharpList<TopologyTraceNode<T>> bottomUpFrom<T>(TopologyTraceNode<T> node)
    {
        var nodes = new List<TopologyTraceNode<T>>();
        for (var n = FSharpOption<TopologyTraceNode<T>>.Some(node); n != null; n = n.Value.parent) nodes.Add(n.Value);
        return ListModule.OfSeq(nodes);
    }

    /// <summary>The chain from the given node down to its bottom, the given node first.</summary>
    public static FSharpList<TopologyTraceNode<T>> topDownFrom<T>(TopologyTraceNode<T> node)
    {
        var nodes = new List<TopologyTraceNode<T>>();
        for (var n = FSharpOption<TopologyTraceNode<T>>.Some(node); n != null; n = n.Value.child) nodes.Add(n.Value);
        return ListModule.OfSeq(nodes);
    }

    static FSharpOption<TopologyTraceNode<V>> tryFind<V, K>(TopologyTreeTracer<V, K> tracer, K key, FSharpList<TopologyTraceNode<V>> nodes)
    {
        foreach (var node in nodes)
            if (EqualityComparer<K>.Default.Equals(tracer.getKey.Invoke(node.tag), key)) return FSharpOption<TopologyTraceNode<V>>.Some(node);
        return null;
    }

    public static bool isTraced<V, K>(TopologyTreeTracer<V, K> tracer, K key, FSharpList<TopologyTraceNode<V>> nodes) =>
        tryFind(tracer, key, nodes) != null;

    /// <summary>
    /// A step whose parent is in the cursor's chain is linked under that parent (once: a step already in
    /// the chain is ignored); a step whose parent is not in the chain starts a new chain at the cursor.
    /// </summary>
    public static void topologyStep<V, K>(TopologyTreeTracer<V, K> tracer, V step, K key, K parentKey, TopologyTraceNode<V> cursorBottom)
    {
        var nodes = cursorBottom.Recurse(RecursionDirection.TopDown);
        if (isTraced(tracer, key, nodes)) return;
        var node = tracer.createNode(step);
        var parent = tryFind(tracer, parentKey, nodes);
        if (parent == null)
        {
            tracer.cursor = FSharpOption<TopologyTraceNode<V>>.Some(node);
            return;
        }
        parent.Value.Add(node);
        tracer.topologyBuilder.Link(parent.Value.sequenceId, node.sequenceId, null);
    }
}
