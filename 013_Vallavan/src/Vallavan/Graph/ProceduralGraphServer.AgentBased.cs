namespace Vallavan.Graph;

using System;
using System.Threading;
using System.Threading.Channels;
using App.Comparison;
using FSharp.Control;
using IcedTasks;
using AsyncEx = IcedTasks.AsyncEx;
using Microsoft.Extensions.ObjectPool;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Basis;
using Index.Symbol;
using License;
using Vallavan.Basis.Agent;
using Vallavan.Graph.Procedural;
using Vallavan.Graph.Server;
using Vallavan.Workspace;

/// <summary>
/// The procedural graph server, which answers queries against the most
/// recent <see cref="WorkspaceCodeGraphIndex"/>.
/// </summary>
public sealed class ProceduralGraphServer : IDisposable
{
    /// <summary>Holds the current status on this service.</summary>
    internal readonly CodeGraphStatusRelay status;
    /// <summary>
    /// Legacy counter which holds a few optional counts for translated code graph models.
    /// </summary>
    readonly CodeGraphCounter counter;
    /// <summary>Options used to build this service.</summary>
    readonly ProceduralGraphServerOptions options;

    /// <summary>
    /// The most recent code graph index built by this service.
    /// </summary>
    WorkspaceCodeGraphIndex? codeGraphIndex;

    /// <summary>
    /// The procedural graph produced by the most recent graph index built from this service.
    /// </summary>
    FSharpOption<ProceduralGraph>? proceduralGraph;

    #region Construction

    ProceduralGraphServer(ProceduralGraphServerOptions options)
    {
        // The status relay and counter are created once and live as long as the server. Activate
        // resets the counter values but never replaces the counter object.
        this.status = new();
        this.counter = new();
        this.options = options;
    }

    /// <summary>
    /// Creates a graph server from the given options.
    /// </summary>
    /// <param name="options">Options proving the configuration for the new graph server.</param>
    /// <returns>An initialized graph server.</returns>
    public static ProceduralGraphServer Create(
        ProceduralGraphServerOptions options) =>
        new ProceduralGraphServer(options);

    #endregion

    #region IDisposable

    /// <inheritdoc/>
    public void Dispose()
    {
        // Dispose forces the status to Inactive with DisposeCalled, whatever the current status
        // is. No Active assertion is made first.
        this.status.Set(CodeGraphStatus.Inactive,
            CodeGraphServiceStatusAssertionException.DisposeCalled,
            null);

        // Both graph references are dropped so that a disposed server holds no graph.
        this.codeGraphIndex = null;
        this.proceduralGraph = null;
    }

    #endregion
    #region Lifecycle

