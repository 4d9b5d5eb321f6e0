/*
 * Starts the graph server service over a small workspace and checks its answers through
 * ICodeGraphService. The workspace, one table and one codeunit whose Touch calls Stamp and Stamp
 * calls G.Modify(true), is written to a temp folder and loaded into an index. The service then
 * starts the GraphServer process. The test finds that process by its data folder, asks for the
 * flows out of Touch, the shortest path to the modification and Stamp's context, then stops the
 * service and waits for the process to exit. A second test checks the full port range and the
 * random free-port search.
 */
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Graph.Server;

namespace Vallavan.Tests.Graph;

/// <summary>
/// 013's graph server service over a workspace written to a temp folder: it translates the
/// workspace, loads it with the loader and serves it with the server process, both started from
/// its Java runtime settings (which name the graph-server stand-in), answers through the
/// ICodeGraphService facade, and stopping it ends the server process.
/// </summary>
public sealed class GraphServerServiceTests
{
    [Fact]
    public async Task Started_service_answers_the_flows_of_a_procedure_and_stopping_it_ends_the_server()
    {
        var workspace = Directory.CreateTempSubdirectory("graph-service-").FullName;
        File.WriteAllText(Path.Combine(workspace, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555556", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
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
                end;

                local procedure Stamp(var G: Record Greeting)
                begin
                    G.Modify(true);
                end;
            }
            """);
        var index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(workspace);
        // The same Java runtime settings fill both Java slots of the options.
        var java = FSharpOption<JavaRuntimeSettings>.Some(new JavaRuntimeSettings(TurtleSparqlTests.StandIn, null, false));
        var service = GraphServerService.New(new GraphServerServiceOptions(index.FileProvider, Vallavan.FileSystem.FilePath.New(workspace), index, java, java, Serilog.Core.Logger.None), null);
        // The data path is resolved before starting, so the finally block can delete it even when
        // StartAsync fails.
        var data = GraphServerEnv.resolveServiceDataPath(service.Id);
        try
        {
            await FSharpAsync.StartAsTask(service.StartAsync(CodeGraphDetail.Full, new Progress<CodeGraphStartProgressInfo>()), null, null);
            Assert.Equal(CodeGraphStatus.Active, service.Status);
            // Matching on the command line as well as the name keeps another GraphServer process
            // from being picked. Assert.Single fails on zero matches or several.
            var server = Assert.Single(Process.GetProcessesByName("GraphServer"), p => CommandLine(p).Contains(data));

            var graph = service.GraphIndex.Value;
            int codeunit = index.ObjectSymbols.Single(s => index.Type(s) == Vallavan.Syntax.ObjectType.Codeunit);
            int table = index.ObjectSymbols.Single(s => index.Type(s) == Vallavan.Syntax.ObjectType.Table);
            // Ordering by key puts the two procedures in a fixed order; the test takes the first
            // as Touch and the second as Stamp.
            var procedures = graph.DeclarationIndices[codeunit].OrderBy(p => p.Key).Select(p => p.Value).ToList();
            // The True third value is the lookup key for the modification made by G.Modify(true).
            int modify = graph.DispatchIndex.Table.Manipulation[new TableManipulationDispatch(table, TableManipulation.Modify, Vallavan.Basis.ThreeValuedLogic.True)];

            var events = new[] { Vallavan.Index.DatabaseTriggerEvent.OnBeforeModifyEvent, Vallavan.Index.DatabaseTriggerEvent.OnAfterModifyEvent }
                .Select(e => graph.DispatchIndex.Table.Event[new TableEvent(table, e)]);

            // Out of Touch: the procedure it calls, the record modification that one makes and the modify events that raises.
            var reader = await FSharpAsync.StartAsTask(service.FindNodesAsync(procedures[0], Vallavan.License.FlowDirection.Out, CodeGraphDetail.Full, null, null), null, null);
            var nodes = new List<int>();
            await foreach (var node in reader.ReadAllAsync())
                nodes.Add(node);
            // Both sides are sorted, so only the set of nodes is checked, not the order the reader
            // yields them.
            Assert.Equal(new[] { procedures[1], modify }.Concat(events).Order(), nodes.Order());

            // The shortest path from Touch to the modification.
            var path = new List<int>();
            await foreach (var node in (await FSharpAsync.StartAsTask(service.FindShortestPathAsync(procedures[0], modify, CodeGraphDetail.Full, null), null, null)).ReadAllAsync())
                path.Add(node);
            Assert.Equal(new[] { procedures[0], procedures[1], modify }, path);

            // Stamp's context, from its path up the graph: the procedure in the codeunit of the app.
            var context = await FSharpAsync.StartAsTask(service.GetNodeContextAsync(procedures[1]), null, null);
            // The module id expected is the id written into app.json above.
            Assert.Equal(("Stamp", NodeLabel.Procedure, Guid.Parse("11111111-2222-3333-4444-555555555556")), (context.Name.Item, context.Label.Item, context.ModuleId.Item));
            Assert.Equal(codeunit, context.TryObjectSymbol(index).Item);

            await FSharpAsync.StartAsTask(service.StopAsync(null), null, null);
            Assert.Equal(CodeGraphStatus.Inactive, service.Status);
            // After StopAsync the server process must have exited within 10 seconds.
            Assert.True(server.WaitForExit(10_000));
        }
        finally
        {
            // Runs even when an assertion fails, so the service is disposed and both folders are
            // removed.
            await ((IAsyncDisposable)service).DisposeAsync();
            Directory.Delete(workspace, recursive: true);
            if (Directory.Exists(data)) Directory.Delete(data, recursive: true);
        }
    }

    /// <summary>
    /// Reads /proc/&lt;pid&gt;/cmdline, which exists on Linux; where it cannot be read, the
    /// IOException gives an empty string and the process simply does not match.
    /// </summary>
    static string CommandLine(Process p)
    {
        try { return File.ReadAllText($"/proc/{p.Id}/cmdline"); }
        catch (IOException) { return ""; }
    }

    [Fact]
    public void The_fallback_port_search_covers_every_port()
    {
        // Expects 65536 ports, as many as a 16-bit port number has.
        Assert.Equal(65536, Vallavan.Net.Network.FullPortRange.Count());
        // The seeded Random makes the search repeat the same way on every run; only a non-null
        // result is checked.
        Assert.NotNull(Vallavan.Net.Network.tryFindRandomFreePort(new Random(1)));
    }
}
