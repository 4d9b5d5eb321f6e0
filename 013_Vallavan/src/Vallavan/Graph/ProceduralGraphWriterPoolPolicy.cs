/*
 * Builds pooled graph writers. Each new ProceduralGraphWriter shares the builder and its node id
 * generator, gets a counting wrapper when a counter is configured, and is reported to the logging
 * helper before it is returned.
 */
using System;
using GraphServerAsync;
using Microsoft.Extensions.ObjectPool;
using Microsoft.FSharp.Core;
using Vallavan.Graph.Procedural;

namespace Vallavan.Graph;

[Serializable]
public sealed partial class ProceduralGraphWriterPoolPolicy: IPooledObjectPolicy<ICodeGraphWriter>
{
  internal FSharpOption<Serilog.ILogger> logger;
  internal FSharpOption<CodeGraphCounter> counter;
  internal ProceduralModelBuilder builder;

  ICodeGraphWriter IPooledObjectPolicy<ICodeGraphWriter>.Create()
  {
    ProceduralGraphWriterPoolPolicy writerPoolPolicy = this;
    NodeIdGenerator nodeIds = writerPoolPolicy.builder.nodeIds;
    ProceduralModelBuilder builder = writerPoolPolicy.builder;
    // The writer is kept in a mutable ref cell so its contents can be replaced by the counting
    // wrapper before the ref is handed to the create logger.
    FSharpRef<ICodeGraphWriter> writer = new FSharpRef<ICodeGraphWriter>((ICodeGraphWriter) new ProceduralGraphWriter(nodeIds, builder));
    FSharpOption<CodeGraphCounter> counter = writerPoolPolicy.counter;
    // counter is an F# option whose None is null, so the wrapper is added only when a counter was
    // supplied.
    if (counter != null)
      writer.contents = (ICodeGraphWriter) new CountingCodeGraphWriter(writer.contents, counter.Value);
    writerPoolPolicy.log(new LoggingPolicyHelpers.PoolPolicyCreateLogger(writer));
    return writer.contents;
  }
}
