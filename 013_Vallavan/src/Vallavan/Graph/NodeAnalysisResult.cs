using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    /// <summary>
    /// A graph node an analysis found (a commit, a user action, an event publisher), placed in
    /// procedural code by the declaration it belongs to: its object symbol and local key.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class NodeAnalysisResult : IEquatable<NodeAnalysisResult>, IStructuralEquatable
    {
        internal readonly int proceduralObjectSymbol;
        internal readonly int proceduralLocalKey;

        public NodeAnalysisResult(int proceduralObjectSymbol, int proceduralLocalKey)
        {
            this.proceduralObjectSymbol = proceduralObjectSymbol;
            this.proceduralLocalKey = proceduralLocalKey;
        }

        public int ProceduralObjectSymbol => proceduralObjectSymbol;

        public int ProceduralLocalKey => proceduralLocalKey;

        public bool Equals(NodeAnalysisResult obj) =>
            obj is not null && proceduralObjectSymbol == obj.proceduralObjectSymbol && proceduralLocalKey == obj.proceduralLocalKey;

        public override bool Equals(object obj) => obj is NodeAnalysisResult other && Equals(other);

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

        public override int GetHashCode() => HashCode.Combine(proceduralObjectSymbol, proceduralLocalKey);

        public int GetHashCode(IEqualityComparer comp) => GetHashCode();

        public override string ToString() => $"{proceduralObjectSymbol}@{proceduralLocalKey}";
    }
}
