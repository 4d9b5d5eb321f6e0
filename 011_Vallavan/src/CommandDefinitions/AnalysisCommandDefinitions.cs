/*
 * Defines the `sweep` command as static members that are built the first time the class is used:
 * one workspace argument, ten options collected into an F# list, and a command built from that
 * list with Sweep.SweepCommandHandler as its action. Static initializers run in declaration order,
 * so each option exists before DefaultOptions collects it, and DefaultOptions exists before Build
 * reads it. The members further down are second names for the same objects. The get-only ones
 * forward every read; the settable ones copy the reference once during type initialization.
 */
using System.CommandLine;
using Microsoft.FSharp.Collections;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The `sweep` command (asks the running desktop program to sweep every object of a workspace).
    /// Sweep.cs reads the argument and options through these members.
    /// </summary>
    internal static class AnalysisCommandDefinitions
    {
        /// <summary>
        /// Checked during parsing by Common.Arguments.WorkspaceValidator, so a path it rejects
        /// becomes an error of this command's parse.
        /// </summary>
        internal static Argument<string> FilePathArgument { get; } = new Argument<string>("workspace")
        {
            Description = "Workspace folder or .code-workspace file",
            Validators = { Common.Arguments.WorkspaceValidator.Invoke },
        };

        /// <summary>
        /// A bare flag with no default factory, so it reads false when absent; the other bool
        /// options here behave the same way.
        /// </summary>
        internal static Option<bool> StrictOption { get; } =
            new Option<bool>("--outline") { Description = "Include each object's outline (symbol tree)" };

        internal static Option<bool> SkipCacheOption { get; } =
            new Option<bool>("--scroll") { Description = "Include the scroll window (lines around the cursor)" };

        /// <summary>
        /// The default comes from Sweep.ArgumentFailureHandler and the range check from
        /// Sweep.SampleValidator. By the description, 1 sweeps every object and 3 sweeps the first,
        /// fourth, seventh and so on.
        /// </summary>
        internal static Option<int> DepthOption { get; } = new Option<int>("--sample")
        {
            Description = "Sweep every n-th object (1 or more; default 1)",
            DefaultValueFactory = Sweep.ArgumentFailureHandler.Invoke,
            Validators = { Sweep.SampleValidator.Invoke },
        };

        internal static Option<bool> IncludeTestsOption { get; } =
            new Option<bool>("--system-info") { Description = "Include system information" };

        internal static Option<bool> ParallelOption { get; } =
            new Option<bool>("--git") { Description = "Include the git state of the workspace" };

        /// <summary>
        /// The default comes from Sweep.ArgumentSuccessHandler and is given in the description as
        /// 0, which adds no log lines. This option has no validator.
        /// </summary>
        internal static Option<int> JobsOption { get; } = new Option<int>("--log-lines")
        {
            Description = "Include this many last lines of the Prism log (default 0)",
            DefaultValueFactory = Sweep.ArgumentSuccessHandler.Invoke,
        };

        internal static Option<bool> NoCacheOption { get; } =
            new Option<bool>("--row-costs") { Description = "Include the cost of each row" };

        internal static Option<string> RulesetOption { get; } = new Option<string>("--prism-exe")
        {
            Description = "Desktop program executable to start when it is not running",
            Validators = { Common.Options.ExecutableValidator.Invoke },
        };

        /// <summary>
        /// Built through OutputFile so the shared output-file option carries the sweep's own
        /// description and default file name.
        /// </summary>
        internal static Option<string> SeverityOption { get; } = OutputFile();

        internal static Option<string> OutputFormatOption { get; } = new Option<string>("--wpf-fail-fast")
        {
            Description = "WPF trace source (e.g. System.Windows.Data) whose errors make the desktop program fail fast during the sweep",
        };

        /// <summary>
        /// The list order is the order in which Build registers the options. The property is
        /// settable, but assigning a new list after type initialization does not change the
        /// AnalyzeCommand that has already been built.
        /// </summary>
        internal static FSharpList<Option> DefaultOptions { get; set; } = ListModule.OfSeq(new Option[]
        {
            StrictOption, SkipCacheOption, DepthOption, IncludeTestsOption, ParallelOption, JobsOption,
            NoCacheOption, RulesetOption, SeverityOption, OutputFormatOption,
        });

        /// <summary>
        /// Must stay below DefaultOptions and FilePathArgument, because Build reads both and a
        /// member declared later would still be null when this initializer runs.
        /// </summary>
        internal static Command AnalyzeCommand { get; } = Build();

        /// <summary>The same command and options, under the other names Sweep.cs reads.</summary>
        internal static FSharpList<Option> ExtraOptions { get; set; } = DefaultOptions;

        /// <summary>
        /// Expression-bodied, so every read returns whatever AnalyzeCommand currently holds.
        /// </summary>
        internal static Command CheckCommand => AnalyzeCommand;

        /// <summary>
        /// This alias and the settable option aliases below take the reference once; assigning one
        /// of them later rebinds only that name.
        /// </summary>
        internal static Command ReportCommand { get; set; } = AnalyzeCommand;

        internal static Option<bool> IgnoreWarningsOption { get; set; } = StrictOption;

        internal static Option<bool> FailFastOption { get; set; } = SkipCacheOption;

        internal static Option<int> MaxErrorsOption { get; set; } = DepthOption;

        internal static Option<bool> ShowTimingsOption { get; set; } = IncludeTestsOption;

        internal static Option<bool> VerifyOption { get; set; } = ParallelOption;

        internal static Option<int> BatchSizeOption { get; set; } = JobsOption;

        internal static Option<bool> QuietAnalysisOption { get; set; } = NoCacheOption;

        static Option<string> OutputFile()
        {
            // Starts from the option Common.Options.outputFile returns and replaces only its
            // description.
            var option = Common.Options.outputFile();
            option.Description = "Output file for the sweep report (default object-sweep.txt with a time stamp)";
            return option;
        }

        static Command Build()
        {
            var cmd = new Command("sweep", "Sweep every object of the workspace in the desktop program and save the report to a file");
            cmd.Arguments.Add(FilePathArgument);
            // Registers each option of DefaultOptions in list order.
            foreach (var option in DefaultOptions)
            {
                cmd.Options.Add(option);
            }
            // The handler reads the parsed values back through the members above.
            cmd.SetAction(Sweep.SweepCommandHandler.Invoke);
            return cmd;
        }
    }
}
