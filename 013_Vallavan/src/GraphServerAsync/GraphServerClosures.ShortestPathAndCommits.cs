/*
 * Serves three streaming graph requests as F# async continuation objects: the shortest path
 * between two nodes, the commits found from an origin node, and Rimding analysis rows from a
 * SPARQL query. Each request follows the same chain. A ChannelStep checks that the service is
 * Active, opens an unbounded channel and starts a background child that pumps an async sequence
 * into it and then completes the writer. A Bind waits only for that start, and then a ReplyOk
 * hands the channel's reader to the caller. The TryWith classes run the computation they wrap
 * under a handler that turns any exception into reply.Fail and treats it as handled.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Graph.Server;
using Vallavan.Graph.Sparql;

namespace GraphServerAsync
{
    internal static partial class GraphServerClosures
    {
        internal sealed partial class FrozenInsightsReturn : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
        {
            /// <summary>
            /// Completes the activation at once with the held map of frozen insight sets keyed by
            /// int, so the awaiting continuation receives it without any further async work.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>> ctxt)
            {
                return AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Exception filter for the shortest-path request: it fails the caller's reply with the
        /// exception and then lets the async finish normally.
        /// </summary>
        internal sealed class ShortestPathFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public Reply<ChannelReader<int>> reply;

            internal ShortestPathFailureHandler(Reply<ChannelReader<int>> reply)
            {
                this.reply = reply;
            }

            /// <summary>
            /// Returning Some marks the exception as handled, so the async continues as a completed
            /// no-op instead of rethrowing; returning None would have let the exception propagate
            /// past the reply.
            /// </summary>
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception exn)
            {
                reply.Fail(exn);
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Runs the wrapped computation under ShortestPathFailureHandler, so an exception anywhere
        /// in that computation reaches the shortest-path reply as Fail rather than escaping the
        /// async.
        /// </summary>
        internal sealed class ShortestPathTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<ChannelReader<int>> reply;
            public FSharpAsync<Unit> computation;

            internal ShortestPathTryWith(Reply<ChannelReader<int>> reply, FSharpAsync<Unit> computation)
            {
                this.reply = reply;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new ShortestPathFailureHandler(reply));
            }
        }

        /// <summary>
        /// Captured request state for one shortest-path call: the service, both end nodes, the
        /// requested detail, the optional reader stop token and the reply to answer.
        /// </summary>
        internal sealed class ShortestPathChannelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public int toNode;
            public Reply<ChannelReader<int>> reply;
            public FSharpOption<CancellationToken> readerStopToken;
            public int fromNode;
            public CodeGraphDetail detail;
            internal ShortestPathChannelStep(GraphServerService @this, int toNode, Reply<ChannelReader<int>> reply, FSharpOption<CancellationToken> readerStopToken, int fromNode, CodeGraphDetail detail) { this.@this = @this; this.toNode = toNode; this.reply = reply; this.readerStopToken = readerStopToken; this.fromNode = fromNode; this.detail = detail; }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The assertion throws on any status other than Active, before any channel, client
                // call or background work has been created.
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, @this.status.status);
                // An unbounded channel means the background writer never waits on a slow or absent
                // reader; items queue until they are read.
                var chan = Channel.CreateUnbounded<int>();
                // Caps the caller's requested detail with the limit from the service's activation
                // data before the request reaches the graph client.
                var limitedDetail = @this.activationData.Value.shortestPathDetailLimit.Limit(detail);
                var eachChildNodeAsyncSeq = @this.graphClient.Value.GetShortestPathAsync(fromNode, toNode, limitedDetail);
                // A missing stop token (None, which F# represents as null) maps to
                // CancellationToken.None, so only a supplied token can stop the sequence early
                // from the reader's side.
                var cancelableBySeq = Vallavan.Basis.AsyncSeq.alsoCancelableBy<int>(readerStopToken == null ? CancellationToken.None : readerStopToken.Value, eachChildNodeAsyncSeq);
                var osChanWriter = chan.Writer;
                // The pump writes each path node into the channel, and withCompletion then
                // completes the writer, which lets a reader's loop end once the path is exhausted.
                var fCompletedOsChanWriter = Vallavan.Basis.ChannelWriter.withCompletion<int>(osChanWriter, Vallavan.Basis.AsyncSeq.writeToChannel<int>(osChanWriter, cancelableBySeq));
                // StartChild launches the pump in the background, and Ignore drops the handle that
                // would await it. This step therefore ends as soon as the pump starts, not when it
                // finishes, and errors raised inside the pump are not rethrown here.
                var childOsWriterStarted = FSharpAsync.Ignore(FSharpAsync.StartChild(fCompletedOsChanWriter, null));

                // The reply waits until the pump has started, so the reader that is handed out has
                // a producer behind it.
                return AsyncPrimitives.MakeAsync<Unit>(new ShortestPathBind(reply, chan, childOsWriterStarted));
            }
        }

        internal sealed class ShortestPathReplyOk : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Reply<ChannelReader<int>> reply;
            public Channel<int> channel;

            internal ShortestPathReplyOk(Reply<ChannelReader<int>> reply, Channel<int> channel)
            {
                this.reply = reply;
                this.channel = channel;
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg43)
            {
                // Only the reader side leaves this class; the writer stays with the background
                // pump, so the caller can consume the channel but cannot write to it or complete
                // it.
                reply.Ok(channel.Reader);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed class ShortestPathBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<ChannelReader<int>> reply;
            public Channel<int> channel;
            public FSharpAsync<Unit> computation;

            internal ShortestPathBind(Reply<ChannelReader<int>> reply, Channel<int> channel, FSharpAsync<Unit> computation)
            {
                this.reply = reply;
                this.channel = channel;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Runs the start-the-pump computation first and continues into ShortestPathReplyOk
                // only if it succeeds; if starting throws, reply.Ok is never called.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ShortestPathReplyOk(reply, channel));
            }
        }

        /// <summary>
        /// Exception filter for the commits request, with the same handled-after-Fail behaviour as
        /// the shortest-path filter.
        /// </summary>
        internal sealed class CommitsFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public Reply<ChannelReader<int>> reply;

            internal CommitsFailureHandler(Reply<ChannelReader<int>> reply)
            {
                this.reply = reply;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception exn)
            {
                reply.Fail(exn);
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        internal sealed class CommitsTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<ChannelReader<int>> reply;
            public FSharpAsync<Unit> computation;

            internal CommitsTryWith(Reply<ChannelReader<int>> reply, FSharpAsync<Unit> computation)
            {
                this.reply = reply;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Wraps the commits computation so that its exceptions become a failed reply
                // instead of a faulted async.
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new CommitsFailureHandler(reply));
            }
        }

        internal sealed class CommitsChannelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public Reply<ChannelReader<int>> reply;
            public FSharpOption<CancellationToken> readerStopToken;
            public int originNode;
            internal CommitsChannelStep(GraphServerService @this, Reply<ChannelReader<int>> reply, FSharpOption<CancellationToken> readerStopToken, int originNode) { this.@this = @this; this.reply = reply; this.readerStopToken = readerStopToken; this.originNode = originNode; }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Rejects the request unless the service is Active, before the channel or the
                // graph query is created.
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, @this.status.status);
                var chan = Channel.CreateUnbounded<int>();
                // Commits are searched from originNode, with a second sequence that
                // FindPackCommitsAsyncSeq builds for this service; unlike the shortest-path step,
                // no detail limit is applied.
                var eachChildNodeAsyncSeq = @this.graphClient.Value.FindCommitsAsync(originNode, App.Comparison.GraphServerMessageOps.FindPackCommitsAsyncSeq(@this, null));
                var cancelableBySeq = Vallavan.Basis.AsyncSeq.alsoCancelableBy<int>(readerStopToken == null ? CancellationToken.None : readerStopToken.Value, eachChildNodeAsyncSeq);
                var osChanWriter = chan.Writer;
                var fCompletedOsChanWriter = Vallavan.Basis.ChannelWriter.withCompletion<int>(osChanWriter, Vallavan.Basis.AsyncSeq.writeToChannel<int>(osChanWriter, cancelableBySeq));
                // As with shortest path, only the start of the pump is awaited, so the reply can
                // go out while commits are still being written.
                var childOsWriterStarted = FSharpAsync.Ignore(FSharpAsync.StartChild(fCompletedOsChanWriter, null));

                return AsyncPrimitives.MakeAsync<Unit>(new CommitsBind(reply, chan, childOsWriterStarted));
            }
        }

        internal sealed class CommitsReplyOk : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Reply<ChannelReader<int>> reply;
            public Channel<int> channel;

            internal CommitsReplyOk(Reply<ChannelReader<int>> reply, Channel<int> channel)
            {
                this.reply = reply;
                this.channel = channel;
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg45)
            {
                reply.Ok(channel.Reader);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed class CommitsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<ChannelReader<int>> reply;
            public Channel<int> channel;
            public FSharpAsync<Unit> computation;

            internal CommitsBind(Reply<ChannelReader<int>> reply, Channel<int> channel, FSharpAsync<Unit> computation)
            {
                this.reply = reply;
                this.channel = channel;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // The commits reader is replied only after the pump's start succeeds.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new CommitsReplyOk(reply, channel));
            }
        }

        internal sealed class RimdingFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public Reply<ChannelReader<RimdingAnalysisResult>> reply;

            internal RimdingFailureHandler(Reply<ChannelReader<RimdingAnalysisResult>> reply)
            {
                this.reply = reply;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception exn)
            {
                // Fails the Rimding reply with the exception and reports it as handled, so the
                // async completes normally.
                reply.Fail(exn);
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        internal sealed class RimdingTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<ChannelReader<RimdingAnalysisResult>> reply;
            public FSharpAsync<Unit> computation;

            internal RimdingTryWith(Reply<ChannelReader<RimdingAnalysisResult>> reply, FSharpAsync<Unit> computation)
            {
                this.reply = reply;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new RimdingFailureHandler(reply));
            }
        }

        /// <summary>
        /// Captured request state for one Rimding call; table and originNode are both inputs to the
        /// SPARQL query text.
        /// </summary>
        internal sealed class RimdingChannelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public int table;
            public Reply<ChannelReader<RimdingAnalysisResult>> reply;
            public FSharpOption<CancellationToken> readerStopToken;
            public int originNode;
            internal RimdingChannelStep(GraphServerService @this, int table, Reply<ChannelReader<RimdingAnalysisResult>> reply, FSharpOption<CancellationToken> readerStopToken, int originNode) { this.@this = @this; this.table = table; this.reply = reply; this.readerStopToken = readerStopToken; this.originNode = originNode; }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, @this.status.status);
                var chan = Channel.CreateUnbounded<RimdingAnalysisResult>();
                // Builds the SPARQL text from originNode and table and requests rows deserialized
                // as JsonShapes.Rimding, using the service's default JSON options.
                var queryAsyncSeq = @this.sparqlClient.Value.ExecuteSparqlJsonAsyncSeq<JsonShapes.Rimding>(SparqlQueries.getProceduralRimdingSparql(originNode, table), FSharpOption<JsonSerializerOptions>.Some(@this.defaultJsonSerializerOptions));
                // delay defers building the row-mapping pipeline until the sequence is first
                // enumerated, which happens inside the background pump.
                var stream = FSharp.Control.AsyncSeq.delay<RimdingAnalysisResult>(new RimdingQuerySource(queryAsyncSeq));
                var cancelabled = Vallavan.Basis.AsyncSeq.alsoCancelableBy<RimdingAnalysisResult>(readerStopToken == null ? CancellationToken.None : readerStopToken.Value, stream);
                var writer = chan.Writer;
                var completedWriter = Vallavan.Basis.ChannelWriter.withCompletion<RimdingAnalysisResult>(writer, Vallavan.Basis.AsyncSeq.writeToChannel<RimdingAnalysisResult>(writer, cancelabled));
                var writerTask = FSharpAsync.Ignore(FSharpAsync.StartChild(completedWriter, null));
                // The same start-then-reply order as the other two requests applies here.
                return AsyncPrimitives.MakeAsync<Unit>(new RimdingBind(reply, chan, writerTask));
            }
        }

        /// <summary>
        /// Maps one SPARQL row to exactly one RimdingAnalysisResult or throws; it keeps no state,
        /// so the single shared Instance serves every row.
        /// </summary>
        internal sealed class RimdingRowMapper : FSharpFunc<JsonShapes.Rimding, IAsyncEnumerable<RimdingAnalysisResult>>
        {
            internal RimdingRowMapper()
            {
            }

            public override IAsyncEnumerable<RimdingAnalysisResult> Invoke(JsonShapes.Rimding tempResult)
            {
                var uid = tempResult.nodeUri;
                var label = tempResult.labelUri;
                // Both URIs must parse. For example, a row whose node URI parses but whose label
                // URI does not falls through to the throw, and so does a row whose node URI fails.
                var nodeIndex = RdfUriActivePatterns.TryParseNodeIndex(uid);
                if (nodeIndex.IsSome)
                {
                    var nodeLabel = RdfUriActivePatterns.TryParseNodeLabel(label);
                    if (nodeLabel.IsSome)
                    {
                        return FSharp.Control.AsyncSeq.singleton<RimdingAnalysisResult>(new RimdingAnalysisResult(nodeIndex.Item, nodeLabel.Item));
                    }
                }
                // The exception is raised while the background pump enumerates rows, after the
                // reader may already have been handed out, so what the reader sees then depends on
                // how the pump ends the channel rather than on reply.Fail.
                throw new CodeGraphServiceException("Unknown SPARQL result shape", null);
            }

            internal static readonly RimdingRowMapper Instance = new RimdingRowMapper();
        }

        internal sealed class RimdingQuerySource : FSharpFunc<Unit, IAsyncEnumerable<RimdingAnalysisResult>>
        {
            public IAsyncEnumerable<JsonShapes.Rimding> queryAsyncSeq;

            internal RimdingQuerySource(IAsyncEnumerable<JsonShapes.Rimding> queryAsyncSeq)
            {
                this.queryAsyncSeq = queryAsyncSeq;
            }

            public override IAsyncEnumerable<RimdingAnalysisResult> Invoke(Unit unitVar)
            {
                // collect flattens the one-element sequence produced for each row, which gives a
                // one-to-one mapping from query rows to results in row order; the first malformed
                // row stops the stream.
                return FSharp.Control.AsyncSeq.collect<JsonShapes.Rimding, RimdingAnalysisResult>(RimdingRowMapper.Instance, queryAsyncSeq);
            }
        }

        internal sealed class RimdingReplyOk : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Reply<ChannelReader<RimdingAnalysisResult>> reply;
            public Channel<RimdingAnalysisResult> channel;

            internal RimdingReplyOk(Reply<ChannelReader<RimdingAnalysisResult>> reply, Channel<RimdingAnalysisResult> channel)
            {
                this.reply = reply;
                this.channel = channel;
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg48)
            {
                // Hands the Rimding result reader to the caller once the pump has started.
                reply.Ok(channel.Reader);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed class RimdingBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<ChannelReader<RimdingAnalysisResult>> reply;
            public Channel<RimdingAnalysisResult> channel;
            public FSharpAsync<Unit> computation;

            internal RimdingBind(Reply<ChannelReader<RimdingAnalysisResult>> reply, Channel<RimdingAnalysisResult> channel, FSharpAsync<Unit> computation)
            {
                this.reply = reply;
                this.channel = channel;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Awaits the pump start and only on success continues into RimdingReplyOk.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new RimdingReplyOk(reply, channel));
            }
        }

        internal sealed partial class FailReplyHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            /// <summary>
            /// The reply this exception handler is bound to; it is typed for a reader of
            /// OnPremProcedureUsage values.
            /// </summary>
            public Reply<ChannelReader<OnPremProcedureUsage>> reply;
        }
    }
}
