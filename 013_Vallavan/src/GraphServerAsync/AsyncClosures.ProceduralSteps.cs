/*
 * Holds the steps a procedural graph server runs for its requests, each a function object that
 * captures the server and the requester's reply. Start binds a cancellation registration into
 * ProvisioningScope. Stop asserts that the server is Active, clears both graphs and replies.
 * FindNodes asserts Active, streams nodes from a client into an unbounded channel on a child
 * async, and replies with the reader. The le step picks the start nodes for an object's immediate
 * insight search. The try/with wrappers send failures to the reply and then end normally, so the
 * wrapped computation finishes with unit instead of failing.
 */
using System;
using System.Collections.Frozen;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.Graph;
using Vallavan.Graph.Server;

namespace GraphServerAsync
{
    static partial class AsyncClosures
    {
        /// <summary>Cancellation handler of Start: reports a server error, started on its own.</summary>
        [Serializable]
        internal sealed class StartGraphJob : FSharpFunc<Unit, Unit>
        {
            public ProceduralGraphServer @this;
            internal StartGraphJob(ProceduralGraphServer @this) { this.@this = @this; }
            public override Unit Invoke(Unit unitVar)
            {
                // Passing null as the cancellation token means F# None, so the report runs under
                // the default token and Start returns at once without waiting for it.
                FSharpAsync.Start(App.Comparison.ProceduralGraphMessageOps.ReportServerErrorAsync(@this, null), null);
                // Unit is represented as null.
                return null;
            }
        }

        /// <summary>Binds the cancellation registration and hands it to ProvisioningScope.</summary>
        [Serializable]
        internal sealed class BindDisposable : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public ProceduralGraphServer @this;
            public Reply<Unit> reply;
            public IProgress<CodeGraphStartProgressInfo> progress;
            public CodeGraphDetail graphDetail;
            public FSharpAsync<IDisposable> computation;
            internal BindDisposable(ProceduralGraphServer @this, Reply<Unit> reply, IProgress<CodeGraphStartProgressInfo> progress, CodeGraphDetail graphDetail, FSharpAsync<IDisposable> computation)
            {
                this.@this = @this; this.reply = reply; this.progress = progress; this.graphDetail = graphDetail; this.computation = computation;
            }
            /// <summary>
            /// Bind runs the computation to get the registration and then calls ProvisioningScope
            /// with it, whose Using disposes the registration when provisioning ends.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.Bind(ctxt, computation, new ProvisioningScope(@this, reply, progress, graphDetail));
        }

