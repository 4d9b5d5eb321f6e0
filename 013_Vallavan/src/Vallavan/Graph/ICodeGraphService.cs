/*
 * Describes a code graph service that is started with a CodeGraphDetail, reports status changes
 * through an event, and answers queries on integer node ids. Each query returns an FSharpAsync.
 * Many queries yield a ChannelReader, so results are streamed rather than returned as a whole
 * collection.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.License;

namespace Vallavan.Graph {

public interface ICodeGraphService : IAsyncDisposable {

    CodeGraphServiceId Id { get; }

    CodeGraphStatus Status { get; }

    event FSharpHandler<CodeGraphStatusChangedEvent> StatusChanged;

    int NodeCount { get; }

    int EdgeCount { get; }

    long EstimatedBytesUsed { get; }

    /// <summary>
    /// GraphIndex and Detail are options, so callers must handle the None case.
    /// </summary>
    FSharpOption<WorkspaceCodeGraphIndex> GraphIndex { get; }

    FSharpOption<CodeGraphDetail> Detail { get; }

    /// <summary>
    /// StartAsync takes the CodeGraphDetail that Detail then exposes, and it reports
    /// CodeGraphStartProgressInfo, while StopAsync reports the general ProgressInfo.
    /// </summary>
    FSharpAsync<Unit> StartAsync(CodeGraphDetail detail, IProgress<CodeGraphStartProgressInfo> progress);

    FSharpAsync<Unit> StopAsync(IProgress<ProgressInfo> progress);

    /// <summary>
    /// Takes a DataStream of node ids and maps them to GraphNodePath values on a ChannelReader.
    /// </summary>
    FSharpAsync<ChannelReader<GraphNodePath>> ContextualizeNodesAsync(
        DataStream<int> nodeStream,
        [OptionalArgument] FSharpOption<CancellationToken> readerStopToken);

    /// <summary>
    /// F# callers can leave out the parameters marked OptionalArgument, but C# callers must pass an
    /// FSharpOption value, such as None.
    /// </summary>
    FSharpAsync<ChannelReader<int>> FindNodesAsync(
        int originNode,
        FlowDirection direction,
        CodeGraphDetail detail,
        [OptionalArgument] FSharpOption<int> limit,
        [OptionalArgument] FSharpOption<CancellationToken> readerStopToken);

    /// <summary>
    /// Unlike the streaming finders, this method returns its whole result as one FSharpSet of node
    /// ids.
    /// </summary>
    FSharpAsync<FSharpSet<int>> FindMinimalNodesAsync(
        FSharpSet<int> nodeIds,
        FlowDirection closureDirection,
        [OptionalArgument] FSharpOption<CancellationToken> readerStopToken);

    FSharpAsync<ChannelReader<GraphSearchStep>> FindGraphAsync(
        int originNode,
        FlowDirection direction,
        [OptionalArgument] FSharpOption<int> limit,
        [OptionalArgument] FSharpOption<int> maxDepth,
        [OptionalArgument] FSharpOption<CancellationToken> readerStopToken);

    /// <summary>
    /// Two overloads: the one keyed by an object id groups insights per int key, and the
    /// InsightQuery one returns a flat array.
    /// </summary>
    FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> FindImmediateInsightsAsync(int baseObject);

    FSharpAsync<ImmutableArray<Insight>> FindImmediateInsightsAsync(InsightQuery query);

    FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> FindDeclarationInsightsAsync(
        FSharpList<ValueTuple<int, int>> declarations);

    FSharpAsync<ChannelReader<int>> FindShortestPathAsync(
        int fromNode,
        int toNode,
        CodeGraphDetail detail,
        [OptionalArgument] FSharpOption<CancellationToken> readerStopToken);

    FSharpAsync<ChannelReader<int>> FindCommitsAsync(
        int originNode,
        [OptionalArgument] FSharpOption<CancellationToken> readerStopToken);

    FSharpAsync<ChannelReader<RimdingAnalysisResult>> FindRimdAsync(
        int originNode,
        int table,
        [OptionalArgument] FSharpOption<CancellationToken> readerStopToken);

    FSharpAsync<ChannelReader<OnPremProcedureUsage>> FindOnPremProcedureUsages(
        [OptionalArgument] FSharpOption<CancellationToken> readerStopToken);

    /// <summary>
    /// Sparql is an option, so a service can exist without a SPARQL service.
    /// </summary>
    FSharpOption<Vallavan.Graph.Sparql.ISparqlService> Sparql { get; }

    FSharpAsync<Unit> DumpInsightsAsync(
        IEnumerable<int> objectFilter,
        string outputDirectory,
        string workspacePath,
        IProgress<ProgressInfo> progress);

}

}
