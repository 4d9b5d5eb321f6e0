namespace Vallavan.Basis;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

/// <summary>Functions over forests.</summary>
public static partial class Forest
{
    /// <summary>Iterates over all edges of the forest, parents before children.</summary>
    /// <param name="action">A function applied to each edge.</param>
    /// <param name="source">The input forest.</param>
    public static void iter<TNode, TKey>(FSharpFunc<ParentChild<TNode>, Unit> action, Forest<TKey, TNode> source)
    {
        // The topology is read once and passed down so every root walks the same snapshot; only
        // edges reachable from a listed root are visited.
        var topology = source.forestTopology;
        foreach (var root in topology.roots)
            iterFromRoot<TNode, TKey>(action, source, topology, root);
    }

    /// <summary>Tries to find the parent node of the given node.</summary>
    /// <param name="node">The child node.</param>
    /// <param name="source">The input forest.</param>
    /// <returns>Some(parent) if found, None if the node is a root or not present in the forest.</returns>
    public static FSharpValueOption<TNode> tryFindParent<TNode, TKey>(TNode node, Forest<TKey, TNode> source)
    {
        // A node the forest cannot index is treated like a root, so callers cannot tell "absent"
        // from "top-level" by this result.
        var key = source.tryGetIndex.Invoke(node);
        if (!key.IsValueSome)
            return FSharpValueOption<TNode>.ValueNone;
        if (!source.forestTopology.parentByKey.TryGetValue(key.Item, out var parentKey))
            return FSharpValueOption<TNode>.ValueNone;
        // A parent key with no stored node also yields None, so the upward walks built on this
        // stop there as if at a root.
        if (source.nodesByKey.TryGetValue(parentKey, out var parent))
            return FSharpValueOption<TNode>.NewValueSome(parent);
        return FSharpValueOption<TNode>.ValueNone;
    }

    /// <summary>Tries to find an ancestor (or the node itself) that satisfies the predicate.</summary>
    /// <param name="node">The starting node.</param>
    /// <param name="picker">Returns Some(result) if the node matches, None to continue upward.</param>
    /// <param name="source">The input forest.</param>
    public static FSharpValueOption<TResult> tryPickAncestorOrSelf<TNode, TResult, TKey>(TNode node, FSharpFunc<TNode, FSharpValueOption<TResult>> picker, Forest<TKey, TNode> source)
    {
        // The picker sees the starting node first, so a match on the node itself wins over any
        // ancestor.
        while (true)
        {
            var result = picker.Invoke(node);
            if (result.IsValueSome)
                return FSharpValueOption<TResult>.NewValueSome(result.Item);
            // Each step looks the node up again through the index, so the walk depends on
            // tryGetIndex mapping every parent node back to its key.
            var parent = tryFindParent(node, source);
            if (!parent.IsValueSome)
                return FSharpValueOption<TResult>.ValueNone;
            node = parent.Item;
        }
    }

    /// <summary>Iterates from the given node upward to the root.</summary>
    /// <param name="node">The starting node.</param>
    /// <param name="action">A function applied to each node along the ancestor path.</param>
    /// <param name="source">The input forest.</param>
    public static void iterUp<TNode, TKey>(TNode node, FSharpFunc<TNode, Unit> action, Forest<TKey, TNode> source)
    {
        // The action always runs at least once, on the starting node, even when that node is not
        // in the forest.
        while (true)
        {
            action.Invoke(node);
            var parent = tryFindParent(node, source);
            if (!parent.IsValueSome)
                return;
            node = parent.Item;
        }
    }

    /// <summary>Iterates from the root down to the given node, applying an action to each.</summary>
    /// <param name="node">The target node (last visited).</param>
    /// <param name="action">A function applied to each node on the path from root to target.</param>
    /// <param name="source">The input forest.</param>
    public static void iterTopDownTo<TNode, TKey>(TNode node, FSharpFunc<TNode, Unit> action, Forest<TKey, TNode> source)
    {
        // Recursion puts the root's action first and the given node last; a chain of depth n uses
        // n stack frames.
        var parent = tryFindParent(node, source);
        if (parent.IsValueSome)
            iterTopDownTo(parent.Item, action, source);
        action.Invoke(node);
    }

    /// <summary>Returns the number of nodes in the forest.</summary>
    /// <param name="source">The input forest.</param>
    public static int count<TKey, TNode>(Forest<TKey, TNode> source)
    {
        // This counts stored nodes, which can differ from the topology's own count when keys
        // appear in only one of the two.
        return source.nodesByKey.Count;
    }

    /// <summary>Tests if the forest is empty.</summary>
    /// <param name="source">The input forest.</param>
    public static bool isEmpty<TKey, TNode>(Forest<TKey, TNode> source)
    {
        return source.nodesByKey.Count == 0;
    }

