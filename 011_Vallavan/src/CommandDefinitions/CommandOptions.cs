/*
 * Defines the `diff` command that compares two canonical dumps: two positional folders, an output
 * file, detail, format and verify options with defaults from Diff, and three repeatable glob
 * lists. It also provides SearchCharacters, a SearchValues set built once for fast membership
 * tests over the characters that a glob keeps literally; the set has no * or ?. Static
 * initializers run in declaration order, so ScanCommand is built after everything it adds. The
 * many Scan* aliases are second names for the same objects that Diff.cs reads.
 */
using System.Buffers;
using System.CommandLine;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The `diff` command (compares two canonical dumps). Diff.cs reads the arguments, options and
    /// the regex special characters for its globs through these members.
    /// </summary>
    internal static class CommandOptions
    {
        /// <summary>Characters a glob keeps literally, escaped when it becomes a regex.</summary>
        internal static SearchValues<char> SearchCharacters { get; } = SearchValues.Create("\\.+()[]{}^$|#");

        /// <summary>
        /// Arguments are matched by position in the order Build adds them, so the first folder
        /// given is the earlier dump.
        /// </summary>
        internal static Argument<string> ScanPathArgument { get; } =
            new Argument<string>("before-dir") { Description = "Root folder of the earlier canonical dump" };

        internal static Argument<string> ScanRootArgument { get; } =
            new Argument<string>("after-dir") { Description = "Root folder of the later canonical dump" };

        internal static Option<string> ScanDepthOption { get; } = OutputFile();

        /// <summary>
        /// The default comes from Diff.ChangesDetailLabel. No validator is attached here, so any
        /// string parses.
        /// </summary>
        internal static Option<string> ScanIncludeOption { get; } = new Option<string>("--detail")
        {
            Description = "Detail level: summary, changes or full",
            DefaultValueFactory = Diff.ChangesDetailLabel.Invoke,
        };

        internal static Option<string> ScanNameOption { get; } = new Option<string>("--format")
        {
            Description = "Output format: text or json",
            DefaultValueFactory = Diff.TextFormatLabel.Invoke,
        };

        /// <summary>
        /// An array option: each repeated --include adds one glob. --exclude and --ignore-field
        /// work the same way.
        /// </summary>
        internal static Option<string[]> ScanPatternsOption { get; } =
            new Option<string[]>("--include") { Description = "Only streams matching this glob (repeatable)" };

        internal static Option<string[]> ScanSourcesOption { get; } =
            new Option<string[]>("--exclude") { Description = "Leave out streams matching this glob (repeatable)" };

        /// <summary>
        /// Each value pairs a stream glob and a field glob around a colon, for example
        /// orders:*Date. A match is still reported but does not affect the exit code.
        /// </summary>
        internal static Option<string[]> ScanFilesOption { get; } = new Option<string[]>("--ignore-field")
        {
            Description = "Field glob, as <stream>:<field>, whose changes do not count for the exit code (repeatable)",
        };

        /// <summary>
        /// The default comes from Diff.NoneVerifyLabel; the accepted words are none, before, after
        /// and both.
        /// </summary>
        internal static Option<string> ScanLimitOption { get; } = new Option<string>("--verify")
        {
            Description = "Check the integrity of none, before, after or both dumps first",
            DefaultValueFactory = Diff.NoneVerifyLabel.Invoke,
        };

        /// <summary>
        /// Must stay below every argument and option, because Build reads them.
        /// </summary>
        internal static Command ScanCommand { get; } = Build();

        /// <summary>The same command, arguments and options, under the other names Diff.cs reads.</summary>
        internal static Command ScanAllCommand => ScanCommand;

        /// <summary>
        /// Settable aliases copy the reference at type initialization; get-only ones such as
        /// ScanAllCommand forward every read.
        /// </summary>
        internal static Command ScanExtraCommand { get; set; } = ScanCommand;

        internal static Argument<string> ScanFilterArgument => ScanPathArgument;

        internal static Argument<string> ScanExtraArgument => ScanRootArgument;

        internal static Option<string> ScanExcludeOption => ScanIncludeOption;

        internal static Option<string> ScanTagOption { get; set; } = ScanIncludeOption;

        internal static Option<string> ScanTypeOption => ScanNameOption;

        internal static Option<string> ScanModeOption { get; set; } = ScanNameOption;

        internal static Option<string[]> ScanIgnoreOption => ScanPatternsOption;

        internal static Option<string[]> ScanGroupsOption { get; set; } = ScanPatternsOption;

        internal static Option<string[]> ScanTargetsOption => ScanSourcesOption;

        internal static Option<string[]> ScanLabelsOption { get; set; } = ScanSourcesOption;

        internal static Option<string[]> ScanExcludedFilesOption => ScanFilesOption;

        internal static Option<string[]> ScanExtraOption { get; set; } = ScanFilesOption;

        internal static Option<string> ScanOutputOption => ScanLimitOption;

        internal static Option<string> ScanFormatOption { get; set; } = ScanLimitOption;

        static Option<string> OutputFile()
        {
            // Only the description changes on the shared output-file option.
            var option = Common.Options.outputFile();
            option.Description = "Write the report to this file instead of standard output";
            return option;
        }

        static Command Build()
        {
            var cmd = new Command("diff", "Compare two canonical dumps and report what changed");
            // The order here fixes the positional order: before-dir first, then after-dir.
            cmd.Arguments.Add(ScanPathArgument);
            cmd.Arguments.Add(ScanRootArgument);
            cmd.Options.Add(ScanDepthOption);
            cmd.Options.Add(ScanIncludeOption);
            cmd.Options.Add(ScanNameOption);
            cmd.Options.Add(ScanPatternsOption);
            cmd.Options.Add(ScanSourcesOption);
            cmd.Options.Add(ScanFilesOption);
            cmd.Options.Add(ScanLimitOption);
            cmd.SetAction(Diff.DiffCommandHandler.Invoke);
            return cmd;
        }
    }
}
