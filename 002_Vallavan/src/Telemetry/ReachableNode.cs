using System;
using Microsoft.FSharp.Core;

/// <summary>
/// One node the reachability evaluation reached: its distance, context path, minimality, result
/// kind, name and id (an anonymous record of the reachability tool; fields in name order).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ReachableNode<TDistance, TGraphNodePath, TIsMinimal, TKind, TName, TNodeId>
{
    public ReachableNode(TDistance distance, TGraphNodePath graphNodePath, TIsMinimal isMinimal, TKind kind, TName name, TNodeId nodeId)
    {
        Distance = distance;
        GraphNodePath = graphNodePath;
        IsMinimal = isMinimal;
        Kind = kind;
        Name = name;
        NodeId = nodeId;
    }

    public TDistance Distance { get; }
    public TGraphNodePath GraphNodePath { get; }
    public TIsMinimal IsMinimal { get; }
    public TKind Kind { get; }
    public TName Name { get; }
    public TNodeId NodeId { get; }
}
