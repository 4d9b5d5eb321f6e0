/*
 * Turns JSON from a graph service into bottom-up graph node paths and insights. Each path is a
 * JSON array whose items are either full node objects or bare numeric ids referring back to nodes
 * already parsed. One dictionary cache is shared by every path in a single parse call, so a path
 * can reference nodes defined in earlier paths, and paths must be parsed in order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Syntax;

namespace Vallavan.Graph.Server;

public static class GraphServiceJsonParser
{
    public static GraphNodeParseResult parseGraphNode(JsonElement elem, FSharpFunc<int, bool> isFlowNode, Dictionary<int, GraphNode> cache)
    {
        // A bare number is a back-reference by node id; a cache miss is returned as
        // ReferenceNotFound rather than thrown, leaving the decision to the caller.
        if (elem.ValueKind == JsonValueKind.Number)
        {
            var referencedId = elem.GetInt32();
            if (cache.TryGetValue(referencedId, out var n))
                return GraphNodeParseResult.NewReferenceFound(n);
            return GraphNodeParseResult.NewReferenceNotFound(referencedId);
        }

        var nodeId = elem.GetProperty("nodeId").GetInt32();
        var kind = Enum.Parse<NodeLabel>(elem.GetProperty("rdfType").GetString());

        GraphNode result;
        // Modules carry a GUID from the id property, kinds with an object type require a name, and
        // every other kind becomes a generic node whose name, localKey and isPublisher are
        // ValueNone when absent.
        if (kind == NodeLabel.Module)
        {
            result = GraphNode.NewModule(nodeId, elem.GetProperty("id").GetGuid());
        }
        else
        {
            var objectType = NodeLabelActivePatterns.TryGetObjectType(kind);
            if (objectType.IsSome)
            {
                result = GraphNode.NewObject(nodeId, objectType.Value, elem.GetProperty("name").GetString());
            }
            else
            {
                var nameElem = elem.TryGetPropertyValue("name");
                var name = nameElem.IsSome
                    ? FSharpValueOption<string>.NewValueSome(nameElem.Value.GetString())
                    : FSharpValueOption<string>.ValueNone;

                var localKeyElem = elem.TryGetPropertyValue("localKey");
                var localKey = localKeyElem.IsSome
                    ? FSharpValueOption<int>.NewValueSome(localKeyElem.Value.GetInt32())
                    : FSharpValueOption<int>.ValueNone;

                var isPublisherElem = elem.TryGetPropertyValue("isPublisher");
                var isPublisher = isPublisherElem.IsSome
                    ? FSharpValueOption<bool>.NewValueSome(isPublisherElem.Value.GetBoolean())
                    : FSharpValueOption<bool>.ValueNone;

                // Flow status is not read from the JSON but is asked of the caller's isFlowNode
                // predicate by node id.
                result = GraphNode.NewGeneric(
                    nodeId,
                    kind,
                    name,
                    localKey,
                    isFlowNode.Invoke(nodeId),
                    isPublisher);
            }
        }

        return GraphNodeParseResult.NewCreated(result);
    }

    public static Insight parseInsight(JsonElement elem)
    {
        if (elem.ValueKind != JsonValueKind.Object)
            throw new Exception("Expected JSON object");

        // Kind is a raw integer cast to InsightKind, and a value outside the four listed cases
        // makes the switch expression throw.
        var kind = (InsightKind)elem.GetProperty("Kind").GetInt32();
        var nodeIdOpt = elem.GetProperty("NodeId").GetInt32();
        // ProceduralNodeId is optional and is passed on only in the Rimd case.
        var nodeIdProceduralOpt =
            elem.TryGetProperty("ProceduralNodeId", out var proceduralNodeId)
                ? FSharpValueOption<int>.NewValueSome(proceduralNodeId.GetInt32())
                : FSharpValueOption<int>.ValueNone;

        return kind switch
        {
            InsightKind.Commit => Insight.NewCommit(nodeIdOpt),
            InsightKind.EventPublisher => Insight.NewEventPublisher(nodeIdOpt),
            InsightKind.Rimd => Insight.NewRimd(nodeIdOpt, nodeIdProceduralOpt),
            InsightKind.UserAction => Insight.NewUserAction(nodeIdOpt),
        };
    }

    public static GraphNodePath parseGraphNodePath(JsonElement elem, FSharpFunc<int, bool> isFlowNode, Dictionary<int, GraphNode> cache)
    {
        var graphNodeArrayBuilder = ImmutableArray.CreateBuilder<GraphNode>(elem.GetArrayLength());

        // A reference ends the path, so any later item throws: new nodes 5 and 7 followed by the
        // number 3, with 3 cached, yield 5, 7 and the cached 3.
        var hasMetLast = false;

        foreach (var item in elem.EnumerateArray())
        {
            if (hasMetLast)
                throw new Exception("Unexpected graph node after exhausted node path");

            switch (parseGraphNode(item, isFlowNode, cache))
            {
                case GraphNodeParseResult.ReferenceFound referenceFound:
                    graphNodeArrayBuilder.Add(referenceFound.Item);
                    hasMetLast = true;
                    break;
                case GraphNodeParseResult.Created created:
                    var node = created.Item;
                    // TryAdd keeps the first node seen for an id, so later references resolve to
                    // that first instance.
                    cache.TryAdd(node.Id, node);
                    graphNodeArrayBuilder.Add(node);
                    break;
                case GraphNodeParseResult.ReferenceNotFound referenceNotFound:
                    throw new Exception($"Unknown node mentioned: {referenceNotFound.Item}");
            }
        }

        return GraphNodePath.NewBottomUp(BlockBuilder.moveOrCopyToImmutable(graphNodeArrayBuilder));
    }

    public static IEnumerable<GraphNodePath> parseGraphNodePaths(JsonElement elem, FSharpFunc<int, bool> isFlowNode)
    {
        // Select is lazy, so nodes are parsed and cached only as the result is enumerated.
        var graphNodeCache = new Dictionary<int, GraphNode>();
        return elem.EnumerateArray()
            .Select(item => parseGraphNodePath(item, isFlowNode, graphNodeCache));
    }

    public static async IAsyncEnumerable<GraphNodePath> parseGraphNodePathsAsync(IAsyncEnumerable<JsonElement> elems, FSharpFunc<int, bool> isFlowNode)
    {
        // One cache lives for the whole stream, so an element may reference nodes from any earlier
        // element.
        var graphNodeCache = new Dictionary<int, GraphNode>();
        await foreach (var item in elems)
        {
            yield return parseGraphNodePath(item, isFlowNode, graphNodeCache);
        }
    }
}
