using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Rdf
{
    /// <summary>
    /// How the super edges (contains, proceduralFlow) of the edge labels that carry SuperEdge flags
    /// reach the graph. GraphAsserted: the Turtle writer writes the super edge triple beside each
    /// such edge, so queries can follow :contains without inference.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class SuperEdgeMaterialization
    {
        SuperEdgeMaterialization(int tag) => Tag = tag;

        public int Tag { get; }

        public static SuperEdgeMaterialization GraphAsserted { get; } = new SuperEdgeMaterialization(0);

        public bool IsGraphAsserted => Tag == 0;
    }
}
