using System.Diagnostics;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Hosting;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Workspace;

namespace Vallavan.Tests.Mcp;

/// The stdio server started as mcp-server-stdio starts it (the workspace loads in the background
/// through the command's workspace lifecycle), in a child process (this assembly's entry point with
/// "mcp-stdio-host"), behind the licence check with no licence key, over a workspace written to a
/// temp folder: every line on its stdout is a protocol message, tools/list gives the registered
/// tools and a free tool answers from the workspace once it is loaded.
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
        var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            ArgumentList = { typeof(McpStdioTests).Assembly.Location, "mcp-stdio-host", folder },
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        using var child = Process.Start(info)!;
        _ = child.StandardError.ReadToEndAsync();
        try
        {
            async Task<JsonElement> send(int id, string method, object parameters)
            {
                await child.StandardInput.WriteLineAsync(JsonSerializer.Serialize(new { jsonrpc = "2.0", id, method, @params = parameters }));
                while (true)
                {
                    // Parsing fails on anything on stdout that is not a JSON-RPC message.
                    var message = JsonDocument.Parse(await child.StandardOutput.ReadLineAsync() ?? "end of stdout").RootElement;
                    Assert.Equal("2.0", message.GetProperty("jsonrpc").GetString());
                    if (message.TryGetProperty("id", out var answered) && answered.GetInt32() == id)
                        return message.GetProperty("result");
                }
            }
            await send(1, "initialize", new { protocolVersion = "2025-06-18", capabilities = new { }, clientInfo = new { name = "test", version = "1" } });
            await child.StandardInput.WriteLineAsync("""{"jsonrpc":"2.0","method":"notifications/initialized"}""");

            var tools = (await send(2, "tools/list", new { })).GetProperty("tools").EnumerateArray().Select(t => t.GetProperty("name").GetString()).Order();
            Assert.Equal(McpMetadata.Tools.Select(t => t.Name).Order(), tools);

            // The tool is refused while the workspace loads.
            static bool refused(JsonElement result) => result.TryGetProperty("isError", out var isError) && isError.GetBoolean();
            JsonElement found;
            int id = 3;
            do
            {
                await Task.Delay(100);
                found = await send(id++, "tools/call", new { name = "find_symbols", arguments = new { request = new { queryRegex = "Greet" } } });
            }
            while (refused(found) && id < 300);
            Assert.False(refused(found), found.ToString());
            Assert.Contains("Greeter", found.GetProperty("structuredContent").ToString());
        }
        finally
        {
            child.StandardInput.Close();
            if (!child.WaitForExit(10_000))
                child.Kill(true);
        }
    }

    /// The child's entry: "mcp-stdio-host <folder>" serves the workspace in the folder over stdio
    /// until stdin closes, the workspace loaded as mcp-server-stdio loads it.
    public static async Task<int> Main(string[] args)
    {
        if (args is not ["mcp-stdio-host", var root])
            return 0;
        // The console as mcp-server-stdio sets it for its run: progress displays on stderr.
        Spectre.Console.AnsiConsole.Console = Spectre.Console.AnsiConsole.Create(new Spectre.Console.AnsiConsoleSettings { Out = new Spectre.Console.AnsiConsoleOutput(Console.Error) });
        var lifecycle = (Tuple<McpWorkspaceProvider, McpGraphServiceProvider, McpCodeGraphProvider>)typeof(Vallavan.PrismCmd.McpServer)
            .GetMethod("buildWorkspaceLifecycle", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [WorkspaceSourceRef.FromFilePath(root).ResultValue, Serilog.Core.Logger.None, null, Console.Error])!;
        var licence = new LicenseManager(Path.Join(root, "License.key"), TimeProvider.System);
        licence.Load();
        var lp = new McpLicenseProvider(
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.FSharpOption<string>>.FromConverter(_ => licence.CurrentLicenseStatus.TryGetLicenseHash),
            Microsoft.FSharp.Core.FSharpFunc<PrismFeature, bool>.FromConverter(licence.IsEnabled));
        using IHost host = McpHost.startStdioServer(lifecycle.Item1, lifecycle.Item2, lifecycle.Item3, lp);
        await host.WaitForShutdownAsync();
        return 0;
    }
}
