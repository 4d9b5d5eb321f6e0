/*
 * Runs the Java bulk loader for a triple database and turns its console output into progress
 * reports and a pass or fail result. Invoke builds the argument list, wraps it in a CliWrap
 * command with exit-code validation off, tags the tracing span with the command text, and defers
 * the run. While the command runs, every process event goes to the event handler. The handler
 * appends each output line to a shared buffer, maps known stdout lines to loader statuses, and
 * advances a shared progress index. The completion check afterwards throws, with the whole buffer,
 * unless the shared success flag ended up true.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using CliWrap;
using CliWrap.EventStream;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph.Server;

namespace Vallavan.Graph.TDB2;

/// <summary>
/// The loader run: `java [JVM options] -jar graph-server-main.jar load --loc APPDATA TRIPLES`, whose
/// output lines ("Start N files", "File NAME", "Index SPO|POS|OSP", "Finished") give the progress.
/// </summary>
public static partial class TDB2Loader
{
    /// <summary>
    /// Combined with options.graphServerExecutable to locate the jar that the load command runs.
    /// </summary>
    internal const string JarFileName = "graph-server-main.jar";

    internal sealed partial class CancellationTokenContinuation
    {
        public override FSharpAsync<Unit> Invoke(CancellationToken cancellationToken)
        {
            // JVM options must come before "-jar", because java hands everything after the jar
            // path to the program itself; the jar path's separators are normalized first.
            var arguments = JavaRuntimeSettings.jvmArguments(options.javaRuntimeOverride)
                .Concat(new[]
                {
                    "-jar", PathSeparatorNormalizer.Instance.Invoke(System.IO.Path.Combine(options.graphServerExecutable, JarFileName)),
                    "load", "--loc", options.appDataRoot, options.triplesDataRoot,
                });
            // Validation is off so that a failing load does not throw inside CliWrap; the handler
            // records a nonzero exit, and CompletionCheck raises the error together with the
            // captured output.
            var cmd = Cli.Wrap(JavaRuntimeSettings.executableOf(options.javaRuntimeOverride, options.javaExecutable))
                .WithArguments(arguments)
                .WithValidation(CommandResultValidation.None);
            Typex_OTel.AddTagSafe(span, "command", (object)cmd.ToString());
            // Delay keeps the command from starting until the async runs, and each invocation gets
            // its own empty output buffer.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RunImportCommand(options, span, cancellationToken, cmd, new StringBuilder()));
        }
    }

    internal sealed partial class CommandEventHandler
    {
        public override Unit Invoke(CommandEvent commandEvent)
        {
            switch (commandEvent)
            {
                case StandardOutputCommandEvent output:
                    // The buffer keeps the raw line for the failure message, while Report gets the
                    // trimmed line so that exact matches such as "Finished" ignore surrounding
                    // whitespace.
                    processOutputBuffer.AppendLine(output.Text);
                    Report(output.Text.Trim());
                    break;
                case StandardErrorCommandEvent error:
                    processOutputBuffer.AppendLine(error.Text);
                    options.loggerInstance.Debug<string, string>("{Descriptor:l} {Line}", Descriptor, error.Text);
                    break;
                // An exit code of zero changes nothing, so success still rests on the "Finished"
                // line; CliWrap delivers the exit event after the output, so a nonzero exit
                // overrides an earlier "Finished".
                case ExitedCommandEvent exited when exited.ExitCode != 0:
                    hasCompletedSuccessfully.contents = false;
                    break;
            }
            return null;
        }

        void Report(string line)
        {
            TDB2LoaderStatus status;
            // The count is the text between the 6-character prefix and the 6-character suffix:
            // "Start 12 files" has length 14, so the span is the 2 characters from index 6, "12",
            // and the total becomes 16 steps; a count that does not parse falls through to the
            // verbose log.
            if (line.StartsWith("Start ", StringComparison.Ordinal) && line.EndsWith(" files", StringComparison.Ordinal)
                && uint.TryParse(line.AsSpan(6, line.Length - 12), out var fileCount))
            {
                // Files, then the three index builds and the end: fileCount + 4 steps.
                progressIndex.contents = new ProgressIndex(0u, FSharpValueOption<uint>.NewValueSome(fileCount + 4u));
                status = TDB2LoaderStatus.NewStartFiles((int)fileCount);
            }
            else if (line.StartsWith("File ", StringComparison.Ordinal))
                status = TDB2LoaderStatus.Files;
            else if (line == "Index SPO")
                status = TDB2LoaderStatus.StartIndexSPO;
            else if (line == "Index POS")
                status = TDB2LoaderStatus.StartIndexPOS;
            else if (line == "Index OSP")
                status = TDB2LoaderStatus.StartIndexOSP;
            else if (line == "Finished")
            {
                hasCompletedSuccessfully.contents = true;
                progressIndex.contents = progressIndex.contents.Completed;
                status = TDB2LoaderStatus.Done;
            }
            else
            {
                // An unrecognised line is only logged, and the method returns before any index
                // change or report.
                options.loggerInstance.Verbose<string, string>("{Descriptor:l} {Line}", Descriptor, line);
                return;
            }

            // Each File line and each Index line adds one step, while StartFiles has just reset
            // the index and Done has just completed it; with 12 files that is 15 increments out of
            // 16 steps before "Finished".
            if (!status.IsStartFiles && status.Tag != TDB2LoaderStatus.Tags.Done)
                progressIndex.contents = progressIndex.contents.Increment;
            options.progressSink?.Report(Tuple.Create(status, progressIndex.contents));
        }
    }

    internal sealed partial class CompletionCheck
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Only a "Finished" line sets the flag true, so a run without one fails here with all
            // of its stdout and stderr in the message.
            if (!hasCompletedSuccessfully.contents)
                throw new Tbd2LoaderException("Database import did not finish: " + processOutputBuffer);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
}
