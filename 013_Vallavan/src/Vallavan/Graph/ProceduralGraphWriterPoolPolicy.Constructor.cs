using Microsoft.FSharp.Core;
using Vallavan.Graph.Procedural;

namespace Vallavan.Graph;

public sealed partial class ProceduralGraphWriterPoolPolicy
{
    public ProceduralGraphWriterPoolPolicy(ProceduralModelBuilder builder, FSharpOption<CodeGraphCounter> counter, FSharpOption<Serilog.ILogger> logger)
    {
        this.builder = builder;
        this.counter = counter;
        this.logger = logger;
    }

    /// <summary>A returned writer is flushed and kept for reuse.</summary>
    bool Microsoft.Extensions.ObjectPool.IPooledObjectPolicy<ICodeGraphWriter>.Return(ICodeGraphWriter writer)
    {
        writer.Flush();
        return true;
    }

    /// <summary>Runs the logging step only when the policy has a logger.</summary>
    internal void log(FSharpFunc<Serilog.ILogger, Unit> write)
    {
        if (logger != null)
            write.Invoke(logger.Value);
    }
}
