/*
 * Pairs a graph node id with the NodeLabel of the record operation it reaches, as an immutable
 * value whose equality, hash and printed form use both fields.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    /// <summary>
    /// A node that reaches a record operation on a table, with the operation's node label.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RimdingAnalysisResult : IEquatable<RimdingAnalysisResult>
    {
        internal readonly int nodeId;
        internal readonly NodeLabel operation;

        public RimdingAnalysisResult(int nodeId, NodeLabel operation)
        {
            this.nodeId = nodeId;
            this.operation = operation;
        }

        public int NodeId => nodeId;

        public NodeLabel Operation => operation;

        /// <summary>
        /// Two results are equal only when both the node id and the operation match, and the hash
        /// combines the same two fields so that equal results hash alike.
        /// </summary>
        public bool Equals(RimdingAnalysisResult obj) => obj is not null && nodeId == obj.nodeId && operation == obj.operation;

        public override bool Equals(object obj) => obj is RimdingAnalysisResult other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(nodeId, operation);

        /// <summary>
        /// Prints the id and the operation's text separated by one space.
        /// </summary>
        public override string ToString() => $"{nodeId} {operation}";
    }
}
