using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Graph.Procedural;

namespace Vallavan.Graph;

public sealed partial class ProceduralGraphServer
{
    internal ProceduralGraphServer(CodeGraphServiceId serviceId, ProceduralGraphServerOptions options)
        : base(options.logger, nameof(ProceduralGraphServer))
    {
        this.serviceId = serviceId;
        this.options = options;
        // The interface members check this stage, so they work only once the fields are set.
        Volatile.Write(ref initStage, 1);
    }

    CodeGraphServiceId ICodeGraphService.Id => serviceId;

    /// <summary>The procedural graph keeps no size estimate.</summary>
    long ICodeGraphService.EstimatedBytesUsed => 0L;

    FSharpOption<WorkspaceCodeGraphIndex> ICodeGraphService.GraphIndex => codeGraphIndex;

    /// <summary>The detail of the graph held, None while no graph has been built.</summary>
    FSharpOption<CodeGraphDetail> ICodeGraphService.Detail =>
        codeGraphIndex is null ? null : FSharpOption<CodeGraphDetail>.Some(detail);

    /// <summary>The procedural graph lives in memory and answers no SPARQL.</summary>
    FSharpOption<Sparql.ISparqlService> ICodeGraphService.Sparql => null;

    FSharpAsync<ChannelReader<OnPremProcedureUsage>> ICodeGraphService.FindOnPremProcedureUsages(FSharpOption<CancellationToken> readerStopToken) =>
        PostAndAsyncReply<ChannelReader<OnPremProcedureUsage>>(
            FuncConvert.FromFunc<Reply<ChannelReader<OnPremProcedureUsage>>, ProceduralGraphServerMessage>(
                reply => ProceduralGraphServerMessage.NewFindOnPremProcedureUsages(reply, readerStopToken)),
            null);

    /// <summary>Reads the graph index directly, so the graph must have been built first.</summary>
    FSharpAsync<Unit> ICodeGraphService.DumpInsightsAsync(IEnumerable<int> objectFilter, string outputDirectory, string workspacePath, IProgress<ProgressInfo> progress) =>
        ProceduralInsightDump.dumpInsightsAsync(this, codeGraphIndex.Value, options.symbolIndex, objectFilter, outputDirectory, workspacePath, progress);

    /// <summary>The procedural graph is built at procedural detail only; any other detail throws.</summary>
    internal void assertProcedural(CodeGraphDetail graphDetail)
    {
        if (!graphDetail.IsProcedural)
            throw new ArgumentException($"The procedural graph server builds only procedural detail, not {graphDetail}.", nameof(graphDetail));
    }
}