        /// <summary>Stop: the server must be Active; both graphs are dropped before the reply.</summary>
        [Serializable]
        internal sealed class DeactivateStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ProceduralGraphServer @this;
            public Reply<Unit> reply;
            internal DeactivateStep(ProceduralGraphServer @this, Reply<Unit> reply) { this.@this = @this; this.reply = reply; }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The status check comes before any field is touched.
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, @this.status.status);
                @this.status.Set(CodeGraphStatus.Deactivating, null, null);
                // Both options are set to null, which is None, between Deactivating and Inactive.
                // There is no await, so the whole sequence runs without yielding.
                @this.codeGraphIndex = null;
                @this.proceduralGraph = null;
                @this.status.Set(CodeGraphStatus.Inactive, null, null);
                // The reply comes last, so a caller that sees Ok already finds the server
                // Inactive.
                reply.Ok(null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>Stop's try/with: failures go to the reply, and those not about status are reported.</summary>
        [Serializable]
        internal sealed class TryStatusBlock : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public ProceduralGraphServer @this;
            public Reply<Unit> reply;
            public FSharpAsync<Unit> computation;
            internal TryStatusBlock(ProceduralGraphServer @this, Reply<Unit> reply, FSharpAsync<Unit> computation) { this.@this = @this; this.reply = reply; this.computation = computation; }
            /// <summary>
            /// A new ReplyFailureHandler is built on each run, around the same server and reply.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.TryWith(ctxt, computation, new ReplyFailureHandler(@this, reply));
        }

        /// <summary>Runs a computation, then finishes with unit.</summary>
        [Serializable]
        internal sealed class ChainUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;
            internal ChainUnit(FSharpAsync<Unit> computation) { this.computation = computation; }
            /// <summary>
            /// Bind discards the computation's result and continues with
            /// UnitAsyncProvider.Instance, so the whole step ends with unit.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.Bind(ctxt, computation, UnitAsyncProvider.Instance);
        }

        /// <summary>
        /// FindNodes: streams the nodes reached from the origin (at most limit of them) into an
        /// unbounded channel and replies with its reader once the producer has started.
        /// </summary>
        [Serializable]
        internal sealed class StartReaderStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ProceduralGraphServer @this;
            public Reply<ChannelReader<int>> reply;
            /// <summary>
            /// None becomes CancellationToken.None when the node stream is wrapped below.
            /// </summary>
            public FSharpOption<CancellationToken> readerStopToken;
            public int originNode;
            /// <summary>
            /// Some n caps the stream with AsyncSeq.take, so Some 100 yields at most 100 nodes,
            /// while None leaves the stream uncapped.
            /// </summary>
            public FSharpOption<int> limit;
            public Vallavan.License.FlowDirection direction;
            internal StartReaderStep(ProceduralGraphServer @this, Reply<ChannelReader<int>> reply, FSharpOption<CancellationToken> readerStopToken, int originNode, FSharpOption<int> limit, Vallavan.License.FlowDirection direction)
            {
                this.@this = @this; this.reply = reply; this.readerStopToken = readerStopToken; this.originNode = originNode; this.limit = limit; this.direction = direction;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, @this.status.status);
                // proceduralGraph.Value is read when Invoke runs, after the status check.
                var client = new ProceduralGraphClient(@this.proceduralGraph.Value, @this.options.cbv);
                var nodes = client.FindNodesAsync(originNode, direction);
                if (limit != null) nodes = FSharp.Control.AsyncSeq.take(limit.Value, nodes);
                // The channel is unbounded, so the producer never waits on the reader, and nodes
                // stay in the channel until they are read.
                var channel = System.Threading.Channels.Channel.CreateUnbounded<int>();
                var stoppable = Vallavan.Basis.AsyncSeq.alsoCancelableBy(readerStopToken == null ? CancellationToken.None : readerStopToken.Value, nodes);
                // StartChild with null, meaning no timeout, only builds the launch, and nothing
                // runs until it is bound below. The same writer is fed by writeToChannel and
                // handed to withCompletion.
                var producer = FSharpAsync.StartChild(Vallavan.Basis.ChannelWriter.withCompletion(channel.Writer, Vallavan.Basis.AsyncSeq.writeToChannel<int>(channel.Writer, stoppable)), null);
                var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                // Using ties disposal of the client to the end of this async. Binding the producer
                // waits only for the child to start, and then the reply carries the reader.
                return builder.Using(client, FuncConvert.FromFunc<ProceduralGraphClient, FSharpAsync<Unit>>(_ =>
                    builder.Bind(producer, FuncConvert.FromFunc<FSharpAsync<Unit>, FSharpAsync<Unit>>(_ =>
                    {
                        // The reply goes out after the child has started, so the reader is handed
                        // over with a producer already attached.
                        reply.Ok(channel.Reader);
                        return builder.Zero();
                    }))));
            }
        }

        /// <summary>FindNodes' try/with: a failure goes to that caller only.</summary>
        [Serializable]
        internal sealed class ReaderTryBlock : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<ChannelReader<int>> reply;
            public FSharpAsync<Unit> computation;
            internal ReaderTryBlock(Reply<ChannelReader<int>> reply, FSharpAsync<Unit> computation) { this.reply = reply; this.computation = computation; }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.TryWith(ctxt, computation, FuncConvert.FromFunc<Exception, FSharpOption<FSharpAsync<Unit>>>(x =>
                {
                    // The exception goes to this caller's reply. Returning Some with Zero marks it
                    // handled, so ctxt continues with unit, whereas None would let it reach ctxt.
                    reply.Fail(x);
                    return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
                }));
        }

        /// <summary>Answers the reply with the channel's reader once the computation has run.</summary>
        [Serializable]
        internal sealed class ReplyChannelDeliver : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Reply<ChannelReader<int>> reply;
            public Channel<int> replyChannel;
            internal ReplyChannelDeliver(Reply<ChannelReader<int>> reply, Channel<int> replyChannel) { this.reply = reply; this.replyChannel = replyChannel; }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Ok receives only the reader, so the channel's writer is never exposed to the
                // caller.
                reply.Ok(replyChannel.Reader);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed partial class ReaderCompletion
        {
            /// <summary>
            /// Hold the computation to run, and the reply and channel its result is delivered
            /// through.
            /// </summary>
            public FSharpAsync<Unit> computation;
            public Reply<ChannelReader<int>> reply;
            public Channel<int> replyChannel;
            internal ReaderCompletion(FSharpAsync<Unit> computation, Reply<ChannelReader<int>> reply, Channel<int> replyChannel) { this.computation = computation; this.reply = reply; this.replyChannel = replyChannel; }
        }

        /// <summary>
        /// The immediate insights of one object, given by its node in the graph: the search starts
        /// from the nodes of the object's declarations; an object with no declarations in the graph
        /// has none.
        /// </summary>
        [Serializable]
        internal sealed class le : FSharpFunc<ProceduralGraphClient, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            public ProceduralGraphServer @this;
            /// <summary>
            /// A node of the graph index, looked up in ReverseObjectIndex.
            /// </summary>
            public int baseObject;
            internal le(ProceduralGraphServer @this, int baseObject) { this.@this = @this; this.baseObject = baseObject; }
            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(ProceduralGraphClient graphClient)
            {
                // Two lookups must both succeed: the node to its symbol, then the symbol to its
                // declarations. If either misses, the start list is empty. The declaration nodes
                // are sorted ascending, so values 7 and 3 give the list [3; 7] and the search
                // always starts in the same order.
                var starts = @this.codeGraphIndex.Value.ReverseObjectIndex.TryGetValue(baseObject, out var symbol)
                    && @this.proceduralGraph.Value.DeclarationIndices.TryGetValue(symbol, out var declarations)
                    ? ListModule.OfSeq(declarations.Values.Order()) : FSharpList<int>.Empty;
                // The client comes from whoever invokes this step, which only chooses the start
                // nodes.
                return graphClient.FindImmediateInsightsAsync(starts);
            }
        }
    }
}
