/*
 * Builds a RootCommand in-process with the license, open, record, play and mcp-schema commands and
 * the developer commands, then parses and invokes one command line per call. Output is captured by
 * swapping Console.Out and Console.Error. The license command works on a fresh LicenseManager over
 * License.key in the test's temporary folder. The tests check exit codes and messages, check that
 * record redacts secrets and leaves out AL sources unless asked, check that play restores the
 * workspace, settings and package cache, and call the mcp-schema dump directly below its licence
 * check.
 */
using System.CommandLine;
using Microsoft.FSharp.Core;
using Vallavan.License;
using Vallavan.PrismCmd;

namespace Vallavan.Tests.Cli;

/// <summary>
/// The commands as the program registers them, parsed from their command lines: `license` over a
/// LicenseManager (the licence library stand-in refuses every key), `open`, and the developer
/// commands (`record` and the ones that talk to the desktop program) called below their licence gate.
/// </summary>
public sealed class CommandTests : IDisposable
{
    /// <summary>
    /// A new temporary folder for each test instance, deleted with everything in it by Dispose.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("license-cmd-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    async Task<(int Exit, string Out, string Err)> Run(params string[] args)
    {
        // Made anew on every call, so licence state carries over only through the License.key
        // file.
        var manager = new LicenseManager(Path.Join(folder, "License.key"), TimeProvider.System);
        // The license command gets its operations as F# functions; the save function returns null,
        // which stands for F#'s unit.
        var root = new RootCommand
        {
            LicenseStatus.command(
                manager.LicenseFilePath,
                FSharpFunc<Unit, PrismLicenseStatus>.FromConverter(_ => manager.Load()),
                FSharpFunc<string, Unit>.FromConverter(key => { manager.Save(key); return null; }),
                FSharpFunc<Unit, string>.FromConverter(_ => manager.GetLocalMachineCode())),
            Open.command,
            Vallavan.PrismCmd.Record.command,
            Play.command,
            McpSchema.command,
        };
        // The developer commands, which the start registers only behind the Developer licence feature.
        foreach (var developerCommand in Developer.commands)
            root.Subcommands.Add(developerCommand);
        // The console writers are process-wide; the finally block puts the saved ones back even
        // when the invocation throws.
        TextWriter stdout = Console.Out, stderr = Console.Error;
        var output = new StringWriter();
        var error = new StringWriter();
        Console.SetOut(output);
        Console.SetError(error);
        try
        {
            // InvokeAsync returns the command's exit code; the captured texts are read only after
            // it has finished.
            return (await root.Parse(args).InvokeAsync(), output.ToString(), error.ToString());
        }
        finally
        {
            Console.SetOut(stdout);
            Console.SetError(stderr);
        }
    }

    [Fact]
    public async Task Open_without_a_running_desktop_program_fails_and_a_missing_workspace_is_a_parse_error()
    {
        // The connection failure exits -1 and prints its message on stdout, not stderr.
        var run = await Run("open", folder, "--file", Path.Join(folder, "Customer.Table.al"), "--offset", "12");
        Assert.Equal(-1, run.Exit);
        Assert.Contains("Unable to connect to Prism For AL GUI process.", run.Out);

        // A workspace that does not exist fails in parsing: exit 1, with the message on stderr.
        var missing = await Run("open", Path.Join(folder, "no-such-folder"));
        Assert.Equal(1, missing.Exit);
        Assert.Contains("Workspace not found", missing.Err);
    }

    [Fact]
    public async Task A_developer_command_takes_only_a_known_object_type()
    {
        // "Tabel" is not a known object type, so parsing stops with exit 1.
        var unknown = await Run("find-object-usages", folder, "Tabel", "Customer");
        Assert.Equal(1, unknown.Exit);
        Assert.Contains("Unknown object type name", unknown.Err);

        // Any case of a known type passes; without a running the desktop program the request is not sent.
        var known = await Run("find-object-usages", folder, "codeunit", "Sales-Post");
        Assert.Equal(-1, known.Exit);
        Assert.Contains("Unable to connect to Prism For AL GUI process.", known.Out);
    }

