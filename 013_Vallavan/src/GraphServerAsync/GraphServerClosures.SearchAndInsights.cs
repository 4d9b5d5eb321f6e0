/*
 * Carries the agent steps of a graph service for three requests: a graph search streamed through a
 * channel, the immediate insights of one node, and an insight query. Each step asserts that the
 * service is Active at the moment it is invoked, builds its work as an async, and starts that work
 * as a child whose handle is dropped. The step therefore finishes once the child is launched. The
 * search replies with a channel reader only after its pump has started, while the two insight
 * requests give their reply to completeAsync, which answers with the result or the failure. The
 * small singleton classes supply the unit and pass-through continuations these binds need.
 */
namespace GraphServerAsync;

using System;
using System.Text.Json;
using System.Threading;
using System.Threading.Channels;
using System.Runtime.CompilerServices;
using System.Collections.Frozen;
using System.Collections.Immutable;
using Vallavan.Graph;
using Vallavan.License;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Graph.Server;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Collections.ArrayModule;
using static Microsoft.FSharp.Collections.ListModule;
using System.Text.Json.Serialization;

internal static partial class GraphServerClosures
{
    internal sealed partial class SearchPumpClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Read only inside Invoke: its status is checked and its graphClient.Value supplies the
        /// search, so both reflect the service at the time the step runs.
        /// </summary>
        public global::Vallavan.Graph.Server.GraphServerService @this;
        /// <summary>
        /// Answered once with the channel's reader by ReplyWithReaderClosure, after the pump has
        /// been launched.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> reply;
        /// <summary>
        /// Paired with the search sequence through alsoCancelableBy.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken;
        /// <summary>
        /// The node the search starts from, passed unchanged as the first argument of
        /// FindProceduralGraphAsync.
        /// </summary>
        public int originNode;
        /// <summary>
        /// FindProceduralGraphAsync takes limit before maxDepth, the reverse of the field order.
        /// Both are FSharpOption&lt;int&gt;, so swapping them there would still compile.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpOption<int> maxDepth;
        public global::Microsoft.FSharp.Core.FSharpOption<int> limit;
        /// <summary>
        /// Passed as the second argument of FindProceduralGraphAsync, right after the origin node.
        /// </summary>
        public global::Vallavan.License.FlowDirection direction;
        /// <summary>
        /// Only stores the request's values; no work is done until Invoke.
        /// </summary>
        internal SearchPumpClosure(global::Vallavan.Graph.Server.GraphServerService @this, global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> reply, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken, int originNode, global::Microsoft.FSharp.Core.FSharpOption<int> maxDepth, global::Microsoft.FSharp.Core.FSharpOption<int> limit, global::Vallavan.License.FlowDirection direction)
        {
            this.@this = @this;
            this.reply = reply;
            this.readerStopToken = readerStopToken;
            this.originNode = originNode;
            this.maxDepth = maxDepth;
            this.limit = limit;
            this.direction = direction;
        }
        /// <summary>
        /// The status check, the channel and the search sequence are all created when Invoke is
        /// called. The pump itself starts only when the returned async runs.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
          Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            {
                {
                    // Every step begins by asserting the service is Active; when it is not, the
                    // assertion throws before any channel or child work is created.
                    var
                      status = @this.status;
                    var
                      status_ = global::Vallavan.Graph.CodeGraphStatus.Active;
                    global::Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(status_, status.status);
                }
                // The channel is unbounded, so the pump never waits on a slow reader; every step
                // found is buffered until read or until the search ends.
                var
                  replyChannel =
                  global::System.Threading.Channels.Channel.CreateUnbounded<global::Vallavan.Graph.GraphSearchStep>();

                // The caller's stop token is optional; when absent the search runs uncancelable
                // from the reader side, so only the agent's own cancellation can end it.
                var
                  steps =
                  global::Vallavan.Basis.AsyncSeq.alsoCancelableBy(
                    (readerStopToken == null) ? global::System.Threading.CancellationToken.None : readerStopToken.Value,
                      @this.graphClient.Value.FindProceduralGraphAsync(originNode, direction, limit, maxDepth));

                // Assigned in the block below and then captured by BindReplyClosure.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
                  computation;
                {
                    // One writer serves both calls: writeToChannel fills it from the steps, and
                    // withCompletion wraps that writing on the same writer. The null passed to
                    // StartChild is F# None, so the child has no timeout.
                    var
                      writer = replyChannel.Writer;
                    // StartChild launches the pump as a child of the agent's async and Ignore
                    // drops its handle, so the agent does not wait for the search to finish before
                    // replying.
                    computation =
                    global::Microsoft.FSharp.Control.FSharpAsync.Ignore(
                      global::Microsoft.FSharp.Control.FSharpAsync.StartChild(
                        global::Vallavan.Basis.ChannelWriter.withCompletion(writer, (
                                                                                                 global::Vallavan.Basis.AsyncSeq.writeToChannel(writer, steps)
                                                                                             )
                            ), null
                          )
                      );
                }
                // The reply is sent only after the child is started, so the reader handed out is
                // already being fed; swapping the order would let a reader attach before any
                // producer exists.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(
                  new BindReplyClosure(reply, replyChannel,
                    computation));
            }
        }
    }

    /// <summary>
    /// Continuation that answers the requester with the channel reader once the pump child has been
    /// started.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReplyWithReaderClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Answered only with Ok; this closure has no failure path of its own.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> reply;

        /// <summary>
        /// The channel SearchPumpClosure made for this one search.
        /// </summary>
        public global::System.Threading.Channels.Channel<global::Vallavan.Graph.GraphSearchStep> replyChannel;

        /// <summary>
        /// Each run of BindReplyClosure.Invoke builds its own instance from the values it holds.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReplyWithReaderClosure(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> reply, global::System.Threading.Channels.Channel<global::Vallavan.Graph.GraphSearchStep> replyChannel) =>
          (this.reply, this.replyChannel) = (reply, replyChannel);

        /// <summary>
        /// Takes unit because it runs as the continuation of a bind over a computation that Ignore
        /// has turned into unit.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
          Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            {
                // The caller receives only the reader side; the writer stays with the pump, which
                // alone completes it.
                reply.Ok(replyChannel.Reader);
                // Zero yields unit, so this step finishes as soon as the reply is sent.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Binds the started pump child, then runs the reply continuation; this fixes the
    /// start-then-reply order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindReplyClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Passed through to ReplyWithReaderClosure and not used here.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> reply;

        public global::System.Threading.Channels.Channel<global::Vallavan.Graph.GraphSearchStep> replyChannel;
        /// <summary>
        /// The child launch built by SearchPumpClosure: StartChild wrapped in Ignore.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindReplyClosure(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> reply, global::System.Threading.Channels.Channel<global::Vallavan.Graph.GraphSearchStep> replyChannel, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) =>
          (this.reply, this.replyChannel, this.computation) = (reply, replyChannel, computation);

        /// <summary>
        /// Bind runs computation in ctxt and calls the continuation with its unit result. If
        /// computation fails, the failure goes to ctxt, and the continuation that would answer the
        /// reply does not run.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, new ReplyWithReaderClosure(reply, replyChannel));
    }

    /// <summary>
    /// Exception handler for the frozen-dictionary insight fetch: it forwards the exception to the
    /// requester and returns Some, which marks the exception as handled so it does not propagate
    /// further.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FailInsightsReplyHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
    {
        /// <summary>
        /// Typed to the dictionary reply of the node-insight path; the array-returning query path
        /// uses FailImmutableInsightsHandler instead.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FailInsightsReplyHandler(global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply) => this.reply = reply;

        /// <summary>
        /// TryWith calls this with the exception raised by the protected computation.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
          Invoke(global::System.Exception x)
        {
            {
                // Failing the reply is the only report of the error; the handler then ends
                // normally.
                reply.Fail(x);
                // Returning None here would make TryWith raise the exception again into ctxt. The
                // Zero inside Some is the unit async, which runs and completes at once.
                return
                  global::Microsoft.FSharp.Core.FSharpOption<
                    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }
    }

    /// <summary>
    /// Wraps a unit computation so any exception it raises is routed to the requester through the
    /// failure handler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TryWithInsightsClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The reply handed to each new FailInsightsReplyHandler.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply;
        /// <summary>
        /// The unit computation this try/with protects.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TryWithInsightsClosure(global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) =>
          (this.reply, this.computation) = (reply, computation);

        /// <summary>
        /// TryWith runs computation in ctxt. An exception it raises goes to a fresh handler, and
        /// the handler's Some result lets ctxt continue with unit.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation, new FailInsightsReplyHandler(reply));
    }

    /// <summary>
    /// Agent step that fetches immediate insights for one node and completes the requester's reply
    /// with the result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InsightsCompletionClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Read in Invoke for the status check and passed on to the fetch closure, which reads its
        /// graphClient later.
        /// </summary>
        public global::Vallavan.Graph.Server.GraphServerService @this;

        /// <summary>
        /// Given to completeAsync, which answers it from the fetch.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply;
        /// <summary>
        /// The node whose immediate insights are wanted, passed as the last argument of
        /// FindImmediateInsightsAsync.
        /// </summary>
        public int baseObject;
        internal InsightsCompletionClosure(global::Vallavan.Graph.Server.GraphServerService @this, global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply, int baseObject)
        {
            this.@this = @this;
            this.reply = reply;
            this.baseObject = baseObject;
        }
        /// <summary>
        /// The status check runs when Invoke is called, before completeAsync is built, so a failed
        /// check does not go through reply.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
          Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            {
                {
                    var
                      status = @this.status;
                    var
                      status_ = global::Vallavan.Graph.CodeGraphStatus.Active;
                    // Assert takes the expected status first and the current one second.
                    global::Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(status_, status.status);
                }
                // completeAsync ties the delayed fetch to the reply so the requester is answered
                // with the result or the failure; Delay keeps the fetch from starting until the
                // child runs.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
                  computation =
                  global::Vallavan.Basis.Agent.ReplyModule.completeAsync(reply,
                    global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FetchImmediateInsightsClosure(@this, baseObject)
                      )
                    );
                // The completion is started as a detached child, so the agent returns at once and
                // can process other messages while the fetch is in flight.
                return
                  global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(
                    new BindToUnitClosure(global::Microsoft.FSharp.Control.FSharpAsync.Ignore(
                      global::Microsoft.FSharp.Control.FSharpAsync.StartChild(computation, null)
                        )
                      )
                    )
                  ;
            }
        }
    }

    /// <summary>
    /// Shared stateless continuation that succeeds with unit; one instance serves every use.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnUnitActivation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnUnitActivation() { }

        /// <summary>
        /// Success hands unit, represented as null, to ctxt's success continuation, so the async
        /// completes at once.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt,
            (global::Microsoft.FSharp.Core.Unit)null);

        /// <summary>
        /// Initialized once and read by ReturnUnitFactory.Invoke.
        /// </summary>
        internal static readonly ReturnUnitActivation Instance = new ReturnUnitActivation();
    }

    /// <summary>
    /// Shared factory producing the unit-returning async used after a bind.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnUnitFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnUnitFactory() { }

        /// <summary>
        /// Each call builds a new async over the one shared ReturnUnitActivation, so the async is
        /// fresh but carries no state.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
          Invoke(global::Microsoft.FSharp.Core.Unit unitVar) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(ReturnUnitActivation.Instance);

        /// <summary>
        /// Used as the continuation in BindToUnitClosure.
        /// </summary>
        internal static readonly ReturnUnitFactory Instance = new ReturnUnitFactory();
    }

    /// <summary>
    /// Runs the given unit computation, then finishes with unit; used to wait only for StartChild
    /// to launch the child, not for the child itself.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindToUnitClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// In InsightsCompletionClosure this is the StartChild launch of the completion, wrapped in
        /// Ignore.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindToUnitClosure(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;

        /// <summary>
        /// If computation fails, Bind passes the failure to ctxt and ReturnUnitFactory is not
        /// called.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation,
            ReturnUnitFactory.Instance);
    }

    /// <summary>
    /// Shared continuation that returns the fetched frozen dictionary unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnInsightsFunction : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnInsightsFunction() { }

        /// <summary>
        /// Wraps the dictionary in a new InsightsSuccessActivation; the same dictionary object is
        /// passed on, not copied.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>
          Invoke(global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> insights) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>(new InsightsSuccessActivation(insights));

        /// <summary>
        /// Shared by every BindInsightsClosure as its continuation.
        /// </summary>
        internal static readonly ReturnInsightsFunction Instance = new ReturnInsightsFunction();
    }

    /// <summary>
    /// Succeeds with the captured dictionary, passing it on as the async result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InsightsSuccessActivation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The fetched result, held until the activation succeeds with it.
        /// </summary>
        public global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> insights;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal InsightsSuccessActivation(global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> insights) => this.insights = insights;

        /// <summary>
        /// Success passes the held dictionary to ctxt's success continuation.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>.Success(ctxt, insights);
    }

    /// <summary>
    /// Binds the insight fetch and returns its result as is.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindInsightsClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The fetch built by FindImmediateInsightsAsync in FetchImmediateInsightsClosure.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindInsightsClosure(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> computation) => this.computation = computation;

        /// <summary>
        /// Bind runs the fetch and continues with ReturnInsightsFunction, which hands back its
        /// result unchanged. A failed fetch goes to ctxt.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, ReturnInsightsFunction.Instance);
    }

    [global::System.Serializable]
    internal sealed partial class FetchImmediateInsightsClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>>
    {
        /// <summary>
        /// Invoked only when the child runs the Delay in InsightsCompletionClosure, so the
        /// service's graphClient.Value is read then, not when the request arrives.
        /// </summary>
        public global::Vallavan.Graph.Server.GraphServerService @this;
        /// <summary>
        /// The node passed to FindImmediateInsightsAsync, after the value from cez.
        /// </summary>
        public int baseObject;
        internal FetchImmediateInsightsClosure(global::Vallavan.Graph.Server.GraphServerService @this, int baseObject)
        {
            this.@this = @this;
            this.baseObject = baseObject;
        }

        /// <summary>
        /// Returns an async built on BindInsightsClosure, whose result is the fetch's result
        /// unchanged.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<global::System.Int32, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>
          Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            {
                // The fetch is created here but runs only when the bind below executes, which
                // happens inside the delayed child.
                var
                  computation =
                  @this.graphClient.Value.FindImmediateInsightsAsync(
                    global::App.Comparison.GraphServerMessageOps.cez(@this, null), baseObject);
                return
                  global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindInsightsClosure(computation)
                    );
            }
        }
    }

    /// <summary>
    /// Exception handler for the immutable-array insight query: it fails the reply and returns Some
    /// so the exception counts as handled.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FailImmutableInsightsHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
    {
        /// <summary>
        /// Typed to the array reply of the query path.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> reply;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FailImmutableInsightsHandler(global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> reply) => this.reply = reply;

        /// <summary>
        /// TryWith calls this with the exception raised inside TryWithImmutableInsightsClosure's
        /// computation.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
          Invoke(global::System.Exception x)
        {
            {
                // The caught exception itself is handed to Fail.
                reply.Fail(x);
                // Returning Some with Zero ends the protected block with unit, whereas None would
                // make TryWith raise the exception into ctxt.
                return
                  global::Microsoft.FSharp.Core.FSharpOption<
                    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }
    }

    /// <summary>
    /// Wraps a unit computation so exceptions reach the requester through the immutable-array
    /// failure handler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TryWithImmutableInsightsClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Handed to each new FailImmutableInsightsHandler.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> reply;
        /// <summary>
        /// The unit computation this try/with protects.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TryWithImmutableInsightsClosure(global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> reply, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) =>
          (this.reply, this.computation) = (reply, computation);

        /// <summary>
        /// TryWith runs computation in ctxt and builds a fresh handler for this reply. The
        /// handler's Some result lets ctxt go on with unit.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation, new FailImmutableInsightsHandler(reply));
    }

    /// <summary>
    /// Agent step that runs one insight query and completes the requester's reply with the
    /// resulting array.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompleteQueryClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Checked for Active in Invoke and handed to SingleInsightQueryFunc together with query.
        /// </summary>
        public global::Vallavan.Graph.Server.GraphServerService @this;

        /// <summary>
        /// Given to completeAsync, which answers it from the query's result or failure.
        /// </summary>
        public global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> reply;

        /// <summary>
        /// Passed unchanged to SingleInsightQueryFunc, which uses it when the delayed query runs.
        /// </summary>
        public global::Vallavan.Graph.InsightQuery query;
        internal CompleteQueryClosure(global::Vallavan.Graph.Server.GraphServerService @this, global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> reply, global::Vallavan.Graph.InsightQuery query)
        {
            this.@this = @this;
            this.reply = reply;
            this.query = query;
        }

        /// <summary>
        /// The status check runs when Invoke is called, before completeAsync is built, so a failed
        /// check does not reach reply through completeAsync.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
          Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            {
                {
                    var
                      status = @this.status;
                    var
                      status_ = global::Vallavan.Graph.CodeGraphStatus.Active;
                    // Same argument order as the other steps: the expected status, then the
                    // current one.
                    global::Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(status_, status.status);
                }
                // Same shape as the node fetch: the query is delayed, tied to the reply, and
                // started as a detached child so the agent is not blocked.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
                  computation =
                  global::Vallavan.Basis.Agent.ReplyModule.completeAsync(reply,
                    global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SingleInsightQueryFunc(@this, query)
                      )
                    );
                // The null passed to StartChild is F# None, so the query child has no timeout.
                // BindUnitClosure then finishes as soon as the child is launched.
                return
                  global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(
                    new BindUnitClosure(global::Microsoft.FSharp.Control.FSharpAsync.Ignore(
                      global::Microsoft.FSharp.Control.FSharpAsync.StartChild(computation, null)
                        )
                      )
                    )
                  ;
            }
        }
    }

    /// <summary>
    /// Shared stateless continuation that succeeds with unit for the query path.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitSuccessActivation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitSuccessActivation() { }

        /// <summary>
        /// Completes ctxt at once with unit, represented as null, just as ReturnUnitActivation
        /// does.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt,
            (global::Microsoft.FSharp.Core.Unit)null);

        /// <summary>
        /// Created once and read by UnitAsyncFactory.Invoke.
        /// </summary>
        internal static readonly UnitSuccessActivation Instance = new UnitSuccessActivation();
    }

    /// <summary>
    /// Shared factory producing the unit-returning async for the query path.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitAsyncFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitAsyncFactory() { }

        /// <summary>
        /// Each call builds a fresh async over the shared UnitSuccessActivation.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>
          Invoke(global::Microsoft.FSharp.Core.Unit unitVar) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(UnitSuccessActivation.Instance);

        /// <summary>
        /// Used as BindUnitClosure's continuation.
        /// </summary>
        internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
    }

    /// <summary>
    /// Runs the child-launch computation and then finishes with unit, returning control to the
    /// agent once the child has started.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindUnitClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// In CompleteQueryClosure this is the StartChild launch of the query completion, wrapped
        /// in Ignore.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindUnitClosure(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;

        /// <summary>
        /// Bind waits only for the launch and then continues with UnitAsyncFactory; a failed launch
        /// goes to ctxt instead.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn
          Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, UnitAsyncFactory.Instance);
    }

    /// <summary>
    /// Shared continuation that passes the query's array result through unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ImmutableInsightsIdentity : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ImmutableInsightsIdentity() { }

        /// <summary>
        /// Builds the async around a new ConstantInsightsFunc over the same array. ImmutableArray
        /// is a struct holding a reference, so the elements are shared, not copied.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>
          Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight> insights) =>
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>(new ConstantInsightsFunc(insights)
            );

        /// <summary>
        /// One instance serves as the pass-through for every query.
        /// </summary>
        internal static readonly ImmutableInsightsIdentity Instance = new ImmutableInsightsIdentity();
    }
}
