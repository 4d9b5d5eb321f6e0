/*
 * Holds function objects that a procedural graph server's message loop uses in two ways.
 * ErrorDirectiveWorkflow and ExitStatusContinuation take unit and write the server's shared
 * status, either Failed with the failure exception or Exit, then return an async that needs no
 * waiting; AsyncValueReturn is the body that completes such an async with a stored directive. The
 * other classes are message factories. Each is built with one request's arguments and, when later
 * applied to a Reply, returns one ProceduralGraphServerMessage case that carries those arguments
 * together with that Reply, so the reply slot can exist before the message does. The factories
 * only build messages: none of them sends one, waits on a Reply or reads a result.
 */
namespace GraphServerAsync
{
    internal static partial class AsyncClosures
    {
        /// <summary>
        /// Mark the server failed and return ErrorDirective.Fail
        /// </summary>
        internal sealed partial class ErrorDirectiveWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Agent.ErrorDirective>>
        {
            /// <summary>
            /// Mark the server failed and return ErrorDirective.Fail
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Agent.ErrorDirective> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // The failure is written to the server's shared status before any directive is
                // produced, so code that reads the status sees Failed together with the captured
                // exception, wrapped in Some, by the time the caller gets Fail back.
                this.@this.status.Set(global::Vallavan.Graph.CodeGraphStatus.Failed, global::Microsoft.FSharp.Core.FSharpOption<global::System.Exception>.Some(this.Failure), null);
                global::Vallavan.Basis.Agent.ErrorDirective a = global::Vallavan.Basis.Agent.ErrorDirective.Fail;
                global::Vallavan.Basis.Agent.ErrorDirective value = a;
                // The returned async never suspends: when it runs, AsyncValueReturn passes
                // ErrorDirective.Fail straight to the success continuation, so the status change
                // above is already done when the caller receives Fail.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.Basis.Agent.ErrorDirective>(new AsyncClosures.AsyncValueReturn(value));
            }
        }

