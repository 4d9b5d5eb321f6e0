/*
 * Builds the report command. The workspace argument and the output, log, strict and sorted options
 * are each made once. The same instances, together with the licence test, are then handed to
 * RegisterReportCommand for each of nine report kinds.
 */
using System.CommandLine;
using Microsoft.FSharp.Core;
using Serilog.Events;
using Vallavan.License;
using Vallavan.Prism.Reporting;

namespace Vallavan.PrismCmd
{
    public static partial class Report
    {
        /// <summary>
        /// The `report` command with one subcommand per report kind that is implemented and that
        /// the licence enables; all of them share one workspace argument and one set of options.
        /// </summary>
        public static Command command(FSharpFunc<PrismFeature, bool> isEnabled)
        {
            var reportCmd = new Command("report", "Generate a report about the workspace");
            var workspace = new Argument<string>("workspace")
            {
                Description = "Workspace folder or .code-workspace file",
                Validators = { Common.Arguments.WorkspaceValidator.Invoke },
            };
            var outputFile = Common.Options.outputFile();
            // The shared output option keeps its common parsing but gets a report-specific
            // description; the default name is chosen per report kind by defaultFileName.
            outputFile.Description = "Report file (default <report name> with a time stamp, in the current folder)";
            var logFile = new Option<string>("--log-file") { Description = "Write the log to this file" };
            // When --log-level is not given, the level comes from the common parser's default
            // factory.
            var logLevel = new Option<LogEventLevel>("--log-level")
            {
                Description = "Log level (Verbose, Debug, Information, Warning, Error, Fatal)",
                DefaultValueFactory = Common.Options.LogLevelParser.Invoke,
            };
            var isStrict = new Option<bool>("--strict")
            {
                Description = "Fail when compilation units have parse errors or the code graph translation reports errors",
            };
            var isSorted = new Option<bool>("--sorted") { Description = "Sort the rows" };
            // This list fixes which kinds are offered; whether each one becomes a subcommand is
            // left to RegisterReportCommand and isEnabled.
            foreach (var kind in new[]
            {
                ReportKind.SolutionMetrics, ReportKind.ObjectDependencies, ReportKind.CategorizedObjectUsages,
                ReportKind.UnreferencedObjects, ReportKind.OnPremUsages, ReportKind.DeclarationUsages,
                ReportKind.NameResolution, ReportKind.UnresolvedNames, ReportKind.ParseErrors,
            })
            {
                RegisterReportCommand(isEnabled, reportCmd, workspace, outputFile, logFile, logLevel, isStrict, isSorted, kind);
            }
            return reportCmd;
        }
    }
}
