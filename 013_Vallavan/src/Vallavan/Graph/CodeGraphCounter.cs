using System;

namespace Vallavan.Graph
{
    /// <summary>
    /// The numbers of nodes and edges written for a code graph; writers add to the fields with
    /// Interlocked and readers take them with Volatile.Read.
    /// </summary>
    [Serializable]
    public sealed class CodeGraphCounter
    {
        internal int nodeCount;
        internal int edgeCount;

        public int NodeCount => System.Threading.Volatile.Read(ref nodeCount);

        public int EdgeCount => System.Threading.Volatile.Read(ref edgeCount);
    }
}
