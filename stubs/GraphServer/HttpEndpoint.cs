// Stand-in for the HTTP side of the code graph server (graph-server-main.jar, not in the
// repository), on 127.0.0.1 only. Under /{dataset}/ it answers what part 013's clients send:
//   POST|GET query            SPARQL (application/sparql-query body, or query=), run by dotNetRdf
//   GET explore               startNodeId, direction (In|Out), limit, predicateUri, maxDepth (optional)
//   GET shortestPath          startNodeId, endNodeId, predicateUri
//   GET graphNodePath         nodeId: the node's path up its containers
//   POST graphNodePath        a JSON array of node ids: one path each
//   GET insights              alObjectId form: {initial, propagated}; insightKind form: an array
//   GET insightEvidence       startNodeId, commitNodeId, predicateUri: the commit points
//   GET /$/ping               liveness

using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GraphServer.StandIn;

internal static class HttpEndpoint
{
    internal static async Task RunAsync(CodeGraph graph, int port, string dataset)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();
        var sparql = new SparqlEndpoint(graph.Graph);
        var root = "/" + dataset;

        app.MapGet("/$/ping", () => Results.Text("ok"));
        app.MapPost(root + "/query", async (HttpContext context) => await sparql.AnswerAsync(context));
        app.MapGet(root + "/query", async (HttpContext context) => await sparql.AnswerAsync(context));

        app.MapGet(root + "/explore", (int startNodeId, string direction, int limit, string predicateUri, int? maxDepth) =>
        {
            var outward = direction switch
            {
                "Out" => true,
                "In" => false,
                _ => throw new BadHttpRequestException("direction must be In or Out"),
            };
            return Json(graph.Explore(startNodeId, outward, limit, maxDepth, predicateUri).ToList());
        });

        app.MapGet(root + "/shortestPath", (int startNodeId, int endNodeId, string predicateUri) =>
            Json(graph.ShortestPath(startNodeId, endNodeId, predicateUri)));

        app.MapGet(root + "/graphNodePath", (int nodeId) => Json(graph.NodePath(nodeId)));

        app.MapPost(root + "/graphNodePath", async (HttpContext context) =>
        {
            var ids = await JsonSerializer.DeserializeAsync<int[]>(context.Request.Body) ?? Array.Empty<int>();
            return Json(ids.Select(graph.NodePath).ToList());
        });

        app.MapGet(root + "/insights", (HttpContext context) =>
        {
            var q = context.Request.Query;
            var predicate = Required(q, "predicateUri");
            var commitNode = int.Parse(Required(q, "commitNodeId"));
            if (q.ContainsKey("alObjectId"))
                return Json(graph.ObjectInsights(int.Parse(q["alObjectId"]!), commitNode, predicate));
            var kind = int.Parse(Required(q, "insightKind"));
            var start = int.Parse(Required(q, "startNodeId"));
            int? operations = q.ContainsKey("rimdOperations") ? int.Parse(q["rimdOperations"]!) : null;
            var selector = q.ContainsKey("rimdNodeSelector") ? int.Parse(q["rimdNodeSelector"]!) : 0;
            return Json(graph.Insights(kind, start, commitNode, predicate, operations,
                q["rimdTableName"].FirstOrDefault(), q["rimdTableModule"].FirstOrDefault(), selector).ToList());
        });

        app.MapGet(root + "/insightEvidence", (int startNodeId, int commitNodeId, string predicateUri, int insightKind) =>
            insightKind == 0
                ? Json(graph.CommitEvidence(startNodeId, commitNodeId, predicateUri).ToList())
                : Results.BadRequest("only commit evidence (insightKind 0) is kept"));

        await app.StartAsync();
        Console.Out.WriteLine($"Server started on port {port}");
        Console.Out.Flush();
        await app.WaitForShutdownAsync();
    }

    // Member names go out as written (the client reads "Source", "NodeId", "initial", ...).
    static readonly JsonSerializerOptions Plain = new();

    static IResult Json(object value) => Results.Json(value, Plain);

    static string Required(IQueryCollection q, string name) =>
        q.TryGetValue(name, out var v) && v.Count > 0 ? v[0]! : throw new BadHttpRequestException("missing " + name);
}
