/*
 * Turns each ProceduralGraphServerMessage into a deferred async workflow for the graph server, and
 * supplies the failure and reset workflows that the server depends on. ServerMessageHandler
 * switches on the message tag and copies that case's fields into a step closure. These fields
 * include the reply, the optional stop token, node ids, limits and direction. The step is wrapped
 * in Delay so nothing runs until the workflow starts, and then in a try-with closure tied to the
 * message's reply. For Start, ReplyFailureHandler fails the reply and, unless the error is a
 * status assertion, also reports a server error. ErrorStatusComputation marks the shared status
 * relay Failed, then ResetGraphState clears the graph, index and counters and sets Inactive, which
 * is the status StartGraphComputation requires; StatusExceptionHandler records any exception on
 * that path on the status instead of letting it escape.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using Vallavan.Basis;
using Vallavan.Graph;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using GraphServerAsync;

namespace GraphServerAsync
{
    static partial class AsyncClosures
    {
        /// <summary>
        /// Holds one server and one message, and when invoked with unit returns the workflow that
        /// handles that message. It only builds the workflow: each case pairs a Delay of a step
        /// closure with a try-with wrapper, so no step runs and no status check happens until the
        /// returned async is executed. Both the server and the message are read on every Invoke, so
        /// each call builds a new workflow rather than reusing one.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ServerMessageHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Server that the steps act on. Start and Stop also hand it to their try-with wrapper;
            /// the other cases give their wrapper only the reply and the computation.
            /// </summary>
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            /// <summary>
            /// Message being handled; its Tag picks the switch case, and that case downcasts to the
            /// matching subclass to read its fields.
            /// </summary>
            public global::Vallavan.Graph.ProceduralGraphServerMessage msg;
            /// <summary>
            /// Only stores the two values; all the work is left to Invoke.
            /// </summary>
            internal ServerMessageHandler(global::Vallavan.Graph.ProceduralGraphServer @this, global::Vallavan.Graph.ProceduralGraphServerMessage msg)
            {
                this.@this = @this;
                this.msg = msg;
            }
            /// <summary>
            /// The unit argument is ignored. Every path returns a MakeAsync over a try-with closure
            /// whose protected body is a Delay, so exceptions thrown by a step when it starts are
            /// caught by that case's wrapper rather than by the caller of Invoke.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // The tag and the cast in each case must agree, since each case reads fields that
                // only exist on its own subclass.
                switch (this.msg.Tag)
                {
                    // Start carries a unit reply, an IProgress sink for
                    // CodeGraphStartProgressInfo, and the CodeGraphDetail that
                    // StartGraphComputation checks.
                    case ProceduralGraphServerMessage.Tags.Start:
                        {
                            var startMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.Start)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = startMessage._reply;
                            IProgress<global::Vallavan.Graph.CodeGraphStartProgressInfo> progress = startMessage._progress;
                            global::Vallavan.Graph.CodeGraphDetail graphDetail = startMessage._detail;
                            // Delay keeps StartGraphComputation from running now; its status
                            // assertion and assertProcedural check run only when the workflow
                            // starts, which puts them inside the try-with added on the next line.
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new StartGraphComputation(this.@this, reply, progress, graphDetail));
                            // ReplyTryWithComputation sends any exception from the start step to
                            // ReplyFailureHandler. A status assertion only fails this reply, while
                            // any other exception fails it and also goes to
                            // ReportServerErrorAsync.
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new ReplyTryWithComputation(this.@this, reply, computation));
                        }
                    // Stop carries only a unit reply; its step is DeactivateStep and its wrapper
                    // TryStatusBlock, which, like the Start wrapper, also gets the server.
                    case ProceduralGraphServerMessage.Tags.Stop:
                        {
                            var stopMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.Stop)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = stopMessage._reply;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new DeactivateStep(this.@this, reply));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new TryStatusBlock(this.@this, reply, computation));
                        }
                    // FindNodes answers through the reply with a ChannelReader of int node ids.
                    // The stop token and limit are F# options, which are null when absent, and go
                    // with the origin node and flow direction to StartReaderStep.
                    case ProceduralGraphServerMessage.Tags.FindNodes:
                        {
                            var findNodesMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindNodes)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply = findNodesMessage._reply;
                            FSharpOption<global::System.Threading.CancellationToken> _readerStopToken = findNodesMessage._readerStopToken;
                            int _originNode = findNodesMessage._originNode;
                            FSharpOption<int> _limit = findNodesMessage._limit;
                            global::Vallavan.License.FlowDirection _direction = findNodesMessage._direction;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new StartReaderStep(this.@this, reply, _readerStopToken, _originNode, _limit, _direction));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new ReaderTryBlock(reply, computation));
                        }
                    // FindMinimalNodes takes an FSharpSet of node ids plus a closure direction and
                    // replies with another FSharpSet of ints, so its answer arrives whole rather
                    // than streamed through a channel.
                    case ProceduralGraphServerMessage.Tags.FindMinimalNodes:
                        {
                            var findMinimalNodesMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindMinimalNodes)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Collections.FSharpSet<int>> reply = findMinimalNodesMessage._reply;
                            global::Microsoft.FSharp.Collections.FSharpSet<int> _nodeIds = findMinimalNodesMessage._nodeIds;
                            global::Vallavan.License.FlowDirection _closureDirection = findMinimalNodesMessage._closureDirection;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new FindMinimalNodesScope(this.@this, reply, _nodeIds, _closureDirection));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new NodeIdsReplyTryWith(reply, computation));
                        }
                    // ContextualizeNodes reads its input from a DataStream of node ids and replies
                    // with a ChannelReader of GraphNodePath values; the optional stop token goes
                    // to the step with the stream.
                    case ProceduralGraphServerMessage.Tags.ContextualizeNodes:
                        {
                            var contextualizeMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.ContextualizeNodes)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphNodePath>> reply = contextualizeMessage._reply;
                            FSharpOption<global::System.Threading.CancellationToken> _readerStopToken = contextualizeMessage._readerStopToken;
                            global::Vallavan.Graph.DataStream<int> _nodeStream = contextualizeMessage._nodeStream;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new NodePathStreamScope(this.@this, reply, _readerStopToken, _nodeStream));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new PathReplyTryWith(reply, computation));
                        }
                    // FindGraphAsync has the same inputs as FindNodes plus an optional maximum
                    // depth beside the optional limit, and its channel yields GraphSearchStep
                    // values instead of bare ids.
                    case ProceduralGraphServerMessage.Tags.FindGraphAsync:
                        {
                            var findGraphMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindGraphAsync)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> reply = findGraphMessage._reply;
                            FSharpOption<global::System.Threading.CancellationToken> _readerStopToken = findGraphMessage._readerStopToken;
                            int _originNode = findGraphMessage._originNode;
                            FSharpOption<int> _maxDepth = findGraphMessage._maxDepth;
                            FSharpOption<int> _limit = findGraphMessage._limit;
                            global::Vallavan.License.FlowDirection _direction = findGraphMessage._direction;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new GraphSearchClosure(this.@this, reply, _readerStopToken, _originNode, _maxDepth, _limit, _direction));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new SearchStepReplyTryWith(reply, computation));
                        }
                    // FindImmediateInsightsAsync takes one int base object and replies with a
                    // FrozenDictionary from int keys to FrozenSets of Insight.
                    case ProceduralGraphServerMessage.Tags.FindImmediateInsightsAsync:
                        {
                            var immediateInsightsMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindImmediateInsightsAsync)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply = immediateInsightsMessage._reply;
                            int _baseObject = immediateInsightsMessage._baseObject;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new InsightCompletion(this.@this, reply, _baseObject));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new InsightTryWith(reply, computation));
                        }
                    // Single-query variant: takes an InsightQuery and replies with an
                    // ImmutableArray of Insight instead of a keyed map.
                    case ProceduralGraphServerMessage.Tags.FindImmediateInsightsSingleAsync:
                        {
                            var singleInsightsMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindImmediateInsightsSingleAsync)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> reply = singleInsightsMessage._reply;
                            global::Vallavan.Graph.InsightQuery _query = singleInsightsMessage._query;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new InsightQueryCompletion(this.@this, reply, _query));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new ArrayTryWith(reply, computation));
                        }
                    // Declaration insights take an F# list of int pairs and reply with the same
                    // frozen map shape as FindImmediateInsightsAsync.
                    case ProceduralGraphServerMessage.Tags.FindDeclarationInsightsAsync:
                        {
                            var declarationInsightsMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindDeclarationInsightsAsync)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply = declarationInsightsMessage._reply;
                            global::Microsoft.FSharp.Collections.FSharpList<global::System.ValueTuple<int, int>> _declarations = declarationInsightsMessage._declarations;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new CompleteDeclarationsReply(this.@this, reply, _declarations));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new TryWithReplyFailure(reply, computation));
                        }
                    // The shortest-path case reads the target node first and the source node last.
                    // StreamNodeEdgesUsing receives them in that order with the reply and stop
                    // token between them, so argument order matters when changing either side; the
                    // answer is a ChannelReader of node ids.
                    case ProceduralGraphServerMessage.Tags.FindShortestPathAsync:
                        {
                            var shortestPathMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindShortestPathAsync)this.msg);
                            int _toNode = shortestPathMessage._toNode;
                            global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply = shortestPathMessage._reply;
                            FSharpOption<global::System.Threading.CancellationToken> _readerStopToken = shortestPathMessage._readerStopToken;
                            int _fromNode = shortestPathMessage._fromNode;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new StreamNodeEdgesUsing(this.@this, _toNode, reply, _readerStopToken, _fromNode));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new TryWithChannelReply(reply, computation));
                        }
                    // FindCommitsAsync takes an origin node and an optional stop token, and
                    // CommitsWorkflow produces a ChannelReader of ints for the reply.
                    case ProceduralGraphServerMessage.Tags.FindCommitsAsync:
                        {
                            var commitsMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindCommitsAsync)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply = commitsMessage._reply;
                            FSharpOption<global::System.Threading.CancellationToken> _readerStopToken = commitsMessage._readerStopToken;
                            int _originNode = commitsMessage._originNode;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new CommitsWorkflow(this.@this, reply, _readerStopToken, _originNode));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new ShortestPathTryReply(reply, computation));
                        }
                    // FindRimdAsync adds an int table to the origin node and stop token; its
                    // results stream as RimdingAnalysisResult values.
                    case ProceduralGraphServerMessage.Tags.FindRimdAsync:
                        {
                            var rimdMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindRimdAsync)this.msg);
                            int _table = rimdMessage._table;
                            global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.RimdingAnalysisResult>> reply = rimdMessage._reply;
                            FSharpOption<global::System.Threading.CancellationToken> _readerStopToken = rimdMessage._readerStopToken;
                            int _originNode = rimdMessage._originNode;
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new RimdingWorkflow(this.@this, _table, reply, _readerStopToken, _originNode));
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new RimdingTryReply(reply, computation));
                        }
                    // Every tag not matched above is handled as FindOnPremProcedureUsages, and the
                    // only field read from it is the reply.
                    default:
                        {
                            var onPremMessage = ((global::Vallavan.Graph.ProceduralGraphServerMessage.FindOnPremProcedureUsages)this.msg);
                            global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.OnPremProcedureUsage>> reply = onPremMessage._reply;
                            // The step here is the shared EmptyContinuations.Instance rather than
                            // a per-message closure, so no message fields other than the reply
                            // reach this workflow.
                            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)EmptyContinuations.Instance);
                            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new OnPremTryReply(reply, computation));
                        }
                }
            }
        }
        /// <summary>
        /// Exception filter used by TryWithComputation. It records the exception on the server's
        /// status relay and returns Some of an empty workflow, which marks the exception as
        /// handled, so the guarded workflow finishes normally with unit instead of rethrowing.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StatusExceptionHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
        {
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            internal StatusExceptionHandler(global::Vallavan.Graph.ProceduralGraphServer @this)
            {
                this.@this = @this;
            }
            public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception x)
            {
                // Runs for every exception caught on the failure path, including one thrown while
                // setting the Failed status or while resetting the graph.
                this.@this.status.addException(x);
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }
        /// <summary>
        /// Runs a unit workflow under StatusExceptionHandler. ErrorStatusComputation uses it so
        /// that an exception from the failure-and-reset steps is recorded on the status rather than
        /// surfacing to whoever runs the workflow.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TryWithComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            internal TryWithComputation(global::Vallavan.Graph.ProceduralGraphServer @this, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
            {
                this.@this = @this;
                this.computation = computation;
            }
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new StatusExceptionHandler(this.@this));
            }
        }
        /// <summary>
        /// Entry point of the failure path. Given an optional exception, it builds a workflow that
        /// marks the server Failed, resets it, and keeps that whole sequence inside
        /// TryWithComputation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ErrorStatusComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            /// <summary>
            /// Null here is F# None, meaning the failure has no exception attached; Some carries
            /// the exception on to the status.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Exception> error;
            internal ErrorStatusComputation(global::Vallavan.Graph.ProceduralGraphServer @this, global::Microsoft.FSharp.Core.FSharpOption<global::System.Exception> error)
            {
                this.@this = @this;
                this.error = error;
            }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Delay defers FailureStatusComputation, so the status changes happen when the
                // workflow runs inside the try-with, not while the workflow is being built.
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new FailureStatusComputation(this.@this, this.error));
                return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new TryWithComputation(this.@this, computation));
            }
        }
        /// <summary>
        /// Continuation that ignores its unit input and returns the workflow it was given. This
        /// lets an already-built async serve as the second half of BindComputation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConstantComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
            {
                this.computation2 = computation2;
            }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                return this.computation2;
            }
        }
        /// <summary>
        /// Runs computation1, then calls part2 with its unit result and runs the async that part2
        /// returns. If computation1 throws, part2 is never called and the exception goes to the
        /// enclosing handler.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BindComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
            }
        }
        /// <summary>
        /// Sets the status to Failed, attaching the exception when there is one, and then runs
        /// ResetGraphState. The order matters: the failure is recorded first, and the reset that
        /// follows ends with the status set to Inactive.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FailureStatusComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Exception> error;
            internal FailureStatusComputation(global::Vallavan.Graph.ProceduralGraphServer @this, global::Microsoft.FSharp.Core.FSharpOption<global::System.Exception> error)
            {
                this.@this = @this;
                this.error = error;
            }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                FSharpAsync<Unit> computation1;
                // F# None is null at this level, so a null check separates a failure without an
                // exception from one that carries it.
                if (this.error == null)
                {
                    this.@this.status.Set(CodeGraphStatus.Failed, null, null);
                    computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    FSharpOption<Exception> someError = this.error;
                    Exception e = someError.Value;
                    // The exception is rewrapped in a new Some for Set; the third argument is null
                    // in both branches.
                    this.@this.status.Set(CodeGraphStatus.Failed, FSharpOption<Exception>.Some(e), null);
                    computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // In both branches the status has already been set when this Invoke runs;
                // computation1 is just an empty workflow that gives the bind its first half.
                FSharpAsync<Unit> computation1_1 = computation1;
                // The reset is delayed and wrapped in ConstantComputation, so ResetGraphState runs
                // only after computation1 completes within the bind.
                FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new ResetGraphState(this.@this));
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = (FSharpFunc<Unit, FSharpAsync<Unit>>)new ConstantComputation(computation2);
                return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new BindComputation(computation1_1, part2));
            }
        }
        /// <summary>
        /// Returns the server to an empty Inactive state: it drops the graph index and the
        /// procedural graph, zeroes both counters, and only then sets the status.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ResetGraphState : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            internal ResetGraphState(global::Vallavan.Graph.ProceduralGraphServer @this)
            {
                this.@this = @this;
            }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Both graph references are cleared before the status changes, so by the time the
                // status reads Inactive the server holds neither the index nor the graph.
                this.@this.codeGraphIndex = null;
                this.@this.proceduralGraph = null;
                global::Vallavan.Graph.CodeGraphCounter counter = this.@this.counter;
                // Interlocked.Exchange writes each zero atomically with respect to other
                // Interlocked operations on the same counter fields. The node count is reset
                // before the edge count, and the two resets are separate operations.
                int value = Interlocked.Exchange(ref counter.nodeCount, 0);
                value = Interlocked.Exchange(ref counter.edgeCount, 0);
                // Inactive is exactly the status StartGraphComputation asserts, so after this
                // reset a new Start message can pass its check.
                this.@this.status.Set(CodeGraphStatus.Inactive, null, null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        /// <summary>
        /// Exception filter for the Start workflow, bound to the Start message's reply. Every
        /// exception is passed to reply.Fail. A CodeGraphServiceStatusAssertionException stops
        /// there with an empty workflow; any other exception is also handed to
        /// ReportServerErrorAsync, and that workflow is chained through ChainUnit. It always
        /// returns Some, so the exception is treated as handled and does not propagate past the
        /// try-with.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReplyFailureHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
        {
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
            internal ReplyFailureHandler(global::Vallavan.Graph.ProceduralGraphServer @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply)
            {
                this.@this = @this;
                this.reply = reply;
            }
            public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception x)
            {
                FSharpAsync<Unit> computation;
                // The type test splits expected state errors, such as a Start while the server is
                // not Inactive, from unexpected ones. Only the unexpected ones are reported to the
                // server.
                if (x is CodeGraphServiceStatusAssertionException assertionException)
                {
                    CodeGraphServiceStatusAssertionException caoex = assertionException;
                    reply.Fail((Exception)caoex);
                    computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    Exception ex = x;
                    reply.Fail(ex);
                    // The server-side report is built only after the reply has been failed, so the
                    // sender's reply is failed first and ReportServerErrorAsync runs afterward,
                    // when the workflow returned below executes.
                    FSharpAsync<Unit> computation_1 = global::App.Comparison.ProceduralGraphMessageOps.ReportServerErrorAsync(this.@this, FSharpOption<Exception>.Some(ex));
                    computation = AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new ChainUnit(computation_1));
                }
                return FSharpOption<FSharpAsync<Unit>>.Some(computation);
            }
        }
        /// <summary>
        /// Guards the Start step with ReplyFailureHandler, binding that handler to the server and
        /// to this message's reply.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReplyTryWithComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            internal ReplyTryWithComputation(global::Vallavan.Graph.ProceduralGraphServer @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
            {
                this.@this = @this;
                this.reply = reply;
                this.computation = computation;
            }
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                // The handler is created per invocation with the same server and reply, so each
                // run of the workflow fails only its own message's reply.
                return AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new ReplyFailureHandler(this.@this, this.reply));
            }
        }
        /// <summary>
        /// Start step: it checks preconditions synchronously when the delayed workflow starts, then
        /// registers a cancellation handler and continues in BindDisposable with the Start inputs.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StartGraphComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
            public IProgress<global::Vallavan.Graph.CodeGraphStartProgressInfo> progress;
            public global::Vallavan.Graph.CodeGraphDetail graphDetail;
            internal StartGraphComputation(global::Vallavan.Graph.ProceduralGraphServer @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply, IProgress<global::Vallavan.Graph.CodeGraphStartProgressInfo> progress, global::Vallavan.Graph.CodeGraphDetail graphDetail)
            {
                this.@this = @this;
                this.reply = reply;
                this.progress = progress;
                this.graphDetail = graphDetail;
            }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Reads the status relay once; its current status field is compared against the
                // expected value below.
                global::Vallavan.Graph.CodeGraphStatusRelay statusRelay = this.@this.status;
                CodeGraphStatus expectedStatus = CodeGraphStatus.Inactive;
                // If the status is not Inactive, Assert raises a
                // CodeGraphServiceStatusAssertionException, which ReplyFailureHandler turns into a
                // failed reply without reporting a server error.
                CodeGraphServiceStatusAssertionException.Assert(expectedStatus, statusRelay.status);
                // The graph detail is checked only after the status check passes, so a Start on a
                // server that is not Inactive fails on status before the detail is looked at.
                this.@this.assertProcedural(this.graphDetail);
                // FSharpAsync.OnCancel builds a workflow that registers StartGraphJob to run if
                // this workflow is cancelled. The IDisposable it produces removes that
                // registration when disposed.
                FSharpAsync<IDisposable> onCancel = FSharpAsync.OnCancel((FSharpFunc<Unit, Unit>)new StartGraphJob(this.@this));
                // BindDisposable gets the OnCancel workflow together with the server, reply,
                // progress sink and detail, and continues the start from there.
                return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new BindDisposable(this.@this, this.reply, this.progress, this.graphDetail, onCancel));
            }
        }
        [global::System.Serializable]
        internal sealed partial class ProvisioningScope : global::Microsoft.FSharp.Core.FSharpFunc<global::System.IDisposable, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Captures the server and the Start inputs for a function whose argument is an
            /// IDisposable, the same type that the OnCancel workflow in StartGraphComputation
            /// yields.
            /// </summary>
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            /// <summary>
            /// Unit reply of the Start message that this scope was created for.
            /// </summary>
            public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
            /// <summary>
            /// Sink for CodeGraphStartProgressInfo updates, carried over unchanged from the Start
            /// message.
            /// </summary>
            public IProgress<global::Vallavan.Graph.CodeGraphStartProgressInfo> progress;
            /// <summary>
            /// CodeGraphDetail from the Start message, the same value StartGraphComputation checked
            /// with assertProcedural.
            /// </summary>
            public global::Vallavan.Graph.CodeGraphDetail graphDetail;
            /// <summary>
            /// Only stores the four captured values.
            /// </summary>
            internal ProvisioningScope(global::Vallavan.Graph.ProceduralGraphServer @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply, IProgress<global::Vallavan.Graph.CodeGraphStartProgressInfo> progress, global::Vallavan.Graph.CodeGraphDetail graphDetail)
            {
                this.@this = @this;
                this.reply = reply;
                this.progress = progress;
                this.graphDetail = graphDetail;
            }
        }
    }
}
