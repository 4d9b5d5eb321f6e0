using System.Diagnostics;
using System.Reflection;
using System.Text.Json;
using Microsoft.FSharp.Core;
using Vallavan.License;
using Vallavan.PrismCmd;
using Vallavan.Services;
using Vallavan.Services.ModelContextProtocol;

namespace Vallavan.Tests.Mcp;

/// The stdio server as mcp-server-stdio runs it (the workspace loads in the background through the
/// command's workspace lifecycle), in a child process (this assembly's entry point with
/// "mcp-stdio-host"), below the licence check, over a workspace written to a temp folder: every
/// line on its stdout is a protocol message, tools/list gives the registered tools and a tool
/// answers from the workspace once it is loaded.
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

    /// The child's entry: "mcp-stdio-host <folder>" runs mcp-server-stdio's own run on the folder
    /// below the licence check (every feature enabled, the licence served) until stdin closes.
    public static async Task<int> Main(string[] args)
    {
        if (args is not ["mcp-stdio-host", var root])
            return 0;
        // The update check asks the development site, on loopback.
        VallavanSite.SetCurrent(SiteEnvironment.Development, Serilog.Core.Logger.None);
        var run = typeof(McpServer).GetMethod("runStdioAsync", BindingFlags.NonPublic | BindingFlags.Static)!;
        return await (Task<int>)run.Invoke(null, [root, null, Serilog.Events.LogEventLevel.Information, McpSchemaValidationConfigModule.Default,
            FuncConvert.FromFunc<PrismFeature, bool>(_ => true), FuncConvert.FromFunc<Serilog.ILogger, Task<McpLicenseVerdict>>(_ => Task.FromResult(McpLicenseVerdict.Serve)),
            null, Console.Error, CancellationToken.None])!;
    }
}