    /// <summary>Tests if a node key exists in the forest.</summary>
    /// <param name="key">The node key to search for.</param>
    /// <param name="source">The input forest.</param>
    public static bool containsKey<TKey, TNode>(TKey key, Forest<TKey, TNode> source)
    {
        return source.nodesByKey.ContainsKey(key);
    }

    /// <summary>Tries to look up a node by its key.</summary>
    /// <param name="key">The node key to search for.</param>
    /// <param name="source">The input forest.</param>
    /// <returns>Some(node) if found, None if the key is not in the forest.</returns>
    public static FSharpValueOption<TNode> tryFind<TKey, TNode>(TKey key, Forest<TKey, TNode> source)
    {
        if (source.nodesByKey.TryGetValue(key, out var v))
            return FSharpValueOption<TNode>.NewValueSome(v);
        return FSharpValueOption<TNode>.ValueNone;
    }

    /// <summary>Tries to look up the parent node of a node by its key.</summary>
    /// <param name="key">The child node key.</param>
    /// <param name="source">The input forest.</param>
    /// <returns>Some(parentNode) if the parent exists, None for roots or missing keys.</returns>
    public static FSharpValueOption<TNode> tryFindParentByKey<TKey, TNode>(TKey key, Forest<TKey, TNode> source)
    {
        if (!source.forestTopology.parentByKey.TryGetValue(key, out var parentKey))
            return FSharpValueOption<TNode>.ValueNone;
        if (source.nodesByKey.TryGetValue(parentKey, out var v))
            return FSharpValueOption<TNode>.NewValueSome(v);
        return FSharpValueOption<TNode>.ValueNone;
    }

    /// <summary>Tests whether the node identified by key is a leaf (has no children).</summary>
    /// <param name="key">The node key.</param>
    /// <param name="source">The input forest.</param>
    public static bool isLeafByKey<TKey, TNode>(TKey key, Forest<TKey, TNode> source)
    {
        return ForestTopology.isLeaf(key, source.forestTopology);
    }

    /// <summary>Returns the number of direct children of the node identified by key.</summary>
    /// <param name="key">The parent node key.</param>
    /// <param name="source">The input forest.</param>
    public static int childCountByKey<TKey, TNode>(TKey key, Forest<TKey, TNode> source)
    {
        return ForestTopology.childCount(key, source.forestTopology);
    }
}

/// <summary>Operations over forest topology (parent-child relationships).</summary>
public static class ForestTopology
{
    /// <summary>Iterates over all edges of the topology.</summary>
    /// <param name="action">A function applied to each edge.</param>
    /// <param name="source">The input topology.</param>
    public static void iter<TKey>(FSharpFunc<ParentChild<TKey>, Unit> action, ForestTopology<TKey> source)
    {
        // Parents are reported before their subtrees, depth first; a key with no children entry
        // simply ends that branch.
        void loop(TKey parent)
        {
            if (!source.children.TryGetValue(parent, out var children))
                return;
            foreach (var child in children)
            {
                action.Invoke(new ParentChild<TKey>(parent, child));
                // Recursion depth equals tree depth, so very deep trees cost stack space
                // proportional to their height.
                loop(child);
            }
        }

        foreach (var root in source.roots)
            loop(root);
    }

    /// <summary>Tries to find the parent of the given element.</summary>
    /// <param name="key">The child element.</param>
    /// <param name="source">The input topology.</param>
    /// <returns>Some(parent) if found, None if the element is a root or not present.</returns>
    public static FSharpValueOption<TKey> tryFindParent<TKey>(TKey key, ForestTopology<TKey> source)
    {
        if (source.parentByKey.TryGetValue(key, out var v))
            return FSharpValueOption<TKey>.NewValueSome(v);
        return FSharpValueOption<TKey>.ValueNone;
    }

    /// <summary>Finds the root (top-most ancestor) of the element.</summary>
    /// <param name="key">The starting element.</param>
    /// <param name="source">The input topology.</param>
    public static TKey root<TKey>(TKey key, ForestTopology<TKey> source)
    {
        // A key missing from parentByKey is its own root, so an unknown key is returned unchanged;
        // a cycle in parentByKey would never end here.
        while (source.parentByKey.TryGetValue(key, out var p))
            key = p;
        return key;
    }

    /// <summary>Iterates from the root down to the given element, applying an action to each element.</summary>
    /// <param name="key">The target element (last visited).</param>
    /// <param name="action">A function applied to each element on the path from root to target.</param>
    /// <param name="source">The input topology.</param>
    public static void iterTopDown<TKey>(TKey key, FSharpFunc<TKey, Unit> action, ForestTopology<TKey> source)
    {
        // Same order as iterBottomUp reversed: the root's action runs first, the given key last.
        if (source.parentByKey.TryGetValue(key, out var p))
            iterTopDown(p, action, source);
        action.Invoke(key);
    }

