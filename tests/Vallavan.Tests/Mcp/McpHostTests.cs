using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using Vallavan.License;
using Vallavan.Services;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Resources;
using Vallavan.Services.ModelContextProtocol.Tools;
using ModelContextProtocol.Protocol;

namespace Vallavan.Tests.Mcp;

/// The HTTP server as the program builds it, on a loopback port, behind the licence check with no
/// licence key, over a workspace written to a temp folder: a client sees the tools, reload_workspace
/// loads the workspace, a tool of a licensed group is refused with the feature_not_licensed error,
/// a request naming a foreign host is refused with 403, every listed resource (free or gated) reads,
/// the free tools without a test of their own answer (feedback goes to the site stand-in on the
/// development site's loopback port), and a bad argument gets the tool's error result.
public sealed class McpHostTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("mcp-").FullName;

    public void Dispose()
    {
        VallavanSite.Current.ResetCurrent();
        Directory.Delete(folder, true);
    }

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
                Assert.Equal(McpMetadata.Tools.Select(t => t.Name).ToHashSet(), tools);
                Assert.Contains("submit_mcp_feedback", tools);

                // The free reload tool reads the file added since the first load and answers the new figures.
                var reloaded = await client.CallToolAsync("reload_workspace", new Dictionary<string, object?> { ["request"] = new Dictionary<string, object?>() });
                Assert.False(reloaded.IsError ?? false, string.Join("\n", reloaded.Content.OfType<ModelContextProtocol.Protocol.TextContentBlock>().Select(c => c.Text)));
                Assert.Matches("\"objectCount\":\\s*2\\b", reloaded.StructuredContent.ToString());
                Assert.Contains("completed", reloaded.StructuredContent.ToString());

                // Every resource is listed and readable whatever the licence (the free group among them);
                // a template is read with a real section or module id and answers from the workspace.
                string text(ReadResourceResult r) => string.Join("\n", r.Contents.OfType<TextResourceContents>().Select(c => c.Text));
                var listed = (await client.ListResourcesAsync()).Select(r => r.Uri)
                    .Concat((await client.ListResourceTemplatesAsync()).Select(t => t.UriTemplate)).ToHashSet();
                Assert.Equal(McpMetadata.ResourceRoutes.Select(r => r.Item1).ToHashSet(), listed);
                Assert.Equal(McpRegistry.FreeResourceTypes.Length, McpMetadata.ResourceRoutes.Count(r => McpRegistry.FreeResourceTypes.Contains(r.Item2)));
                var uris = listed.Select(r => r.Replace("{section}", r.Contains("diagnostics") ? "errors" : "find_symbols")
                    .Replace("{moduleId}", "11111111-2222-3333-4444-555555555555")).ToList();
                var expected = new Dictionary<string, string>
                {
                    ["mcp://workspace/info"] = "\"path\":\\s*" + Regex.Escape(JsonSerializer.Serialize(folder)) + ",\\s*\"objectCount\":\\s*2", ["mcp://workspace/diagnostics/summary"] = "\"fileCount\":\\s*2",
                    ["mcp://workspace/symbols/status"] = "active", ["mcp://tools/guide"] = "find_symbols", ["mcp://tools/guide/find_symbols"] = "queryRegex",
                    ["mcp://workspace/diagnostics/detail/errors"] = "\"errors\":\\s*\\[", ["mcp://workspace/modules/11111111-2222-3333-4444-555555555555/files"] = "Greeting.al",
                };
                Assert.Superset(expected.Keys.ToHashSet(), uris.ToHashSet());
                foreach (var uri in uris)
                {
                    var body = text(await client.ReadResourceAsync(uri));
                    Assert.False(body.Length == 0 || ResourceNotFound.tryMessage(body) != null || body.StartsWith('{') && body.Contains("\"pollUri\""), uri + ": " + body);
                    if (expected.TryGetValue(uri, out var part)) Assert.Matches(part, body);
                }

                // The free tools that SourceAndSymbolToolsTests does not call, and a bad argument that gets the tool's error result.
                await using var site = VallavanSiteStandIn.SiteStandIn.Build(["--ports", VallavanSiteStandIn.SiteStandIn.DevelopmentPorts[0].ToString()]);
                await site.StartAsync();
                VallavanSite.SetCurrent(SiteEnvironment.Development, Serilog.Core.Logger.None);
                var calls = new (string Tool, object Request, string Answer)[]
                {
                    ("list_resources", null!, "mcp://workspace/info"),
                    ("submit_mcp_feedback", new { subjectKind = "tool", subjectName = "find_symbols", outcome = "succeeded", intent = "find the greeter", comment = "found it" }, "feedback service: ok"),
                };
                foreach (var (tool, request, answer) in calls)
                {
                    var result = await client.CallToolAsync(tool, request == null ? new Dictionary<string, object?>() : new Dictionary<string, object?> { ["request"] = request });
                    var all = result.StructuredContent + string.Join("\n", result.Content.OfType<TextContentBlock>().Select(c => c.Text));
                    Assert.False(result.IsError ?? false, tool + ": " + all);
                    Assert.Contains(answer, all);
                }
                var bad = await client.CallToolAsync("find_symbols", new Dictionary<string, object?> { ["request"] = new { queryRegex = "(" } });
                Assert.True(bad.IsError);
                Assert.Contains("invalid", bad.StructuredContent.ToString());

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

    /// Licensed tools as a client calls them (every feature enabled below the licence check), with
    /// only their required arguments: an object address of either form answers from the workspace
    /// and an unknown object gets the tool's own error; a JSON-LD answer carries its document.
    [Fact]
    public async Task Licensed_tools_take_an_object_address_and_answer_json_ld()
    {
        File.WriteAllText(Path.Join(folder, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(folder, "Greeter.al"), "codeunit 50100 Greeter\n{\n    procedure Greet() begin end;\n}\n");
        var workspace = new McpWorkspaceProvider();
        workspace.UpdateSnapshot((await McpWorkspaceProviderTests.Load(folder)).ResultValue);
        workspace.Availability = WorkspaceAvailability.Available;
        var graphProvider = new McpGraphServiceProvider();
        var licensed = new McpLicenseProvider(FuncConvert.FromFunc<Unit, FSharpOption<string>>(_ => null), FuncConvert.FromFunc<PrismFeature, bool>(_ => true));
        await using var app = await McpHost.startHttpServerAsync(workspace, graphProvider, "http://127.0.0.1:0",
            new McpCodeGraphProvider(graphProvider), licensed, McpUpdateCheckSource.NotChecked, Serilog.Log.Logger);
        await using var client = await McpClient.CreateAsync(new HttpClientTransport(new HttpClientTransportOptions { Endpoint = new Uri(app.Urls.First()) }));
        async Task<(bool, string)> call(string tool, object request)
        {
            var result = await client.CallToolAsync(tool, new Dictionary<string, object?> { ["request"] = request });
            return (result.IsError ?? false, result.StructuredContent.ToString());
        }

        var byRef = new { kind = "ref", objectRef = new { objectName = "Greeter", objectKind = "Codeunit", moduleId = "11111111-2222-3333-4444-555555555555" } };
        foreach (var address in new object[] { byRef, new { kind = "prismPath", prismPathUri = "prism:codeunit/Greeter" } })
        {
            var (failed, source) = await call("object_to_source", new { @object = address });
            Assert.False(failed, source);
            Assert.Contains("procedure Greet()", source);
        }
        var (unknown, error) = await call("object_to_source", new { @object = new { kind = "prismPath", prismPathUri = "prism:codeunit/Nobody" } });
        Assert.True(unknown);
        Assert.Contains("al_object_not_found", error);

        var (_, graph) = await call("get_module_graph", new { format = "json-ld" });
        Assert.Matches("\"jsonLdData\":\\s*\\{.*\"@graph\":.*\"name\":\\s*\"Hello\"", graph);
    }

    sealed class AddressConverterOfDefaultKey : Vallavan.Services.ModelContextProtocol.Data.McpDuConverter<Vallavan.Services.ModelContextProtocol.Data.McpObjectAddress> { }

    /// A union converter that names no discriminator writes the case under the key the tool schema
    /// requires.
    [Fact]
    public void Union_converter_naming_no_discriminator_writes_the_schemas_kind()
    {
        var options = new JsonSerializerOptions { Converters = { new AddressConverterOfDefaultKey() } };
        Assert.Equal("""{"kind":"prismPath","prismPathUri":"prism:codeunit/Greeter"}""",
            JsonSerializer.Serialize(Vallavan.Services.ModelContextProtocol.Data.McpObjectAddress.NewPrismPath("prism:codeunit/Greeter"), options));
    }
}
