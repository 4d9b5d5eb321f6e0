/*
 * Builds client-side asynchronous sequences for shortest-path and procedural-flow graph queries
 * over HTTP, and the first steps of an insights lookup, as chains of F# function objects. Each
 * query starts with a class that opens a tracing activity through a Using binding, so the activity
 * spans the whole enumeration. A tagger then records the request parameters on that activity and
 * binds the current async cancellation token. A request class builds the query URI and issues the
 * GET, and a reader streams the JSON response array element by element through a parser. Results
 * are counted through an FSharpRef<int> cell that CountedResultYield increments and
 * PathCountRecorder reads onto a span.
 */
using FSharp.Control;
using AsyncSeq = FSharp.Control.AsyncSeq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using Unit = Microsoft.FSharp.Core.Unit;

namespace GraphServerAsync
{
    static partial class ClientStatics
    {
        internal sealed partial class NodePathCounter : FSharpFunc<GraphNodePath, IAsyncEnumerable<GraphNodePath>>
        {
            /// <summary>
            /// The verbose log is written as soon as this runs, but the counter is only bumped
            /// later, when the delayed CountedResultYield is enumerated. Combining with the empty
            /// sequence leaves the output as exactly the one result. A result whose sequence is
            /// never enumerated is logged but not counted.
            /// </summary>
            public override IAsyncEnumerable<GraphNodePath> Invoke(GraphNodePath result)
            {
                var builder = AsyncSeqExtensions.asyncSeq;
                if (Client.logger.IsEnabled(LogEventLevel.Verbose))
                {
                    Client.logger.Verbose("{Descriptor:l} produced result", "GraphHttpClient");
                }
                return builder.Combine<GraphNodePath>(AsyncSeq.empty<GraphNodePath>(), AsyncSeq.delay<GraphNodePath>(new CountedResultYield(counter, result)));
            }
        }

        /// <summary>
        /// Predicate over node ids: it is true only for ids present in nodeIdSet, so an empty set
        /// rejects every id.
        /// </summary>
        internal sealed class NodeIdFilter : FSharpFunc<int, bool>
        {
            /// <summary>
            /// Held by reference, so ids added to the set after construction are seen by later
            /// calls.
            /// </summary>
            public HashSet<int> nodeIdSet;

            internal NodeIdFilter(HashSet<int> nodeIdSet) =>
                this.nodeIdSet = nodeIdSet;

            public override bool Invoke(int item) =>
                nodeIdSet.Contains(item);
        }

        internal sealed class CountedResultYield : FSharpFunc<Unit, IAsyncEnumerable<GraphNodePath>>
        {
            /// <summary>
            /// A shared mutable cell, so each increment made here is visible to anything else
            /// holding the same reference, such as a PathCountRecorder.
            /// </summary>
            public FSharpRef<int> counter;
            public GraphNodePath result;

            internal CountedResultYield(FSharpRef<int> counter, GraphNodePath result)
            {
                this.counter = counter;
                this.result = result;
            }

            /// <summary>
            /// This runs only when the surrounding AsyncSeq.delay is forced, so each enumeration
            /// adds one to the shared counter before yielding the result. Enumerating the same
            /// delayed sequence twice counts the result twice.
            /// </summary>
            public override IAsyncEnumerable<GraphNodePath> Invoke(Unit unitVar)
            {
                counter.contents = counter.contents + 1;
                return AsyncSeq.singleton<GraphNodePath>(result);
            }
        }

        internal sealed class PathCountRecorder : FSharpFunc<Unit, IAsyncEnumerable<GraphNodePath>>
        {
            public Activity span;
            public FSharpRef<int> counter;

            internal PathCountRecorder(Activity span, FSharpRef<int> counter)
            {
                this.span = span;
                this.counter = counter;
            }

            /// <summary>
            /// Writes whatever count the cell holds at the moment this is invoked, then contributes
            /// no elements. If it runs after all results have been yielded, for example three
            /// counted results, the tag reads 3.
            /// </summary>
            public override IAsyncEnumerable<GraphNodePath> Invoke(Unit unitVar)
            {
                Typex_OTel.SetTag(span, "results.path.count", (object)counter.contents);
                return AsyncSeq.empty<GraphNodePath>();
            }
        }

        internal sealed class ShortestPathRequest : FSharpFunc<Unit, IAsyncEnumerable<int>>
        {
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int sourceId;
            public int targetId;
            public Vallavan.Graph.CodeGraphDetail detail;

