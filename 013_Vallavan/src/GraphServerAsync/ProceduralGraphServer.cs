/*
 * Closures that build F# async workflows for a procedural graph server's requests, each answered
 * through a Reply. A graph search creates a ProceduralGraphClient and starts a child that copies
 * the client's search steps into an unbounded channel. It then replies with that channel's reader,
 * so the caller consumes steps as they arrive. Insight requests start their client work as an
 * unawaited child whose result goes through ReplyModule.completeAsync, so the calling workflow
 * finishes at once. Several closures check the server status against Active before touching the
 * graph. The TryWith closures turn a failure into reply.Fail, and the parameterless closures are
 * shared through static Instance fields.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Graph.Server;
using Vallavan.License;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading;
using System.Threading.Channels;
using Channel = System.Threading.Channels.Channel;

namespace GraphServerAsync { static internal partial class AsyncClosures {
internal sealed partial class GraphSearchClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
  /// <summary>
  /// Runs each time the search workflow runs, so the status check and the client creation happen
  /// then, not when this closure was built. The client goes to Using, which disposes it when the
  /// workflow returned by SearchPump ends.
  /// </summary>
  public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    // The status is read from the server when the request runs, so the check sees the status
    // current at that moment.
    Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(Vallavan.Graph.CodeGraphStatus.Active, @this.status.status);
    Vallavan.Graph.Server.ProceduralGraphClient graphClient = new Vallavan.Graph.Server.ProceduralGraphClient(@this.proceduralGraph.Value, @this.options.cbv);
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Vallavan.Graph.Server.ProceduralGraphClient, Unit>(graphClient, new AsyncClosures.SearchPump(reply, readerStopToken, originNode, maxDepth, limit, direction));
  }
}
/// <summary>
/// Holds one search request's arguments and, given a client, returns the workflow that starts
/// streaming results and then replies with a reader. maxDepth and limit are F# options passed to
/// the client unchanged.
/// </summary>
[Serializable]
internal sealed class SearchPump : FSharpFunc<Vallavan.Graph.Server.ProceduralGraphClient, FSharpAsync<Unit>> {
  public Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply;
  /// <summary>
  /// None means no extra stop token beyond the workflow's own cancellation.
  /// </summary>
  public FSharpOption<CancellationToken> readerStopToken;
  public int originNode;
  public FSharpOption<int> maxDepth;
  public FSharpOption<int> limit;
  public Vallavan.License.FlowDirection direction;
  [DebuggerNonUserCode]
  internal SearchPump(Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply, FSharpOption<CancellationToken> readerStopToken, int originNode, FSharpOption<int> maxDepth, FSharpOption<int> limit, Vallavan.License.FlowDirection direction) {
    this.reply = reply;
    this.readerStopToken = readerStopToken;
    this.originNode = originNode;
    this.maxDepth = maxDepth;
    this.limit = limit;
    this.direction = direction;
  }
  public override FSharpAsync<Unit> Invoke(Vallavan.Graph.Server.ProceduralGraphClient graphClient) {
    // Items are read from this sequence only inside the pump built below.
    IAsyncEnumerable<Vallavan.Graph.GraphSearchStep> items = graphClient.FindProceduralGraphAsync(originNode, direction, limit, maxDepth);
    // Unbounded, so the pump's writes never wait on the reader, and steps the caller has not read
    // yet stay buffered in the channel.
    Channel<Vallavan.Graph.GraphSearchStep> replyChannel = Channel.CreateUnbounded<Vallavan.Graph.GraphSearchStep>();
    // An F# None option is represented as null, so a missing token becomes CancellationToken.None,
    // which never cancels.
    CancellationToken stopToken = ((object)readerStopToken != null) ? readerStopToken.Value : CancellationToken.None;
    ChannelWriter<Vallavan.Graph.GraphSearchStep> writer = replyChannel.Writer;
    // The copy reads the sequence under stopToken as well as under its own cancellation, and
    // withCompletion is given the same writer that the copy fills.
    FSharpAsync<Unit> pump = Vallavan.Basis.ChannelWriter.withCompletion(writer, Vallavan.Basis.AsyncSeq.writeToChannel(writer, Vallavan.Basis.AsyncSeq.alsoCancelableBy(stopToken, items)));
    // StartChild launches the pump and yields a handle for awaiting it. Ignore throws that handle
    // away, so the pump runs on as a child of this workflow and nothing here waits for it.
    // Example: a search yielding 500 steps can still be writing when the reply below is sent.
    FSharpAsync<Unit> computation = FSharpAsync.Ignore<FSharpAsync<Unit>>(FSharpAsync.StartChild<Unit>(pump, null));
    // The child is started before the reply, so the reader the caller gets already has a producer
    // behind it.
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncClosures.ReplyBinding(reply, replyChannel, computation));
  }
}
/// <summary>
/// Final step of the search: gives the caller the channel's reader rather than the channel, so the
/// caller can read steps but cannot write to or complete the channel.
/// </summary>
[Serializable]
internal sealed class ReplyWithReader : FSharpFunc<Unit, FSharpAsync<Unit>> {
  public Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply;
  public Channel<Vallavan.Graph.GraphSearchStep> replyChannel;
  [DebuggerNonUserCode]
  internal ReplyWithReader(Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply, Channel<Vallavan.Graph.GraphSearchStep> replyChannel) {
    this.reply = reply;
    this.replyChannel = replyChannel;
  }
  public override FSharpAsync<Unit> Invoke(Unit _arg20) {
    reply.Ok(replyChannel.Reader);
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }
}
/// <summary>
/// Runs computation, which only starts the pump child, and then ReplyWithReader, fixing the order
/// start-then-reply.
/// </summary>
[Serializable]
internal sealed class ReplyBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  public Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply;
  public Channel<Vallavan.Graph.GraphSearchStep> replyChannel;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<Unit> computation;
  [DebuggerNonUserCode]
  internal ReplyBinding(Reply<ChannelReader<Vallavan.Graph.GraphSearchStep>> reply, Channel<Vallavan.Graph.GraphSearchStep> replyChannel, FSharpAsync<Unit> computation) {
    this.reply = reply;
    this.replyChannel = replyChannel;
    this.computation = computation;
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new AsyncClosures.ReplyWithReader(reply, replyChannel));
  }
}
/// <summary>
/// Exception filter for InsightTryWith. Returning Some marks the exception as handled. The caller
/// learns of the failure through reply.Fail, and the workflow itself then finishes normally with
/// unit instead of rethrowing.
/// </summary>
[Serializable]
internal sealed class InsightFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
  public Reply<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> reply;
  [DebuggerNonUserCode]
  internal InsightFailureHandler(Reply<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> reply) {
    this.reply = reply;
  }
  public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
    reply.Fail(x);
    return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
  }
}
/// <summary>
/// Wraps computation in a try-with whose handler is InsightFailureHandler, so an exception raised
/// inside it is reported to reply rather than propagating outward.
/// </summary>
[Serializable]
internal sealed class InsightTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  public Reply<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> reply;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<Unit> computation;
  [DebuggerNonUserCode]
  internal InsightTryWith(Reply<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> reply, FSharpAsync<Unit> computation) {
    this.reply = reply;
    this.computation = computation;
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new AsyncClosures.InsightFailureHandler(reply));
  }
}
/// <summary>
/// Answers an insight request for baseObject. The client work is delayed and passed with reply to
/// ReplyModule.completeAsync, and that is started as an unawaited child.
/// </summary>
[Serializable]
internal sealed class InsightCompletion : FSharpFunc<Unit, FSharpAsync<Unit>> {
  public Vallavan.Graph.ProceduralGraphServer @this;
  public Reply<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> reply;
  public int baseObject;
  internal InsightCompletion(Vallavan.Graph.ProceduralGraphServer @this, Reply<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> reply, int baseObject)
  {
      this.@this = @this;
      this.reply = reply;
      this.baseObject = baseObject;
  }
  public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(Vallavan.Graph.CodeGraphStatus.Active, @this.status.status);
    // Delay postpones InsightClientRunner until the child actually runs, so the client is created
    // inside the child and not during this Invoke.
    FSharpAsync<Unit> completion = ReplyModule.completeAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>(reply, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>(new AsyncClosures.InsightClientRunner(@this, baseObject)));
    // As in the search path, the child's handle is dropped. This workflow returns before the
    // insights are computed, and the answer reaches the caller only through reply.
    FSharpAsync<Unit> computation = FSharpAsync.Ignore<FSharpAsync<Unit>>(FSharpAsync.StartChild<Unit>(completion, null));
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncClosures.ComputationThenUnit(computation));
  }
}
/// <summary>
/// Completes a workflow at once with unit; null is the F# unit value. The single shared Instance
/// serves every use.
/// </summary>
[Serializable]
internal sealed class UnitCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  [DebuggerNonUserCode]
  internal UnitCompletion() {
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncActivation<Unit>.Success(ctxt, null);
  }
  internal static readonly AsyncClosures.UnitCompletion Instance = new AsyncClosures.UnitCompletion();
}
/// <summary>
/// Continuation that ignores its unit argument and returns the immediate-unit workflow.
/// ComputationThenUnit uses it after its computation.
/// </summary>
[Serializable]
internal sealed class UnitAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>> {
  [DebuggerNonUserCode]
  internal UnitAsyncProvider() {
  }
  public override FSharpAsync<Unit> Invoke(Unit _arg24) => AsyncPrimitives.MakeAsync<Unit>(AsyncClosures.UnitCompletion.Instance);
  internal static readonly AsyncClosures.UnitAsyncProvider Instance = new AsyncClosures.UnitAsyncProvider();
}
/// <summary>
/// Runs computation, then continues with UnitAsyncProvider, so the result is unit once computation
/// has finished.
/// </summary>
[Serializable]
internal sealed class ComputationThenUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<Unit> computation;
  [DebuggerNonUserCode]
  internal ComputationThenUnit(FSharpAsync<Unit> computation) {
    this.computation = computation;
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, AsyncClosures.UnitAsyncProvider.Instance);
  }
}
/// <summary>
/// Creates a fresh ProceduralGraphClient from the server's procedural graph and options on each
/// run. It hands the client and baseObject to the Using body, which disposes the client when that
/// body's workflow ends.
/// </summary>
[Serializable]
internal sealed class InsightClientRunner : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>> {
  public Vallavan.Graph.ProceduralGraphServer @this;
  public int baseObject;
    internal InsightClientRunner(Vallavan.Graph.ProceduralGraphServer @this, int baseObject)
    {
        this.@this = @this;
        this.baseObject = baseObject;
    }
  public override FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> Invoke(Unit unitVar) {
    Vallavan.Graph.Server.ProceduralGraphClient graphClient = new Vallavan.Graph.Server.ProceduralGraphClient(@this.proceduralGraph.Value, @this.options.cbv);
    FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> _result =
      (ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Vallavan.Graph.Server.ProceduralGraphClient, FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>(graphClient, new AsyncClosures.le(@this, baseObject)));
    return _result;
  }
}
/// <summary>
/// Continuation that returns the insights map it receives, unchanged, as an immediately completed
/// workflow. Paired with InsightBinding it forms an identity bind.
/// </summary>
[Serializable]
internal sealed class InsightPassThrough : FSharpFunc<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>, FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>> {
  [DebuggerNonUserCode]
  internal InsightPassThrough() {
  }
  public override FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> Invoke(FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>> insights) => AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>(new AsyncClosures.InsightSuccess(insights));
  internal static readonly AsyncClosures.InsightPassThrough Instance = new AsyncClosures.InsightPassThrough();
}
/// <summary>
/// Completes the activation with the stored map. The same FrozenDictionary instance is passed on,
/// not a copy.
/// </summary>
[Serializable]
internal sealed class InsightSuccess : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>, AsyncReturn> {
  public FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>> insights;
  [DebuggerNonUserCode]
  internal InsightSuccess(FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>> insights) {
    this.insights = insights;
  }
  public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> ctxt) {
    return AsyncActivation<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>.Success(ctxt, insights);
  }
}
/// <summary>
/// Runs computation and passes its map through InsightPassThrough, so this workflow yields exactly
/// computation's result, or its exception if it fails.
/// </summary>
[Serializable]
internal sealed class InsightBinding : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>, AsyncReturn> {
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> computation;
  [DebuggerNonUserCode]
  internal InsightBinding(FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> computation) {
    this.computation = computation;
  }
  public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> ctxt) {
    return AsyncPrimitives.Bind<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>, FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>(ctxt, computation, AsyncClosures.InsightPassThrough.Instance);
  }
}
/// <summary>
/// Same handling as InsightFailureHandler, for replies carrying an ImmutableArray of insights:
/// report through reply.Fail, then finish normally.
/// </summary>
[Serializable]
internal sealed class ArrayFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
  public Reply<ImmutableArray<Vallavan.Graph.Insight>> reply;
  [DebuggerNonUserCode]
  internal ArrayFailureHandler(Reply<ImmutableArray<Vallavan.Graph.Insight>> reply) {
    this.reply = reply;
  }
  public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
    reply.Fail(x);
    return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
  }
}
/// <summary>
/// Try-with around computation using ArrayFailureHandler, so a failure ends up in reply and not in
/// the enclosing workflow.
/// </summary>
[Serializable]
internal sealed class ArrayTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  public Reply<ImmutableArray<Vallavan.Graph.Insight>> reply;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<Unit> computation;
  [DebuggerNonUserCode]
  internal ArrayTryWith(Reply<ImmutableArray<Vallavan.Graph.Insight>> reply, FSharpAsync<Unit> computation) {
    this.reply = reply;
    this.computation = computation;
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new AsyncClosures.ArrayFailureHandler(reply));
  }
}
/// <summary>
/// Answers an InsightQuery the same way InsightCompletion answers a base object. It runs the status
/// check, feeds delayed client work to ReplyModule.completeAsync, and starts that as a child whose
/// handle is dropped.
/// </summary>
[Serializable]
internal sealed class InsightQueryCompletion : FSharpFunc<Unit, FSharpAsync<Unit>> {
  public Vallavan.Graph.ProceduralGraphServer @this;
  public Reply<ImmutableArray<Vallavan.Graph.Insight>> reply;
  public Vallavan.Graph.InsightQuery query;
  internal InsightQueryCompletion(Vallavan.Graph.ProceduralGraphServer @this, Reply<ImmutableArray<Vallavan.Graph.Insight>> reply, Vallavan.Graph.InsightQuery query)
  {
      this.@this = @this;
      this.reply = reply;
      this.query = query;
  }
  public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(Vallavan.Graph.CodeGraphStatus.Active, @this.status.status);
    // GraphClientInsightQuery receives the server and query, and because of Delay it runs only
    // when the child starts.
    FSharpAsync<Unit> completion = ReplyModule.completeAsync<ImmutableArray<Vallavan.Graph.Insight>>(reply, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImmutableArray<Vallavan.Graph.Insight>>(new AsyncClosures.GraphClientInsightQuery(@this, query)));
    FSharpAsync<Unit> computation = FSharpAsync.Ignore<FSharpAsync<Unit>>(FSharpAsync.StartChild<Unit>(completion, null));
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncClosures.UnitAsyncBinder(computation));
  }
}
/// <summary>
/// Same immediate unit completion as UnitCompletion, kept as its own shared instance for the query
/// path.
/// </summary>
[Serializable]
internal sealed class QueryUnitCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  [DebuggerNonUserCode]
  internal QueryUnitCompletion() {
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncActivation<Unit>.Success(ctxt, null);
  }
  internal static readonly AsyncClosures.QueryUnitCompletion Instance = new AsyncClosures.QueryUnitCompletion();
}
/// <summary>
/// Continuation that ignores its argument and returns QueryUnitCompletion's immediate-unit
/// workflow.
/// </summary>
[Serializable]
internal sealed class QueryUnitAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>> {
  [DebuggerNonUserCode]
  internal QueryUnitAsyncProvider() {
  }
  public override FSharpAsync<Unit> Invoke(Unit _arg28) => AsyncPrimitives.MakeAsync<Unit>(AsyncClosures.QueryUnitCompletion.Instance);
  internal static readonly AsyncClosures.QueryUnitAsyncProvider Instance = new AsyncClosures.QueryUnitAsyncProvider();
}
}}