    [Fact]
    public async Task Record_writes_the_recording_with_its_launch_secret_redacted_and_its_report_and_play_brings_it_back()
    {
        // Creates App/.vscode; Parent gives back the App folder.
        var app = Directory.CreateDirectory(Path.Join(folder, "App", ".vscode")).Parent!.FullName;
        File.WriteAllText(Path.Join(app, "app.json"), """{ "id": "11111111-1111-1111-1111-111111111111", "name": "App", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(app, "Hello.al"), "codeunit 50100 Hello { }");
        // The password in this launch configuration is what the recording must redact.
        File.WriteAllText(Path.Join(app, ".vscode", "launch.json"), """{ "configurations": [ { "name": "Sandbox", "password": "hunter2-very-secret" } ] }""");
        var output = Path.Join(folder, "app.prismrec");
        File.WriteAllText(Path.Join(folder, "settings.json"), """{ "al.enableCodeAnalysis": true }""");

        // No --package-cache: the override variable names a cache folder that does not exist yet, as a new user's default one.
        var overridden = Environment.GetEnvironmentVariable("PRISM_AL_PACKAGE_CACHE_PATH");
        Environment.SetEnvironmentVariable("PRISM_AL_PACKAGE_CACHE_PATH", Path.Join(folder, "cache"));
        (int Exit, string Out, string Err) run;
        try { run = await Run("record", app, "--output", output, "--user-settings", Path.Join(folder, "settings.json")); }
        finally { Environment.SetEnvironmentVariable("PRISM_AL_PACKAGE_CACHE_PATH", overridden); }

        Assert.Equal(0, run.Exit);
        Assert.Contains("Recording written to: " + output, run.Out);
        var xml = System.Xml.Linq.XDocument.Load(output);
        // --include-al-sources is not given here, so no Al file reference is recorded, while
        // app.json and launch.json are.
        var kinds = xml.Descendants("FileRef").Select(f => (string)f.Attribute("kind")).ToList();
        Assert.Contains("AppJson", kinds);
        Assert.Contains("LaunchJson", kinds);
        Assert.DoesNotContain("Al", kinds);
        // Decodes every recorded file from base64 and joins them, so a single search covers all
        // recorded text.
        var recorded = string.Concat(xml.Descendants("FileContent").Select(c => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(c.Value))));
        Assert.Contains("\"publisher\": \"Me\"", recorded);
        Assert.DoesNotContain("hunter2-very-secret", recorded);
        // The report beside the recording counts the one redacted file, launch.json.
        Assert.Contains("Files redacted : 1", File.ReadAllText(output + ".redactions.txt"));

        var played = Path.Join(folder, "played");
        // Plays the recording into played; CombinePath joins the workspace folder with the
        // workspace root the play reports.
        var result = await Vallavan.Workspace.Recorder.WorkspacePlayer.playAsync(output, played, CancellationToken.None);
        var replayedApp = Vallavan.Workspace.Recorder.WorkspacePlayer.CombinePath(Path.Join(played, "workspace"), result.WorkspaceRoot);
        Assert.Equal(File.ReadAllText(Path.Join(app, "app.json")), File.ReadAllText(Path.Join(replayedApp, "app.json")));
        var replayedLaunch = File.ReadAllText(Path.Join(replayedApp, ".vscode", "launch.json"));
        Assert.Contains("Sandbox", replayedLaunch);
        Assert.DoesNotContain("hunter2-very-secret", replayedLaunch);
        // The AL file was not recorded, so it is not replayed. The user settings come back as
        // played/settings.json.
        Assert.False(File.Exists(Path.Join(replayedApp, "Hello.al")));
        Assert.Equal(File.ReadAllText(Path.Join(folder, "settings.json")), File.ReadAllText(Path.Join(played, "settings.json")));
    }

    [Fact]
    public async Task Play_headless_replays_a_recording_with_the_counts_of_the_workspace()
    {
        var app = Directory.CreateDirectory(Path.Join(folder, "App")).FullName;
        File.WriteAllText(Path.Join(app, "app.json"), """{ "id": "11111111-1111-1111-1111-111111111111", "name": "App", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(app, "Greeter.al"), "codeunit 50100 Greeter\n{\n    procedure Greet() begin end;\n}\n");
        // Loads the same app through the MCP workspace provider to get the module and object
        // counts that play must print.
        var loaded = (await Vallavan.Tests.Mcp.McpWorkspaceProviderTests.Load(app)).ResultValue.Symbols;
        var cache = Directory.CreateDirectory(Path.Join(folder, "cache")).FullName;
        var recording = Path.Join(folder, "app.prismrec");
        // A .code-workspace and user settings: play writes both back from the recording.
        File.WriteAllText(Path.Join(folder, "demo.code-workspace"), """{ "folders": [ { "path": "App" } ] }""");
        File.WriteAllText(Path.Join(folder, "settings.json"), """{ "al.enableCodeAnalysis": true }""");
        // Recorded from the .code-workspace with --include-al-sources, so the replayed workspace
        // has the AL code to count.
        Assert.Equal(0, (await Run("record", Path.Join(folder, "demo.code-workspace"), "--output", recording, "--package-cache", cache,
            "--user-settings", Path.Join(folder, "settings.json"), "--include-al-sources")).Exit);

        var play = await Run("play", recording, "--headless");

        // On failure, the assertion message shows play's output.
        Assert.True(play.Exit == 0, play.Out + play.Err);
        Assert.Contains("Modules   : " + loaded.AllModules.Count(), play.Out);
        Assert.NotEmpty(loaded.ObjectSymbols);
        Assert.Contains("Objects   : " + loaded.ObjectSymbols.Count(), play.Out);

        // A file that is not a recording makes play fail with -1 and "Play failed: ".
        var junk = await Run("play", Path.Join(folder, "settings.json"), "--headless");
        Assert.Equal(-1, junk.Exit);
        Assert.Contains("Play failed: ", junk.Err);
    }

    [Fact]
    public async Task Play_points_the_package_cache_root_at_the_recorded_cache_folder()
    {
        var app = Directory.CreateDirectory(Path.Join(folder, "App")).FullName;
        File.WriteAllText(Path.Join(app, "app.json"), """{ "id": "11111111-1111-1111-1111-111111111111", "name": "App", "publisher": "Me", "version": "1.0.0.0" }""");
        // A package entry in the cache layout (a packages folder with a manifest inside), which
        // record must take into the recording.
        var package = Directory.CreateDirectory(Path.Join(folder, "cache", "packages", "Me_Base_1.0.0.0.app")).FullName;
        File.WriteAllText(Path.Join(package, "NavxManifest.xml"), """<Package xmlns="http://schemas.microsoft.com/navx/2015/manifest"><App Id="22222222-2222-2222-2222-222222222222" Name="Base" Publisher="Me" Version="1.0.0.0" /></Package>""");
        var recording = Path.Join(folder, "app.prismrec");
        Assert.Equal(0, (await Run("record", app, "--output", recording, "--package-cache", Path.Join(folder, "cache"))).Exit);

        var played = Path.Join(folder, "played");
        var result = await Vallavan.Workspace.Recorder.WorkspacePlayer.playAsync(recording, played, CancellationToken.None);

        // The cache root play hands on holds the recorded entries, as the readme says.
        var cacheRoot = Vallavan.Workspace.Recorder.WorkspacePlayer.CombinePath(Path.Join(played, "prism-PackageCache"), result.PackageCacheRoot);
        // The cache root is the assertion message, so a failure shows where the file was looked
        // for.
        Assert.True(File.Exists(Path.Join(cacheRoot, "packages", "Me_Base_1.0.0.0.app", "NavxManifest.xml")), cacheRoot);
    }

    [Fact]
    public async Task Mcp_schema_is_refused_without_a_licence_and_below_the_check_dumps_tools_and_resources()
    {
        var output = Path.Join(folder, "schema.json");
        var refused = await Run("mcp-schema", "--output", output);
        // Refused with -32 before anything is written, so no schema file exists.
        Assert.Equal(-32, refused.Exit);
        Assert.False(File.Exists(output));

        // Calls the dump directly, below the licence check: Some(output) as the target, null,
        // TextWriter.Null for messages and the default cancellation token.
        Assert.Equal(0, await McpSchema.dumpAsync(Microsoft.FSharp.Core.FSharpOption<string>.Some(output), null, TextWriter.Null, default));
        using var schema = System.Text.Json.JsonDocument.Parse(File.ReadAllText(output));
        // The dumped schema must list a find_symbols tool and at least one resource.
        Assert.Contains(schema.RootElement.GetProperty("tools").EnumerateArray(), t => t.GetProperty("name").GetString() == "find_symbols");
        Assert.NotEqual(0, schema.RootElement.GetProperty("resources").GetArrayLength());
    }
}