            internal ShortestPathRequest(Vallavan.Graph.Server.GraphHttpClient Client, int sourceId, int targetId, Vallavan.Graph.CodeGraphDetail detail)
            {
                this.Client = Client;
                this.sourceId = sourceId;
                this.targetId = targetId;
                this.detail = detail;
            }

            /// <summary>
            /// Entry point of the shortest-path chain. The GetShortestPathAsync activity is created
            /// when this runs, and Using disposes it when the sequence finishes, fails or is
            /// disposed, so the span covers the streamed response and not just the request setup.
            /// </summary>
            public override IAsyncEnumerable<int> Invoke(Unit unitVar) =>
                AsyncSeqExtensions.asyncSeq.Using<Activity, int>(Vallavan.Graph.Server.GraphHttpClient.trace.Info("GetShortestPathAsync"), new ShortestPathTagger(Client, sourceId, targetId, detail));
        }

        internal sealed class ShortestPathTagger : FSharpFunc<Activity, IAsyncEnumerable<int>>
        {
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int sourceId;
            public int targetId;
            public Vallavan.Graph.CodeGraphDetail detail;

            internal ShortestPathTagger(Vallavan.Graph.Server.GraphHttpClient Client, int sourceId, int targetId, Vallavan.Graph.CodeGraphDetail detail)
            {
                this.Client = Client;
                this.sourceId = sourceId;
                this.targetId = targetId;
                this.detail = detail;
            }

            /// <summary>
            /// Tags the span with server info and the request parameters before any HTTP work. It
            /// then binds FSharpAsync.CancellationToken to pick up the token of the enclosing async
            /// context, which the reader later needs for JSON streaming.
            /// </summary>
            public override IAsyncEnumerable<int> Invoke(Activity span)
            {
                Client.addServerInfoTags(span);
                Typex_OTel.SetTag(span, "source.id", (object)sourceId);
                Typex_OTel.SetTag(span, "target.id", (object)targetId);
                Typex_OTel.SetTag(span, "graph_detail", (object)detail);
                return AsyncSeqExtensions.asyncSeq.Bind<CancellationToken, int>(FSharpAsync.CancellationToken, new ShortestPathHttpCall(Client, sourceId, targetId, detail));
            }
        }

        internal sealed class ShortestPathHttpCall : FSharpFunc<CancellationToken, IAsyncEnumerable<int>>
        {
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int sourceId;
            public int targetId;
            public Vallavan.Graph.CodeGraphDetail detail;

            internal ShortestPathHttpCall(Vallavan.Graph.Server.GraphHttpClient Client, int sourceId, int targetId, Vallavan.Graph.CodeGraphDetail detail)
            {
                this.Client = Client;
                this.sourceId = sourceId;
                this.targetId = targetId;
                this.detail = detail;
            }

            public override IAsyncEnumerable<int> Invoke(CancellationToken cancellationToken)
            {
                // Only detail tag 1 (Full) selects the :flow edges; every other detail value,
                // including any added later, queries the :proceduralFlow edges.
                EdgeLabel edgeLabel = detail.Tag == 1 ? EdgeLabel.Flow : EdgeLabel.ProceduralFlow;
                // Builds the query by chaining op_AmpEquals, each call pairing a parameter name
                // with a value: startNodeId, endNodeId and predicateUri. The predicate is the al
                // namespace URI concatenated with the literal for the chosen edge label. For
                // example, sourceId 5 and targetId 9 give startNodeId 5 and endNodeId 9.
                Uri requestUri = UrisModule.op_AmpEquals(UrisModule.op_AmpEquals(UrisModule.op_AmpEquals(Client.serverInfo.uri("shortestPath"), "startNodeId", (object)sourceId), "endNodeId", (object)targetId), "predicateUri", (object)new Uri(string.Concat(RdfNamespaces.al.uri, Vallavan.Graph.SemanticMeta.edgeLabels.Literal(edgeLabel))));
                // The response body arrives as a stream, and the reader is bound onto it, so
                // parsing happens only as the sequence is enumerated.
                return AsyncSeqExtensions.asyncSeq.Bind<Stream, int>(Client.httpGetAsync(requestUri), new ShortestPathResponseReader(cancellationToken));
            }
        }

        internal sealed class ShortestPathResponseReader : FSharpFunc<Stream, IAsyncEnumerable<int>>
        {
            public CancellationToken cancellationToken;

            internal ShortestPathResponseReader(CancellationToken cancellationToken) =>
                this.cancellationToken = cancellationToken;

