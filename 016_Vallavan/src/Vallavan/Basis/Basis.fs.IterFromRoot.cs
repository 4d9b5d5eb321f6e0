namespace Vallavan.Basis;

using Microsoft.FSharp.Core;

public static partial class Forest
{
    /// <summary>
    /// Applies the action to each edge below the root, parents before their subtrees; an edge
    /// whose parent or child has no stored node is skipped, with its subtree still walked.
    /// </summary>
    internal static void iterFromRoot<TNode, TKey>(FSharpFunc<ParentChild<TNode>, Unit> action, Forest<TKey, TNode> source, ForestTopology<TKey> topology, TKey parentKey)
    {
        if (!topology.children.TryGetValue(parentKey, out var children))
            return;
        bool hasParent = source.nodesByKey.TryGetValue(parentKey, out var parent);
        foreach (var childKey in children)
        {
            if (hasParent && source.nodesByKey.TryGetValue(childKey, out var child))
                action.Invoke(new ParentChild<TNode>(parent, child));
            iterFromRoot(action, source, topology, childKey);
        }
    }
}
