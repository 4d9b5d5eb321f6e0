using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Procedural;

/// <summary>Places procedural nodes in their context: the chain of parents from the module down.</summary>
public static class Contextualization
{
    /// <summary>The path of each streamed node, top down, in the order the ids arrive.</summary>
    public static async IAsyncEnumerable<GraphNodePath> getNodePathsAsync(ProceduralModel model, DataStream<int> nodeIds, FSharpFunc<int, bool> isFlowNode)
    {
        await foreach (int nodeId in DataStream.toAsyncSeq(nodeIds))
            yield return getNodePath(model, nodeId, isFlowNode);
    }

    public static GraphNodePath getNodePath(ProceduralModel model, int nodeId, FSharpFunc<int, bool> isFlowNode)
    {
        var path = new List<GraphNode>();
        for (FSharpOption<int> id = FSharpOption<int>.Some(nodeId); id != null; id = model.nodeArray[id.Value].Parent)
            path.Add(toGraphNode(model, id.Value, isFlowNode));
        path.Reverse();
        return GraphNodePath.NewTopDown(path.ToImmutableArray());
    }

    /// <summary>Modules by id, objects by type and name, any other node as a generic node.</summary>
    internal static GraphNode toGraphNode(ProceduralModel model, int nodeId, FSharpFunc<int, bool> isFlowNode)
    {
        ProceduralNode node = model.nodeArray[nodeId];
        var label = (NodeLabel)node.Label;
        if (label == NodeLabel.Module)
            return GraphNode.NewModule(nodeId, node.IdProperty);
        var objectType = NodeLabelActivePatterns.TryGetObjectType(label);
        if (objectType.IsSome)
            return GraphNode.NewObject(nodeId, objectType.Value, node.NameProperty);
        var isPublisher = node.Label == ProceduralNodeLabel.Procedure
            ? FSharpValueOption<bool>.NewValueSome(node.IsEventPublisher) : FSharpValueOption<bool>.ValueNone;
        return GraphNode.NewGeneric(nodeId, label, node.TryNameProperty, node.TryLocalKeyProperty, isFlowNode.Invoke(nodeId), isPublisher);
    }
}
