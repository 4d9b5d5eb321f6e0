using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// One graph node of the server's JSON: a node created from a full node object, or a bare id
    /// that names a node already parsed (found) or not (not found).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class GraphNodeParseResult
    {
        GraphNodeParseResult() { }

        public abstract int Tag { get; }

        public static GraphNodeParseResult NewCreated(GraphNode item) => new Created(item);

        public static GraphNodeParseResult NewReferenceFound(GraphNode item) => new ReferenceFound(item);

        public static GraphNodeParseResult NewReferenceNotFound(int item) => new ReferenceNotFound(item);

        [Serializable]
        public sealed class Created : GraphNodeParseResult
        {
            internal Created(GraphNode item) => Item = item;
            public override int Tag => 0;
            public GraphNode Item { get; }
        }

        [Serializable]
        public sealed class ReferenceFound : GraphNodeParseResult
        {
            internal ReferenceFound(GraphNode item) => Item = item;
            public override int Tag => 1;
            public GraphNode Item { get; }
        }

        [Serializable]
        public sealed class ReferenceNotFound : GraphNodeParseResult
        {
            internal ReferenceNotFound(int item) => Item = item;
            public override int Tag => 2;
            public int Item { get; }
        }
    }
}
