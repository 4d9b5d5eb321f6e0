using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using Microsoft.FSharp.Control;
using Serilog;
using Vallavan.Basis;
using static Vallavan.Basis.Typex_OTel;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// Client of the graph server's own endpoints under {server}/{dataset}/ (explore, shortest
    /// path, node paths, insights); the requests themselves are in ClientStatics.
    /// </summary>
    public partial class GraphHttpClient
    {
        internal static Trace<GraphHttpClient> trace;

        /// <summary>Raised to 3, then 5, by ClientStatics once trace and jsonSerializerOptions are set.</summary>
        internal static int operationCounter;

        internal static JsonSerializerOptions jsonSerializerOptions;

        internal readonly HttpClient httpClient;
        internal readonly GraphServerInfo serverInfo;
        internal readonly ILogger logger;

        static GraphHttpClient()
        {
            // Runs the static initialisation of ClientStatics, which sets the statics above.
            GraphServerAsync.ClientStatics.initState = 0;
        }

        public GraphHttpClient(HttpClient httpClient, GraphServerInfo serverInfo, ILogger logger)
        {
            this.httpClient = httpClient;
            this.serverInfo = serverInfo;
            this.logger = logger;
        }

        /// <summary>The node ids of a shortest path from sourceId to targetId over the detail's flow edges, streamed.</summary>
        public IAsyncEnumerable<int> GetShortestPathAsync(int sourceId, int targetId, CodeGraphDetail detail) =>
            FSharp.Control.AsyncSeq.delay(new GraphServerAsync.ClientStatics.ShortestPathRequest(this, sourceId, targetId, detail));

        /// <summary>The steps of the procedural graph explored from originNode in the direction, streamed.</summary>
        public IAsyncEnumerable<GraphSearchStep> FindProceduralGraphAsync(int originNode, Vallavan.License.FlowDirection direction, FSharpOption<int> limit, FSharpOption<int> maxDepth) =>
            FSharp.Control.AsyncSeq.delay(new GraphServerAsync.ClientStatics.ProceduralGraphSearch(this, originNode, direction, limit, maxDepth));

        /// <summary>The paths of the nodes (each up its containers), one per node id, streamed.</summary>
        public IAsyncEnumerable<GraphNodePath> GetNodePathsAsync(DataStream<int> nodeIds) =>
            FSharp.Control.AsyncSeq.delay(new GraphServerAsync.ClientStatics.NodePathSequenceStart(this, nodeIds));

        /// <summary>The insights of every node the base object contains, keyed by node, as the server propagates them.</summary>
        public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> FindImmediateInsightsAsync(int commitNodeId, int baseObjectNodeId) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new GraphServerAsync.ClientStatics.ImmediateInsightsQuery(this, commitNodeId, baseObjectNodeId));

        /// <summary>The insights of the query's kind found from its start node.</summary>
        public FSharpAsync<ImmutableArray<Insight>> FindImmediateInsightsSingleAsync(int commitNodeId, InsightQuery query) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new GraphServerAsync.ClientStatics.FindImmediateInsightsClosure(this, commitNodeId, query));

        /// <summary>The nodes reached from originId that flow straight into the commit node, streamed.</summary>
        public IAsyncEnumerable<int> FindCommitsAsync(int originId, int commitNodeId) =>
            FSharp.Control.AsyncSeq.delay(new GraphServerAsync.ClientStatics.FindCommitsUsing(this, originId, commitNodeId));

        internal FSharpAsync<Stream> httpGetAsync(Uri requestUri) => httpResponseStreamAsync(requestUri);

        internal FSharpAsync<Stream> httpPostAsync(Uri requestUri, HttpContent content) => httpResponseStreamAsync(requestUri, content);

        /// <summary>Tags the span with the server address and dataset the request goes to.</summary>
        internal void addServerInfoTags(Activity span)
        {
            SetTag(span, "server.uri", serverInfo.BaseUri);
            SetTag(span, "server.dataset", serverInfo.BasePath);
        }
    }
}
