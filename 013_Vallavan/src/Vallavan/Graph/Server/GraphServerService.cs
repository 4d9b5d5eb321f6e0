/*
 * A code-graph service built on a channel agent. Most ICodeGraphService and ISparqlService calls
 * wrap their arguments in a closure, post it with PostAndAsyncReply, and await the agent's typed
 * reply. The agent runs posted messages through the OnMessageAsync handler, which turns failures
 * into an ErrorDirective and runs shutdown work through a dedicated closure. The Status, counts,
 * GraphIndex, Detail and DumpInsightsAsync members read instance fields directly instead of going
 * through the queue. The option-typed fields stay None until they are filled in, and GraphIndex
 * and Detail report None until then.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using GraphServerAsync;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Graph.Procedural;
using Vallavan.Graph.Sparql;
using Vallavan.License;

namespace Vallavan.Graph.Server;

#region Live graph agent 
#pragma warning disable SA1201, SA1300
[Serializable]
[SealedAttribute]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class GraphServerService : ChannelAgent<GraphServerServiceMessage>, ICodeGraphService, ISparqlService, IAgentProtocol<GraphServerServiceMessage>
{
    internal CodeGraphServiceId serviceId;
    internal GraphServerServiceOptions options;
    /// <summary>
    /// Static, so this trace is shared by every instance.
    /// </summary>
    internal static Trace<GraphServerService> trace;
    internal ILogger logger;
    internal CodeGraphStatusRelay status;
    /// <summary>
    /// An F# option, where None is represented as null. The GraphIndex, Detail and
    /// DumpInsightsAsync members read it directly.
    /// </summary>
    internal FSharpOption<GraphServerServiceActivationData> activationData;
    internal FSharpOption<GraphServerConfiguration> configuration;
    internal FSharpOption<SparqlHttpClient> sparqlClient;
    internal FSharpOption<GraphHttpClient> graphClient;
    internal FSharpOption<ProcessToken> serverProcessToken;
    /// <summary>
    /// Read with Volatile.Read in NodeCount and EdgeCount, so callers outside the agent see the
    /// latest stored counts without taking a lock.
    /// </summary>
    internal CodeGraphCounter counter;
    internal System.Text.Json.JsonSerializerOptions defaultJsonSerializerOptions;
    internal static int instanceCount;
    internal int initState;

    /// <summary>
    /// Delay only wraps the DeactivateAndResetStep closure. Nothing runs until the returned async
    /// is started.
    /// </summary>
    internal FSharpAsync<Unit> DeactivateAndResetStateAsync(IProgress<ProgressInfo>? progress)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new GraphServerClosures.DeactivateAndResetStep(this, progress));
    }

    #region Pure methods
    /// <summary>
    /// An omitted serviceId arrives as null (F# None), and a fresh Ulid-based id is generated for
    /// it. Callers receive only the ICodeGraphService interface.
    /// </summary>
    public static ICodeGraphService New(GraphServerServiceOptions options, [OptionalArgument] FSharpOption<CodeGraphServiceId> serviceId)
    {
        var serviceIdVal = serviceId is null ? CodeGraphServiceId.NewCodeGraphServiceId(Ulid.NewUlid()) : serviceId.Value;
        return new GraphServerService(serviceIdVal, options);
    }
    #endregion

    #region Agent Protocol
    /// <summary>
    /// Each dequeued message goes to a new MessageProcessor closure. Delay defers that work until
    /// the agent runs the returned async.
    /// </summary>
    FSharpAsync<Unit> IAgentProtocol<GraphServerServiceMessage>.OnMessageAsync(GraphServerServiceMessage msg)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new GraphServerClosures.MessageProcessor(this, msg));
    }

    /// <summary>
    /// The failing message is ignored. Only the exception is handed to SetFailedStatus, whose
    /// result decides how the agent proceeds.
    /// </summary>
    FSharpAsync<ErrorDirective> IAgentProtocol<GraphServerServiceMessage>.OnErrorAsync(GraphServerServiceMessage _arg1, Exception ex)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ErrorDirective>(new GraphServerClosures.SetFailedStatus(this, ex));
    }

    FSharpAsync<Unit> IAgentProtocol<GraphServerServiceMessage>.OnShutdownAsync()
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new GraphServerClosures.ServerBoundAsyncFactory(this));
    }

    ValueTask IAgentProtocol<GraphServerServiceMessage>.OnDisposeAsync()
    {
        // No-op
        return ValueTask.CompletedTask;
    }
    #endregion

    #region ISparqlService
    /// <summary>
    /// The query and the accepted result formats travel to the agent inside the closure. The reply
    /// is a results stream, and the call uses the ambient post token for cancellation.
    /// </summary>
    FSharpAsync<SparqlResultsStream> ISparqlService.ExecuteSparqlAsync(string query, FSharpSet<SparqlResultsFormat> accept)
    => this.PostAndAsyncReply<SparqlResultsStream>(new GraphServerClosures.SparqlQueryMapper(query, accept), AgentCancellation.AmbientPostToken);
    #endregion

    #region ICodeGraphService
    CodeGraphServiceId ICodeGraphService.Id
    => serviceId;

    /// <summary>
    /// Read straight from the relay without going through the agent queue.
    /// </summary>
    CodeGraphStatus ICodeGraphService.Status
    => status.status;

    /// <summary>
    /// Subscribing and unsubscribing go directly to the relay's statusChanged event, so handlers
    /// attach to the relay and not to this object.
    /// </summary>
    event FSharpHandler<CodeGraphStatusChangedEvent> ICodeGraphService.StatusChanged
    {
        add => this.status.statusChanged.Publish.AddHandler(value);
        remove => this.status.statusChanged.Publish.RemoveHandler(value);
    }

    int ICodeGraphService.NodeCount
    => Volatile.Read(ref counter.nodeCount);

    int ICodeGraphService.EdgeCount
    => Volatile.Read(ref counter.edgeCount);

    /// <summary>
    /// Always reports 0.
    /// </summary>
    long ICodeGraphService.EstimatedBytesUsed
    => 0L;

    FSharpOption<WorkspaceCodeGraphIndex> ICodeGraphService.GraphIndex
    {
        get
        {
            // A null activationData means None, so no index is returned before activation data
            // exists.
            switch (activationData)
            {
                case null:
                    return null;

                default:
                    var realActivationData = activationData.Value;
                    return FSharpOption<WorkspaceCodeGraphIndex>.Some(realActivationData.BackingWorkspaceGraphIndex);
            }
        }
    }

    FSharpOption<CodeGraphDetail> ICodeGraphService.Detail
    {
        get
        {
            switch (activationData)
            {
                case null:
                    return null;

                default:
                    var realActivationData = activationData.Value;
                    return FSharpOption<CodeGraphDetail>.Some(realActivationData.BackingDetail);
            }
        }
    }

    /// <summary>
    /// StartAsync posts with the ambient post token.
    /// </summary>
    FSharpAsync<Unit> ICodeGraphService.StartAsync(CodeGraphDetail detail, IProgress<CodeGraphStartProgressInfo>? progress)
    => this.PostAndAsyncReply<Unit>(new GraphServerClosures.StartMapper(detail, progress), AgentCancellation.AmbientPostToken);

    /// <summary>
    /// StopAsync posts with a default token, unlike StartAsync.
    /// </summary>
    FSharpAsync<Unit> ICodeGraphService.StopAsync(IProgress<ProgressInfo>? progress)
    => this.PostAndAsyncReply<Unit>(new GraphServerClosures.StopMapper(progress), default);

    /// <summary>
    /// The reply is the ChannelReader itself, and results are read from it afterwards. The optional
    /// readerStopToken is passed into the closure alongside the node stream.
    /// </summary>
    FSharpAsync<ChannelReader<GraphNodePath>> ICodeGraphService.ContextualizeNodesAsync(DataStream<int> nodeStream, [OptionalArgument] FSharpOption<CancellationToken> readerStopToken)
    => this.PostAndAsyncReply<ChannelReader<GraphNodePath>>(new GraphServerClosures.ContextualizeNodesMapper(nodeStream, readerStopToken), AgentCancellation.AmbientPostToken);

    /// <summary>
    /// The detail, limit and stop token are all carried by the closure. The post itself uses a
    /// default token.
    /// </summary>
    FSharpAsync<ChannelReader<int>> ICodeGraphService.FindNodesAsync(int originNode, FlowDirection direction, CodeGraphDetail detail, [OptionalArgument] FSharpOption<int> limit, [OptionalArgument] FSharpOption<CancellationToken> readerStopToken)
    => this.PostAndAsyncReply<ChannelReader<int>>(new GraphServerClosures.FindNodesMapper(originNode, direction, detail, limit, readerStopToken), default);

    /// <summary>
    /// This returns a whole set in a single reply instead of a reader.
    /// </summary>
    FSharpAsync<FSharpSet<int>> ICodeGraphService.FindMinimalNodesAsync(FSharpSet<int> nodeIds, FlowDirection closureDirection, [OptionalArgument] FSharpOption<CancellationToken> readerStopToken)
    => this.PostAndAsyncReply<FSharpSet<int>>(new GraphServerClosures.FindMinimalNodesMapper(nodeIds, closureDirection, readerStopToken), default);

    FSharpAsync<ChannelReader<GraphSearchStep>> ICodeGraphService.FindGraphAsync(int originNode, FlowDirection direction, [OptionalArgument] FSharpOption<int> limit, [OptionalArgument] FSharpOption<int> maxDepth, [OptionalArgument] FSharpOption<CancellationToken> readerStopToken)
    => this.PostAndAsyncReply<ChannelReader<GraphSearchStep>>(new GraphServerClosures.FindGraphMapper(originNode, direction, limit, maxDepth, readerStopToken), default);

    /// <summary>
    /// Two overloads share this name. This one takes an object id and returns insights keyed by
    /// int. The overload below takes an InsightQuery and returns a flat array.
    /// </summary>
    FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> ICodeGraphService.FindImmediateInsightsAsync(int baseObject)
    => this.PostAndAsyncReply<FrozenDictionary<int, FrozenSet<Insight>>>(new GraphServerClosures.FindImmediateInsightsMapper(baseObject), AgentCancellation.AmbientPostToken);

    FSharpAsync<ImmutableArray<Insight>> ICodeGraphService.FindImmediateInsightsAsync(InsightQuery query)
    => this.PostAndAsyncReply<ImmutableArray<Insight>>(new GraphServerClosures.FindSingleInsightMapper(query), AgentCancellation.AmbientPostToken);

    /// <summary>
    /// Each declaration is passed as a pair of ints in an F# list, and the result is insights keyed
    /// by int.
    /// </summary>
    FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> ICodeGraphService.FindDeclarationInsightsAsync(FSharpList<(int, int)> declarations)
    => this.PostAndAsyncReply<FrozenDictionary<int, FrozenSet<Insight>>>(new GraphServerClosures.FindDeclarationInsightsMapper(declarations), AgentCancellation.AmbientPostToken);

    /// <summary>
    /// The reply is a reader of node ids. Both endpoints and the detail level go into the
    /// ShortestPathMapper closure.
    /// </summary>
    FSharpAsync<ChannelReader<int>> ICodeGraphService.FindShortestPathAsync(int fromNode, int toNode, CodeGraphDetail detail, [OptionalArgument] FSharpOption<CancellationToken> readerStopToken)
    => this.PostAndAsyncReply<ChannelReader<int>>(new GraphServerClosures.ShortestPathMapper(
        fromNode,
        toNode,
        detail,
        readerStopToken),
        default);

    FSharpAsync<ChannelReader<int>> ICodeGraphService.FindCommitsAsync(int originNode, [OptionalArgument] FSharpOption<CancellationToken> readerStopToken)
    => this.PostAndAsyncReply<ChannelReader<int>>(new GraphServerClosures.CommitsMapper(
        originNode,
        readerStopToken),
        default);

    /// <summary>
    /// Unlike the other reader methods, readerStopToken here has no OptionalArgument attribute, so
    /// callers must supply it.
    /// </summary>
    FSharpAsync<ChannelReader<RimdingAnalysisResult>> ICodeGraphService.FindRimdAsync(int originNode, int table, FSharpOption<CancellationToken> readerStopToken)
    => this.PostAndAsyncReply<ChannelReader<RimdingAnalysisResult>>(new GraphServerClosures.RimdMapper(
        originNode,
        table,
        readerStopToken),
        default);

    FSharpAsync<ChannelReader<OnPremProcedureUsage>> ICodeGraphService.FindOnPremProcedureUsages([OptionalArgument] FSharpOption<CancellationToken> readerStopToken)
    => this.PostAndAsyncReply<ChannelReader<OnPremProcedureUsage>>(new GraphServerClosures.ProcedureUsageMapper(
        readerStopToken),
        default);

    /// <summary>
    /// Always Some. The service itself implements ISparqlService, so queries go through
    /// ExecuteSparqlAsync above.
    /// </summary>
    FSharpOption<ISparqlService> ICodeGraphService.Sparql => FSharpOption<ISparqlService>.Some(this);
    #endregion

    #region ICodeGraphService+Cohort
    FSharpAsync<Unit> ICodeGraphService.DumpInsightsAsync(
        IEnumerable<int> objectFilter,
        string outputDirectory,
        string workspacePath,
        IProgress<ProgressInfo>? progress)
    {
        // This call is not posted to the agent. It reads activationData.Value directly, so it
        // requires activation data to be present, because None is null and has no Value.
        return ProceduralInsightDump.dumpInsightsAsync(this, activationData.Value.BackingWorkspaceGraphIndex, options.BackingSymbols, objectFilter, outputDirectory, workspacePath, progress);
    }
    #endregion
}
#pragma warning restore SA1201, SA1300
#endregion
