/*
 * Starts the MCP host service on a free port, lists its tools through an HTTP MCP client and stops
 * it. The workspace provider has a loaded snapshot and is marked available before the host is
 * made. Licence status comes from a manager whose key file sits in the test's temp folder. Each
 * check on the port is made while the service runs and again after it stops.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using Vallavan.License;
using Vallavan.PrismCmd;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// The desktop program's MCP page: the host service made with McpHostService.New, started on the
/// free port that the page's "find free port" picks, answers an HTTP MCP client with the tools the
/// page lists, and stops.
public sealed class McpHostServiceTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test gets its own folder, and Dispose
    /// removes it.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("mcphost-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public async Task Host_service_starts_on_a_free_port_lists_the_tools_and_stops()
    {
        File.WriteAllText(Path.Join(folder, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(folder, "Greeter.al"), "codeunit 50100 Greeter\n{\n    procedure Greet() begin end;\n}\n");
        var workspace = new McpWorkspaceProvider();
        // The snapshot is installed and the workspace is marked available before the host starts.
        workspace.UpdateSnapshot((await McpWorkspaceProviderTests.Load(folder)).ResultValue);
        workspace.Availability = WorkspaceAvailability.Available;
        var licence = new LicenseManager(Path.Join(folder, "License.key"), TimeProvider.System);
        licence.Load();
        // Wraps the manager in two functions: the current licence hash, and whether a feature is
        // enabled.
        var lp = new McpLicenseProvider(
            FSharpFunc<Unit, FSharpOption<string>>.FromConverter(_ => licence.CurrentLicenseStatus.TryGetLicenseHash),
            FSharpFunc<PrismFeature, bool>.FromConverter(licence.IsEnabled));
        await using var service = McpHostService.New(workspace, new McpGraphServiceProvider(), lp, McpUpdateCheckSource.NotChecked, Serilog.Log.Logger);

        // The port probe picks a port that is free in the default range, so the test does not
        // clash with a port already in use.
        var free = McpPortProbe.tryFindAvailableInDefaultRange();
        Assert.True(free.IsSome);
        var port = (ushort)free.Value;
        await FSharpAsync.StartAsTask(service.StartAsync(port), null, null);
        Assert.True(service.IsRunning);
        Assert.Equal(port, service.Port.Value);
        // While the service runs it holds the port, so the probe reports it as taken.
        Assert.False(McpPortProbe.isAvailable(port));

        await using (var client = await McpClient.CreateAsync(new HttpClientTransport(new HttpClientTransportOptions { Endpoint = new Uri($"http://localhost:{port}") })))
        {
            // Both lists of tool names are sorted, so the check compares the sets of names
            // whatever order the server lists them in.
            var tools = (await client.ListToolsAsync((ModelContextProtocol.RequestOptions)null)).Select(t => t.Name).Order();
            Assert.Equal(McpMetadata.Tools.Select(t => t.Name).Order(), tools);
        }

        await FSharpAsync.StartAsTask(service.StopAsync(), null, null);
        Assert.False(service.IsRunning);
        Assert.True(service.Port.IsNone);
        // After a stop the port is free again and the service reports that it has none.
        Assert.True(McpPortProbe.isAvailable(port));
    }
}
