using Microsoft.Extensions.Hosting;
using ModelContextProtocol.Client;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// The stdio server as McpHost builds it, in a child process (this assembly's entry point with
/// "mcp-stdio-host"), behind the licence check with no licence key, over a workspace written to a
/// temp folder: a client on the child's stdin/stdout sees the registered tools and a free tool
/// answers from the workspace.
public sealed class McpStdioTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("mcp-stdio-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public async Task Stdio_server_in_a_child_process_lists_the_tools_and_answers_from_the_workspace()
    {
        File.WriteAllText(Path.Join(folder, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(folder, "Greeter.al"), "codeunit 50100 Greeter\n{\n    procedure Greet() begin end;\n}\n");
        var transport = new StdioClientTransport(new StdioClientTransportOptions
        {
            Name = "stdio-host",
            Command = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
            Arguments = [typeof(McpStdioTests).Assembly.Location, "mcp-stdio-host", folder],
        });
        await using var client = await McpClient.CreateAsync(transport);

        var tools = (await client.ListToolsAsync((ModelContextProtocol.RequestOptions)null)).Select(t => t.Name).Order();
        Assert.Equal(McpMetadata.Tools.Select(t => t.Name).Order(), tools);

        var found = await client.CallToolAsync("find_symbols", new Dictionary<string, object?> { ["request"] = new Dictionary<string, object?> { ["queryRegex"] = "Greet" } });
        Assert.False(found.IsError ?? false);
        Assert.Contains("Greeter", found.StructuredContent.ToString());
    }

    /// The child's entry: "mcp-stdio-host <folder>" serves the workspace in the folder over stdio
    /// until stdin closes.
    public static async Task<int> Main(string[] args)
    {
        if (args is not ["mcp-stdio-host", var root])
            return 0;
        var workspace = new McpWorkspaceProvider();
        workspace.UpdateSnapshot((await McpWorkspaceProviderTests.Load(root)).ResultValue);
        workspace.Availability = WorkspaceAvailability.Available;
        var licence = new LicenseManager(Path.Join(root, "License.key"), TimeProvider.System);
        licence.Load();
        var lp = new McpLicenseProvider(
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.FSharpOption<string>>.FromConverter(_ => licence.CurrentLicenseStatus.TryGetLicenseHash),
            Microsoft.FSharp.Core.FSharpFunc<PrismFeature, bool>.FromConverter(licence.IsEnabled));
        var graphProvider = new McpGraphServiceProvider();
        using IHost host = McpHost.startStdioServer(workspace, graphProvider, new McpCodeGraphProvider(graphProvider), lp);
        await host.WaitForShutdownAsync();
        return 0;
    }
}
