/*
 * Defines the `dump` command, which writes a canonical dump: a workspace and an output folder as
 * positional arguments, a scope choice, logging options, and insight and usage selectors, bound to
 * Dump.CommandHandler. Static initializers run in declaration order, so Build finds every member
 * already created. The members below LogCommand are second names for the same objects; the
 * get-only ones forward every read, and the settable ones copy the reference once.
 */
using System.CommandLine;
using Serilog.Events;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The `dump` command (canonical dump of a workspace). Dump.cs reads the arguments and options
    /// through these members.
    /// </summary>
    internal static class LoggingCommands
    {
        /// <summary>
        /// Positional and first, checked by Common.Arguments.WorkspaceValidator; output-dir follows
        /// it.
        /// </summary>
        internal static Argument<string> LogPathArgument { get; } = new Argument<string>("workspace")
        {
            Description = "Workspace folder or .code-workspace file",
            Validators = { Common.Arguments.WorkspaceValidator.Invoke },
        };

        internal static Argument<string> LogFilterArgument { get; } =
            new Argument<string>("output-dir") { Description = "Folder the canonical dump is written to" };

        /// <summary>
        /// The default comes from Dump.ScopeDefaultProvider and the check from Dump.ScopeValidator.
        /// Any scope word the validator rejects fails the parse.
        /// </summary>
        internal static Option<string> LogFileOption { get; } = new Option<string>("--scope")
        {
            Description = "What to dump: all, symbol-index, code-graph, insights, usages, diagnostics or provenance",
            DefaultValueFactory = Dump.ScopeDefaultProvider.Invoke,
            Validators = { Dump.ScopeValidator.Invoke },
        };

        /// <summary>
        /// Unlike the MCP server's --log-file, this one has no default factory, so it is null when
        /// absent.
        /// </summary>
        internal static Option<string> LogFormatOption { get; } =
            new Option<string>("--log-file") { Description = "Write the log to this file" };

        internal static Option<LogEventLevel> LogLevelOption { get; } = new Option<LogEventLevel>("--log-level")
        {
            Description = "Log level (Verbose, Debug, Information, Warning, Error, Fatal)",
            DefaultValueFactory = Common.Options.LogLevelParser.Invoke,
        };

        /// <summary>
        /// Each value names one object, for example Table:Customer or Table:Customer@ followed by a
        /// module id. Repeating the option adds more objects.
        /// </summary>
        internal static Option<string[]> LogIncludeOption { get; } = new Option<string[]>("--insights-object")
        {
            Description = "Object whose insights are dumped, as <Kind>:<Name>[@<ModuleId>] (repeatable)",
        };

        /// <summary>
        /// By the description it cannot be combined with --insights-object, but no validator here
        /// enforces that.
        /// </summary>
        internal static Option<bool> LogVerboseOption { get; } = new Option<bool>("--insights-all")
        {
            Description = "Dump the insights of every object (not with --insights-object)",
        };

        /// <summary>
        /// The default comes from Dump.AcceptAnyArgument, and the description states it as true.
        /// </summary>
        internal static Option<bool> LogTimestampOption { get; } = new Option<bool>("--insights-transitive")
        {
            Description = "Follow the insights of the selected objects transitively (default true)",
            DefaultValueFactory = Dump.AcceptAnyArgument.Invoke,
        };

        internal static Option<string[]> LogTagsOption { get; } = new Option<string[]>("--usage-target")
        {
            Description = "Prism path whose usages are dumped (repeatable)",
        };

        /// <summary>
        /// Must stay below both arguments and all seven options, because Build adds them.
        /// </summary>
        internal static Command LogCommand { get; } = Build();

        /// <summary>The same command, arguments and options, under the other names Dump.cs reads.</summary>
        internal static Command LogTailCommand => LogCommand;

        internal static Command LogExtraCommand { get; set; } = LogCommand;

        internal static Argument<string> LogExtraArgument { get; set; } = LogFilterArgument;

        internal static Option<string> LogDirectoryOption => LogFileOption;

        /// <summary>
        /// Settable aliases such as this one take the reference at type initialization; assigning
        /// one later rebinds only the alias.
        /// </summary>
        internal static Option<string> LogSinkOption { get; set; } = LogFileOption;

        internal static Option<string[]> LogExcludeOption => LogIncludeOption;

        internal static Option<string[]> LogPatternsOption { get; set; } = LogIncludeOption;

        internal static Option<bool> LogQuietOption { get; set; } = LogVerboseOption;

        internal static Option<string[]> LogNamesOption => LogTagsOption;

        internal static Option<string[]> LogScopesOption { get; set; } = LogTagsOption;

        internal static Option<bool> LogColorOption => LogTimestampOption;

        internal static Option<bool> LogRotateOption { get; set; } = LogTimestampOption;

        static Command Build()
        {
            var cmd = new Command("dump", "Write a canonical dump of the workspace's symbol index, code graph, insights, usages, diagnostics and provenance");
            // This order fixes the positional order: workspace first, then output-dir.
            cmd.Arguments.Add(LogPathArgument);
            cmd.Arguments.Add(LogFilterArgument);
            cmd.Options.Add(LogFileOption);
            cmd.Options.Add(LogFormatOption);
            cmd.Options.Add(LogLevelOption);
            cmd.Options.Add(LogIncludeOption);
            cmd.Options.Add(LogVerboseOption);
            cmd.Options.Add(LogTimestampOption);
            cmd.Options.Add(LogTagsOption);
            cmd.SetAction(Dump.CommandHandler.Invoke);
            return cmd;
        }
    }
}
