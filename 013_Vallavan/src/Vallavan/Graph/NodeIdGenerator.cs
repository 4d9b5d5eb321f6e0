using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    /// <summary>
    /// Hands out the node ids of one code graph: writers that share it take ids with
    /// Interlocked.Increment on nextId, so the first id is one above the start (0 when not given,
    /// as the node arrays the ids index and NodeCount expect).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed class NodeIdGenerator
    {
        internal int nextId;

        public NodeIdGenerator(FSharpOption<int> start)
        {
            nextId = start is null ? -1 : start.Value;
        }

        /// <summary>The next id, unique among the writers sharing this generator.</summary>
        public int Next() => System.Threading.Interlocked.Increment(ref nextId);
    }
}
