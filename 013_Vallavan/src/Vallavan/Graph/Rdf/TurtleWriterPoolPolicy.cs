using System.IO;
using System.Threading;
using Microsoft.Extensions.ObjectPool;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.Graph.Rdf
{
    /// <summary>
    /// Creates the pooled Turtle writers: each new writer gets its own stream (createStream with
    /// the writer's number, from 1) and the shared NodeIdGenerator; with a counter it is wrapped in
    /// a CountingCodeGraphWriter. A returned writer is flushed and kept.
    /// </summary>
    public sealed class TurtleWriterPoolPolicy : IPooledObjectPolicy<ICodeGraphWriter>
    {
        readonly FSharpFunc<int, Stream> createStream;
        readonly NodeIdGenerator nodeIds;
        readonly FSharpOption<CodeGraphCounter> counter;
        readonly FSharpOption<SuperEdgeMaterialization> superEdgeMaterialization;
        readonly FSharpOption<ILogger> logger;
        int writerCount;

        public TurtleWriterPoolPolicy(FSharpFunc<int, Stream> createStream, NodeIdGenerator nodeIds, FSharpOption<CodeGraphCounter> counter, FSharpOption<SuperEdgeMaterialization> superEdgeMaterialization, FSharpOption<ILogger> logger)
        {
            this.createStream = createStream;
            this.nodeIds = nodeIds;
            this.counter = counter;
            this.superEdgeMaterialization = superEdgeMaterialization;
            this.logger = logger;
        }

        public ICodeGraphWriter Create()
        {
            var stream = createStream.Invoke(Interlocked.Increment(ref writerCount));
            var result = new FSharpRef<ICodeGraphWriter>(new CodeGraphTurtleWriter(stream, nodeIds, superEdgeMaterialization));
            if (counter is not null)
                result.contents = new CountingCodeGraphWriter(result.contents, counter.Value);
            if (logger is not null)
                new GraphServerAsync.WriterPolicyStatics.WriterCreationLogger(result).Invoke(logger.Value);
            return result.contents;
        }

        public bool Return(ICodeGraphWriter writer)
        {
            writer.Flush();
            return true;
        }
    }
}
