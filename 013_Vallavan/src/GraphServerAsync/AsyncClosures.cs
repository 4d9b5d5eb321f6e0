/*
 * Closure objects that make up the asynchronous request handlers of a procedural graph server;
 * each one is a single step of an F# async workflow that answers an agent Reply. For the
 * minimal-node and node-path requests, a scope closure checks that the server status is Active,
 * builds a ProceduralGraphClient and runs the rest under Using, so the client is disposed when
 * that async ends. The minimal-node step starts the query as a child that completes the reply. The
 * node-path step first turns the input stream into an array, then starts a child that pumps
 * matching paths into an unbounded channel, and replies Ok with the channel's reader. The TryWith
 * wrappers send any exception from the wrapped computation to Reply.Fail and then finish normally
 * with unit, and the stateless helpers are shared through static Instance fields.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Channels;
using Microsoft.Extensions.ObjectPool;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using IcedTasks;
using Vallavan;

namespace GraphServerAsync {
  internal static partial class AsyncClosures {
    internal sealed partial class ReaderCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      /// <summary>
      /// Runs this.computation first and only then continues with a ReplyChannelDeliver built from
      /// the captured reply and replyChannel, so that continuation starts only after the
      /// computation has produced its unit result.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, new AsyncClosures.ReplyChannelDeliver(this.reply, this.replyChannel));
      }
    }

    /// <summary>
    /// Exception handler for set-of-node-id replies: it reports the failure to the waiting caller
    /// instead of letting it propagate.
    /// </summary>
    [System.Serializable]
    internal sealed class FailReplyHandler : FSharpFunc<System.Exception, FSharpOption<FSharpAsync<Unit>>> {
      public Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FailReplyHandler(Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply) {
        this.reply = reply;
      }
      /// <summary>
      /// Returning Some tells TryWith that the exception is handled, so the surrounding async ends
      /// with unit after the reply has been failed; returning None would rethrow it.
      /// </summary>
      public override FSharpOption<FSharpAsync<Unit>> Invoke(System.Exception x) {
        this.reply.Fail(x);
        return FSharpOption<FSharpAsync<Unit>>.Some(((FSharpAsyncBuilder) ExtraTopLevelOperators.DefaultAsyncBuilder).Zero());
      }
    }

    /// <summary>
    /// Wraps a unit computation so that any exception it raises is passed to FailReplyHandler,
    /// which fails the set-of-node-id reply.
    /// </summary>
    [System.Serializable]
    internal sealed class NodeIdsReplyTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NodeIdsReplyTryWith(Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply, FSharpAsync<Unit> computation) {
        this.reply = reply;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // TryWith covers only this.computation; an exception thrown inside FailReplyHandler itself
        // is not caught here.
        return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, new AsyncClosures.FailReplyHandler(this.reply));
      }
    }

    /// <summary>
    /// Entry step of the minimal-node request. It captures the server, the reply, the query node
    /// ids and the closure direction until the workflow runs.
    /// </summary>
    [System.Serializable]
    internal sealed class FindMinimalNodesScope : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public Vallavan.Graph.ProceduralGraphServer @this;
      public Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply;
      public FSharpSet<int> nodeIds;
      public Vallavan.License.FlowDirection closureDirection;
      internal FindMinimalNodesScope(Vallavan.Graph.ProceduralGraphServer @this, Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply, FSharpSet<int> nodeIds, Vallavan.License.FlowDirection closureDirection)
      {
          this.@this = @this;
          this.reply = reply;
          this.nodeIds = nodeIds;
          this.closureDirection = closureDirection;
      }
      /// <summary>
      /// The status check and the client construction happen when this delayed function is invoked,
      /// not when the closure object is built, so they reflect the server state at run time.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        Vallavan.Graph.CodeGraphStatusRelay statusRelay = this.@this.status;
        Vallavan.Graph.CodeGraphStatus status = Vallavan.Graph.CodeGraphStatus.Active;
        // The expected status comes first and the relay's current status second; the check runs
        // before any client is created.
        Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(status, statusRelay.status);
        // Each request gets its own client, built from the server's proceduralGraph.Value and
        // options.cbv.
        Vallavan.Graph.Server.ProceduralGraphClient graphClient = new Vallavan.Graph.Server.ProceduralGraphClient(this.@this.proceduralGraph.Value, this.@this.options.cbv);
        // Using hands the client to FindMinimalNodesClosure and disposes it when that async
        // finishes or throws.
        return ((FSharpAsyncBuilder) ExtraTopLevelOperators.DefaultAsyncBuilder).Using<Vallavan.Graph.Server.ProceduralGraphClient, Unit>(graphClient, new AsyncClosures.FindMinimalNodesClosure(this.reply, this.nodeIds, this.closureDirection));
      }
    }

    /// <summary>
    /// Delayed function that yields an async which succeeds at once with unit. It is used as the
    /// continuation that discards a preceding unit result.
    /// </summary>
    [System.Serializable]
    internal sealed class UnitAsyncStart : FSharpFunc<Unit, FSharpAsync<Unit>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal UnitAsyncStart() {
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) AsyncClosures.SuccessReturn.Instance);
      }

      /// <summary>
      /// The closure holds no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly AsyncClosures.UnitAsyncStart Instance = new AsyncClosures.UnitAsyncStart();
    }

    /// <summary>
    /// Async body that completes immediately by calling the success continuation of the given
    /// activation.
    /// </summary>
    [System.Serializable]
    internal sealed class SuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SuccessReturn() {
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // Unit values are represented by null, so this passes the single unit value to the success
        // continuation.
        return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
      }

      internal static readonly AsyncClosures.SuccessReturn Instance = new AsyncClosures.SuccessReturn();
    }

    /// <summary>
    /// Body run inside the client's Using scope for a minimal-node request. It ties the client's
    /// result to the reply.
    /// </summary>
    [System.Serializable]
    internal sealed class FindMinimalNodesClosure : FSharpFunc<Vallavan.Graph.Server.ProceduralGraphClient, FSharpAsync<Unit>> {
      public Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply;
      public FSharpSet<int> nodeIds;
      public Vallavan.License.FlowDirection closureDirection;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FindMinimalNodesClosure(Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply, FSharpSet<int> nodeIds, Vallavan.License.FlowDirection closureDirection) {
        this.reply = reply;
        this.nodeIds = nodeIds;
        this.closureDirection = closureDirection;
      }
      public override FSharpAsync<Unit> Invoke(Vallavan.Graph.Server.ProceduralGraphClient graphClient) {
        // completeAsync links the reply to the client's FindMinimalNodesAsync result for the given
        // node ids and direction, giving a unit async that settles the reply.
        FSharpAsync<Unit> start = Vallavan.Basis.Agent.ReplyModule.completeAsync<FSharpSet<int>>(this.reply, graphClient.FindMinimalNodesAsync(this.nodeIds, this.closureDirection));
        FSharpAsync<Unit> arg00;
        {
          // StartChild with a null option means no timeout. Awaiting it starts the child and
          // yields a handle for its completion.
          FSharpAsync<FSharpAsync<Unit>> start1 = FSharpAsync.StartChild<Unit>(start, (FSharpOption<int>) null);
          // Ignore drops that handle, so this step finishes as soon as the child has started,
          // without waiting for the reply to be settled.
          arg00 = FSharpAsync.Ignore<FSharpAsync<Unit>>(start1);
        }
        // The start step is wrapped as an async body whose unit result is discarded by
        // IgnoreAfterComputation.
        return AsyncPrimitives.MakeAsync<Unit>(new AsyncClosures.IgnoreAfterComputation(arg00));
      }
    }

    /// <summary>
    /// Async body that runs a unit computation and then continues with UnitAsyncStart, finishing
    /// with unit.
    /// </summary>
    [System.Serializable]
    internal sealed class IgnoreAfterComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal IgnoreAfterComputation(FSharpAsync<Unit> computation) {
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // Bind sends the computation's result into UnitAsyncStart, which ignores it, and
        // exceptions from the computation propagate through the activation.
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, (FSharpFunc<Unit, FSharpAsync<Unit>>) AsyncClosures.UnitAsyncStart.Instance);
      }
    }

    /// <summary>
    /// TryWith wrapper for node-path requests. Exceptions from the wrapped computation go to
    /// FailPathReplyHandler.
    /// </summary>
    [System.Serializable]
    internal sealed class PathReplyTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PathReplyTryWith(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply, FSharpAsync<Unit> computation) {
        this.reply = reply;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, (FSharpFunc<System.Exception, FSharpOption<FSharpAsync<Unit>>>) new AsyncClosures.FailPathReplyHandler(this.reply));
      }
    }

    /// <summary>
    /// Fails a path-reader reply with the caught exception and marks it handled by returning Some
    /// of an empty async.
    /// </summary>
    [System.Serializable]
    internal sealed class FailPathReplyHandler : FSharpFunc<System.Exception, FSharpOption<FSharpAsync<Unit>>> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FailPathReplyHandler(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply) {
        this.reply = reply;
      }
      public override FSharpOption<FSharpAsync<Unit>> Invoke(System.Exception x) {
        this.reply.Fail(x);
        return FSharpOption<FSharpAsync<Unit>>.Some(((FSharpAsyncBuilder) ExtraTopLevelOperators.DefaultAsyncBuilder).Zero());
      }
    }

    /// <summary>
    /// Entry step of the node-path request. It captures the server, the reply, the optional reader
    /// stop token and the input node stream.
    /// </summary>
    [System.Serializable]
    internal sealed class NodePathStreamScope : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public Vallavan.Graph.ProceduralGraphServer @this;
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply;
      public FSharpOption<CancellationToken> readerStopToken;
      public Vallavan.Graph.DataStream<int> nodeStream;
      internal NodePathStreamScope(Vallavan.Graph.ProceduralGraphServer @this, Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply, FSharpOption<CancellationToken> readerStopToken, Vallavan.Graph.DataStream<int> nodeStream)
      {
          this.@this = @this;
          this.reply = reply;
          this.readerStopToken = readerStopToken;
          this.nodeStream = nodeStream;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        Vallavan.Graph.CodeGraphStatusRelay statusRelay = this.@this.status;
        Vallavan.Graph.CodeGraphStatus status = Vallavan.Graph.CodeGraphStatus.Active;
        // The server must report Active before a client is built for this request.
        Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(status, statusRelay.status);
        Vallavan.Graph.Server.ProceduralGraphClient graphClient = new Vallavan.Graph.Server.ProceduralGraphClient(this.@this.proceduralGraph.Value, this.@this.options.cbv);
        // The client stays alive until NodeStreamBlockClosure's async completes and is then
        // disposed by Using.
        return ((FSharpAsyncBuilder) ExtraTopLevelOperators.DefaultAsyncBuilder).Using<Vallavan.Graph.Server.ProceduralGraphClient, Unit>(graphClient, new AsyncClosures.NodeStreamBlockClosure(this.reply, this.readerStopToken, this.nodeStream));
      }
    }

    /// <summary>
    /// Async body that awaits the materialized node-id array and passes it, together with the
    /// reply, the stop token and the client, to NodePathChannelStarter.
    /// </summary>
    [System.Serializable]
    internal sealed class BlockThenStartClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply;
      public FSharpOption<CancellationToken> readerStopToken;
      public Vallavan.Graph.Server.ProceduralGraphClient graphClient;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<ImmutableArray<int>> computation;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal BlockThenStartClosure(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply, FSharpOption<CancellationToken> readerStopToken, Vallavan.Graph.Server.ProceduralGraphClient graphClient, FSharpAsync<ImmutableArray<int>> computation) {
        this.reply = reply;
        this.readerStopToken = readerStopToken;
        this.graphClient = graphClient;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // If materializing the stream fails, NodePathChannelStarter never runs and the exception
        // travels up to any enclosing TryWith handler.
        return AsyncPrimitives.Bind<Unit, ImmutableArray<int>>(ctxt, this.computation, new AsyncClosures.NodePathChannelStarter(this.reply, this.readerStopToken, this.graphClient));
      }
    }

    /// <summary>
    /// Body run inside the client's Using scope for a node-path request. It collects the whole
    /// input stream before any path is requested.
    /// </summary>
    [System.Serializable]
    internal sealed class NodeStreamBlockClosure : FSharpFunc<Vallavan.Graph.Server.ProceduralGraphClient, FSharpAsync<Unit>> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply;
      public FSharpOption<CancellationToken> readerStopToken;
      public Vallavan.Graph.DataStream<int> nodeStream;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NodeStreamBlockClosure(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply, FSharpOption<CancellationToken> readerStopToken, Vallavan.Graph.DataStream<int> nodeStream) {
        this.reply = reply;
        this.readerStopToken = readerStopToken;
        this.nodeStream = nodeStream;
      }
      public override FSharpAsync<Unit> Invoke(Vallavan.Graph.Server.ProceduralGraphClient graphClient) {
        // toBlockAsync turns the DataStream into one ImmutableArray, so the id set and the
        // re-wrapped stream below see the same ids.
        FSharpAsync<ImmutableArray<int>> computation = Vallavan.Graph.DataStream.toBlockAsync<int>(this.nodeStream);
        return AsyncPrimitives.MakeAsync<Unit>(new AsyncClosures.BlockThenStartClosure(this.reply, this.readerStopToken, graphClient, computation));
      }
    }

    /// <summary>
    /// Takes the collected node ids, starts the path query feeding a channel, and replies with that
    /// channel's reader.
    /// </summary>
    [System.Serializable]
    internal sealed class NodePathChannelStarter : FSharpFunc<ImmutableArray<int>, FSharpAsync<Unit>> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply;
      public FSharpOption<CancellationToken> readerStopToken;
      public Vallavan.Graph.Server.ProceduralGraphClient graphClient;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NodePathChannelStarter(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply, FSharpOption<CancellationToken> readerStopToken, Vallavan.Graph.Server.ProceduralGraphClient graphClient) {
        this.reply = reply;
        this.readerStopToken = readerStopToken;
        this.graphClient = graphClient;
      }
      public override FSharpAsync<Unit> Invoke(ImmutableArray<int> nodeIds) {
        // Duplicates collapse in the set. For example, ids [3, 5, 3] give the set {3, 5}, while
        // the block stream below still carries all three ids.
        HashSet<int> nodeIdSet = new HashSet<int>((IEnumerable<int>) nodeIds);
        // The ids are re-wrapped as a Block stream so the client receives the already collected
        // array rather than the original stream.
        Vallavan.Graph.DataStream<int> nodeStream = Vallavan.Graph.DataStream<int>.NewBlock(nodeIds);
        // The predicate tells the client which node ids count as members of the query set, using
        // constant-time set lookups.
        IAsyncEnumerable<Vallavan.Graph.GraphNodePath> valueStream = this.graphClient.GetNodePathsAsync(nodeStream, new AsyncClosures.NodeIdSetPredicate(nodeIdSet));
        // With an unbounded channel, the writer never waits for capacity, so unread paths stay
        // buffered until the reader consumes them.
        Channel<Vallavan.Graph.GraphNodePath> replyChannel = Channel.CreateUnbounded<Vallavan.Graph.GraphNodePath>();
        FSharpAsync<Unit> arg00;
        {
          ChannelWriter<Vallavan.Graph.GraphNodePath> writer = replyChannel.Writer;
          CancellationToken defaultToken = CancellationToken.None;
          // A null option is None, so a missing reader stop token falls back to
          // CancellationToken.None, which never cancels.
          CancellationToken stopToken = (this.readerStopToken != null) ? this.readerStopToken.Value : defaultToken;
          // The stop token is combined with the path stream so that cancelling it can also stop
          // the enumeration.
          IAsyncEnumerable<Vallavan.Graph.GraphNodePath> structuredStream = Vallavan.Basis.AsyncSeq.alsoCancelableBy<Vallavan.Graph.GraphNodePath>(stopToken, valueStream);
          // withCompletion wraps the pump that copies every path from the stream into the writer,
          // with the writer as its target.
          FSharpAsync<Unit> writer1 = Vallavan.Basis.ChannelWriter.withCompletion<Vallavan.Graph.GraphNodePath>(writer, Vallavan.Basis.AsyncSeq.writeToChannel<Vallavan.Graph.GraphNodePath>(writer, structuredStream));
          // The pump runs as a child with no timeout, so paths can flow while the reply is being
          // sent.
          FSharpAsync<FSharpAsync<Unit>> start = FSharpAsync.StartChild<Unit>(writer1, (FSharpOption<int>) null);
          arg00 = FSharpAsync.Ignore<FSharpAsync<Unit>>(start);
        }
        // The Ok reply is sent only after the child pump has been started.
        return AsyncPrimitives.MakeAsync<Unit>(new AsyncClosures.ReplyOkBinding(this.reply, replyChannel, arg00));
      }
    }

    /// <summary>
    /// Membership test over the captured id set, used to filter the client's node-path results.
    /// </summary>
    [System.Serializable]
    internal sealed class NodeIdSetPredicate : FSharpFunc<int, bool> {
      public HashSet<int> nodeIdSet;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NodeIdSetPredicate(HashSet<int> nodeIdSet) {
        this.nodeIdSet = nodeIdSet;
      }
      public override bool Invoke(int item) {
        return this.nodeIdSet.Contains(item);
      }
    }

    /// <summary>
    /// Async body that first awaits the given unit computation, here the start of the channel pump,
    /// and then sends the Ok reply.
    /// </summary>
    [System.Serializable]
    internal sealed class ReplyOkBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply;
      public Channel<Vallavan.Graph.GraphNodePath> replyChannel;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReplyOkBinding(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply, Channel<Vallavan.Graph.GraphNodePath> replyChannel, FSharpAsync<Unit> computation) {
        this.reply = reply;
        this.replyChannel = replyChannel;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // If starting the pump throws, ReplyOkChannelReader is skipped and no Ok reply is sent.
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, new AsyncClosures.ReplyOkChannelReader(this.reply, this.replyChannel));
      }
    }

    /// <summary>
    /// Sends the channel's reader to the caller as the successful result and then completes with
    /// unit.
    /// </summary>
    [System.Serializable]
    internal sealed class ReplyOkChannelReader : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply;
      public Channel<Vallavan.Graph.GraphNodePath> replyChannel;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReplyOkChannelReader(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphNodePath>> reply, Channel<Vallavan.Graph.GraphNodePath> replyChannel) {
        this.reply = reply;
        this.replyChannel = replyChannel;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // The cast to the two-parameter Channel base type reaches its Reader property. Only the
        // reader side is handed out, and the writer stays with the pump.
        this.reply.Ok(((Channel<Vallavan.Graph.GraphNodePath, Vallavan.Graph.GraphNodePath>) this.replyChannel).Reader);
        return ((FSharpAsyncBuilder) ExtraTopLevelOperators.DefaultAsyncBuilder).Zero();
      }
    }

    /// <summary>
    /// Fails a search-step reader reply with the caught exception and reports it handled with Some
    /// of an empty async.
    /// </summary>
    [System.Serializable]
    internal sealed class FailSearchStepReplyHandler : FSharpFunc<System.Exception, FSharpOption<FSharpAsync<Unit>>> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FailSearchStepReplyHandler(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply) {
        this.reply = reply;
      }
      public override FSharpOption<FSharpAsync<Unit>> Invoke(System.Exception x) {
        this.reply.Fail(x);
        return FSharpOption<FSharpAsync<Unit>>.Some(((FSharpAsyncBuilder) ExtraTopLevelOperators.DefaultAsyncBuilder).Zero());
      }
    }

    /// <summary>
    /// TryWith wrapper for search-step requests. Exceptions from the wrapped computation go to
    /// FailSearchStepReplyHandler.
    /// </summary>
    [System.Serializable]
    internal sealed class SearchStepReplyTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SearchStepReplyTryWith(Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply, FSharpAsync<Unit> computation) {
        this.reply = reply;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, (FSharpFunc<System.Exception, FSharpOption<FSharpAsync<Unit>>>) new AsyncClosures.FailSearchStepReplyHandler(this.reply));
      }
    }

    [System.Serializable]
    internal sealed partial class GraphSearchClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
      /// <summary>
      /// Captured state of a graph search request: the server, the search-step reply, and the
      /// optional stop token for the reader side.
      /// </summary>
      public Vallavan.Graph.ProceduralGraphServer @this;
      public Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply;
      public FSharpOption<CancellationToken> readerStopToken;
      /// <summary>
      /// Node id the search starts from.
      /// </summary>
      public int originNode;
      /// <summary>
      /// For this option and limit, null stands for None, the same representation the node-path
      /// starter relies on for its stop token.
      /// </summary>
      public FSharpOption<int> maxDepth;
      public FSharpOption<int> limit;
      /// <summary>
      /// Direction in which the search follows the graph's edges.
      /// </summary>
      public Vallavan.License.FlowDirection direction;
      internal GraphSearchClosure(Vallavan.Graph.ProceduralGraphServer @this, Vallavan.Basis.Agent.Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply, FSharpOption<CancellationToken> readerStopToken, int originNode, FSharpOption<int> maxDepth, FSharpOption<int> limit, Vallavan.License.FlowDirection direction)
      {
          this.@this = @this;
          this.reply = reply;
          this.readerStopToken = readerStopToken;
          this.originNode = originNode;
          this.maxDepth = maxDepth;
          this.limit = limit;
          this.direction = direction;
      }
    }
  }
}
