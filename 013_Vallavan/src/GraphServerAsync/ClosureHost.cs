/*
 * Wraps procedural graph queries in tracing activities and delivers their results as F# async
 * values or async sequences. Each query follows one chain. A factory invoked with unit checks that
 * the shared trace is ready, starts an activity and passes it through the builder's Using to a
 * body, so the activity is disposed when the work ends. The body tags the activity and runs the
 * query against Client.graph.bxl. For the async queries, the body then returns an async that
 * succeeds at once with the computed value. The static constructor sets the shared trace and
 * publishes the counter that each factory reads before touching it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Graph.Procedural;
using Vallavan.Graph.Server;
using Vallavan.License;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;
using static System.Threading.Volatile;
namespace GraphServerAsync
{
    internal static class ClosureHost
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int ProceduralDiagnosticCount;

        /// <summary>
        /// Assigns the shared trace first and only then volatile-writes 2 to TraceCounter. A reader
        /// whose volatile read sees 2 therefore also sees the trace assigned. If these two lines
        /// were swapped, a factory could pass its check and still dereference an unset trace.
        /// </summary>
        static ClosureHost()
        {
            ProceduralGraphClient.trace = new Trace<SparqlHttpClient>(PrismActivitySources.activitySource);
            Write(ref ProceduralGraphClient.TraceCounter, 2);
        }

        /// <summary>
        /// Entry point of the node-path stream. It holds the client, the node ids and the flow-node
        /// predicate, opens an activity, and forwards all three values unchanged to
        /// GetNodePathsBody.
        /// </summary>
        [Serializable]
        internal sealed class GetNodePathsFactory : FSharpFunc<Unit, IAsyncEnumerable<GraphNodePath>>
        {
            public ProceduralGraphClient Client;
            public DataStream<int> nodeIds;
            public FSharpFunc<int, bool> isFlowNode;
            [DebuggerNonUserCode]
            internal GetNodePathsFactory(ProceduralGraphClient client, DataStream<int> nodeIds, FSharpFunc<int, bool> isFlowNode)
            {
                this.Client = client;
                this.nodeIds = nodeIds;
                this.isFlowNode = isFlowNode;
            }
            public override IAsyncEnumerable<GraphNodePath> Invoke(Unit unitVar)
            {
                FSharp.Control.AsyncSeq.AsyncSeqBuilder b = FSharp.Control.AsyncSeqExtensions.asyncSeq;
                // A counter below 2 means the static constructor has not yet published the trace,
                // so FailStaticInit is called before trace is dereferenced.
                if (Read(ref ProceduralGraphClient.TraceCounter) < 2)
                {
                    FailStaticInit();
                }
                // The asyncSeq Using keeps the activity open for the whole enumeration and
                // disposes it when the sequence ends or the consumer stops. The span therefore
                // covers the paths as they are produced, not only the call that builds the
                // sequence.
                return b.Using<Activity, GraphNodePath>(ProceduralGraphClient.trace.Info("GetNodePathsAsync"), new GetNodePathsBody(Client, nodeIds, isFlowNode));
            }
        }

        /// <summary>
        /// Tags the activity with what is known before enumeration starts, then defers the actual
        /// path query.
        /// </summary>
        [Serializable]
        internal sealed class GetNodePathsBody : FSharpFunc<Activity, IAsyncEnumerable<GraphNodePath>>
        {
            public ProceduralGraphClient Client;
            public DataStream<int> nodeIds;
            public FSharpFunc<int, bool> isFlowNode;
            [DebuggerNonUserCode]
            internal GetNodePathsBody(ProceduralGraphClient client, DataStream<int> nodeIds, FSharpFunc<int, bool> isFlowNode)
            {
                this.Client = client;
                this.nodeIds = nodeIds;
                this.isFlowNode = isFlowNode;
            }
            public override IAsyncEnumerable<GraphNodePath> Invoke(Activity span)
            {
                FSharp.Control.AsyncSeq.AsyncSeqBuilder builder = FSharp.Control.AsyncSeqExtensions.asyncSeq;
                // Tag 1 is the case that carries _block, and only there is the id count available
                // up front. Other DataStream cases leave node_ids.count unset. For example, a
                // block of 3 ids tags the activity with 3.
                if (nodeIds.Tag == 1)
                {
                    ImmutableArray<int> block = nodeIds._block;
                    Typex_OTel.SetTag(span, "node_ids.count", (object)block.Length);
                }
                // Combining an empty prefix with a delayed sequence defers getNodePathsAsync until
                // enumeration reaches it. The query then starts inside the activity rather than
                // when this body is invoked.
                IAsyncEnumerable<GraphNodePath> prefix = FSharp.Control.AsyncSeq.empty<GraphNodePath>();
                return builder.Combine<GraphNodePath>(prefix, FSharp.Control.AsyncSeq.delay<GraphNodePath>(new GetNodePathsDelayed(Client, nodeIds, isFlowNode)));
            }
        }

        /// <summary>
        /// Holds the same three values as the body so the path query can be built lazily.
        /// </summary>
        [Serializable]
        internal sealed class GetNodePathsDelayed : FSharpFunc<Unit, IAsyncEnumerable<GraphNodePath>>
        {
            public ProceduralGraphClient Client;
            public DataStream<int> nodeIds;
            public FSharpFunc<int, bool> isFlowNode;
            [DebuggerNonUserCode]
            internal GetNodePathsDelayed(ProceduralGraphClient client, DataStream<int> nodeIds, FSharpFunc<int, bool> isFlowNode)
            {
                this.Client = client;
                this.nodeIds = nodeIds;
                this.isFlowNode = isFlowNode;
            }
            public override IAsyncEnumerable<GraphNodePath> Invoke(Unit unitVar)
            {
                // Called when the delayed sequence is enumerated; runs the path query on the
                // client's graph bxl with the captured ids and predicate.
                return Contextualization.getNodePathsAsync(Client.graph.bxl, nodeIds, isFlowNode);
            }
        }

        /// <summary>
        /// Starts the immediate-insight query for a list of start nodes. The activity it creates
        /// here is disposed by Using once the body's async completes or fails.
        /// </summary>
        [Serializable]
        internal sealed class FindImmediateInsightsFactory : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            public ProceduralGraphClient Client;
            public FSharpList<int> startNodes;
            [DebuggerNonUserCode]
            internal FindImmediateInsightsFactory(ProceduralGraphClient client, FSharpList<int> startNodes)
            {
                this.Client = client;
                this.startNodes = startNodes;
            }
            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Unit unitVar)
            {
                if (Read(ref ProceduralGraphClient.TraceCounter) < 2)
                {
                    FailStaticInit();
                }
                Activity span = ProceduralGraphClient.trace.Info("FindImmediateInsightsAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, FrozenDictionary<int, FrozenSet<Insight>>>(span, new FindImmediateInsightsBody(Client, startNodes));
            }
        }

        /// <summary>
        /// Runs the immediate-insight lookup when the async builder invokes it with the open
        /// activity.
        /// </summary>
        [Serializable]
        internal sealed class FindImmediateInsightsBody : FSharpFunc<Activity, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            public ProceduralGraphClient Client;
            public FSharpList<int> startNodes;
            [DebuggerNonUserCode]
            internal FindImmediateInsightsBody(ProceduralGraphClient client, FSharpList<int> startNodes)
            {
                this.Client = client;
                this.startNodes = startNodes;
            }
            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Activity span)
            {
                // The input count is tagged before the query runs, so it is recorded even if
                // findAll throws.
                Typex_OTel.SetTag(span, "startNodes.count", (object)startNodes.Length);
                // findAll runs synchronously inside Invoke, so the whole query executes here and
                // the result exists before the returned async starts.
                FrozenDictionary<int, FrozenSet<Insight>> a = ProceduralModelInsights.findAll(Client.graph.bxl, startNodes);
                Typex_OTel.SetTag(span, "result.count", (object)a.Count);
                // MakeAsync with FindImmediateInsightsReturn yields an async that succeeds
                // immediately with the precomputed dictionary, with no further await.
                return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(new FindImmediateInsightsReturn(a));
            }
        }

        /// <summary>
        /// Continuation that hands the stored dictionary to the activation's success path; it has
        /// no failure branch of its own.
        /// </summary>
        [Serializable]
        internal sealed class FindImmediateInsightsReturn : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
        {
            public FrozenDictionary<int, FrozenSet<Insight>> insights;
            [DebuggerNonUserCode]
            internal FindImmediateInsightsReturn(FrozenDictionary<int, FrozenSet<Insight>> insights)
            {
                this.insights = insights;
            }
            public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>> ctxt)
            {
                return AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>.Success(ctxt, insights);
            }
        }

        /// <summary>
        /// Follows the same chain as the immediate-insight query, but takes an InsightQuery and
        /// yields a flat array. FindMatchingInsightsBody sets the result count on the activity
        /// opened here.
        /// </summary>
        [Serializable]
        internal sealed class FindMatchingInsightsFactory : FSharpFunc<Unit, FSharpAsync<ImmutableArray<Insight>>>
        {
            public ProceduralGraphClient Client;
            public InsightQuery query;
            [DebuggerNonUserCode]
            internal FindMatchingInsightsFactory(ProceduralGraphClient client, InsightQuery query)
            {
                this.Client = client;
                this.query = query;
            }
            public override FSharpAsync<ImmutableArray<Insight>> Invoke(Unit unitVar)
            {
                if (Read(ref ProceduralGraphClient.TraceCounter) < 2)
                {
                    FailStaticInit();
                }
                Activity span = ProceduralGraphClient.trace.Info("FindImmediateInsightsAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, ImmutableArray<Insight>>(span, new FindMatchingInsightsBody(Client, query));
            }
        }

        /// <summary>
        /// Evaluates findMatchingQuery synchronously when invoked. Only the result length is
        /// tagged; no input-size tag is set.
        /// </summary>
        [Serializable]
        internal sealed class FindMatchingInsightsBody : FSharpFunc<Activity, FSharpAsync<ImmutableArray<Insight>>>
        {
            public ProceduralGraphClient Client;
            public InsightQuery query;
            [DebuggerNonUserCode]
            internal FindMatchingInsightsBody(ProceduralGraphClient client, InsightQuery query)
            {
                this.Client = client;
                this.query = query;
            }
            public override FSharpAsync<ImmutableArray<Insight>> Invoke(Activity span)
            {
                ImmutableArray<Insight> a = ProceduralModelInsights.findMatchingQuery(Client.graph.bxl, query);
                Typex_OTel.SetTag(span, "result.count", (object)a.Length);
                return AsyncPrimitives.MakeAsync<ImmutableArray<Insight>>(new FindMatchingInsightsReturn(a));
            }
        }

        /// <summary>
        /// Continuation that completes the activation successfully with the stored insight array.
        /// </summary>
        [Serializable]
        internal sealed class FindMatchingInsightsReturn : FSharpFunc<AsyncActivation<ImmutableArray<Insight>>, AsyncReturn>
        {
            public ImmutableArray<Insight> insights;
            [DebuggerNonUserCode]
            internal FindMatchingInsightsReturn(ImmutableArray<Insight> insights)
            {
                this.insights = insights;
            }
            public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<Insight>> ctxt)
            {
                return AsyncActivation<ImmutableArray<Insight>>.Success(ctxt, insights);
            }
        }

        /// <summary>
        /// Predicate that accepts every node except originNode. With originNode 5, Invoke(5)
        /// returns false and Invoke(7) returns true.
        /// </summary>
        [Serializable]
        internal sealed class OriginNodeFilter : FSharpFunc<int, bool>
        {
            public int originNode;
            [DebuggerNonUserCode]
            internal OriginNodeFilter(int originNode)
            {
                this.originNode = originNode;
            }
            public override bool Invoke(int x)
            {
                return x != originNode;
            }
        }

        /// <summary>
        /// Starts the minimal-node query for a candidate set and a flow direction, and hands both
        /// values unchanged to FindMinimalNodesBody.
        /// </summary>
        [Serializable]
        internal sealed class FindMinimalNodesFactory : FSharpFunc<Unit, FSharpAsync<FSharpSet<int>>>
        {
            public ProceduralGraphClient Client;
            public FSharpSet<int> candidates;
            public FlowDirection closureDirection;
            [DebuggerNonUserCode]
            internal FindMinimalNodesFactory(ProceduralGraphClient client, FSharpSet<int> candidates, FlowDirection closureDirection)
            {
                this.Client = client;
                this.candidates = candidates;
                this.closureDirection = closureDirection;
            }
            public override FSharpAsync<FSharpSet<int>> Invoke(Unit unitVar)
            {
                if (Read(ref ProceduralGraphClient.TraceCounter) < 2)
                {
                    FailStaticInit();
                }
                Activity span = ProceduralGraphClient.trace.Info("FindMinimalNodesAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, FSharpSet<int>>(span, new FindMinimalNodesBody(Client, candidates, closureDirection));
            }
        }

        /// <summary>
        /// Records the inputs on the activity, then computes the minimal nodes synchronously.
        /// </summary>
        [Serializable]
        internal sealed class FindMinimalNodesBody : FSharpFunc<Activity, FSharpAsync<FSharpSet<int>>>
        {
            public ProceduralGraphClient Client;
            public FSharpSet<int> candidates;
            public FlowDirection closureDirection;
            [DebuggerNonUserCode]
            internal FindMinimalNodesBody(ProceduralGraphClient client, FSharpSet<int> candidates, FlowDirection closureDirection)
            {
                this.Client = client;
                this.candidates = candidates;
                this.closureDirection = closureDirection;
            }
            public override FSharpAsync<FSharpSet<int>> Invoke(Activity span)
            {
                // Both tags are set before minimalNodes runs, so the candidate count and the
                // direction are recorded even if the query throws.
                Typex_OTel.SetTag(span, "candidates.count", (object)candidates.Count);
                Typex_OTel.SetTag(span, "closureDirection", (object)closureDirection);
                // minimalNodes is computed against the client's graph bxl with the captured
                // candidates and direction. Its result is wrapped below in an async that succeeds
                // at once.
                FSharpSet<int> a = ProceduralModelFlows.minimalNodes(Client.graph.bxl, candidates, closureDirection);
                return AsyncPrimitives.MakeAsync<FSharpSet<int>>(new FindMinimalNodesReturn(a));
            }
        }

        /// <summary>
        /// Continuation that passes the precomputed node set to the activation's success path. Its
        /// value field is hidden from debugger views.
        /// </summary>
        [Serializable]
        internal sealed class FindMinimalNodesReturn : FSharpFunc<AsyncActivation<FSharpSet<int>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpSet<int> value;
            [DebuggerNonUserCode]
            internal FindMinimalNodesReturn(FSharpSet<int> value)
            {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpSet<int>> ctxt)
            {
                return AsyncActivation<FSharpSet<int>>.Success(ctxt, value);
            }
        }
    }
}