            /// <summary>
            /// Deserializes the body as a top-level JSON array, element by element as it arrives,
            /// and flattens each element into node ids. The token lets deserialization stop
            /// mid-stream when the caller cancels.
            /// </summary>
            public override IAsyncEnumerable<int> Invoke(Stream responseStream) => AsyncSeq.collect<JsonElement, int>(NodeIdParser.Instance, JsonSerializer.DeserializeAsyncEnumerable<JsonElement>(responseStream, Vallavan.Graph.Server.GraphHttpClient.jsonSerializerOptions, cancellationToken));
        }

        internal sealed class NodeIdParser : FSharpFunc<JsonElement, IAsyncEnumerable<int>>
        {
            internal NodeIdParser()
            {
            }

            /// <summary>
            /// Each element must be a JSON number that fits an int, because GetInt32 throws
            /// otherwise. A bad element therefore fails the whole sequence, whereas
            /// SearchStepParser skips unknown elements.
            /// </summary>
            public override IAsyncEnumerable<int> Invoke(JsonElement elem) => AsyncSeq.singleton<int>(elem.GetInt32());

            /// <summary>
            /// Stateless, so one shared instance serves every reader.
            /// </summary>
            internal static readonly NodeIdParser Instance = new NodeIdParser();
        }

        internal sealed class ProceduralGraphSearch : FSharpFunc<Unit, IAsyncEnumerable<Vallavan.Graph.GraphSearchStep>>
        {
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int originNode;
            public Vallavan.License.FlowDirection direction;
            public FSharpOption<int> limit;
            public FSharpOption<int> maxDepth;

            internal ProceduralGraphSearch(Vallavan.Graph.Server.GraphHttpClient Client, int originNode, Vallavan.License.FlowDirection direction, FSharpOption<int> limit, FSharpOption<int> maxDepth)
            {
                this.Client = Client;
                this.originNode = originNode;
                this.direction = direction;
                this.limit = limit;
                this.maxDepth = maxDepth;
            }

            /// <summary>
            /// Follows the same shape as the shortest-path chain: the FindProceduralGraphAsync
            /// activity spans the whole enumeration. It is passed down so the parser can record
            /// events on it.
            /// </summary>
            public override IAsyncEnumerable<Vallavan.Graph.GraphSearchStep> Invoke(Unit unitVar) =>
                AsyncSeqExtensions.asyncSeq.Using<Activity, Vallavan.Graph.GraphSearchStep>(Vallavan.Graph.Server.GraphHttpClient.trace.Info("FindProceduralGraphAsync"), new ProceduralSearchTagger(Client, originNode, direction, limit, maxDepth));
        }

        internal sealed class ProceduralSearchTagger : FSharpFunc<Activity, IAsyncEnumerable<Vallavan.Graph.GraphSearchStep>>
        {
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int originNode;
            public Vallavan.License.FlowDirection direction;
            public FSharpOption<int> limit;
            public FSharpOption<int> maxDepth;

            internal ProceduralSearchTagger(Vallavan.Graph.Server.GraphHttpClient Client, int originNode, Vallavan.License.FlowDirection direction, FSharpOption<int> limit, FSharpOption<int> maxDepth)
            {
                this.Client = Client;
                this.originNode = originNode;
                this.direction = direction;
                this.limit = limit;
                this.maxDepth = maxDepth;
            }

            public override IAsyncEnumerable<Vallavan.Graph.GraphSearchStep> Invoke(Activity span)
            {
                Client.addServerInfoTags(span);
                Typex_OTel.SetTag(span, "origin.id", (object)originNode);
                Typex_OTel.SetTag(span, "direction", (object)direction);
                // The limit and max_depth tags appear only when the options are Some, so a span
                // without them means no value was supplied.
                Typex_OTel.SetTagIfSome<int>(span, "limit", limit);
                Typex_OTel.SetTagIfSome<int>(span, "max_depth", maxDepth);
                return AsyncSeqExtensions.asyncSeq.Bind<CancellationToken, Vallavan.Graph.GraphSearchStep>(FSharpAsync.CancellationToken, new ProceduralExploreRequest(Client, originNode, direction, limit, maxDepth, span));
            }
        }

        internal sealed class ProceduralExploreRequest : FSharpFunc<CancellationToken, IAsyncEnumerable<Vallavan.Graph.GraphSearchStep>>
        {
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int originNode;
            public Vallavan.License.FlowDirection direction;
            public FSharpOption<int> limit;
            public FSharpOption<int> maxDepth;
            public Activity span;

            internal ProceduralExploreRequest(Vallavan.Graph.Server.GraphHttpClient Client, int originNode, Vallavan.License.FlowDirection direction, FSharpOption<int> limit, FSharpOption<int> maxDepth, Activity span)
            {
                this.Client = Client;
                this.originNode = originNode;
                this.direction = direction;
                this.limit = limit;
                this.maxDepth = maxDepth;
                this.span = span;
            }

