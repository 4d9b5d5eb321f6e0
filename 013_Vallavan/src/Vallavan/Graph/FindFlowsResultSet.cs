using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Graph;

/// <summary>
/// The answer of a flows search: the flow nodes (up to the limit) contextualized into one forest
/// of their paths, their ids, and how many nodes the search found in all.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class FindFlowsResultSet
{
    internal readonly Forest<int, GraphNode> forest;
    internal readonly ImmutableArray<int> nodeIds;
    internal readonly int total;

    public FindFlowsResultSet(Forest<int, GraphNode> forest, ImmutableArray<int> nodeIds, int total)
    {
        this.forest = forest;
        this.nodeIds = nodeIds;
        this.total = total;
    }

    public Forest<int, GraphNode> Forest => forest;

    public ImmutableArray<int> NodeIds => nodeIds;

    public int Total => total;
}
