using System.Text.Json;
using BusinessCentral.StandIn;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog.Events;
using Vallavan.FileSystem;
using Vallavan.PrismCmd;
using Vallavan.Workspace;

namespace Vallavan.Tests.Cli;

/// <summary>
/// `package-cache list` and `clear` on a cache that a workspace load filled: the load runs here
/// (below the licence check, as report and the MCP server run it), the commands in the program.
/// </summary>
public sealed class PackageCacheTests : IDisposable
{
    readonly CliProgram program = new();

    public void Dispose() => program.Dispose();

    async Task<string> LoadWorkspaceIntoCacheAsync()
    {
        var workspace = program.Workspace();
        var baseApp = new Extension(Guid.NewGuid(), "Contoso", "Base", new Version(1, 0, 0, 0));
        // Only the packages the workspace depends on are resolved, and so cached.
        File.WriteAllText(Path.Join(workspace, "app.json"), $$"""
            { "id": "{{Guid.NewGuid()}}", "name": "Demo", "publisher": "Contoso", "version": "1.0.0.0",
              "dependencies": [ { "id": "{{baseApp.Id}}", "name": "Base", "publisher": "Contoso", "version": "1.0.0.0" } ] }
            """);
        var packages = Directory.CreateDirectory(Path.Join(workspace, ".alpackages")).FullName;
        File.WriteAllBytes(Path.Join(packages, "Contoso_Base_1.0.0.0.app"), StandInServer.BuildPackage(baseApp));
        await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(workspace);
        return Path.Join(workspace, ".cache");
    }

    [Fact]
    public async Task List_shows_what_a_workspace_load_cached_and_clear_spares_it_while_pinned()
    {
        var cache = await LoadWorkspaceIntoCacheAsync();
        int pins() => Directory.GetFiles(Path.Join(cache, ".locks"), "*.pin", SearchOption.AllDirectories).Length;
        int held = pins();

        var json = program.Start("package-cache", "list", "--cache-path", cache, "--format", "json");
        Assert.Equal(0, json.Exit);
        using (var document = JsonDocument.Parse(json.Out))
        {
            Assert.Equal(1, document.RootElement.GetProperty("packageCount").GetInt32());
            Assert.Equal(1, document.RootElement.GetProperty("pinnedCount").GetInt32());
            var package = Assert.Single(document.RootElement.GetProperty("packages").EnumerateArray());
            Assert.Equal("Contoso", package.GetProperty("publisher").GetString());
            Assert.Equal("Base", package.GetProperty("name").GetString());
        }
        var text = program.Start("package-cache", "list", "--cache-path", cache);
        Assert.Equal(0, text.Exit);
        Assert.Contains("Contoso", text.Out);
        Assert.Contains("1 package(s)", text.Out);

        var dryRun = program.Start("package-cache", "clear", "--cache-path", cache, "--all", "--dry-run");
        Assert.Equal(0, dryRun.Exit);
        Assert.Contains("skippedPinned: Contoso Base 1.0.0.0", dryRun.Out);

        // Without a terminal to ask and without --yes nothing is removed.
        var unconfirmed = program.Start("package-cache", "clear", "--cache-path", cache, "--publisher", "contoso");
        Assert.Equal(-41, unconfirmed.Exit);
        Assert.Contains("Re-run with --yes", unconfirmed.Err);

        // The load's session (this live process) still pins the package: it is skipped, not removed.
        var cleared = program.Start("package-cache", "clear", "--cache-path", cache, "--all", "--yes", "--format", "json");
        Assert.Equal(-40, cleared.Exit);
        using (var document = JsonDocument.Parse(cleared.Out))
            Assert.Equal(1, document.RootElement.GetProperty("skippedCount").GetInt32());
        Assert.Contains("1 package(s)", program.Start("package-cache", "list", "--cache-path", cache).Out);
        // A list that fails (its output folder is missing) releases its pins too.
        Assert.Equal(-1, program.Start("package-cache", "list", "--cache-path", cache, "--output", Path.Join(program.Home, "missing", "list.json")).Exit);
        // The runs released the pins they took; only this process's pins are left.
        Assert.Equal(held, pins());
    }

    [Fact]
    public void Clear_wants_a_selection_and_list_rejects_an_unknown_format()
    {
        var cache = Directory.CreateDirectory(Path.Join(program.Home, "empty-cache")).FullName;

        var none = program.Start("package-cache", "clear", "--cache-path", cache);
        Assert.Equal(-1, none.Exit);
        Assert.Contains("or pass --all", none.Err);

        var both = program.Start("package-cache", "clear", "--cache-path", cache, "--all", "--name", "Base");
        Assert.Equal(-1, both.Exit);

        var format = program.Start("package-cache", "list", "--cache-path", cache, "--format", "xml");
        Assert.Equal(1, format.Exit);
        Assert.Contains("Unsupported --format 'xml'", format.Err);
    }
}
