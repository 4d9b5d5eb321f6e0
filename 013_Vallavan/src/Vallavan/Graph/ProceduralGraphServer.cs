/*
 * Gives a code-graph service that runs as a message-queue agent, plus the options record that
 * configures it. ProceduralGraphServerOptions holds the symbol index and logger and compares them
 * structurally. Each ICodeGraphService member first checks initStage and then either reads shared
 * fields directly or posts a message built by a factory in AsyncClosures and awaits the typed
 * reply. The agent later hands each message to OnMessageAsync, where a delayed workflow does the
 * work against the status, counter, detail and graph fields. Error and shutdown hooks are built
 * the same way.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using Set = Microsoft.FSharp.Collections.FSharpSet<int>;
using CancellationToken = System.Threading.CancellationToken;
using FrozenDictionary = System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using GraphServerAsync;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Index.Symbol;
using Vallavan.License;
using Vallavan.Graph.Procedural;

namespace Vallavan.Graph;

/// <summary>
/// Immutable pair of settings handed to ProceduralGraphServer.New; equality and hashing cover both
/// fields, so two options built from the same index and logger compare equal.
/// </summary>
public sealed class ProceduralGraphServerOptions(
    WorkspaceSymbolIndex symbols,
    Serilog.ILogger logger) : IEquatable<ProceduralGraphServerOptions>, IStructuralEquatable
{
    internal readonly WorkspaceSymbolIndex symbolIndex = symbols;
    internal readonly Serilog.ILogger logger = logger;

    /// <summary>
    /// Second accessor for the same logger instance as Logger, visible only inside the assembly.
    /// </summary>
    internal Serilog.ILogger cbv => this.logger;

    public WorkspaceSymbolIndex Symbols => this.symbolIndex;

    public Serilog.ILogger Logger => this.logger;

    public override string ToString() =>
        $"{{ Symbols = {this.symbolIndex}\n  Logger = {this.logger} }}";

    /// <summary>
    /// Mixes logger first, then symbolIndex, into a running value: hash = -1640531527 + (fieldHash
    /// + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)). With a null logger the first step gives
    /// -1640531527 + 0 + (0 + 0) = -1640531527, and that value then seeds the mix for symbolIndex.
    /// Swapping the two steps changes the result.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + ((this.logger is null ? 0 : comp.GetHashCode(this.logger)) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.symbolIndex is null ? 0 : comp.GetHashCode(this.symbolIndex)) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Uses the F# generic comparer, so this hash agrees with Equals(object, IEqualityComparer)
    /// when called with that comparer.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// A null other is unequal; fields are compared through the supplied comparer in the same order
    /// as they are hashed.
    /// </summary>
    public bool Equals(ProceduralGraphServerOptions? other, IEqualityComparer comp) =>
        other is not null
        && comp.Equals(this.symbolIndex, other.symbolIndex)
        && comp.Equals(this.logger, other.logger);

    public bool Equals(object? obj, IEqualityComparer comp) =>
        obj is ProceduralGraphServerOptions other && Equals(other, comp);

    /// <summary>
    /// Delegates each field to object.Equals, so two null fields count as equal and non-null fields
    /// use their own Equals.
    /// </summary>
    public bool Equals(ProceduralGraphServerOptions? other) =>
        other is not null
        && object.Equals(this.symbolIndex, other.symbolIndex)
        && object.Equals(this.logger, other.logger);

    public override bool Equals(object? obj) =>
        obj is ProceduralGraphServerOptions other && Equals(other);
}

// ## Overview
//
// The server implementation is essentially an event loop organized as a
// message handler. The client interface is made up of asynchronous
// procedures, each of which create messages carrying a reply channel which
// are sent to a message queue. All message handling is processed in a
// sequential fashion as it drains the queue.
//
public sealed partial class ProceduralGraphServer
    : ChannelAgent<ProceduralGraphServerMessage>, ICodeGraphService,
      IAgentProtocol<ProceduralGraphServerMessage>
{
    /// <summary>
    /// Identity given at construction; New generates one when the caller supplies none.
    /// </summary>
    internal readonly CodeGraphServiceId serviceId;

    internal readonly ProceduralGraphServerOptions options;

    /// <summary>
    /// Holds the current status and the StatusChanged event source used by the Status property and
    /// the event accessors.
    /// </summary>
    internal CodeGraphStatusRelay status = new();

    /// <summary>
    /// Node and edge totals read with Volatile.Read by NodeCount and EdgeCount, so callers get them
    /// without going through the queue.
    /// </summary>
    internal CodeGraphCounter counter = new();

    internal CodeGraphDetail detail = CodeGraphDetail.Procedural;

    /// <summary>
    /// Starts as None; F# represents None as null, so code using it must check before reading
    /// Value.
    /// </summary>
    internal FSharpOption<WorkspaceCodeGraphIndex> codeGraphIndex = FSharpOption<WorkspaceCodeGraphIndex>.None;

    internal FSharpOption<ProceduralGraph> proceduralGraph = FSharpOption<ProceduralGraph>.None;

    /// <summary>
    /// Every interface member and agent hook calls FailInit while this is below 1; it is read with
    /// Volatile.Read so a value written on another thread is seen.
    /// </summary>
    internal int initStage;

    /// <summary>
    /// An omitted serviceId arrives as null, the F# None, which selects a fresh Ulid-based id;
    /// otherwise the given id is unwrapped. The result is typed as the interface, so callers reach
    /// members only through ICodeGraphService.
    /// </summary>
    public static ICodeGraphService New(ProceduralGraphServerOptions options, [OptionalArgument] FSharpOption<CodeGraphServiceId> serviceId = null)
    {
        var id = (serviceId == null) ? CodeGraphServiceId.NewCodeGraphServiceId(Ulid.NewUlid()) : serviceId.Value;

        return new ProceduralGraphServer(id, options);
    }

    /// <summary>
    /// Delay means the ServerMessageHandler closure runs only when the agent starts the returned
    /// workflow, not when this method returns.
    /// </summary>
    FSharpAsync<Unit> IAgentProtocol<ProceduralGraphServerMessage>.OnMessageAsync(ProceduralGraphServerMessage msg)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.ServerMessageHandler(this, msg));
    }

    /// <summary>
    /// The error workflow receives the server and the exception but not the failed message; its
    /// ErrorDirective is returned to the agent.
    /// </summary>
    FSharpAsync<ErrorDirective> IAgentProtocol<ProceduralGraphServerMessage>.OnErrorAsync(
        ProceduralGraphServerMessage msg,
        System.Exception ex)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ErrorDirective>(new AsyncClosures.ErrorDirectiveWorkflow(this, ex));
    }

    /// <summary>
    /// Builds the shutdown workflow lazily, the same way as message handling.
    /// </summary>
    FSharpAsync<Unit> IAgentProtocol<ProceduralGraphServerMessage>.OnShutdownAsync()
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.ExitStatusContinuation(this));
    }

    /// <summary>
    /// Returns the relay's current status straight away, without queuing, so it can be read while a
    /// message is still being handled.
    /// </summary>
    CodeGraphStatus ICodeGraphService.Status
    {
        get
        {
            if (Volatile.Read(ref this.initStage) < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }

            return this.status.status;
        }
    }

    /// <summary>
    /// Subscriptions go straight to the relay's published event rather than through the queue.
    /// </summary>
    event FSharpHandler<CodeGraphStatusChangedEvent> ICodeGraphService.StatusChanged
    {
        add
        {
            if (Volatile.Read(ref this.initStage) < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }

            status.statusChanged.Publish.AddHandler(value);
        }

        remove
        {
            if (Volatile.Read(ref this.initStage) < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }

            status.statusChanged.Publish.RemoveHandler(value);
        }
    }

    int ICodeGraphService.NodeCount
    {
        get
        {
            if (Volatile.Read(ref this.initStage) < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }

            return Volatile.Read(ref counter.nodeCount);
        }
    }

    int ICodeGraphService.EdgeCount
    {
        get
        {
            if (Volatile.Read(ref this.initStage) < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }

            return Volatile.Read(ref counter.edgeCount);
        }
    }

    /// <summary>
    /// The factory builds a start message carrying detail and progress plus the reply channel; this
    /// post uses the ambient post token, unlike StopAsync, which passes null.
    /// </summary>
    FSharpAsync<Unit> ICodeGraphService.StartAsync(CodeGraphDetail detail, IProgress<CodeGraphStartProgressInfo>? progress)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<Unit>(
            new AsyncClosures.StartMessageFactory(detail, progress),
            AgentCancellation.AmbientPostToken
        );
    }

    FSharpAsync<Unit> ICodeGraphService.StopAsync(IProgress<ProgressInfo>? progress)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<Unit>(
            new AsyncClosures.StopMessageFactory(progress),
            null
        );
    }

    /// <summary>
    /// The reply is a ChannelReader rather than a finished list; readerStopToken and limit travel
    /// inside the message to the handler.
    /// </summary>
    FSharpAsync<ChannelReader<int>> ICodeGraphService.FindNodesAsync(int originNode, FlowDirection direction, CodeGraphDetail detail, FSharpOption<int> limit, FSharpOption<CancellationToken> readerStopToken)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<ChannelReader<int>>(
            new AsyncClosures.FindNodesMessageFactory(originNode, direction, detail, limit, readerStopToken),
            null
        );
    }

    /// <summary>
    /// Takes and returns an F# set of node ids; the closure direction is sent with the message.
    /// </summary>
    FSharpAsync<Set> ICodeGraphService.FindMinimalNodesAsync(Set nodeIds, FlowDirection closureDirection, FSharpOption<CancellationToken> readerStopToken)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<Set>(
            new AsyncClosures.FindMinimalNodesMessageFactory(nodeIds, closureDirection, readerStopToken),
            null
        );
    }

    /// <summary>
    /// Input nodes come as a DataStream, and the reply reader yields GraphNodePath values; posted
    /// with the ambient token.
    /// </summary>
    FSharpAsync<ChannelReader<GraphNodePath>> ICodeGraphService.ContextualizeNodesAsync(DataStream<int> nodeStream, FSharpOption<CancellationToken> readerStopToken)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<ChannelReader<GraphNodePath>>(
            new AsyncClosures.ContextualizeNodesMessageFactory(nodeStream, readerStopToken),
            AgentCancellation.AmbientPostToken
        );
    }

    /// <summary>
    /// Both limit and maxDepth are optional and passed through unchanged; the reply reader yields
    /// GraphSearchStep items.
    /// </summary>
    FSharpAsync<ChannelReader<GraphSearchStep>> ICodeGraphService.FindGraphAsync(
        int originNode,
        FlowDirection direction,
        FSharpOption<int> limit,
        FSharpOption<int> maxDepth,
        FSharpOption<CancellationToken> readerStopToken)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<ChannelReader<GraphSearchStep>>(
            new AsyncClosures.FindGraphMessageFactory(
                originNode,
                direction,
                limit,
                maxDepth,
                readerStopToken),
            null);
    }

    /// <summary>
    /// Result maps each int key to a frozen set of insights for the given base object; posted with
    /// the ambient token.
    /// </summary>
    FSharpAsync<FrozenDictionary> ICodeGraphService.FindImmediateInsightsAsync(int baseObject)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<FrozenDictionary>(
            new AsyncClosures.FindImmediateInsightsMessageFactory(baseObject), AgentCancellation.AmbientPostToken);
    }

    /// <summary>
    /// Overload for a single InsightQuery; the reply is a flat immutable array instead of a keyed
    /// map.
    /// </summary>
    FSharpAsync<ImmutableArray<Insight>> ICodeGraphService.FindImmediateInsightsAsync(InsightQuery query)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<ImmutableArray<Insight>>(
            new AsyncClosures.FindImmediateInsightsSingleMessageFactory(query), AgentCancellation.AmbientPostToken);
    }

    /// <summary>
    /// Each declaration is sent as an int pair; the reply has the same map shape as the base-object
    /// overload.
    /// </summary>
    FSharpAsync<FrozenDictionary> ICodeGraphService.FindDeclarationInsightsAsync(
        FSharpList<(int, int)> declarations)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<FrozenDictionary>(
            new AsyncClosures.FindDeclarationInsightsMessageFactory(declarations), AgentCancellation.AmbientPostToken);
    }

    /// <summary>
    /// The reply reader yields node ids for the path between fromNode and toNode at the requested
    /// detail.
    /// </summary>
    FSharpAsync<ChannelReader<int>> ICodeGraphService.FindShortestPathAsync(int fromNode, int toNode, CodeGraphDetail detail, FSharpOption<CancellationToken> readerStopToken)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<ChannelReader<int>>(
            new AsyncClosures.FindShortestPathMessageFactory(fromNode, toNode, detail, readerStopToken),
            null
        );
    }

    /// <summary>
    /// Posted with a null token; the reply reader yields int ids.
    /// </summary>
    FSharpAsync<ChannelReader<int>> ICodeGraphService.FindCommitsAsync(int originNodeId, FSharpOption<CancellationToken> readerStopToken)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<ChannelReader<int>>(
            new AsyncClosures.FindCommitsMessageFactory(originNodeId, readerStopToken),
            null
        );
    }

    /// <summary>
    /// Sends both the origin node and tableId; the reply reader yields RimdingAnalysisResult items.
    /// </summary>
    FSharpAsync<ChannelReader<RimdingAnalysisResult>> ICodeGraphService.FindRimdAsync(int originNodeId, int tableId, FSharpOption<CancellationToken> readerStopToken)
    {
        if (Volatile.Read(ref this.initStage) < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }

        return this.PostAndAsyncReply<ChannelReader<RimdingAnalysisResult>>(
            new AsyncClosures.FindRimdMessageFactory(originNodeId, tableId, readerStopToken),
            null
        );
    }
}
