/*
 * Launches the graph database server as a Java child process and yields a ProcessToken once
 * startup is confirmed. A background task reads the process's event stream and logs and reports
 * every event as progress, while a TaskCompletionSource records how startup ended. The returned
 * async awaits that source and packs the process id, the listener task and the cancellation source
 * into the token.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CliWrap;
using CliWrap.EventStream;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Graph.Server;

/// <summary>
/// The server start: `java [JVM options] -jar graph-server-main.jar serve --loc APPDATA --port PORT
/// --dataset NAME`. The process's lines become the progress title; the start completes when the
/// server writes "Server started", and fails if the process exits first.
/// </summary>
public static partial class GraphServerUtils
{
    /// <summary>
    /// This is compared as an ordinal prefix, so text after it on the same line still matches, but
    /// a leading space or different casing does not.
    /// </summary>
    internal const string ServerStartedLine = "Server started";

    internal sealed partial class StartServerProcessComputation
    {
        public override FSharpAsync<ProcessToken> Invoke(Unit unitVar)
        {
            var progress_ = new ObservableProgressInfo();
            progress_.Progress = progress;
            progress_.AssertIncomplete = true;
            progress_.ProgressIndex = new ProgressIndex(0u, FSharpValueOption<uint>.NewValueSome(1u));
            // JVM options come before -jar because the java launcher passes everything after the
            // jar to the program; the port uses the invariant culture so no locale formatting
            // reaches the command line.
            var arguments = JavaRuntimeSettings.jvmArguments(serverRuntimeSettings)
                .Concat(new[]
                {
                    "-jar", GraphServerEnv.jarFilePath,
                    "serve", "--loc", serverConfiguration.appDataPath,
                    "--port", serverConfiguration.portNumber.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    "--dataset", serverConfiguration.datasetName,
                });
            // With validation off, CliWrap does not throw on a non-zero exit; the exit arrives
            // instead as an ExitedCommandEvent, handled below.
            var cmd = Cli.Wrap(JavaRuntimeSettings.executableOf(serverRuntimeSettings, PrismEnv.JavaExe))
                .WithArguments(arguments)
                .WithValidation(CommandResultValidation.None);
            // The ProcessToken ends up owning this source; cancelling it stops ListenAsync, and
            // the handler below turns that into a cancelled start.
            var cancellation = new CancellationTokenSource();
            // Asynchronous continuations keep whoever awaits startup from running inline inside
            // the listener loop and stalling event reading.
            var started = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
            var logger = this.logger;
            // Task.Run starts the process as soon as Invoke runs, before the returned async is
            // ever started.
            var completion = Task.Run(async () =>
            {
                var pid = 0;
                try
                {
                    await foreach (var commandEvent in cmd.ListenAsync(cancellation.Token))
                    {
                        switch (commandEvent)
                        {
                            case StartedCommandEvent s:
                                // pid stays 0 until this event arrives, and it is the value that a
                                // successful start reports.
                                pid = s.ProcessId;
                                break;
                            case StandardOutputCommandEvent o when o.Text.StartsWith(ServerStartedLine, StringComparison.Ordinal):
                                started.TrySetResult(pid);
                                break;
                            case ExitedCommandEvent e:
                                // The Try calls let the first outcome win, so an exit after the
                                // started line leaves the start successful.
                                started.TrySetException(new GraphServerEnvException("Code graph database server exited with exit code " + e.ExitCode));
                                break;
                        }
                        logger.Verbose<string, CommandEvent>("{Descriptor:l} {Event}", "GraphServer", commandEvent);
                        ReportStarterProgress(progress_, CliWrapEx.ToProcessDataLine(commandEvent));
                    }
                }
                catch (OperationCanceledException) when (cancellation.IsCancellationRequested)
                {
                    // A requested cancel cancels the start and lets the listener task finish
                    // without a fault.
                    started.TrySetCanceled();
                }
                catch (Exception ex)
                {
                    started.TrySetException(ex);
                    // Other failures fail the start and also fault the listener task that the
                    // token holds.
                    throw;
                }
            });
            var startedAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc((Unit _) =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.AwaitTask(started.Task), FuncConvert.FromFunc((int pid) =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new ProcessToken(pid, completion, cancellation))))));
            return AsyncPrimitives.MakeAsync(new BindProcessTokenCompletion(progress_, startedAsync));
        }
    }
}