        /// <summary>
        /// Body of an async that finishes at once with a fixed ErrorDirective; MakeAsync wraps it,
        /// and each run of that async calls Invoke with that run's activation context. For example,
        /// built with Fail, every run completes with Fail and schedules no further work.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AsyncValueReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Basis.Agent.ErrorDirective>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// Directive handed to the success continuation; set by the constructor and read again
            /// on each Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Basis.Agent.ErrorDirective value;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AsyncValueReturn(global::Vallavan.Basis.Agent.ErrorDirective value)
            {
                this.value = value;
            }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Basis.Agent.ErrorDirective> ctxt)
            {
                // Success gives value to the activation's success continuation and returns the
                // AsyncReturn token that marks this step finished; no error or cancellation path
                // is taken here.
                return global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Basis.Agent.ErrorDirective>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Transition to exit state and return unit
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExitStatusContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Server whose status this step changes; captured at construction so that the step
            /// itself takes only unit.
            /// </summary>
            public global::Vallavan.Graph.ProceduralGraphServer @this;
            internal ExitStatusContinuation(global::Vallavan.Graph.ProceduralGraphServer @this)
            {
                this.@this = @this;
            }

            /// <summary>
            /// Transition to exit state and return unit
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Exit is set with the two trailing arguments null, so unlike the Failed
                // transition no exception is attached.
                this.@this.status.Set(global::Vallavan.Graph.CodeGraphStatus.Exit, null, null);
                // Zero is the async builder's empty computation that completes with unit, so the
                // status write above is the only effect of this step.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Create start message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class StartMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// Detail and progress are captured once and go unchanged into every Start message this
            /// factory makes.
            /// </summary>
            public global::Vallavan.Graph.CodeGraphDetail detail;

            /// <summary>
            /// Sink for start progress reports; only forwarded here, never reported to.
            /// </summary>
            public global::System.IProgress<global::Vallavan.Graph.CodeGraphStartProgressInfo> progress;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StartMessageFactory(global::Vallavan.Graph.CodeGraphDetail detail, global::System.IProgress<global::Vallavan.Graph.CodeGraphStartProgressInfo> progress)
            {
                this.detail = detail;
                this.progress = progress;
            }

            /// <summary>
            /// Create start message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply)
            {
                // Builds a fresh Start message on each call with whichever Reply the caller hands
                // in, so the same detail and progress can be paired with different replies.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewStart(this.detail, this.progress, reply);
            }
        }

        /// <summary>
        /// Create stop message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class StopMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// Progress is the only captured value; a Stop message carries no other request data
            /// besides the reply.
            /// </summary>
            public global::System.IProgress<global::Vallavan.Basis.ProgressInfo> progress;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StopMessageFactory(global::System.IProgress<global::Vallavan.Basis.ProgressInfo> progress)
            {
                this.progress = progress;
            }

            /// <summary>
            /// Create stop message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply)
            {
                // Progress goes first and the reply second, the order the Stop case takes.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewStop(this.progress, reply);
            }
        }

        /// <summary>
        /// Create find-nodes message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindNodesMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// Node the search starts from; stored as given, with no range check.
            /// </summary>
            public int originNode;

            public global::Vallavan.License.FlowDirection direction;

            public global::Vallavan.Graph.CodeGraphDetail detail;

            /// <summary>
            /// An F# option, where null stands for None; any value is forwarded without bounds
            /// checking.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<int> limit;

            /// <summary>
            /// Optional token that travels inside the message; the factory never observes or
            /// cancels it, and null means None.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindNodesMessageFactory(int originNode, global::Vallavan.License.FlowDirection direction, global::Vallavan.Graph.CodeGraphDetail detail, global::Microsoft.FSharp.Core.FSharpOption<int> limit, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken)
            {
                this.originNode = originNode;
                this.direction = direction;
                this.detail = detail;
                this.limit = limit;
                this.readerStopToken = readerStopToken;
            }

            /// <summary>
            /// Create find-nodes message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply)
            {
                // The reply answers with a ChannelReader<int>, so the requester reads int values
                // as they are written instead of getting a finished collection; the reply sits
                // before readerStopToken in this case, not last as in Start.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindNodes(this.originNode, this.direction, this.detail, this.limit, reply, this.readerStopToken);
            }
        }

        /// <summary>
        /// Create find-minimal-nodes message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindMinimalNodesMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Collections.FSharpSet<int>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// FSharpSet is immutable, so holding it here shares no mutable state with whoever
            /// built the factory.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpSet<int> nodeIds;

            /// <summary>
            /// Direction for the closure, passed through unchanged.
            /// </summary>
            public global::Vallavan.License.FlowDirection closureDirection;

            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindMinimalNodesMessageFactory(global::Microsoft.FSharp.Collections.FSharpSet<int> nodeIds, global::Vallavan.License.FlowDirection closureDirection, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken)
            {
                this.nodeIds = nodeIds;
                this.closureDirection = closureDirection;
                this.readerStopToken = readerStopToken;
            }

            /// <summary>
            /// Create find-minimal-nodes message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Collections.FSharpSet<int>> reply)
            {
                // Unlike FindNodes, the reply here expects one whole FSharpSet<int> delivered at
                // once, while readerStopToken is still carried in the message.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindMinimalNodes(this.nodeIds, this.closureDirection, reply, this.readerStopToken);
            }
        }

        /// <summary>
        /// Create contextualize-nodes message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class ContextualizeNodesMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphNodePath>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// Input stream of ids, forwarded without being read here.
            /// </summary>
            public global::Vallavan.Graph.DataStream<int> nodeStream;

            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ContextualizeNodesMessageFactory(global::Vallavan.Graph.DataStream<int> nodeStream, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken)
            {
                this.nodeStream = nodeStream;
                this.readerStopToken = readerStopToken;
            }

            /// <summary>
            /// Create contextualize-nodes message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphNodePath>> reply)
            {
                // The reply expects a ChannelReader of GraphNodePath values, so results come back
                // as a stream built from the input stream.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewContextualizeNodes(this.nodeStream, reply, this.readerStopToken);
            }
        }

        /// <summary>
        /// Create find-graph message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindGraphMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            public int originNode;

            public global::Vallavan.License.FlowDirection direction;

            /// <summary>
            /// Optional cap, null meaning None, forwarded unchanged like maxDepth below.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<int> limit;

            /// <summary>
            /// Second optional bound next to limit; the two are separate option values, so either,
            /// both or neither may be set.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<int> maxDepth;

            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindGraphMessageFactory(int originNode, global::Vallavan.License.FlowDirection direction, global::Microsoft.FSharp.Core.FSharpOption<int> limit, global::Microsoft.FSharp.Core.FSharpOption<int> maxDepth, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken)
            {
                this.originNode = originNode;
                this.direction = direction;
                this.limit = limit;
                this.maxDepth = maxDepth;
                this.readerStopToken = readerStopToken;
            }

            /// <summary>
            /// Create find-graph message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> reply)
            {
                // Unlike FindNodes, no CodeGraphDetail is captured or sent; the message carries
                // origin, direction, limit, maxDepth, reply and token in that order, and limit and
                // maxDepth share a type, so a swap there would still compile.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindGraphAsync(this.originNode, this.direction, this.limit, this.maxDepth, reply, this.readerStopToken);
            }
        }

        /// <summary>
        /// Create find immediate insights message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindImmediateInsightsMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// Single int the immediate insights are looked up for; passed unchanged.
            /// </summary>
            public int baseObject;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindImmediateInsightsMessageFactory(int baseObject)
            {
                this.baseObject = baseObject;
            }

            /// <summary>
            /// Create find immediate insights message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply)
            {
                // The reply expects a FrozenDictionary from int to FrozenSet<Insight>, read-only
                // collections, so the result the requester receives cannot be changed through it.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindImmediateInsightsAsync(this.baseObject, reply);
            }
        }

        /// <summary>
        /// Create find immediate insights single message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindImmediateInsightsSingleMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// One query object; this variant takes a single InsightQuery instead of an int id.
            /// </summary>
            public global::Vallavan.Graph.InsightQuery query;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindImmediateInsightsSingleMessageFactory(global::Vallavan.Graph.InsightQuery query)
            {
                this.query = query;
            }

            /// <summary>
            /// Create find immediate insights single message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> reply)
            {
                // Answers with an ImmutableArray<Insight> rather than a dictionary keyed by int,
                // since only one query is asked.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindImmediateInsightsSingleAsync(this.query, reply);
            }
        }

        /// <summary>
        /// Create find declaration insights message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindDeclarationInsightsMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// F# list of int pairs, immutable; order and any duplicates are kept as given because
            /// the list is forwarded unchanged.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<global::System.ValueTuple<int, int>> declarations;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindDeclarationInsightsMessageFactory(global::Microsoft.FSharp.Collections.FSharpList<global::System.ValueTuple<int, int>> declarations)
            {
                this.declarations = declarations;
            }

            /// <summary>
            /// Create find declaration insights message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> reply)
            {
                // Same reply type as FindImmediateInsights, a FrozenDictionary from int to
                // FrozenSet<Insight>, but built from a list of pairs instead of one id.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindDeclarationInsightsAsync(this.declarations, reply);
            }
        }

        /// <summary>
        /// Create find-shortest-path message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindShortestPathMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            /// <summary>
            /// fromNode and toNode are both ints, so the type system would not catch them being
            /// swapped; keep from before to in both the constructor and the call below.
            /// </summary>
            public int fromNode;

            public int toNode;

            /// <summary>
            /// Detail level sent with the request, as in Start and FindNodes.
            /// </summary>
            public global::Vallavan.Graph.CodeGraphDetail detail;

            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindShortestPathMessageFactory(int fromNode, int toNode, global::Vallavan.Graph.CodeGraphDetail detail, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken)
            {
                this.fromNode = fromNode;
                this.toNode = toNode;
                this.detail = detail;
                this.readerStopToken = readerStopToken;
            }

            /// <summary>
            /// Create find-shortest-path message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply)
            {
                // The reply expects a ChannelReader<int>, so the path comes back as a stream of
                // int values; the order here is from, to, detail, reply, token.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindShortestPathAsync(this.fromNode, this.toNode, this.detail, reply, this.readerStopToken);
            }
        }

        /// <summary>
        /// Create find-commits message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindCommitsMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            public int originNodeId;

            /// <summary>
            /// Optional stop token, null meaning None; only carried into the message.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindCommitsMessageFactory(int originNodeId, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken)
            {
                this.originNodeId = originNodeId;
                this.readerStopToken = readerStopToken;
            }

            /// <summary>
            /// Create find-commits message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<int>> reply)
            {
                // Only an origin id and the token are sent; the reply expects a ChannelReader<int>
                // of results.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindCommitsAsync(this.originNodeId, reply, this.readerStopToken);
            }
        }

        /// <summary>
        /// Create find-rimd message, capturing reply
        /// </summary>
        [global::System.Serializable]
        internal sealed class FindRimdMessageFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.RimdingAnalysisResult>>, global::Vallavan.Graph.ProceduralGraphServerMessage>
        {
            public int originNodeId;

            /// <summary>
            /// originNodeId and tableId are both ints, so their order in the call below is not
            /// checked by type.
            /// </summary>
            public int tableId;

            public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FindRimdMessageFactory(int originNodeId, int tableId, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> readerStopToken)
            {
                this.originNodeId = originNodeId;
                this.tableId = tableId;
                this.readerStopToken = readerStopToken;
            }

            /// <summary>
            /// Create find-rimd message, capturing reply
            /// </summary>
            public override global::Vallavan.Graph.ProceduralGraphServerMessage Invoke(global::Vallavan.Basis.Agent.Reply<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.RimdingAnalysisResult>> reply)
            {
                // The reply expects a ChannelReader of RimdingAnalysisResult values; origin comes
                // before tableId, then the reply and the token.
                return global::Vallavan.Graph.ProceduralGraphServerMessage.NewFindRimdAsync(this.originNodeId, this.tableId, reply, this.readerStopToken);
            }
        }
    }
}