            public override IAsyncEnumerable<Vallavan.Graph.GraphSearchStep> Invoke(CancellationToken cancellationToken)
            {
                // Only In and Out are accepted. Any other FlowDirection value throws
                // MatchFailureException when the sequence is enumerated, before any request is
                // sent.
                string directionText = direction == Vallavan.License.FlowDirection.In ? "In" : direction == Vallavan.License.FlowDirection.Out ? "Out" : throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Graph\\GraphClient.fs", 543, 22);
                // A None limit is sent as 100000000, so the limit parameter is always present;
                // Some 50 sends 50.
                int limitValue = limit != null ? limit.Value : 100000000;
                // The predicate is fixed to the :proceduralFlow edges, with no detail switch as in
                // the shortest-path query. The parameters are added in this order: startNodeId,
                // direction, limit, predicateUri.
                Uri requestUri = UrisModule.op_AmpEquals(UrisModule.op_AmpEquals(UrisModule.op_AmpEquals(UrisModule.op_AmpEquals(Client.serverInfo.uri("explore"), "startNodeId", (object)originNode), "direction", (object)directionText), "limit", (object)limitValue), "predicateUri", (object)new Uri(string.Concat(RdfNamespaces.al.uri, Vallavan.Graph.SemanticMeta.edgeLabels.Literal(EdgeLabel.ProceduralFlow))));
                // maxDepth goes to the server, which leaves edges beyond it unwalked and marks the nodes
                // at it frontier; it is carried into the reader too, which drops any edge beyond it.
                if (maxDepth != null) requestUri = UrisModule.op_AmpEquals(requestUri, "maxDepth", (object)maxDepth.Value);
                // The token taken from the async context, the span and maxDepth all travel into
                // the reader, so cancellation, event recording and depth filtering apply while the
                // response streams.
                return AsyncSeqExtensions.asyncSeq.Bind<Stream, Vallavan.Graph.GraphSearchStep>(Client.httpGetAsync(requestUri), new ProceduralResponseReader(maxDepth, span, cancellationToken));
            }
        }

        internal sealed class ProceduralResponseReader : FSharpFunc<Stream, IAsyncEnumerable<Vallavan.Graph.GraphSearchStep>>
        {
            public FSharpOption<int> maxDepth;
            public Activity span;
            public CancellationToken cancellationToken;

            internal ProceduralResponseReader(FSharpOption<int> maxDepth, Activity span, CancellationToken cancellationToken)
            {
                this.maxDepth = maxDepth;
                this.span = span;
                this.cancellationToken = cancellationToken;
            }

            /// <summary>
            /// A fresh SearchStepParser is built per response, so each parser carries this
            /// request's maxDepth and span.
            /// </summary>
            public override IAsyncEnumerable<Vallavan.Graph.GraphSearchStep> Invoke(Stream responseStream) => AsyncSeq.collect<JsonElement, Vallavan.Graph.GraphSearchStep>(new SearchStepParser(maxDepth, span), JsonSerializer.DeserializeAsyncEnumerable<JsonElement>(responseStream, Vallavan.Graph.Server.GraphHttpClient.jsonSerializerOptions, cancellationToken));
        }

        internal sealed class SearchStepParser : FSharpFunc<JsonElement, IAsyncEnumerable<Vallavan.Graph.GraphSearchStep>>
        {
            public FSharpOption<int> maxDepth;
            public Activity span;

            internal SearchStepParser(FSharpOption<int> maxDepth, Activity span)
            {
                this.maxDepth = maxDepth;
                this.span = span;
            }

