using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis.TreeTrace;

namespace App.Formatting;

/// <summary>The walks, the printing and the linking steps behind <see cref="LinkedTraceNode{T}"/> and <see cref="LinkedTreeTracer{V,K}"/>.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class TopologyTraceOps
{
    internal static LinkedTraceNode<T> root<T>(LinkedTraceNode<T> node)
    {
        while (node.parent != null) node = node.parent.Value;
        return node;
    }

    /// <summary>The deepest node along the last children.</summary>
    internal static LinkedTraceNode<T> bottom<T>(LinkedTraceNode<T> node)
    {
        while (node.children.Count > 0) node = node.children[^1];
        return node;
    }

    /// <summary>The node and its ancestors, the node first.</summary>
    internal static FSharpList<LinkedTraceNode<T>> recurseUp<T>(LinkedTraceNode<T> node)
    {
        var nodes = new List<LinkedTraceNode<T>>();
        for (var n = FSharpOption<LinkedTraceNode<T>>.Some(node); n != null; n = n.Value.parent) nodes.Add(n.Value);
        return ListModule.OfSeq(nodes);
    }

    /// <summary>The node and all its descendants, depth first, parents before children.</summary>
    internal static FSharpList<LinkedTraceNode<T>> recurseDown<T>(LinkedTraceNode<T> node)
    {
        var nodes = new List<LinkedTraceNode<T>>();
        void walk(LinkedTraceNode<T> n) { nodes.Add(n); foreach (var c in n.children) walk(c); }
        walk(node);
        return ListModule.OfSeq(nodes);
    }

    /// <summary>One line per node, indented two spaces per level.</summary>
    internal static void printImpl<T>(StringBuilder sb, FSharpFunc<T, string> fmt, int level, LinkedTraceNode<T> node)
    {
        sb.Append(' ', level * 2).AppendLine(fmt.Invoke(node.tag));
        foreach (var child in node.children) printImpl(sb, fmt, level + 1, child);
    }

    static LinkedTraceNode<V> tryFind<V, K>(LinkedTreeTracer<V, K> tracer, K key, FSharpList<LinkedTraceNode<V>> nodes)
    {
        foreach (var node in nodes)
            if (EqualityComparer<K>.Default.Equals(tracer.getKey.Invoke(node.tag), key)) return node;
        return null;
    }

    /// <summary>True when a node with the key is already in the given nodes (the step is traced).</summary>
    internal static bool traceViaTopMap<V, K>(LinkedTreeTracer<V, K> tracer, K key, FSharpList<LinkedTraceNode<V>> nodes) =>
        tryFind(tracer, key, nodes) != null;

    /// <summary>
    /// Links the step under its parent in the cursor's tree, once; a step whose parent is not in that
    /// tree starts a new tree that becomes the cursor.
    /// </summary>
    internal static void traceViaKeyMatch<V, K>(LinkedTreeTracer<V, K> tracer, V step, K key, K parentKey, LinkedTraceNode<V> cursorBottom)
    {
        var nodes = cursorBottom.Recurse(RecursionDirection.TopDown);
        var parent = tryFind(tracer, parentKey, nodes);
        if (parent == null)
        {
            var newRoot = new LinkedTraceNode<V>(step);
            tracer.trees.Add(newRoot);
            tracer.cursor = FSharpOption<LinkedTraceNode<V>>.Some(newRoot);
        }
        else if (tryFind(tracer, key, ListModule.OfSeq(parent.children)) == null)
            parent.Add(new LinkedTraceNode<V>(step));
    }
}
