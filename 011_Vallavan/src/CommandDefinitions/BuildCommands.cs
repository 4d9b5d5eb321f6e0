/*
 * Defines the MCP server commands, HTTP and stdio, using small factory methods so that each
 * command gets its own argument and option instances, even where both commands use a name such as
 * --log-file or --log-level. Only the HTTP command has --port and --port-search. Both commands
 * bind to McpServer handlers, which read values back through these static members. Static
 * initializers run top to bottom, so every member a Build method reads is declared above the
 * command property that calls it. The members after TestCommand are second names for the same
 * objects: the get-only ones forward every read, and the settable ones copy the reference once.
 */
using System.CommandLine;
using Serilog.Events;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The MCP server commands, HTTP (`mcp-server`, also `mcp-server-http`) and stdio
    /// (`mcp-server-stdio`). McpServer.cs reads the arguments and options through these members.
    /// </summary>
    internal static class BuildCommands
    {
        /// <summary>The port the HTTP server pins when neither --port nor --port-search is given.</summary>
        internal const int JobsLimit = 47821;

        /// <summary>The first port a scan tries in the help text's example.</summary>
        internal const int JobsDefault = 47821;

        /// <summary>
        /// A fresh instance from WorkspaceArgument, separate from TestPathArgument, so the two
        /// commands never share an argument object.
        /// </summary>
        internal static Argument<string> BuildPathArgument { get; } = WorkspaceArgument();

        /// <summary>
        /// The default comes from McpServer.DefaultExitCodeFactory; the description gives it as
        /// 47821, the value of JobsLimit.
        /// </summary>
        internal static Option<int> BuildJobsOption { get; } = new Option<int>("--port")
        {
            Description = "Loopback port to serve on (default 47821); fails when the port is taken",
            DefaultValueFactory = McpServer.DefaultExitCodeFactory,
        };

        /// <summary>
        /// A string that McpServer parses itself, either a single port "N" or a range "low..high"
        /// such as 47821..47830. By the description it cannot be combined with --port.
        /// </summary>
        internal static Option<string> BuildConfigOption { get; } = new Option<string>("--port-search")
        {
            Description = "Serve on the first free port of \"N\" or \"low..high\" (e.g. 47821..47830); not with --port",
        };

        /// <summary>
        /// Each of these factory calls builds a new option, so the stdio command's TestFilterOption
        /// and the others below are distinct objects with the same names.
        /// </summary>
        internal static Option<string> BuildTargetOption { get; } = LogFileOption();

        /// <summary>
        /// The default comes from Common.Options.LogLevelParser, and the values are Serilog's
        /// LogEventLevel names.
        /// </summary>
        internal static Option<LogEventLevel> BuildLevelOption { get; } = LogLevelOption();

        internal static Option<string> BuildLogOption { get; } = PackageCacheOption();

        /// <summary>
        /// Hidden, so it is parsed but left out of the help output.
        /// </summary>
        internal static Option<bool> BuildQuietOption { get; } = DeveloperValidationOption();

        internal static Option<bool> BuildForceOption { get; } = StrictValidationOption();

        /// <summary>
        /// Must stay below every HTTP option, because BuildHttp adds them and a later member would
        /// still be null here.
        /// </summary>
        internal static Command BuildCommand { get; } = BuildHttp();

        internal static Argument<string> TestPathArgument { get; } = WorkspaceArgument();

        internal static Option<string> TestFilterOption { get; } = LogFileOption();

        internal static Option<LogEventLevel> TestLevelOption { get; } = LogLevelOption();

        internal static Option<string> TestOutputOption { get; } = PackageCacheOption();

        internal static Option<bool> TestSkipOption { get; } = DeveloperValidationOption();

        internal static Option<bool> TestFailFastOption { get; } = StrictValidationOption();

        /// <summary>
        /// Built after all the Test* members for the same reason as BuildCommand.
        /// </summary>
        internal static Command TestCommand { get; } = BuildStdio();

        /// <summary>The same commands and options, under the other names McpServer.cs reads.</summary>
        internal static Command BuildAllCommand => BuildCommand;

        /// <summary>
        /// Settable aliases take the reference at type initialization; assigning one later does not
        /// change which option the command holds.
        /// </summary>
        internal static Command BuildActiveCommand { get; set; } = BuildCommand;

        internal static Option<int> BuildActiveJobsOption { get; set; } = BuildJobsOption;

        internal static Option<string> BuildActiveConfigOption { get; set; } = BuildTargetOption;

        internal static Option<bool> BuildActiveQuietOption { get; set; } = BuildQuietOption;

        internal static Option<bool> BuildActiveForceOption { get; set; } = BuildForceOption;

        internal static Command TestAllCommand => TestCommand;

        internal static Command TestActiveCommand { get; set; } = TestCommand;

        internal static Option<bool> TestActiveSkipOption { get; set; } = TestSkipOption;

        internal static Option<bool> TestActiveFailFastOption { get; set; } = TestFailFastOption;

        /// <summary>
        /// Returns a new argument on each call, which is what lets both commands own a separate
        /// "workspace" argument.
        /// </summary>
        static Argument<string> WorkspaceArgument() => new Argument<string>("workspace")
        {
            Description = "Workspace folder or .code-workspace file to serve",
            Validators = { Common.Arguments.WorkspaceValidator.Invoke },
        };

        /// <summary>
        /// The default comes from McpServer.DefaultStringFactory.
        /// </summary>
        static Option<string> LogFileOption() => new Option<string>("--log-file")
        {
            Description = "Write the log to this file",
            DefaultValueFactory = McpServer.DefaultStringFactory,
        };

        static Option<LogEventLevel> LogLevelOption() => new Option<LogEventLevel>("--log-level")
        {
            Description = "Log level (Verbose, Debug, Information, Warning, Error, Fatal)",
            DefaultValueFactory = Common.Options.LogLevelParser.Invoke,
        };

        /// <summary>
        /// Checked by Common.Options.PackageCacheValidator during parsing.
        /// </summary>
        static Option<string> PackageCacheOption() => new Option<string>("--package-cache")
        {
            Description = "Package cache folder to use instead of the shared one",
            Validators = { Common.Options.PackageCacheValidator.Invoke },
        };

        static Option<bool> DeveloperValidationOption() => new Option<bool>("--developer-validation")
        {
            Description = "Also validate tool results against their output schemas and log mismatches (Developer licence feature)",
            Hidden = true,
        };

        /// <summary>
        /// Unlike --developer-validation, this option is listed in help, and a mismatch becomes an
        /// error result instead of only a log entry.
        /// </summary>
        static Option<bool> StrictValidationOption() => new Option<bool>("--strict-validation")
        {
            Description = "Validate tool results against their output schemas and turn a mismatch into an error result",
        };

        static Command BuildHttp()
        {
            var cmd = new Command("mcp-server", "Run the MCP server over HTTP on a loopback port for the workspace");
            // The alias lets `mcp-server-http` run the same command as `mcp-server`.
            cmd.Aliases.Add("mcp-server-http");
            cmd.Arguments.Add(BuildPathArgument);
            cmd.Options.Add(BuildJobsOption);
            cmd.Options.Add(BuildConfigOption);
            cmd.Options.Add(BuildTargetOption);
            cmd.Options.Add(BuildLevelOption);
            cmd.Options.Add(BuildLogOption);
            cmd.Options.Add(BuildQuietOption);
            cmd.Options.Add(BuildForceOption);
            // The HTTP command runs McpServer.RunHttpCommandHandler; the stdio command below runs
            // RunStdioCommandHandler.
            cmd.SetAction(McpServer.RunHttpCommandHandler);
            return cmd;
        }

        static Command BuildStdio()
        {
            var cmd = new Command("mcp-server-stdio", "Run the MCP server over standard input and output for the workspace");
            cmd.Arguments.Add(TestPathArgument);
            cmd.Options.Add(TestFilterOption);
            cmd.Options.Add(TestLevelOption);
            cmd.Options.Add(TestOutputOption);
            cmd.Options.Add(TestSkipOption);
            // The stdio command has no port options because it serves over standard input and
            // output.
            cmd.Options.Add(TestFailFastOption);
            cmd.SetAction(McpServer.RunStdioCommandHandler);
            return cmd;
        }
    }
}