            public override IAsyncEnumerable<Vallavan.Graph.GraphSearchStep> Invoke(JsonElement elem)
            {
                // The traversal shape is tried first, and Source, Target and Depth must all be int
                // properties. An element carrying these and also Node and ObjectCount is read as a
                // traversal. One with Source and Target but no Depth falls through to the frontier
                // check.
                if (TryGetInt(elem, "Source", out int source) && TryGetInt(elem, "Target", out int target) && TryGetInt(elem, "Depth", out int depth))
                {
                    // Edges beyond maxDepth are dropped here, whether or not the server honoured it.
                    return App.Comparison.AsyncContinuationHelpers.IsWithinDepth(maxDepth, depth)
                        ? AsyncSeq.singleton<Vallavan.Graph.GraphSearchStep>(Vallavan.Graph.GraphSearchStep.NewTraversal(source, target, depth))
                        : AsyncSeq.empty<Vallavan.Graph.GraphSearchStep>();
                }
                // Frontier shape: Node and ObjectCount, both as ints, yield a frontier node with
                // its object count, and no depth filter is applied to it.
                if (TryGetInt(elem, "Node", out int node) && TryGetInt(elem, "ObjectCount", out int objectCount))
                {
                    return AsyncSeq.singleton<Vallavan.Graph.GraphSearchStep>(Vallavan.Graph.GraphSearchStep.NewFrontierNode(node, objectCount));
                }
                // Any other element is recorded as an UnknownJsonShape event on the span and
                // skipped, so one unexpected element does not end the stream.
                Typex_OTel.AddEvent(span, "UnknownJsonShape");
                return AsyncSeq.empty<Vallavan.Graph.GraphSearchStep>();
            }

            /// <summary>
            /// Succeeds only when the property exists and TryGetInt32 accepts it. Both F# value
            /// options are tested by Tag, where 1 is ValueSome. On failure, value is set to 0,
            /// which callers never use because they check the return value first.
            /// </summary>
            private static bool TryGetInt(JsonElement elem, string propertyName, out int value)
            {
                FSharpValueOption<JsonElement> property = JsonActivePatterns.TryGetProperty(propertyName, elem);
                if (property.Tag == 1)
                {
                    FSharpValueOption<int> number = JsonActivePatterns.TryGetInt32(property.Item);
                    if (number.Tag == 1)
                    {
                        value = number.Item;
                        return true;
                    }
                }
                value = 0;
                return false;
            }
        }

        internal sealed class ImmediateInsightsQuery : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>>
        {
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int commitNodeId;
            public int baseObjectNodeId;

            internal ImmediateInsightsQuery(Vallavan.Graph.Server.GraphHttpClient Client, int commitNodeId, int baseObjectNodeId)
            {
                this.Client = Client;
                this.commitNodeId = commitNodeId;
                this.baseObjectNodeId = baseObjectNodeId;
            }

            /// <summary>
            /// The activity starts as soon as Invoke runs, and the async Using disposes it when the
            /// returned async completes, so it times the whole insights fetch. This chain yields
            /// one frozen dictionary keyed by int, not a stream.
            /// </summary>
            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> Invoke(Unit unitVar)
            {
                Activity activity = Vallavan.Graph.Server.GraphHttpClient.trace.Info("FindImmediateInsightsAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>(activity, new ImmediateInsightsTagger(Client, commitNodeId, baseObjectNodeId));
            }
        }

        internal sealed class ImmediateInsightsTagger : FSharpFunc<Activity, FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>>
        {
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int commitNodeId;
            public int baseObjectNodeId;

            internal ImmediateInsightsTagger(Vallavan.Graph.Server.GraphHttpClient Client, int commitNodeId, int baseObjectNodeId)
            {
                this.Client = Client;
                this.commitNodeId = commitNodeId;
                this.baseObjectNodeId = baseObjectNodeId;
            }

            /// <summary>
            /// Records both node ids and then the server info on the span. It hands
            /// FetchInsightsBinder the FSharpAsync.CancellationToken computation unevaluated, so
            /// the token is read only when the built async runs.
            /// </summary>
            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>> Invoke(Activity span)
            {
                Typex_OTel.SetTag(span, "commit.node_id", (object)commitNodeId);
                Typex_OTel.SetTag(span, "baseObject.node_id", (object)baseObjectNodeId);
                Client.addServerInfoTags(span);
                FSharpAsync<CancellationToken> cancellationTokenAsync = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>(new FetchInsightsBinder(Client, commitNodeId, baseObjectNodeId, span, cancellationTokenAsync));
            }
        }

        internal sealed partial class ImmediateInsightsContext : FSharpFunc<CancellationToken, FSharpAsync<FrozenDictionary<int, FrozenSet<Vallavan.Graph.Insight>>>>
        {
            /// <summary>
            /// Carries the client, both node ids and a span, alongside the CancellationToken this
            /// function is invoked with.
            /// </summary>
            public Vallavan.Graph.Server.GraphHttpClient Client;
            public int commitNodeId;
            public int baseObjectNodeId;
            public Activity span;

            internal ImmediateInsightsContext(Vallavan.Graph.Server.GraphHttpClient Client, int commitNodeId, int baseObjectNodeId, Activity span)
            {
                this.Client = Client;
                this.commitNodeId = commitNodeId;
                this.baseObjectNodeId = baseObjectNodeId;
                this.span = span;
            }
        }
    }
}
