using System;
using System.Collections.Frozen;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// Nodes arranged by a topology over their keys; tryGetIndex gives a node's key, so a node can be
/// placed in the forest.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Forest<TKey, TNode>
{
    internal readonly ForestTopology<TKey> forestTopology;

    internal readonly FSharpFunc<TNode, FSharpValueOption<TKey>> tryGetIndex;

    internal readonly FrozenDictionary<TKey, TNode> nodesByKey;

    public Forest(ForestTopology<TKey> forestTopology, FSharpFunc<TNode, FSharpValueOption<TKey>> tryGetIndex, FrozenDictionary<TKey, TNode> nodesByKey)
    {
        this.forestTopology = forestTopology;
        this.tryGetIndex = tryGetIndex;
        this.nodesByKey = nodesByKey;
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FrozenDictionary<TKey, TNode> Nodes => nodesByKey;
}
