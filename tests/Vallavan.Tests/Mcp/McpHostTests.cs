using System.Net;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// The HTTP server as the program builds it, on a loopback port, behind the licence check with no
/// licence key, over a workspace written to a temp folder: a client sees the tools, reload_workspace
/// loads the workspace, a tool of a licensed group is refused with the feature_not_licensed error,
/// and a request naming a foreign host is refused with 403.
public sealed class McpHostTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("mcp-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public async Task Server_on_loopback_reloads_its_workspace_and_refuses_unlicensed_tools()
    {
        File.WriteAllText(Path.Join(folder, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(folder, "Greeter.al"), "codeunit 50100 Greeter\n{\n    procedure Greet() begin end;\n}\n");
        var workspace = new McpWorkspaceProvider
        {
            Reloader = FSharpOption<FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>>>.Some(
                FuncConvert.FromFunc(() => FSharpAsync.AwaitTask(McpWorkspaceProviderTests.Load(folder)))),
        };
        workspace.UpdateSnapshot((await McpWorkspaceProviderTests.Load(folder)).ResultValue);
        workspace.Availability = WorkspaceAvailability.Available;
        File.WriteAllText(Path.Join(folder, "Greeting.al"), "table 50100 Greeting\n{\n    fields\n    {\n        field(1; Code; Code[20]) { }\n    }\n}\n");
        var licence = new LicenseManager(Path.Join(folder, "License.key"), TimeProvider.System);
        licence.Load();
        var lp = new McpLicenseProvider(
            FSharpFunc<Unit, FSharpOption<string>>.FromConverter(_ => licence.CurrentLicenseStatus.TryGetLicenseHash),
            FSharpFunc<PrismFeature, bool>.FromConverter(licence.IsEnabled));
        var graphProvider = new McpGraphServiceProvider();
        var app = await McpHost.startHttpServerAsync(
            workspace, graphProvider, "http://127.0.0.1:0", new McpCodeGraphProvider(graphProvider),
            lp, McpUpdateCheckSource.NotChecked, Serilog.Log.Logger);
        await using (app)
        {
            var url = new Uri(app.Urls.First());
            await using (var client = await McpClient.CreateAsync(new HttpClientTransport(new HttpClientTransportOptions { Endpoint = url })))
            {
                var tools = (await client.ListToolsAsync((ModelContextProtocol.RequestOptions)null)).Select(t => t.Name).ToHashSet();
                Assert.Contains("reload_workspace", tools);
                Assert.Contains("submit_mcp_feedback", tools);

                // The free reload tool reads the file added since the first load and answers the new figures.
                var reloaded = await client.CallToolAsync("reload_workspace", new Dictionary<string, object?> { ["request"] = new Dictionary<string, object?>() });
                Assert.False(reloaded.IsError ?? false, string.Join("\n", reloaded.Content.OfType<ModelContextProtocol.Protocol.TextContentBlock>().Select(c => c.Text)));
                Assert.Matches("\"objectCount\":\\s*2\\b", reloaded.StructuredContent.ToString());
                Assert.Contains("completed", reloaded.StructuredContent.ToString());

                var refused = await client.CallToolAsync("list_modules", new Dictionary<string, object?>());
                Assert.True(refused.IsError);
                Assert.Contains("feature_not_licensed", refused.StructuredContent.ToString());
            }

            using var http = new HttpClient();
            using var foreign = new HttpRequestMessage(HttpMethod.Post, url) { Headers = { Host = "example.com" } };
            Assert.Equal(HttpStatusCode.Forbidden, (await http.SendAsync(foreign)).StatusCode);

            await app.StopAsync();
        }
    }
}
