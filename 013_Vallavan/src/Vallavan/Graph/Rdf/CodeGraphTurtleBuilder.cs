using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Graph.Rdf;

/// <summary>Translates a workspace into Turtle files, one per pooled writer.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class CodeGraphTurtleBuilder
{
    /// <summary>
    /// Runs the workspace translator over the admitted objects, writing through a pool of Turtle
    /// writers whose streams come from createStream (numbered from 1), and returns its index.
    /// The writers are flushed as they go back to the pool; the streams stay the caller's.
    /// </summary>
    public static async Task<WorkspaceCodeGraphIndex> buildFile(
        GraphDetailingOptions detailingOptions,
        WorkspaceSymbolIndex symbolIndex,
        FSharpFunc<int, Stream> createStream,
        bool isStreamAsync,
        FSharpOption<CodeGraphCounter> counter,
        FSharpFunc<QualifiedObjectReference, bool> symbolAdmissibilityFilter,
        uint maxDegreeOfLoadParallelism,
        uint maxDegreeOfTranslateParallelism,
        bool saveMetricsToOutputPath,
        FSharpOption<SuperEdgeMaterialization> superEdgeMaterialization,
        IProgress<WorkspaceCodeGraphTranslatorProgress> progress,
        CancellationToken cancellationToken,
        Serilog.ILogger logger)
    {
        var pool = Typex_CodeGraphTurtleWriter.createWriterPool(createStream, FSharpOption<Serilog.ILogger>.Some(logger), null, counter, superEdgeMaterialization);
        var translator = new WorkspaceCodeGraphTranslator(new WorkspaceCodeGraphTranslatorOptions(
            detailingOptions, symbolIndex, symbolAdmissibilityFilter, pool, 2,
            Math.Max(1u, Math.Min(maxDegreeOfLoadParallelism, maxDegreeOfTranslateParallelism)),
            progress, WorkspaceCodeGraphTranslatorOptions.DefaultExceptionHandler, logger, cancellationToken));
        var index = await translator.Translate();
        if (counter is not null)
            logger.Information("Code graph translated: {nodes} nodes, {edges} edges", counter.Value.NodeCount, counter.Value.EdgeCount);
        return index;
    }
}
