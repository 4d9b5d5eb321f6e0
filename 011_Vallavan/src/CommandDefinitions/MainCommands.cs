/*
 * Builds six System.CommandLine subcommands that drive the desktop program, each from its own
 * arguments and options with their validators, then gathers the commands into an F# list and a
 * List copy. Static property initializers run top to bottom, so every symbol exists before the
 * Build call that attaches it, and every command exists before RootSubcommands collects it. Each
 * command's action is the matching Developer handler, bound through SetAction. What a property
 * holds is set by the factory it calls: for example, VerboseOption is the --module-id option.
 */
using System.Collections.Generic;
using System.CommandLine;
using Microsoft.FSharp.Collections;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The developer commands that drive the running desktop program: find-object-usages,
    /// immediate-insights, close-workspace, workspace-diagnostics, goto-prism-path and close-prism.
    /// Developer.cs reads the arguments and options through these members.
    /// </summary>
    internal static class MainCommands
    {
        /// <summary>
        /// This is the first positional argument of find-object-usages, because Build adds
        /// arguments in the order it receives them.
        /// </summary>
        internal static Argument<string> InputArgument { get; } = WorkspaceArgument();

        internal static Argument<string> SourceArgument { get; } = ObjectTypeArgument();

        internal static Argument<string> TargetArgument { get; } = ObjectNameArgument();

        /// <summary>
        /// Holds the --module-id option of find-object-usages, a separate instance from the one in
        /// immediate-insights.
        /// </summary>
        internal static Option<string> VerboseOption { get; } = ModuleIdOption();

        /// <summary>
        /// Holds the --prism-exe option of find-object-usages.
        /// </summary>
        internal static Option<string> QuietOption { get; } = PrismExeOption();

        /// <summary>
        /// This option's help text names find-object-usages.txt as the default file.
        /// </summary>
        internal static Option<string> OutputOption { get; } = OutputFileOption("find-object-usages.txt");

        /// <summary>
        /// Must stay below the six symbols it receives, or null would be passed into Build. On the
        /// command line this gives find-object-usages &lt;workspace&gt; &lt;object-type&gt;
        /// &lt;object-name&gt; followed by the options.
        /// </summary>
        internal static Command RootCommand { get; } = Build(
            "find-object-usages", "Find the usages of an object in the desktop program and save them to a file",
            Developer.FindObjectUsagesCommandHandler.Invoke,
            InputArgument, SourceArgument, TargetArgument, VerboseOption, QuietOption, OutputOption);

        /// <summary>
        /// immediate-insights gets its own workspace, object-type and object-name arguments, so its
        /// handler must read through these properties and not through the find-object-usages ones.
        /// </summary>
        internal static Argument<string> ListFilterArgument { get; } = WorkspaceArgument();

        internal static Argument<string> ListSortArgument { get; } = ObjectTypeArgument();

        internal static Argument<string> ListLimitArgument { get; } = ObjectNameArgument();

        /// <summary>
        /// Holds the --module-id option of immediate-insights.
        /// </summary>
        internal static Option<string> ListFormatOption { get; } = ModuleIdOption();

        /// <summary>
        /// Holds the --prism-exe option of immediate-insights.
        /// </summary>
        internal static Option<string> ListOutputOption { get; } = PrismExeOption();

        internal static Option<string> ListStyleOption { get; } = OutputFileOption("immediate-insights.csv");

        internal static Command ListCommand { get; } = Build(
            "immediate-insights", "Save the immediate insights of an object in the desktop program to a CSV file",
            Developer.ImmediateInsightsCommandHandler.Invoke,
            ListFilterArgument, ListSortArgument, ListLimitArgument, ListFormatOption, ListOutputOption, ListStyleOption);

        /// <summary>
        /// close-workspace takes only the workspace argument and no options.
        /// </summary>
        internal static Argument<string> ReportPathArgument { get; } = WorkspaceArgument();

        internal static Command ReportCommand { get; } = Build(
            "close-workspace", "Close the workspace in the desktop program",
            Developer.CloseWorkspaceCommandHandler.Invoke,
            ReportPathArgument);

        internal static Argument<string> ExportPathArgument { get; } = WorkspaceArgument();

        /// <summary>
        /// Holds the --prism-exe option of workspace-diagnostics; this command has no --module-id.
        /// </summary>
        internal static Option<string> ExportFormatOption { get; } = PrismExeOption();

        internal static Option<string> ExportOutputOption { get; } = OutputFileOption("workspace-diagnostics.txt");

        internal static Command ExportCommand { get; } = Build(
            "workspace-diagnostics", "Save the workspace diagnostics of the desktop program to a file",
            Developer.WorkspaceDiagnosticsCommandHandler.Invoke,
            ExportPathArgument, ExportFormatOption, ExportOutputOption);

        internal static Argument<string> ValidatePathArgument { get; } = WorkspaceArgument();

        /// <summary>
        /// No validator is attached, so any string reaches the handler as the path.
        /// </summary>
        internal static Argument<string> ValidateRulesArgument { get; } =
            new Argument<string>("path") { Description = "Prism path to go to, as the go-to-path window takes it" };

        internal static Option<string> ValidateStrictOption { get; } = PrismExeOption();

        internal static Command ValidateCommand { get; } = Build(
            "goto-prism-path", "Go to a Prism path in the workspace open in the desktop program",
            Developer.GotoPrismPathCommandHandler.Invoke,
            ValidatePathArgument, ValidateRulesArgument, ValidateStrictOption);

        /// <summary>
        /// close-prism has no arguments or options; its handler gets only the parse result and the
        /// cancellation token.
        /// </summary>
        internal static Command ServeCommand { get; } = Build(
            "close-prism", "Close the desktop program",
            Developer.ClosePrismCommandHandler.Invoke);

        /// <summary>
        /// Must stay after all six commands, because a command declared below this line would still
        /// be null here.
        /// </summary>
        internal static FSharpList<Command> RootSubcommands { get; } = ListModule.OfSeq(new[]
        {
            RootCommand, ListCommand, ReportCommand, ExportCommand, ValidateCommand, ServeCommand,
        });

        /// <summary>
        /// Copies the same Command objects into a mutable List, so adding or removing items leaves
        /// RootSubcommands unchanged.
        /// </summary>
        internal static List<Command> SubcommandList { get; } = new List<Command>(RootSubcommands);

        /// <summary>
        /// The module id and the executable are read from the options; these members name the same
        /// values for Developer.cs's other properties.
        /// </summary>
        internal static Argument<string> ExtraArgument { get; set; }

        /// <summary>
        /// Like ExtraArgument, this has no initializer and stays null until its setter is used.
        /// </summary>
        internal static Argument<string> ListExtraArgument { get; set; }

        internal static Argument<string> ValidateExtraArgument { get; set; }

        /// <summary>
        /// Each call returns a new argument, so every command gets a distinct object with the same
        /// name, description and validator.
        /// </summary>
        static Argument<string> WorkspaceArgument() => new Argument<string>("workspace")
        {
            Description = "Workspace folder or .code-workspace file",
            Validators = { Common.Arguments.WorkspaceValidator.Invoke },
        };

        static Argument<string> ObjectTypeArgument() => new Argument<string>("object-type")
        {
            Description = "Object type name, e.g. Table or Codeunit",
            Validators = { Common.Arguments.ObjectTypeValidator.Invoke },
        };

        /// <summary>
        /// No validator is attached, so any object name passes parsing.
        /// </summary>
        static Argument<string> ObjectNameArgument() =>
            new Argument<string>("object-name") { Description = "Object name" };

        static Option<string> ModuleIdOption() => new Option<string>("--module-id")
        {
            Description = "Id (GUID) of the module that declares the object",
            Validators = { Common.Options.ModuleIdValidator.Invoke },
        };

        static Option<string> PrismExeOption() => new Option<string>("--prism-exe")
        {
            Description = "Desktop program executable to start when it is not running",
            Validators = { Common.Options.ExecutableValidator.Invoke },
        };

        /// <summary>
        /// Overwrites the description of the option from Common.Options.outputFile. For
        /// immediate-insights it reads "Output file (default immediate-insights.csv with a time
        /// stamp, in the current folder)".
        /// </summary>
        static Option<string> OutputFileOption(string defaultFileName)
        {
            var option = Common.Options.outputFile();
            option.Description = "Output file (default " + defaultFileName + " with a time stamp, in the current folder)";
            return option;
        }

        static Command Build(string name, string description, System.Func<ParseResult, System.Threading.CancellationToken, System.Threading.Tasks.Task<int>> handler, params Symbol[] symbols)
        {
            var cmd = new Command(name, description);
            // Arguments keep the order given, which fixes their positions. Every other symbol is
            // cast to Option, so a Symbol that is neither throws InvalidCastException.
            foreach (var symbol in symbols)
            {
                if (symbol is Argument argument) cmd.Arguments.Add(argument);
                else cmd.Options.Add((Option)symbol);
            }
            // The Task<int> returned by the handler becomes the command's exit code when
            // System.CommandLine invokes the action.
            cmd.SetAction(handler);
            return cmd;
        }
    }
}
