/*
 * Runs one workspace end to end, the way the command line drives the desktop program: a temporary
 * folder gets app.json with an unresolvable dependency, a working source file and one with a
 * syntax error, and OpenWorkspace loads it. The endpoint state is checked at each step: NotOpen
 * without a workspace, NotServing but ready after loading, and Serving on a port once the host
 * starts. In between, the workspace writes object usages, immediate insights and diagnostics to
 * files that are read back.
 */
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.License;
using Vallavan.PrismCmd;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Interface.Models.Rpc;
using Vallavan.Remoting.Services;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Remoting;

public class RemoteServerTests
{
    /// The desktop program's answers to the command line's workspace calls: the MCP endpoint of an
    /// open workspace, and the usages, immediate insights and diagnostics files it writes.
    [Fact]
    public async Task An_open_workspace_answers_its_MCP_endpoint_and_writes_the_three_result_files()
    {
        // Each run gets its own folder; the finally block deletes it even when an assertion fails.
        string root = Directory.CreateTempSubdirectory("open-ws-").FullName;
        try
        {
            // The dependency is not in the folder, so the diagnostics list it under unresolved
            // modules with its publisher, name, version and id.
            File.WriteAllText(Path.Join(root, "app.json"), """
                { "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0",
                  "dependencies": [ { "id": "99999999-0000-0000-0000-000000000001", "name": "Missing", "publisher": "Them", "version": "2.0.0.0" } ] }
                """);
            // Save inserts into Greeting and commits, and the page's action calls Save; these give
            // the table's two usages and Save's three insight rows.
            File.WriteAllText(Path.Join(root, "Hello.al"), """
                table 50100 Greeting
                {
                    fields { field(1; Code; Code[20]) { } }
                }
                codeunit 50100 Greeter
                {
                    procedure Save()
                    var
                        G: Record Greeting;
                    begin
                        G.Insert();
                        Commit();
                    end;
                }
                page 50100 Greetings
                {
                    SourceTable = Greeting;
                    actions { area(Processing) { action(SaveIt) { trigger OnAction() var C: Codeunit Greeter; begin C.Save(); end; } } }
                }
                """);
            // An if without a condition yields the workspace's one syntax error.
            File.WriteAllText(Path.Join(root, "Broken.al"), "codeunit 50101 Broken\n{\n    procedure X() begin if then end;\n}\n");
            // Both functions ignore their input: the first returns null, which F# reads as None,
            // and the second denies every feature.
            var licence = new McpLicenseProvider(FSharpFunc<Unit, FSharpOption<string>>.FromConverter(_ => null), FSharpFunc<PrismFeature, bool>.FromConverter(_ => false));
            // EndpointOf accepts null, which stands for a workspace that is not open.
            Assert.Equal(RpcMcpEndpointState.NotOpen, OpenWorkspace.EndpointOf(null).State);

            // await using disposes the workspace before the finally block deletes its folder.
            await using var open = OpenWorkspace.Open(root, licence, Serilog.Core.Logger.None);
            await open.LoadedAsync(true, default);
            // Loaded but not yet hosting, the endpoint reports NotServing with IsReady set and no
            // port; record equality compares every member.
            Assert.Equal(new RpcMcpEndpoint { State = RpcMcpEndpointState.NotServing, IsReady = true }, OpenWorkspace.EndpointOf(open));
            var workspace = new Uri(root);
            string usages = Path.Join(root, "usages.txt"), insights = Path.Join(root, "insights.csv"), diagnostics = Path.Join(root, "diagnostics.txt");
            // The object is named in lower case, yet the usages of Greeting are still found.
            await open.WriteObjectUsagesAsync(new FindObjectUsagesRequest(workspace, new Uri(usages), Guid.Empty, "Table", "greeting"), default);
            await open.WriteImmediateInsightsAsync(new ImmediateInsightsRequest(workspace, new Uri(insights), Guid.Empty, "Codeunit", "Greeter"), default);
            await open.WriteDiagnosticsAsync(new WorkspaceDiagnosticsRequest(workspace, new Uri(diagnostics)), default);

            // A row per usage of the table: the record variable and the page's source table.
            Assert.Equal(["Table\t\tGreeting\tObjectReference\t\t\t\t\t\tCodeunit\tGreeter\tVariable\tG",
                          "Table\t\tGreeting\tObjectReference\t\t\t\t\t\tPage\tGreetings\tProperty\tSourceTable"],
                File.ReadAllLines(usages).Skip(1).Select(line => string.Join('\t', line.Split('\t').Take(13))));
            // The header row is read back too; Commit and Rimd point out of Save, and UserAction
            // points in from the page action SaveIt.
            Assert.Equal(["Declaration,Insight,Direction,Node",
                          "prism:codeunit/Greeter/procedure/Save,Commit,Out,prism:codeunit/Greeter/procedure/Save",
                          "prism:codeunit/Greeter/procedure/Save,Rimd,Out,prism:table/Greeting",
                          "prism:codeunit/Greeter/procedure/Save,UserAction,In,prism:page/Greetings/action/SaveIt"],
                File.ReadAllLines(insights));
            string diagnosed = File.ReadAllText(diagnostics);
            // Broken.al is the only error, and its total opens the file.
            Assert.StartsWith("Total error count: 1", diagnosed);
            Assert.Contains("Syntax error: unexpected 'then'", diagnosed);
            Assert.Contains("Unresolved modules: 1" + Environment.NewLine + "Them Missing 2.0.0.0 (99999999-0000-0000-0000-000000000001)", diagnosed);

            // Value throws if the probe finds no free port in its default range.
            var port = (ushort)McpPortProbe.tryFindAvailableInDefaultRange().Value;
            // StartAsync is an F# async, so it is started as a Task and awaited before the
            // endpoint is read again.
            await FSharpAsync.StartAsTask(open.Host.StartAsync(port), null, null);
            // Now Serving, carrying the port it was started on.
            Assert.Equal(new RpcMcpEndpoint { State = RpcMcpEndpointState.Serving, Port = port, IsReady = true }, OpenWorkspace.EndpointOf(open));
        }
        finally
        {
            // Recursive, so the three written result files go with the sources.
            Directory.Delete(root, true);
        }
    }
}
