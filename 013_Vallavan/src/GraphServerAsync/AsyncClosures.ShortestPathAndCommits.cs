/*
 * Runs the shortest-path, commits and Rimding queries as streams of results for a caller. Each
 * query starts as a Workflow. It checks that the server is Active, builds a ProceduralGraphClient
 * and hands it to a Streamer through the async builder's Using. The Streamer gets the async
 * sequence of results, makes that sequence stoppable by the caller's optional token, and starts a
 * child workflow that copies it into an unbounded channel. It then binds on to a ReplyOk, which
 * passes the channel's reader to the waiting caller. The TryReply and FailReply pairs send any
 * exception back through the same reply instead.
 */
using Vallavan.Graph;
using Vallavan.Graph.Server;
using System;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace GraphServerAsync;

internal static partial class AsyncClosures {
  internal sealed partial class ShortestPathStreamer : global::Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Server.ProceduralGraphClient,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// Takes toNode before fromNode, but Invoke passes them to FindShortestPathAsync as (fromNode,
    /// toNode), so callers must keep this argument order.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShortestPathStreamer(int toNode,
      global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply,
      FSharpOption<global::System.Threading.CancellationToken> readerStopToken, int fromNode) {
      this.toNode = toNode;
      this.reply = reply;
      this.readerStopToken = readerStopToken;
      this.fromNode = fromNode;
    }

    /// <summary>
    /// Runs once the Using in the enclosing workflow has a live client. It returns an async that
    /// hands back a reader at once, while a started child fills the channel behind it.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Vallavan.Graph.Server.ProceduralGraphClient graphClient) {
      var source2 = graphClient.FindShortestPathAsync(fromNode, toNode);
      // Unbounded, so the writing child never waits on a slow reader; results that have not been
      // read stay buffered in memory for as long as the channel lives.
      var channel = global::System.Threading.Channels.Channel.CreateUnbounded<int>();
      // An F# None option is held as null, so a missing readerStopToken falls back to
      // CancellationToken.None and the sequence then ends only by running out. Some(token) lets
      // the caller stop it early.
      var enumData2 = global::Vallavan.Basis.AsyncSeq.alsoCancelableBy(
        (Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>)readerStopToken == null
          ? global::System.Threading.CancellationToken.None : readerStopToken.Value, source2);

      // MakeAsync builds the async from the bind closure below. StartChild starts the
      // channel-filling workflow, and Ignore drops the child's handle, so the bind moves on to the
      // reply without waiting for the writing to finish.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
        (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<
            global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)
        new ShortestPathReplyBind(reply, channel, FSharpAsync.Ignore(FSharpAsync.StartChild(global::Vallavan.Basis.ChannelWriter.withCompletion(channel.Writer, global::Vallavan.Basis.AsyncSeq.writeToChannel<int>(channel.Writer, enumData2)), null))));
    }
  }

  /// <summary>
  /// Continuation run after the child writer has been started. It answers the caller with the
  /// channel's reader and ends with unit.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ShortestPathReplyOk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShortestPathReplyOk(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply,
      global::System.Threading.Channels.Channel<int> replyChannel) {
      this.reply = reply;
      this.replyChannel = replyChannel;
    }

    /// <summary>
    /// Reply slot of the pending request; either Ok or Fail answers it.
    /// </summary>
    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply;
    /// <summary>
    /// Same channel the child writer fills; only its Reader side is handed out.
    /// </summary>
    public global::System.Threading.Channels.Channel<int> replyChannel;

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
      Invoke(global::Microsoft.FSharp.Core.Unit _arg35) {
      // The reader may still be empty at this point, because the writer runs concurrently and
      // items arrive as the sequence yields them.
      reply.Ok(replyChannel.Reader);
      // Zero is the builder's empty workflow, so the continuation finishes with unit and does
      // nothing more.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Async body built by MakeAsync. It runs the computation (the StartChild step) and then
  /// continues into ShortestPathReplyOk.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ShortestPathReplyBind : global::Microsoft.FSharp.Core.FSharpFunc<
    global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
    global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShortestPathReplyBind(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply,
      global::System.Threading.Channels.Channel<int> replyChannel,
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
      this.reply = reply;
      this.replyChannel = replyChannel;
      this.computation = computation;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply;
    public global::System.Threading.Channels.Channel<int> replyChannel;

    /// <summary>
    /// The step to run before replying. Here it is the Ignore(StartChild(...)) workflow, which
    /// completes as soon as the child has started.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
      global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      // Bind runs the computation in the given activation context. Only if it succeeds does the
      // reply go out, so an exception during the start skips reply.Ok.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation,
        (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new ShortestPathReplyOk(reply,
          replyChannel));
    }
  }

  /// <summary>
  /// Exception filter for ShortestPathTryReply. It routes any failure to the caller's reply.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ShortestPathFailReply : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception,
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShortestPathFailReply(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply) {
      this.reply = reply;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply;

    public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
      Invoke(global::System.Exception x) {
      // Answers the waiting caller with the exception, so it gets an error instead of a reader.
      reply.Fail(x);
      // Returning Some marks the exception as handled, and the workflow then finishes normally
      // with the empty Zero. Returning None would re-raise it.
      return global::Microsoft.FSharp.Core.FSharpOption<
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
    }
  }

  /// <summary>
  /// Wraps a computation so that any exception it raises reaches the caller through reply.Fail
  /// instead of propagating.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ShortestPathTryReply : global::Microsoft.FSharp.Core.FSharpFunc<
    global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
    global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShortestPathTryReply(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply,
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
      this.reply = reply;
      this.computation = computation;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
      global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      // TryWith runs the computation under the activation context and sends an exception to
      // ShortestPathFailReply. A success passes straight through.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation,
        (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception,
          global::Microsoft.FSharp.Core.FSharpOption<
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new ShortestPathFailReply(reply));
    }
  }

  /// <summary>
  /// Entry workflow for the commits query from originNode. It runs when the builder invokes it with
  /// unit.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CommitsWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    internal CommitsWorkflow(ProceduralGraphServer @this, global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply, FSharpOption<global::System.Threading.CancellationToken> readerStopToken, int originNode) {
      this.@this = @this; this.reply = reply; this.readerStopToken = readerStopToken; this.originNode = originNode;
    }

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
      Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
      // Throws unless the server status is Active. Because the client is built after this check, a
      // server that is not Active never touches proceduralGraph.
      CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, this.@this.status.status);
      // Reads proceduralGraph.Value, so the graph must already be present on the server.
      var client = new global::Vallavan.Graph.Server.ProceduralGraphClient(this.@this.proceduralGraph.Value,
        this.@this.options.cbv);
      // Using disposes the client when the CommitsStreamer workflow ends, whether it succeeds or
      // fails.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators
        .DefaultAsyncBuilder.Using(client,
          (global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Server.ProceduralGraphClient,
            global::Microsoft.FSharp.Control.FSharpAsync<
              global::Microsoft.FSharp.Core.Unit>>)new CommitsStreamer(this.reply, this.readerStopToken, this.originNode));
    }

    /// <summary>
    /// Server whose status, graph and options are read only when Invoke runs, not when the closure
    /// is built.
    /// </summary>
    public ProceduralGraphServer @this;
    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply;
    /// <summary>
    /// Optional caller token passed on unchanged to CommitsStreamer; None means the sequence runs
    /// to its end.
    /// </summary>
    public FSharpOption<global::System.Threading.CancellationToken> readerStopToken;
    /// <summary>
    /// Node whose commits are searched for.
    /// </summary>
    public int originNode;
  }

  /// <summary>
  /// Same pipeline as ShortestPathStreamer, except the source is FindCommitsAsync(originNode).
  /// </summary>
  [global::System.Serializable]
  internal sealed class CommitsStreamer : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Server.ProceduralGraphClient,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CommitsStreamer(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply,
      FSharpOption<global::System.Threading.CancellationToken> readerStopToken, int originNode) {
      this.reply = reply;
      this.readerStopToken = readerStopToken;
      this.originNode = originNode;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply;
    public FSharpOption<global::System.Threading.CancellationToken> readerStopToken;
    public int originNode;

    public override FSharpAsync<Unit> Invoke(Vallavan.Graph.Server.ProceduralGraphClient graphClient) {
      // The async sequence is only described here; nothing in it runs until the child writer
      // starts pulling from it.
      var source2 = graphClient.FindCommitsAsync(originNode);
      // Unbounded like the other streams, so commits the reader has not taken pile up here.
      var channel = global::System.Threading.Channels.Channel.CreateUnbounded<int>();
      // Null is F#'s None, which maps to CancellationToken.None; Some(token) lets the reader stop
      // the sequence.
      var enumData2 = global::Vallavan.Basis.AsyncSeq.alsoCancelableBy(
        (Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>)readerStopToken == null
          ? global::System.Threading.CancellationToken.None : readerStopToken.Value, source2);

      // StartChild starts the writer, and Ignore discards its handle, so CommitsReplyBind can send
      // the reader back before any commit is written.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
        (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<
            global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)
        new CommitsReplyBind(reply, channel, FSharpAsync.Ignore(FSharpAsync.StartChild(global::Vallavan.Basis.ChannelWriter.withCompletion(channel.Writer, global::Vallavan.Basis.AsyncSeq.writeToChannel<int>(channel.Writer, enumData2)), null))));
    }
  }

  /// <summary>
  /// Final step of the commits stream. It hands the channel's reader to the caller.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CommitsReplyOk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CommitsReplyOk(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply,
      global::System.Threading.Channels.Channel<int> replyChannel) {
      this.reply = reply;
      this.replyChannel = replyChannel;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply;
    public global::System.Threading.Channels.Channel<int> replyChannel;

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
      Invoke(global::Microsoft.FSharp.Core.Unit _arg38) {
      // The reader is sent once, after the writer child has started. Later items are read from it
      // as the child writes them.
      reply.Ok(replyChannel.Reader);
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Sequences the child start before CommitsReplyOk, so the caller gets a reader only once writing
  /// is under way.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CommitsReplyBind : global::Microsoft.FSharp.Core.FSharpFunc<
    global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
    global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CommitsReplyBind(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply,
      global::System.Threading.Channels.Channel<int> replyChannel,
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
      this.reply = reply;
      this.replyChannel = replyChannel;
      this.computation = computation;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply;
    public global::System.Threading.Channels.Channel<int> replyChannel;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
      global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      // An exception from the computation bypasses CommitsReplyOk and goes to the activation's
      // exception path.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation,
        (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new CommitsReplyOk(reply,
          replyChannel));
    }
  }

  /// <summary>
  /// Exception filter for Rimding results. It fails the caller's reply with the exception and marks
  /// it handled.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RimdingFailReply : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception,
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RimdingFailReply(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>> reply) {
      this.reply = reply;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>> reply;

    public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
      Invoke(global::System.Exception x) {
      // The caller waiting for a reader of RimdingAnalysisResult gets this exception instead.
      reply.Fail(x);
      // Some(Zero) makes TryWith finish normally after the failure has been reported.
      return global::Microsoft.FSharp.Core.FSharpOption<
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
    }
  }

  /// <summary>
  /// Wraps a computation so that its exceptions go to RimdingFailReply rather than on to the
  /// activation's exception path.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RimdingTryReply : global::Microsoft.FSharp.Core.FSharpFunc<
    global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
    global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RimdingTryReply(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>> reply,
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
      this.reply = reply;
      this.computation = computation;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>> reply;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
      global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation,
        (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception,
          global::Microsoft.FSharp.Core.FSharpOption<
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new RimdingFailReply(reply));
    }
  }

  /// <summary>
  /// Entry workflow for the Rimding query from originNode with tableNode. It checks the status,
  /// builds a client and streams through RimdingStreamer.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RimdingWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    internal RimdingWorkflow(ProceduralGraphServer @this, int tableNode, global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>> reply, FSharpOption<global::System.Threading.CancellationToken> readerStopToken, int originNode) {
      this.@this = @this; this.tableNode = tableNode; this.reply = reply; this.readerStopToken = readerStopToken; this.originNode = originNode;
    }

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
      Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
      // Fails fast before any client is made if the server is not Active.
      CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, this.@this.status.status);
      var client = new global::Vallavan.Graph.Server.ProceduralGraphClient(this.@this.proceduralGraph.Value,
        this.@this.options.cbv);
      // The client lives for the length of the RimdingStreamer workflow and is then disposed by
      // Using.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators
        .DefaultAsyncBuilder.Using(client,
          (global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Server.ProceduralGraphClient,
            global::Microsoft.FSharp.Control.FSharpAsync<
              global::Microsoft.FSharp.Core.Unit>>)new RimdingStreamer(this.tableNode, this.reply, this.readerStopToken,
            this.originNode));
    }

    public ProceduralGraphServer @this;
    /// <summary>
    /// Passed on to FindRimdAsync as its second argument, after originNode.
    /// </summary>
    public int tableNode;

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>>
      reply;

    public FSharpOption<global::System.Threading.CancellationToken> readerStopToken;
    public int originNode;
  }

  /// <summary>
  /// Same channel pipeline as the other streamers, with RimdingAnalysisResult items from
  /// FindRimdAsync(originNode, tableNode).
  /// </summary>
  [global::System.Serializable]
  internal sealed class RimdingStreamer : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Server.ProceduralGraphClient,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RimdingStreamer(int tableNode,
      global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>> reply,
      FSharpOption<global::System.Threading.CancellationToken> readerStopToken, int originNode) {
      this.tableNode = tableNode;
      this.reply = reply;
      this.readerStopToken = readerStopToken;
      this.originNode = originNode;
    }

    public int tableNode;

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>>
      reply;

    public FSharpOption<global::System.Threading.CancellationToken> readerStopToken;
    public int originNode;

    public override FSharpAsync<Unit> Invoke(Vallavan.Graph.Server.ProceduralGraphClient graphClient) {
      // Argument order is (originNode, tableNode), not the order in which the constructor takes
      // them.
      var source2 = graphClient.FindRimdAsync(originNode, tableNode);
      // Unbounded channel typed to RimdingAnalysisResult; the writer never waits for free space.
      var channel = global::System.Threading.Channels.Channel.CreateUnbounded<Vallavan.Graph.RimdingAnalysisResult>();
      // A None token (null) becomes CancellationToken.None, so only the sequence's own end stops
      // it.
      var enumData2 = global::Vallavan.Basis.AsyncSeq.alsoCancelableBy(
        (Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>)readerStopToken == null
          ? global::System.Threading.CancellationToken.None : readerStopToken.Value, source2);

      // StartChild launches the writer, Ignore drops its handle, and RimdingReplyBind then replies
      // with the reader.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
        (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<
            global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)
        new RimdingReplyBind(reply, channel, FSharpAsync.Ignore(FSharpAsync.StartChild(global::Vallavan.Basis.ChannelWriter.withCompletion(channel.Writer, global::Vallavan.Basis.AsyncSeq.writeToChannel<Vallavan.Graph.RimdingAnalysisResult>(channel.Writer, enumData2)), null))));
    }
  }

  /// <summary>
  /// Sends the Rimding channel's reader to the caller once the writer child has started.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RimdingReplyOk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RimdingReplyOk(
      global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>> reply,
      global::System.Threading.Channels.Channel<Vallavan.Graph.RimdingAnalysisResult> replyChannel) {
      this.reply = reply;
      this.replyChannel = replyChannel;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>>
      reply;

    public global::System.Threading.Channels.Channel<Vallavan.Graph.RimdingAnalysisResult> replyChannel;

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
      Invoke(global::Microsoft.FSharp.Core.Unit _arg41) {
      // Replies exactly once per run of this continuation, with the reader of the channel that the
      // child is filling.
      reply.Ok(replyChannel.Reader);
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs the child-start computation and then continues into RimdingReplyOk. A failure in between
  /// skips the reply.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RimdingReplyBind : global::Microsoft.FSharp.Core.FSharpFunc<
    global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
    global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RimdingReplyBind(
      global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>> reply,
      global::System.Threading.Channels.Channel<Vallavan.Graph.RimdingAnalysisResult> replyChannel,
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
      this.reply = reply;
      this.replyChannel = replyChannel;
      this.computation = computation;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.RimdingAnalysisResult>>
      reply;

    public global::System.Threading.Channels.Channel<Vallavan.Graph.RimdingAnalysisResult> replyChannel;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
      global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      // Bind only passes unit to RimdingReplyOk once the computation has completed.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation,
        (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new RimdingReplyOk(reply,
          replyChannel));
    }
  }

  /// <summary>
  /// Exception filter for OnPremProcedureUsage readers. It fails the reply and marks the exception
  /// handled with Some(Zero).
  /// </summary>
  [global::System.Serializable]
  internal sealed class OnPremFailReply : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception,
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal OnPremFailReply(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.OnPremProcedureUsage>> reply) {
      this.reply = reply;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.OnPremProcedureUsage>>
      reply;

    public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
      Invoke(global::System.Exception x) {
      // The caller gets the exception rather than a reader of OnPremProcedureUsage.
      reply.Fail(x);
      return global::Microsoft.FSharp.Core.FSharpOption<
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
    }
  }

  /// <summary>
  /// Runs a computation under TryWith so that its exceptions reach OnPremFailReply and the caller's
  /// reply.
  /// </summary>
  [global::System.Serializable]
  internal sealed class OnPremTryReply : global::Microsoft.FSharp.Core.FSharpFunc<
    global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
    global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal OnPremTryReply(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.OnPremProcedureUsage>> reply,
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
      this.reply = reply;
      this.computation = computation;
    }

    public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<Vallavan.Graph.OnPremProcedureUsage>>
      reply;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
      global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      // A success passes through unchanged; only an exception goes to OnPremFailReply.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation,
        (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception,
          global::Microsoft.FSharp.Core.FSharpOption<
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new OnPremFailReply(reply));
    }
  }

  [global::System.Serializable]
  internal sealed class EmptyContinuations : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EmptyContinuations() {
    }

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
      Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
      throw new global::System.Exception("todo");
    }

    internal static readonly EmptyContinuations Instance = new();
  }

  [global::System.Serializable]
  internal sealed partial class ErrorDirectiveWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
    global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Agent.ErrorDirective>> {
    /// <summary>
    /// Server this workflow is built for; it is passed in with the failure.
    /// </summary>
    public ProceduralGraphServer @this;
    /// <summary>
    /// The exception this workflow is built around; it is stored as given.
    /// </summary>
    public Exception Failure;
      internal ErrorDirectiveWorkflow(ProceduralGraphServer @this, Exception Failure)
      {
          this.@this = @this;
          this.Failure = Failure;
      }
  }
}
