/*
 * Reloads a workspace through the provider and checks what the reload installs and reports. Load
 * turns a folder into a snapshot and is used both as the reloader and for the first install. A
 * second AL file is written after the first snapshot, so the reload's figures differ from the
 * previous ones. Both resource classes are read from the provider, before and after a workspace is
 * installed.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Resources;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// The MCP workspace provider reloads a workspace written to a temp folder through the loader the
/// program uses: each reload installs the new index and reports the figures before and after.
public sealed class McpWorkspaceProviderTests : IDisposable
{
    readonly string root = Directory.CreateTempSubdirectory("mcp-ws-").FullName;

    public void Dispose() => Directory.Delete(root, true);

    /// The workspace in <paramref name="root"/> as a snapshot, loaded as the program loads it.
    internal static async Task<FSharpResult<WorkspaceSnapshot, string>> Load(string root)
    {
        // Always returns Ok, and passes null for the graph, which F# reads as None, so the
        // snapshot has no code graph.
        return FSharpResult<WorkspaceSnapshot, string>.NewOk(new WorkspaceSnapshot(await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(root), null));
    }

    [Fact]
    public async Task Reload_installs_the_workspace_and_summarises_before_and_after()
    {
        File.WriteAllText(Path.Join(root, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(root, "Greeter.al"), "codeunit 50100 Greeter\n{\n    procedure Greet() begin end;\n}\n");

        var provider = new McpWorkspaceProvider();
        // With no reloader set, Reload refuses at once with an Unsupported error.
        Assert.True(((IMcpWorkspaceProvider)provider).Reload().ErrorValue.IsUnsupported);

        // The reloader reads the same folder, so files written after the first load show up in the
        // next reload.
        provider.Reloader = FSharpOption<FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>>>.Some(
            FuncConvert.FromFunc(() => FSharpAsync.AwaitTask(Load(root))));
        provider.UpdateSnapshot((await Load(root)).ResultValue);
        provider.Availability = WorkspaceAvailability.Available;
        // Written after the first snapshot, so the previous figures count one object and the
        // reloaded ones count two.
        File.WriteAllText(Path.Join(root, "Greeting.al"), "table 50100 Greeting\n{\n    fields\n    {\n        field(1; Code; Code[20]) { }\n    }\n}\n");

        WorkspaceReload reload = ((IMcpWorkspaceProvider)provider).Reload().ResultValue;
        // Reload returns a handle at once; awaiting Completion gives the summary of the previous
        // and the new index.
        ReloadSummary summary = (await reload.Completion).ResultValue;

        Assert.Equal(1, summary.Previous.Value.Objects);
        Assert.Equal(2, summary.Current.Objects);
        Assert.Equal(2, provider.Symbols.ObjectCount);
        Assert.True(reload.State.IsCompleted);
        // The finished reload stays on record under its id, and the provider no longer reports a
        // reload in progress.
        Assert.Same(reload, provider.FindReload(reload.Id).Value);
        Assert.False(provider.IsReloading);

        // The workspace resource answers from the installed index.
        using var info = System.Text.Json.JsonDocument.Parse(new WorkspaceInfoResource(provider).GetWorkspaceInfo());
        // Two objects, one codeunit and one table, in the single module that app.json defines.
        Assert.Equal(2, info.RootElement.GetProperty("objectCount").GetInt32());
        Assert.Equal(1, info.RootElement.GetProperty("moduleCount").GetInt32());
    }

    [Fact]
    public void Resources_answer_not_ready_before_a_workspace_and_list_input_enumerations()
    {
        // A provider that has no snapshot still answers, with the URI to poll for the symbol
        // status.
        using var info = System.Text.Json.JsonDocument.Parse(new WorkspaceInfoResource(new McpWorkspaceProvider()).GetWorkspaceInfo());
        Assert.Equal("mcp://workspace/symbols/status", info.RootElement.GetProperty("pollUri").GetString());
        Assert.Contains("## e-calcmethod", new ToolInputEnumerationsResource().GetToolInputEnumerations());
    }
}
