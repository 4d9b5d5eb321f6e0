using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Procedural;

public partial class ProceduralModelBuilder
{
    public ProceduralModelBuilder(NodeIdGenerator nodeIdGenerator)
    {
        nodeIds = nodeIdGenerator;
        nodeMap = new ConcurrentDictionary<int, ProceduralNode>();
        commitNode = null;
        outboundFlows = new ConcurrentDictionary<int, List<int>>();
        inboundFlows = new ConcurrentDictionary<int, List<int>>();
        newFlows = _ => new List<int>();
    }

    /// <summary>
    /// Records a procedural flow from source to target on both ends; writers on several threads
    /// may add flows of the same node, so each list is locked while it grows.
    /// </summary>
    public void AddFlow(int sourceId, int targetId)
    {
        var outbound = outboundFlows.GetOrAdd(sourceId, newFlows);
        lock (outbound) outbound.Add(targetId);
        var inbound = inboundFlows.GetOrAdd(targetId, newFlows);
        lock (inbound) inbound.Add(sourceId);
    }

    /// <summary>
    /// Freezes the collected nodes into a model. Node ids index the node array, so the generator
    /// must hand out ids densely from 0; each node takes the flows recorded for its id.
    /// </summary>
    public ProceduralModel ToModel()
    {
        var nodes = new ProceduralNode[nodeMap.Count];
        foreach (var (id, node) in nodeMap)
        {
            ImmutableArray<int> Flows(ConcurrentDictionary<int, List<int>> map) =>
                map.TryGetValue(id, out var ids) ? ids.ToImmutableArray() : ImmutableArray<int>.Empty;
            nodes[id] = new ProceduralNode(node.Label, node.Properties, node.Parent, Flows(inboundFlows), Flows(outboundFlows));
        }
        return new ProceduralModel(ImmutableArray.Create(nodes), commitNode);
    }
}
