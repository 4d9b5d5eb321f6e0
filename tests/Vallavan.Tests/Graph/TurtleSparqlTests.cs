/*
 * Runs the code graph pipeline end to end against a real server process. WriteLoadAndServeAsync
 * writes nodes and edges through a pooled Turtle writer into numbered .ttl files.
 * LoadAndServeAsync then loads those files into a TDB2 store through the executable at StandIn,
 * starts that executable as a server on a free port, and returns a SPARQL client for the "ds"
 * dataset. The tests query that client, and a GraphHttpClient built on serverUri, for
 * declarations, flows, shortest paths and errors. The server process and serverUri are fields so
 * that Dispose can stop the process, and so that callers can reach the same server after loading.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Graph.Server;
using Vallavan.Graph.Sparql;
using Vallavan.Graph.TDB2;

namespace Vallavan.Tests.Graph;

/// <summary>
/// A tiny code graph written by 013's Turtle writer pool, imported by 013's TDB2 loader into the
/// graph server stand-in (started where java would be), and asked 013's known queries through
/// the SPARQL client and a shortest path through the graph client.
/// </summary>
public sealed class TurtleSparqlTests : IDisposable
{
    /// <summary>
    /// Everything each test writes, the Turtle files, the store and the workspace, lives under this
    /// folder, which Dispose deletes.
    /// </summary>
    readonly string root = Directory.CreateTempSubdirectory("graph-test-").FullName;
    /// <summary>
    /// This is set only by LoadAndServeAsync and is killed in Dispose if it is still running.
    /// </summary>
    Process? server;
    Uri? serverUri;

    /// <summary>
    /// The executable sits beside the test assembly, and its name carries .exe only on Windows.
    /// </summary>
    internal static string StandIn => Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? "GraphServer.exe" : "GraphServer");

    /// <summary>
    /// This is the function the writer pool calls to open output stream number n, written as two
    /// digits. For example, 3 gives "03.ttl". Each opened stream is kept so the caller can close
    /// it.
    /// </summary>
    sealed class FileStreams(string folder) : FSharpFunc<int, Stream>
    {
        public readonly List<Stream> Opened = new();
        public override Stream Invoke(int n)
        {
            var stream = File.Create(Path.Combine(folder, n.ToString("D2") + ".ttl"));
            Opened.Add(stream);
            return stream;
        }
    }

    /// <summary>
    /// Asking for port 0 lets the OS pick a free port. The listener is stopped again at once, so
    /// the server can bind the port.
    /// </summary>
    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// CreateDirectory does nothing when the folder already exists, so this property can be read
    /// again and again.
    /// </summary>
    string Triples => Directory.CreateDirectory(Path.Combine(root, "triples")).FullName;

    Task<SparqlHttpClient> WriteLoadAndServeAsync(Action<ICodeGraphWriter> write, CodeGraphCounter counter)
    {
        var streams = new FileStreams(Triples);
        // Passing a counter makes the node and edge totals observable. GraphAsserted makes the
        // writer emit super edges as triples in the graph.
        var pool = Typex_CodeGraphTurtleWriter.createWriterPool(streams, null, null,
            FSharpOption<CodeGraphCounter>.Some(counter), FSharpOption<SuperEdgeMaterialization>.Some(SuperEdgeMaterialization.GraphAsserted));
        var writer = pool.Get();
        write(writer);
        // The writer goes back to the pool before the files are closed. Closing the files flushes
        // them, so the loader then reads complete Turtle.
        pool.Return(writer);
        streams.Opened.ForEach(s => s.Dispose());
        return LoadAndServeAsync();
    }

    async Task<SparqlHttpClient> LoadAndServeAsync()
    {
        var triples = Triples;
        var store = Path.Combine(root, "store");

        var loader = new TDB2Loader.Options(triples, StandIn, null, root, store, Serilog.Core.Logger.None, null);
        // The load must finish before the server starts, because the server serves the store this
        // call writes.
        await FSharpAsync.StartAsTask(TDB2Loader.loadAsync(loader), null, null);

        var port = FreePort();
        // Standard output is redirected so the loop below can wait for the server's start line.
        var start = new ProcessStartInfo(StandIn) { RedirectStandardOutput = true, UseShellExecute = false };
        foreach (var a in new[] { "-jar", "graph-server-main.jar", "serve", "--loc", store, "--port", port.ToString(), "--dataset", "ds" })
            start.ArgumentList.Add(a);
        server = Process.Start(start)!;
        string? line;
        // The loop stops at the "Server started" line. If the process exits first, ReadLineAsync
        // returns null and the assertion fails instead of waiting forever.
        while ((line = await server.StandardOutput.ReadLineAsync()) is not null && !line.StartsWith("Server started")) { }
        Assert.NotNull(line);
        serverUri = new Uri($"http://127.0.0.1:{port}/");
        return new SparqlHttpClient(new Uri(serverUri, "ds/query"), Serilog.Core.Logger.None);
    }

    /// <summary>
    /// Writes a node with its name and local key, and returns the id that StopWriteNode assigns.
    /// </summary>
    static int Node(ICodeGraphWriter w, NodeLabel label, string name, int localKey)
    {
        w.StartWriteNode(label);
        w.WriteProperty(NodePropertyName.Name, name);
        w.WriteProperty(NodePropertyName.LocalKey, localKey);
        return w.StopWriteNode();
    }

    /// <summary>
    /// The seqNo annotation is written only when one is given.
    /// </summary>
    static void Edge(ICodeGraphWriter w, int source, EdgeLabel label, int target, int? seqNo = null)
    {
        w.StartWriteEdge(source, label, target);
        if (seqNo is { } n) w.WriteProperty(EdgePropertyName.SeqNo, n);
        w.StopWriteEdge();
    }

    [Fact]
    public async Task Written_graph_is_loaded_and_answers_the_declaration_and_flow_queries_and_a_shortest_path()
    {
        // These locals are assigned inside the callback, so the assertions can compare them with
        // the ids.
        int codeunit = 0, post = 0, release = 0, log = 0;
        var counter = new CodeGraphCounter();
        using var client = await WriteLoadAndServeAsync(w =>
        {
            codeunit = Node(w, NodeLabel.Codeunit, "Sales-Post \"Quote\"", 80);
            post = Node(w, NodeLabel.Procedure, "Post", 1);
            release = Node(w, NodeLabel.Procedure, "Release", 2);
            log = Node(w, NodeLabel.Procedure, "Log", 3);
            Edge(w, codeunit, EdgeLabel.Procedure, post);
            Edge(w, codeunit, EdgeLabel.Procedure, release);
            Edge(w, post, EdgeLabel.Flow, release, seqNo: 1); // an annotated edge: {| :seqNo 1 |}
            Edge(w, release, EdgeLabel.Flow, log);
        }, counter);
        // The callback wrote four nodes and four edges, and the counter has seen all of them.
        Assert.Equal((4, 4), (counter.NodeCount, counter.EdgeCount));
        Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { codeunit, post, release, log }); // ids run from 0 below NodeCount

        // DeclarationNode: the procedure with local key 2 under the codeunit, found through the
        // :contains super edges the writer asserted beside the :procedure edges.
        var declaration = SparqlMetadata.replaceVariables(ListModule.OfArray(new[]
        {
            new TypedVariableBinding("declType", NodeLabel.Procedure),
            new TypedVariableBinding("localKey", 2),
            new TypedVariableBinding("objectType", NodeLabel.Codeunit),
            new TypedVariableBinding("objectName", "Sales-Post \"Quote\""),
        }), SparqlQueries.declarationNodeQuery.Sparql);
        await using var results = await FSharpAsync.StartAsTask(
            client.ExecuteQueryAsync(declaration, SetModule.Singleton(SparqlResultsFormat.Json)), null, null);
        // The request accepted only JSON, so the answer is expected in JSON format.
        Assert.True(results.Format.Value.IsJson);
        using var json = await JsonDocument.ParseAsync(results.Stream);
        var decls = json.RootElement.GetProperty("results").GetProperty("bindings").EnumerateArray()
            .Select(b => b.GetProperty("decl").GetProperty("value").GetString()).ToList();
        // A node's URI is the alNode namespace URI followed by its id, so Release, with id 2, is
        // that URI plus "2".
        Assert.Equal(new[] { RdfNamespaces.alNode.Uri + release }, decls);

        // FlowsOut (the JSON query form) from Post: Release and, transitively, Log.
        var flows = SparqlQueries.getFlowsSparql(post, Vallavan.License.FlowDirection.Out, FSharpOption<int>.None, CodeGraphDetail.Full);
        var rows = new List<JsonElement>();
        await foreach (var row in client.ExecuteSparqlJsonAsyncSeq<JsonElement>(flows, null))
            rows.Add(row);
        // The rows are sorted before comparison because the query result carries no fixed order.
        Assert.Equal(new[] { "Log", "Release" }, rows.Select(r => r.GetProperty("name").GetString()).Order());

        // The graph client's shortest path over the :flow edges, Post to Log.
        var graph = new GraphHttpClient(new HttpClient(), new GraphServerInfo(serverUri!, "ds"), Serilog.Core.Logger.None);
        var path = new List<int>();
        await foreach (var node in graph.GetShortestPathAsync(post, log, CodeGraphDetail.Full))
            path.Add(node);
        Assert.Equal(new[] { post, release, log }, path);
    }

    [Fact]
    public async Task A_query_the_server_refuses_raises_with_the_server_answer()
    {
        // A server holding a single node is enough, since the query never reaches the data.
        using var client = await WriteLoadAndServeAsync(w => Node(w, NodeLabel.Codeunit, "C", 1), new CodeGraphCounter());
        // The SPARQL text is malformed, so the server rejects it. The client raises
        // SparqlHttpClientException with the HTTP failure as its inner exception.
        var error = await Assert.ThrowsAsync<SparqlHttpClientException>(() =>
            FSharpAsync.StartAsTask(client.ExecuteSparqlAcceptJsonAsync("SELECT WHERE {"), null, null));
        Assert.IsType<HttpRequestException>(error.InnerException);
        Assert.False(string.IsNullOrEmpty(error.Message));
    }

    [Fact]
    public async Task A_translated_workspace_answers_the_flows_out_of_a_page_action()
    {
        var workspace = Directory.CreateDirectory(Path.Combine(root, "ws")).FullName;
        File.WriteAllText(Path.Combine(workspace, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        // The workspace holds a table, an event publisher and its subscriber, a codeunit that the
        // page runs, and a page action that calls into all of them.
        File.WriteAllText(Path.Combine(workspace, "Greeting.al"), """
            table 50100 Greeting
            {
                fields { field(1; Code; Code[20]) { } }
                keys { key(PK; Code) { } }
            }
            codeunit 50101 "Greeting Mgt."
            {
                procedure Touch(var G: Record Greeting)
                begin
                    Stamp(G);
                    OnAfterTouch(G);
                end;

                local procedure Stamp(var G: Record Greeting)
                begin
                    G.Modify(true);
                end;

                [IntegrationEvent(false, false)]
                procedure OnAfterTouch(var G: Record Greeting)
                begin
                end;
            }
            codeunit 50102 "Greeting Subscriber"
            {
                [EventSubscriber(ObjectType::Codeunit, Codeunit::"Greeting Mgt.", 'OnAfterTouch', '', false, false)]
                local procedure HandleTouch(var G: Record Greeting)
                begin
                    G.Delete();
                end;
            }
            codeunit 50104 "Greeting Runner"
            {
                trigger OnRun()
                begin
                end;
            }
            page 50103 "Greeting Card"
            {
                SourceTable = Greeting;
                actions
                {
                    area(Processing)
                    {
                        action(TouchIt)
                        {
                            trigger OnAction()
                            var
                                Mgt: Codeunit "Greeting Mgt.";
                            begin
                                Mgt.Touch(Rec);
                                Rec.Modify();
                                Codeunit.Run(Codeunit::"Greeting Runner");
                            end;
                        }
                    }
                }
            }
            """);
        // This loads and resolves the workspace into the index that the Turtle build reads.
        var index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(workspace);

        // The workspace goes to Turtle files as the graph service writes them, then to the stand-in.
        var graph = await TurtleUtils.buildFilesAsync(new TurtleUtils.Options(new GraphDetailingOptions(true, false, false), index, Triples, false,
            FSharpOption<CodeGraphCounter>.Some(new CodeGraphCounter()), 2u, 2u, false, FSharpOption<SuperEdgeMaterialization>.Some(SuperEdgeMaterialization.GraphAsserted),
            null!, default, Serilog.Core.Logger.None));
        using var client = await LoadAndServeAsync();
        Assert.Empty(graph.SyntaxTranslationErrors);
        Assert.Empty(graph.NameResolutionTranslationErrors);

        // The page's declarations are its action and, after it in the text, the action's trigger.
        int page = index.ObjectSymbols.Single(s => index.Type(s) == Vallavan.Syntax.ObjectType.Page);
        // DeclarationIndices maps the page's declaration keys to node ids. The largest key picks
        // the OnAction trigger.
        int onAction = graph.DeclarationIndices[page].MaxBy(p => p.Key).Value;

        var rows = new List<JsonElement>();
        var flows = SparqlQueries.getFlowsSparql(onAction, Vallavan.License.FlowDirection.Out, FSharpOption<int>.None, CodeGraphDetail.Full);
        await foreach (var row in client.ExecuteSparqlJsonAsyncSeq<JsonElement>(flows, null))
            rows.Add(row);
        // The call chain, the event raised and its subscriber in the other codeunit, the record
        // modification (with its trigger) and deletion (without) they reach, and the page's own
        // modification of its source table record (without trigger) and the codeunit it runs, and the
        // table's database events the modifications and the deletion raise.
        Assert.Equal(new[] { "Delete", "HandleTouch", "Modify", "Modify", "OnAfterDeleteEvent", "OnAfterModifyEvent", "OnAfterTouch",
            "OnBeforeDeleteEvent", "OnBeforeModifyEvent", "OnRun", "Stamp", "Touch" },
            rows.Select(r => r.GetProperty("name").GetString()).Order());
        // The dispatch type of each row tells apart a Modify(true), a Delete() and a plain
        // Modify().
        Assert.Contains(rows, r => r.GetProperty("type").GetString()!.EndsWith("ModifyTrueDispatch"));
        Assert.Contains(rows, r => r.GetProperty("type").GetString()!.EndsWith("DeleteFalseDispatch"));
        Assert.Contains(rows, r => r.GetProperty("type").GetString()!.EndsWith("ModifyFalseDispatch"));

        // The shortest path from the action to the modification: trigger, Touch, Stamp, Modify.
        int table = index.ObjectSymbols.Single(s => index.Type(s) == Vallavan.Syntax.ObjectType.Table);
        // The table's Modify node with the run-trigger flag set to True is looked up in the
        // graph's dispatch index.
        int modify = graph.DispatchIndex.Table.Manipulation[new TableManipulationDispatch(table, TableManipulation.Modify, Vallavan.Basis.ThreeValuedLogic.True)];
        var graphClient = new GraphHttpClient(new HttpClient(), new GraphServerInfo(serverUri!, "ds"), Serilog.Core.Logger.None);
        var path = new List<int>();
        await foreach (var node in graphClient.GetShortestPathAsync(onAction, modify, CodeGraphDetail.Full))
            path.Add(node);
        // Four nodes are expected: the trigger, Touch, Stamp and Modify.
        Assert.Equal(4, path.Count);
        Assert.Equal((onAction, modify), (path[0], path[^1]));
    }

    public void Dispose()
    {
        // The whole process tree is killed, then the folder and the store inside it are deleted.
        if (server is { HasExited: false }) server.Kill(entireProcessTree: true);
        server?.Dispose();
        Directory.Delete(root, recursive: true);
    }
}
