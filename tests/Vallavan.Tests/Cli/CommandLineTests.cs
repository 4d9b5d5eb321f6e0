/*
 * Each test starts the program through CliProgram, which has its own Home folder, and checks the
 * exit code together with the text on stdout or stderr. Without a licence, --help must hide the
 * developer commands, license install must refuse a key and clear the installed one from an empty
 * key file, and the MCP servers must stop with -32. Bad arguments must each give their own exit
 * code.
 */
namespace Vallavan.Tests.Cli;

/// <summary>
/// The program as a new user starts it, unlicensed: what --help offers, the licence commands, the
/// licence check of the MCP servers, and the exit codes of wrong arguments.
/// </summary>
public sealed class CommandLineTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test gets a fresh CliProgram, which
    /// Dispose releases.
    /// </summary>
    readonly CliProgram program = new();

    public void Dispose() => program.Dispose();

    [Fact]
    public void Help_lists_the_commands_and_no_developer_command_without_the_licence()
    {
        var run = program.Start("--help");

        Assert.Equal(0, run.Exit);
        // The command must start an indented line and be followed by a space or comma;
        // "mcp-server" therefore does not match inside "mcp-server-stdio".
        foreach (var command in new[] { "report", "license", "mcp-server", "mcp-server-stdio", "mcp-schema", "package-cache", "open" })
            Assert.Matches(@"(?m)^\s+" + command + "[ ,]", run.Out);
        foreach (var command in new[] { "play", "record", "dump", "diff", "verify", "sweep", "goto-prism-path", "close-prism" })
            Assert.DoesNotMatch(@"(?m)^\s+" + command + "[ ,]", run.Out);
        // The help text also lists the exit code -33.
        Assert.Contains("-33  License key rejected", run.Out);
    }

    [Fact]
    public void License_prints_the_unlicensed_status_the_machine_code_and_the_licence_file()
    {
        var run = program.Start("license");

        Assert.Equal(0, run.Exit);
        Assert.Contains("Status: Unlicensed", run.Out);
        Assert.Contains("Reason: Please enter license key (real or trial)", run.Out);
        Assert.Matches(@"Machine code: \S+", run.Out);
        // The licence file sits under the program's Home, in local/Vallavan/PrismAL/License.key.
        Assert.Contains("License file: " + Path.Join(program.Home, "local", "Vallavan", "PrismAL", "License.key"), run.Out);
    }

    [Fact]
    public void License_install_refuses_a_made_up_key_and_wants_exactly_one_key_source()
    {
        // A key that fails the signature check exits -33 and prints the status as Invalid.
        var refused = program.Start("license", "install", "MADE-UP-KEY-1234");
        Assert.Equal(-33, refused.Exit);
        Assert.Contains("Status: Invalid", refused.Out);
        Assert.Contains("The license signature is invalid", refused.Err);

        // No key source exits -1, and two sources (an argument plus --key-file) exit -1 as well.
        var none = program.Start("license", "install");
        Assert.Equal(-1, none.Exit);
        Assert.Contains("Provide the license key as an argument, or with --key-file <path>, or with --stdin.", none.Err);

        var keyFile = Path.Join(program.Home, "key.txt");
        File.WriteAllText(keyFile, "OTHER-KEY");
        var twice = program.Start("license", "install", "MADE-UP-KEY-1234", "--key-file", keyFile);
        Assert.Equal(-1, twice.Exit);
        Assert.Contains("Give the license key once.", twice.Err);

        // An empty key file removes the installed key again.
        File.WriteAllText(keyFile, "");
        var removed = program.Start("license", "install", "--key-file", keyFile);
        Assert.Equal(0, removed.Exit);
        Assert.Contains("License removed.", removed.Out);
        Assert.Contains("Status: Unlicensed", removed.Out);
    }

    [Fact]
    public void The_mcp_servers_refuse_without_a_licence()
    {
        var workspace = program.Workspace();
        // Setting this variable lets the MCP servers run although the test redirects their
        // streams; without it, the HTTP server stops with -31, as shown below.
        var allow = new Dictionary<string, string> { ["PRISM_MCP_ALLOW_REDIRECTED_IO"] = "1" };

        var http = program.Start("", allow, "mcp-server", workspace);
        // -32 is the exit for a missing licence feature, for the HTTP server and the stdio server
        // alike.
        Assert.Equal(-32, http.Exit);
        Assert.Contains("Required license feature is not enabled", http.Err);
        Assert.Equal(-32, program.Start("", allow, "mcp-server-stdio", workspace).Exit);
    }

    [Fact]
    public void Wrong_arguments_give_their_exit_codes()
    {
        var workspace = program.Workspace();
        var allow = new Dictionary<string, string> { ["PRISM_MCP_ALLOW_REDIRECTED_IO"] = "1" };

        // A workspace folder that does not exist is a parse error.
        var missing = program.Start("", allow, "mcp-server", Path.Join(program.Home, "no-such-folder"));
        // Exit 1 marks a parse error, unlike the -1 of the option checks below.
        Assert.Equal(1, missing.Exit);
        Assert.Contains("Workspace not found", missing.Err);

        // 70000 is above the highest TCP port, 65535.
        var badPort = program.Start("", allow, "mcp-server", workspace, "--port", "70000");
        Assert.Equal(-1, badPort.Exit);
        Assert.Contains("Invalid --port value 70000", badPort.Err);

        // A fixed --port and a --port-search range together are refused with -1.
        var both = program.Start("", allow, "mcp-server", workspace, "--port", "5000", "--port-search", "5000..5010");
        Assert.Equal(-1, both.Exit);

        // Started by a client with both standard streams redirected, the HTTP server refuses.
        var redirected = program.Start("mcp-server", workspace);
        // The error names mcp-server-stdio as the command to use instead.
        Assert.Equal(-31, redirected.Exit);
        Assert.Contains("mcp-server-stdio", redirected.Err);
    }
}
