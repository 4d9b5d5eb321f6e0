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
}
