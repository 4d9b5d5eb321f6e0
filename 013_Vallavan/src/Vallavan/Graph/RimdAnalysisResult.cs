using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    /// <summary>
    /// A record operation (read, insert, modify, delete, rename) an analysis found: the
    /// declaration in procedural code that performs it (object symbol, local key), the graph node
    /// of the operation and the operation's node label. Ordered by those fields in that order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RimdAnalysisResult : IEquatable<RimdAnalysisResult>, IStructuralEquatable
    {
        internal readonly int bzh;
        internal readonly int bzi;
        internal readonly int bzj;
        internal readonly NodeLabel bzk;

        public RimdAnalysisResult(int proceduralObjectSymbol, int proceduralLocalKey, int nodeId, NodeLabel operation)
        {
            bzh = proceduralObjectSymbol;
            bzi = proceduralLocalKey;
            bzj = nodeId;
            bzk = operation;
        }

        public int ProceduralObjectSymbol => bzh;

        public int ProceduralLocalKey => bzi;

        public int NodeId => bzj;

        public NodeLabel Operation => bzk;

        public bool Equals(RimdAnalysisResult obj) =>
            obj is not null && bzh == obj.bzh && bzi == obj.bzi && bzj == obj.bzj && bzk == obj.bzk;

        public override bool Equals(object obj) => obj is RimdAnalysisResult other && Equals(other);

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

        public override int GetHashCode() => HashCode.Combine(bzh, bzi, bzj, bzk);

        public int GetHashCode(IEqualityComparer comp) => GetHashCode();

        public override string ToString() => $"{bzh}@{bzi} {bzj} {bzk}";
    }
}
