/*
 * Read-only accessors over a NodeForest, which maps node ids to slots through keyToSlot and stores
 * nodes by slot in nodesBySlot. Nodes yields only the nodes at rootSlots, while GetNodes yields
 * every stored node, and NodeCount reports slotCount without walking the slots.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

public static class NodeForestIndexer
{
    public static int NodeCount<TNode>(NodeForest<TNode> a) => a.slotCount;
    public static IEnumerable<TNode> Nodes<TNode>(NodeForest<TNode> a)
    {
        foreach (var slot in a.rootSlots)
            yield return a.nodesBySlot[slot];
    }

    public static IEnumerable<TNode> GetNodes<TNode>(NodeForest<TNode> a) => a.nodesBySlot;
    public static IEnumerable<int> GetNodeIds<TNode>(NodeForest<TNode> a) => a.keyToSlot.Keys;
    public static TNode Item<TNode>(NodeForest<TNode> a, int nodeId) => a.nodesBySlot[a.keyToSlot[nodeId]];
    public static bool ContainsNodeId<TNode>(NodeForest<TNode> @this, int nodeId) => @this.keyToSlot.ContainsKey(nodeId);
}
