using System.Net;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// The HTTP server as the program builds it, on a loopback port, behind the licence check with no
/// licence key: a client sees the tools, a tool of a licensed group is refused with the
/// feature_not_licensed error, and a request naming a foreign host is refused with 403.
public sealed class McpHostTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("mcp-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public async Task Server_on_loopback_lists_its_tools_and_refuses_unlicensed_ones()
    {
        var licence = new LicenseManager(Path.Join(folder, "License.key"), TimeProvider.System);
        licence.Load();
        var lp = new McpLicenseProvider(
            FSharpFunc<Unit, FSharpOption<string>>.FromConverter(_ => licence.CurrentLicenseStatus.TryGetLicenseHash),
            FSharpFunc<PrismFeature, bool>.FromConverter(licence.IsEnabled));
        var graphProvider = new McpGraphServiceProvider();
        var app = McpHost.buildHttpServerCore(
            new McpWorkspaceProvider(), graphProvider, "http://127.0.0.1:0", new McpCodeGraphProvider(graphProvider),
            lp, McpUpdateCheckSource.NotChecked, McpSchemaValidationConfigModule.Default, null, Serilog.Log.Logger);
        await using (app)
        {
            await app.StartAsync();
            var url = new Uri(app.Urls.First());

            await using (var client = await McpClient.CreateAsync(new HttpClientTransport(new HttpClientTransportOptions { Endpoint = url })))
            {
                var tools = (await client.ListToolsAsync((ModelContextProtocol.RequestOptions)null)).Select(t => t.Name).ToHashSet();
                Assert.Contains("find_symbols", tools);
                Assert.Contains("list_modules", tools);
                Assert.Contains("submit_mcp_feedback", tools);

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
