/*
 * These closures carry the service's stop and stream requests as F# async steps, each starting
 * with a check that the shared service status is Active. Stop sets Deactivating and awaits the
 * state reset. The next step sets Inactive and only then answers the requester. A stream request
 * builds an unbounded channel and starts a child that writes the query or graph-server results
 * into it, handing the reader out without waiting for the writing to end. ReaderTryWith wraps such
 * a computation so that an exception raised inside it is passed to the requester through Fail
 * instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Graph.Server;
using Vallavan.Graph.Sparql;

namespace GraphServerAsync
{
    internal static partial class GraphServerClosures
    {
        /// <summary>
        /// Stop: the service must be Active. It goes Deactivating, the server process, clients and
        /// temp files are dropped, then it is Inactive and the requester is answered.
        /// </summary>
        [Serializable]
        internal sealed class DeactivateGraphClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public Reply<Unit> reply;
            public IProgress<ProgressInfo> progress;
            internal DeactivateGraphClosure(GraphServerService @this, Reply<Unit> reply, IProgress<ProgressInfo> progress) { this.@this = @this; this.reply = reply; this.progress = progress; }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The check runs before the status is changed, so a service in any other state is
                // left as it was.
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, @this.status.status);
                @this.status.Set(CodeGraphStatus.Deactivating, null, null);
                // A null progress is replaced by a fresh Progress with no handler, so the reset
                // always gets a reporter even when no one listens.
                var deactivate = @this.DeactivateAndResetStateAsync(progress ?? new Progress<ProgressInfo>());
                // Bind runs InactiveReplyStep only after the reset finishes; an exception from the
                // reset skips it, so neither Inactive nor the reply is reached on this path.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(deactivate, new InactiveReplyStep(@this, reply));
            }
        }

        /// <summary>
        /// Continuation after the reset: the status becomes Inactive before Ok is sent, so a
        /// requester acting on the reply already sees Inactive.
        /// </summary>
        [Serializable]
        internal sealed class InactiveReplyStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public Reply<Unit> reply;
            internal InactiveReplyStep(GraphServerService @this, Reply<Unit> reply) { this.@this = @this; this.reply = reply; }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                @this.status.Set(CodeGraphStatus.Inactive, null, null);
                reply.Ok(null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// FindNodes: the flows query (in or out, at the detail the graph holds) runs on the SPARQL
        /// endpoint; the node of each row is written to an unbounded channel by a child, and the
        /// requester gets its reader once the child is started.
        /// </summary>
        [Serializable]
        internal sealed class StreamFlowsClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public Reply<ChannelReader<int>> reply;
            public FSharpOption<CancellationToken> readerStopToken;
            public int originNode;
            public FSharpOption<int> limit;
            public Vallavan.License.FlowDirection direction;
            public CodeGraphDetail detail;
            internal StreamFlowsClosure(GraphServerService @this, Reply<ChannelReader<int>> reply, FSharpOption<CancellationToken> readerStopToken, int originNode, FSharpOption<int> limit, Vallavan.License.FlowDirection direction, CodeGraphDetail detail)
            {
                this.@this = @this; this.reply = reply; this.readerStopToken = readerStopToken; this.originNode = originNode;
                this.limit = limit; this.direction = direction; this.detail = detail;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, @this.status.status);
                // Unbounded, so the writing child never waits on a slow reader.
                var chan = System.Threading.Channels.Channel.CreateUnbounded<int>();
                // The row cap comes from the detail limit that the activation data holds for the
                // requested detail, alongside the caller's optional limit.
                var sparql = SparqlQueries.getFlowsSparql(originNode, direction, limit, @this.activationData.Value.Detail.Limit(detail));
                var rows = @this.sparqlClient.Value.ExecuteSparqlJsonAsyncSeq<JsonElement>(sparql, FSharpOption<JsonSerializerOptions>.Some(@this.defaultJsonSerializerOptions));
                // Rows are turned into node numbers lazily as the sequence is read, one row at a
                // time.
                var nodes = FSharp.Control.AsyncSeq.map(FlowRowNode.Instance, rows);
                // An F# None option is null here, so with no stop token the stream ends only when
                // the rows run out.
                var cancelable = Vallavan.Basis.AsyncSeq.alsoCancelableBy(readerStopToken == null ? CancellationToken.None : readerStopToken.Value, nodes);
                // The write of the cancelable sequence into the writer is wrapped by
                // withCompletion, which is given the same writer.
                var writer = Vallavan.Basis.ChannelWriter.withCompletion(chan.Writer, Vallavan.Basis.AsyncSeq.writeToChannel(chan.Writer, cancelable));
                // StartChild starts the writer and Ignore drops its completion handle, so the
                // reply step does not wait for the writing to finish. The reply, channel and
                // started child are passed on together.
                return AsyncPrimitives.MakeAsync(new ShortestPathBind(reply, chan, FSharpAsync.Ignore(FSharpAsync.StartChild(writer, null))));
            }
        }

        /// <summary>The node of a flows query row (its flowResult URI); any other row shape stops the stream.</summary>
        [Serializable]
        internal sealed class FlowRowNode : FSharpFunc<JsonElement, int>
        {
            /// <summary>
            /// Stateless, so one shared instance serves every row.
            /// </summary>
            internal static readonly FlowRowNode Instance = new FlowRowNode();

            public override int Invoke(JsonElement row)
            {
                // A row whose flowResult property is a string is parsed for a node index. A
                // missing property or a non-string value gives ValueNone, as does a string that
                // does not parse.
                var node = row.TryGetProperty("flowResult", out var uri) && uri.ValueKind == JsonValueKind.String
                    ? RdfUriActivePatterns.TryParseNodeIndex(uri.GetString())
                    : FSharpValueOption<int>.ValueNone;
                // This throws inside the mapping, so the error surfaces in the writing child after
                // the reader may already have been handed out, ending the stream at that row.
                return node.IsSome ? node.Item : throw new CodeGraphServiceException("Unknown SPARQL result shape", null);
            }
        }

        /// <summary>
        /// ContextualizeNodes: the graph server answers the path of every node of the stream; the
        /// paths are written to a channel by a child and the requester gets its reader.
        /// </summary>
        [Serializable]
        internal sealed class StreamNodePathsClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public Reply<ChannelReader<GraphNodePath>> reply;
            public FSharpOption<CancellationToken> readerStopToken;
            public DataStream<int> nodeStream;
            internal StreamNodePathsClosure(GraphServerService @this, Reply<ChannelReader<GraphNodePath>> reply, FSharpOption<CancellationToken> readerStopToken, DataStream<int> nodeStream)
            {
                this.@this = @this; this.reply = reply; this.readerStopToken = readerStopToken; this.nodeStream = nodeStream;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The same Active check as the other requests; nothing is created if it fails.
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, @this.status.status);
                var chan = System.Threading.Channels.Channel.CreateUnbounded<GraphNodePath>();
                // The incoming node stream is passed to the graph client as a whole. The reader's
                // stop token, or CancellationToken.None when it is absent, can end the path
                // sequence early.
                var paths = Vallavan.Basis.AsyncSeq.alsoCancelableBy(readerStopToken == null ? CancellationToken.None : readerStopToken.Value, @this.graphClient.Value.GetNodePathsAsync(nodeStream));
                var writer = Vallavan.Basis.ChannelWriter.withCompletion(chan.Writer, Vallavan.Basis.AsyncSeq.writeToChannel(chan.Writer, paths));
                // The child starts and is not awaited; its failures stay inside the writer, not in
                // this step.
                var started = FSharpAsync.Ignore(FSharpAsync.StartChild(writer, null));
                // The reader goes out only after StartChild returns, that is once the writing has
                // begun.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(started, new ReaderReply<GraphNodePath>(reply, chan));
            }
        }

        /// <summary>Answers the requester with the channel's reader.</summary>
        [Serializable]
        internal sealed class ReaderReply<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Reply<ChannelReader<T>> reply;
            public Channel<T> channel;
            internal ReaderReply(Reply<ChannelReader<T>> reply, Channel<T> channel) { this.reply = reply; this.channel = channel; }

            /// <summary>
            /// The reply always carries the channel's reader, never the channel itself, so the
            /// requester cannot write to or complete it.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                reply.Ok(channel.Reader);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>A failure before the reader is handed out goes to the requester; it counts as handled.</summary>
        [Serializable]
        internal sealed class ReaderFailureHandler<T> : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public Reply<ChannelReader<T>> reply;
            internal ReaderFailureHandler(Reply<ChannelReader<T>> reply) { this.reply = reply; }

            /// <summary>
            /// Fail answers the requester with the exception itself, unchanged.
            /// </summary>
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
            {
                reply.Fail(x);
                // Returning Some tells TryWith the exception is handled, so the wrapped
                // computation ends normally instead of rethrowing it.
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Runs the computation under TryWith with a ReaderFailureHandler for the same reply. A
        /// requester whose computation throws gets Fail rather than being left without an answer.
        /// </summary>
        [Serializable]
        internal class ReaderTryWith<T> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<ChannelReader<T>> reply;
            public FSharpAsync<Unit> computation;
            internal ReaderTryWith(Reply<ChannelReader<T>> reply, FSharpAsync<Unit> computation) { this.reply = reply; this.computation = computation; }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.TryWith(ctxt, computation, new ReaderFailureHandler<T>(reply));
        }

        /// <summary>
        /// Fixes the element type to int for node streams.
        /// </summary>
        [Serializable]
        internal sealed class ReaderTryWithClosure : ReaderTryWith<int>
        {
            internal ReaderTryWithClosure(Reply<ChannelReader<int>> reply, FSharpAsync<Unit> computation) : base(reply, computation) { }
        }

        /// <summary>
        /// Fixes the element type to GraphNodePath for path streams.
        /// </summary>
        [Serializable]
        internal sealed class NodePathReaderTryWithClosure : ReaderTryWith<GraphNodePath>
        {
            internal NodePathReaderTryWithClosure(Reply<ChannelReader<GraphNodePath>> reply, FSharpAsync<Unit> computation) : base(reply, computation) { }
        }

        /// <summary>
        /// Fixes the element type to GraphSearchStep for search-step streams.
        /// </summary>
        [Serializable]
        internal sealed class SearchStepReaderTryWithClosure : ReaderTryWith<GraphSearchStep>
        {
            internal SearchStepReaderTryWithClosure(Reply<ChannelReader<GraphSearchStep>> reply, FSharpAsync<Unit> computation) : base(reply, computation) { }
        }
    }
}