    /// <summary>
    /// Creates a serialized multi-agent which completes when the graph server has activated.
    /// </summary>
    /// <param name="graphDetail">The level of graph detail to acquire from workspace graph translation.</param>
    /// <param name="progress">A progress reporter which notifies all activation progress events.</param>
    /// <returns>An activation agent, which awaits until <see cref="status"/> indicates <see cref="CodeGraphStatus.Active"/>.</returns>
    public Agent<Unit> Activate(
        CodeGraphDetail graphDetail,
        IProgress<CodeGraphStartProgressInfo> progress)
    {
        // Each public operation returns its own sequential agent. The body runs inside the F#
        // async builder, so cancellation and Using follow FSharpAsync rules.
        var asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // The OnCancel registration is disposed through Using when activation finishes. After that
        // point, a cancellation no longer reports a server error.
        return Agent.StartSequential(start: FuncConvert.FromFunc<Reply<Unit>, FSharpAsync<Unit>>((reply) =>
            asyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>((started) =>
                // Report a server error should activation be cancelled
                asyncBuilder.Bind(FSharpAsync.OnCancel(FuncConvert.FromAction(() =>
                    FSharpAsync.Start(ProceduralGraphMessageOps.ReportServerErrorAsync(this, null), null))),
                    FuncConvert.FromFunc<IDisposable, FSharpAsync<Unit>>((cancelRegistration) =>
                    asyncBuilder.Using(cancelRegistration, FuncConvert.FromFunc<IDisposable, FSharpAsync<Unit>>((registration) =>
                    asyncBuilder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc<CancellationToken, FSharpAsync<Unit>>((cancellationToken) =>
            {
                // Reset all node and edge counters
                Interlocked.Exchange(ref this.counter.nodeCount, 0);
                // Counters are reset before a new translation starts writing through the pooled
                // writers. Otherwise counts from an earlier activation would add onto this one.
                Interlocked.Exchange(ref this.counter.edgeCount, 0);

                // Provision a node ID generator to ensure uniqueness of all node ID's used within the procedural graph model
                this.status.Set(CodeGraphStatus.Provisioning, null, null);
                // A new generator is made on each activation, so node IDs are unique only within
                // the graph built by this call.
                var idGenerator = new NodeIdGenerator(null);

                // Create a procedural model builder which can capture edges via its builder methods
                var builder = new ProceduralModelBuilder(nodeIdGenerator: idGenerator);

                // Create the object pool for procedural node writers.
                var writerPool = Typex_ProceduralGraphWriter.CreateWriterPool(
                    model: builder,
                    counter: FSharpOption<CodeGraphCounter>.Some(this.counter),
                    logger: FSharpOption<ILogger>.Some(
                        this.options.logger
                    ));

                // Prepare and start translator dataflow
                var graphIndex = new WorkspaceCodeGraphTranslator(new WorkspaceCodeGraphTranslatorOptions(
                    graphDetailingOptions:
                        // Delegate detailing options corresponding to expected output
                        graphDetail.Tag switch
                        {
                            CodeGraphDetail.Tags.Full =>
                                new GraphDetailingOptions(
                                    declarationNodeAnchorVisibility: true,
                                    declarationNodeShouldBeDetailed: true,
                                    declarationNodeShouldRequestFunctionBodies: true
                                ),
                            _ =>
                                new GraphDetailingOptions(
                                    declarationNodeAnchorVisibility: false,
                                    declarationNodeShouldBeDetailed: true,
                                    declarationNodeShouldRequestFunctionBodies: false
                                ),
                        },
                    // Operate against the workspace symbol index
                    symbolIndex: this.options.codeGraphIndex,
                    symbolAdmissibilityFilter: FuncConvert.FromFunc<QualifiedObjectReference, bool>(_ => true),
                    createNodeWriter: writerPool,
                    hoistOptionBurdensomeCap: 2,
                    degreeOfParallelism: (uint)((2 * Environment.ProcessorCount) - 1),
                    progress: new Progress<WorkspaceCodeGraphTranslatorProgress>(x =>
                    {
                        // Each translator progress event is wrapped as a provisioning event before
                        // it is forwarded to the caller's reporter.
                        progress.Report(CodeGraphStartProgressInfo.NewProvisioning1(x));
                    }),
                    exceptionHandler: WorkspaceCodeGraphTranslatorOptions.DefaultExceptionHandler,
                    logger: this.options.logger,
                    cancellationToken: cancellationToken
                ));

                // Await graph translation, then keep the index, build the procedural graph from
                // the captured model and set Active before the caller is answered.
                return asyncBuilder.Bind(AsyncEx.AwaitTask(graphIndex.startDataflowLazy.Value),
                    FuncConvert.FromFunc<WorkspaceCodeGraphIndex, FSharpAsync<Unit>>((index) =>
                    {
                        this.codeGraphIndex = index;
                        this.proceduralGraph = FSharpOption<ProceduralGraph>.Some(new ProceduralGraph(builder.ToModel(), index.DeclarationIndices));
                        this.status.Set(CodeGraphStatus.Active, null, null);
                        reply.Ok(null);
                        return asyncBuilder.Zero();
                    }));
            }))))))))));
    }

    /// <summary>
    /// Creates a serialized multi-agent which completes when the graph server has deactivated.
    /// </summary>
    /// <returns>A deactivation agent, which awaits until <see cref="status"/> indicates <see cref="CodeGraphStatus.Inactive"/>.</returns>
    public Agent<Unit> Deactivate()
    {
        // Deactivation runs as a sequential agent, so it never interleaves with another message on
        // the same agent.
        var asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return Agent.StartSequential(start: FuncConvert.FromFunc<Reply<Unit>, FSharpAsync<Unit>>((reply) =>
            asyncBuilder.TryWith(asyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>((started) =>
            {
                // Check active status
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, this.status.status);
                // The Active assertion runs first, so deactivating an inactive or failed server
                // throws an assertion exception. That exception reaches the caller through
                // reply.Fail and leaves the status unchanged.
                this.status.Set(CodeGraphStatus.Deactivating, null, null);

                // Release the completed code graph
                this.codeGraphIndex = null;

                // Release the procedural graph
                this.proceduralGraph = null;

                // Set inactive, to signal completion
                this.status.Set(CodeGraphStatus.Inactive, null, null);
                // Both fields are cleared before the reply, so a caller awaiting this agent sees
                // Inactive and no graph still held.
                reply.Ok(null);

                // All work here is synchronous, and the async result exists only to fit the agent
                // signature.
                return asyncBuilder.Zero();
            })), FuncConvert.FromFunc<Exception, FSharpAsync<Unit>>((x) =>
            {
                // Failure to update driver status upon exception will prevent going back
                // into an active state, so this must be the last handled step.

                // Signal failure
                reply.Fail(x);

                // If this was not an invalid status, try to set the status to faulted, propagating the exception
                if (x is CodeGraphServiceStatusAssertionException)
                {
                    // Noop
                }
                else
                {
                    // Status assertion failures leave the status as it was, because the server was
                    // never in a state this call owned. Any other failure marks the server Failed
                    // and stores the exception.
                    this.status.Set(CodeGraphStatus.Failed, FSharpOption<Exception>.Some(x), null);
                }

                // The handler always completes normally, so a failure is surfaced through the
                // reply and the status, never by faulting the agent.
                return asyncBuilder.Zero();
            }))));
    }

    #endregion

    #region Message

    /// <summary>
    /// Constructs a new agent channel, which on reply provides a stream of node ID's which match the query parameter.
    /// </summary>
    /// <param name="readerStopToken">A cancellation token which can stop the agent-provisioned channel.</param>
    /// <param name="originNode">The node ID at which the flow should extend from.</param>
    /// <param name="limit">Optional user-provided limit on how many items should be in the final node sequence. Use <c>None</c> to impose no limit.</param>
    /// <param name="direction">Direction at which the graph should be followed.</param>
    /// <returns>An agent, which completes with a channel flowing zero or more node ID's.</returns>
    public Agent<ChannelReader<int>> FindNodesAsChannel(
        FSharpOption<CancellationToken> readerStopToken,
        int originNode,
        FSharpOption<int> limit,
        FlowDirection direction)
    {
        // The origin node, direction and limit are captured when this method is called. The walk
        // itself starts only when the agent runs the message.
        var asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return Agent.StartSequential(start: FuncConvert.FromFunc<Reply<ChannelReader<int>>, FSharpAsync<Unit>>((reply) =>
            asyncBuilder.TryWith(asyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>((started) =>
            {
                // Check active status
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, this.status.status);

                // Connect the procedural graph model to a client, which will traverse graph
                // edges until completion or until uninterest is signalled by channel consumer.
                return asyncBuilder.Using(new ProceduralGraphClient(
                    this.proceduralGraph!.Value,
                    this.options.logger
                ), FuncConvert.FromFunc<ProceduralGraphClient, FSharpAsync<Unit>>((graphClient) =>
                {
                    // Create the edge-following sequence, which behind the scenes is short-circuited when
                    // no consumer remains interested.
                    var sequence = graphClient.FindNodesAsync(originNode, direction);

                    // If a limit is provided, prepare another derivative sequence for that arrangement
                    if (limit != null) sequence = FSharp.Control.AsyncSeq.take(limit.Value, sequence);

                    // Create a bounded-by-nothing channel, which will accept any sequence of node ID's
                    var replyChannel = Channel.CreateUnbounded<int>();

                    // Tie a graceful cut off to this sequence, whose connection here brings us full circle back around
                    // to the aforementioned open-ended graph walking algorithm.
                    sequence = Basis.AsyncSeq.alsoCancelableBy(readerStopToken != null ? readerStopToken.Value : CancellationToken.None, sequence);

                    // Create a channel writer from the channel, used by the programmer below
                    ChannelWriter<int> channelWriter = replyChannel.Writer;

                    // Prepare channel writing task and its completion task.
                    var writeTask = Basis.ChannelWriter.withCompletion(channelWriter, Basis.AsyncSeq.writeToChannel(channelWriter, sequence));

                    // Start a child computation to hold this async sequence writer, so that we may return the channel
                    // immediately to the caller.
                    var write = FSharpAsync.Ignore(FSharpAsync.StartChild(writeTask, null));

                    // Bind waits only for StartChild to start the writer, not for it to finish.
                    // The reply therefore carries a channel that may still be filling, and the
                    // agent can take its next message while the writer runs.
                    return asyncBuilder.Bind(write, FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>((childStarted) =>
                    {
                        // Once the write starts, the read-capable channel reader can be handed back to the caller.
                        reply.Ok(replyChannel.Reader);

                        // Return an async which allows the agent and callers to continue async work. Users are
                        // recommended to listen for cancellation tokens, or consume all elements in the sequence.
                        return asyncBuilder.Zero();
                    }));
                }));
            })), FuncConvert.FromFunc<Exception, FSharpAsync<Unit>>((x) =>
            {
                // Query failures, including the status assertion when the server is not active, go
                // only to the caller through the reply. Status is never changed here, so one bad
                // query does not take down an active server.
                reply.Fail(x);

                // Do not allow exception to put graph service into a failed state, but allow consumer to handle via reply
                // channel.
                return asyncBuilder.Zero();
            }))));
    }

    #endregion
}