    /// <summary>Iterates from the given element upward to the root, applying an action to each.</summary>
    /// <param name="key">The starting element.</param>
    /// <param name="action">A function applied to each element along the chain toward root.</param>
    /// <param name="source">The input topology.</param>
    public static void iterBottomUp<TKey>(TKey key, FSharpFunc<TKey, Unit> action, ForestTopology<TKey> source)
    {
        while (true)
        {
            action.Invoke(key);
            if (!source.parentByKey.TryGetValue(key, out var p))
                return;
            key = p;
        }
    }

    /// <summary>Enumerates elements from the given element up to the root (excluded endpoint is the element itself).</summary>
    /// <param name="key">The starting element.</param>
    /// <param name="source">The input topology.</param>
    public static IEnumerable<TKey> bottomUp<TKey>(TKey key, ForestTopology<TKey> source)
    {
        // The starting key itself is never yielded, only its strict ancestors nearest first; for a
        // chain a→b→c starting at a this yields b then c.
        if (source.parentByKey.TryGetValue(key, out var p))
        {
            yield return p;
            foreach (var ancestor in bottomUp(p, source))
                yield return ancestor;
        }
    }

    /// <summary>Enumerates elements from the root down to the given element.</summary>
    /// <param name="key">The target element (not included).</param>
    /// <param name="source">The input topology.</param>
    public static IEnumerable<TKey> topDown<TKey>(TKey key, ForestTopology<TKey> source)
    {
        // Reversing needs the whole chain buffered before the first item comes out, giving the
        // root first and the direct parent last.
        return SeqModule.Reverse(bottomUp(key, source));
    }

    /// <summary>Returns the number of direct children of the element.</summary>
    /// <param name="key">The parent element.</param>
    /// <param name="source">The input topology.</param>
    public static int childCount<TKey>(TKey key, ForestTopology<TKey> source)
    {
        // Keys with no children entry count as zero, so unknown keys also report as leaves.
        if (source.children.TryGetValue(key, out var children))
            return children.Length;
        return 0;
    }

    /// <summary>Tests whether the element is a leaf (has no direct children).</summary>
    /// <param name="key">The element to test.</param>
    /// <param name="source">The input topology.</param>
    public static bool isLeaf<TKey>(TKey key, ForestTopology<TKey> source)
    {
        return childCount(key, source) == 0;
    }

    /// <summary>Returns the number of elements in the topology.</summary>
    /// <param name="source">The input topology.</param>
    public static int count<TKey>(ForestTopology<TKey> source)
    {
        // This counts keys in the children map, so it only matches the element count if every
        // element, including leaves, has an entry there.
        return source.children.Count;
    }

    /// <summary>Tests if the topology is empty (no elements, no edges).</summary>
    /// <param name="source">The input topology.</param>
    public static bool isEmpty<TKey>(ForestTopology<TKey> source)
    {
        // Both roots and parent links must be absent; a topology with roots but no edges is not
        // empty.
        return source.roots.Length == 0 && source.parentByKey.Count == 0;
    }

    /// <summary>Walks from the given element up to the root, checking each element with the predicate.</summary>
    /// <param name="key">The starting element.</param>
    /// <param name="predicate">A function applied to each element; return false to stop.</param>
    /// <param name="source">The input topology.</param>
    /// <returns>True if the root was reached; false if the walk was stopped by the predicate.</returns>
    public static bool iterUpWhile<TKey>(TKey key, FSharpFunc<TKey, bool> predicate, ForestTopology<TKey> source)
    {
        var current = key;
        // The predicate is checked on the starting key before any parent lookup, so a false there
        // returns false even for a root.
        var continued = predicate.Invoke(current);
        var reachedRoot = false;

        while (continued)
        {
            if (source.parentByKey.TryGetValue(current, out var parent))
            {
                current = parent;
                continued = predicate.Invoke(current);
            }
            else
            {
                // Reaching a key with no parent after the predicate accepted it is the only path
                // that returns true.
                reachedRoot = true;
                continued = false;
            }
        }

        return reachedRoot;
    }

    /// <summary>Collects ancestors from the given element up to root, inclusive.</summary>
    /// <param name="key">The starting element.</param>
    /// <param name="source">The input topology.</param>
    public static ImmutableArray<TKey> ancestorsByKey<TKey>(TKey key, ForestTopology<TKey> source)
    {
        // Capacity 4 is only an initial size; the builder grows for deeper chains.
        var builder = ImmutableArray.CreateBuilder<TKey>(4);
        var current = key;
        // The starting key is always first, so the result is never empty; for a→b→c starting at a
        // it holds a, b, c.
        builder.Add(current);
        var finished = false;

        while (!finished)
        {
            if (source.parentByKey.TryGetValue(current, out var parent))
            {
                builder.Add(parent);
                current = parent;
            }
            else
            {
                finished = true;
            }
        }

        // The builder is not reused after this call, which lets its storage be handed over instead
        // of copied when it allows.
        return BlockBuilder.moveOrCopyToImmutable(builder);
    }
}
