/*
 * Helpers for running reports and printing their failures. PrismConsole.failure shows a writer's
 * console output in red. The two row classes give TableFormatter one column per property for the
 * error tables, and printParseErrors lists the units whose indexing failed. Small function objects
 * wire the code graph supervisor's ServiceChanged event: they build a delegate from a curried
 * handler, remove it again and log each change, and another defers starting the code graph
 * service. generateReportCoreAsync runs one report and maps its outcome to an exit code, and
 * GenerateReportState awaits it as a task.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog;
using Spectre.Console;
using Tababular;
using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.PrismCmd
{
    /// <summary>Failure lines on the console: the writer's output in red.</summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class PrismConsole
    {
        /// <summary>
        /// The colour is restored in finally, so an exception thrown by the writer still leaves the
        /// console in its earlier colour; the writer gets null as the unit value.
        /// </summary>
        internal static void failure(FSharpFunc<Unit, Unit> write)
        {
            var previous = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            try
            {
                write.Invoke(null);
            }
            finally
            {
                Console.ForegroundColor = previous;
            }
        }
    }

    /// <summary>One row of a translation error table (one column per property).</summary>
    public sealed class ErrorRecord<TError, TModuleId, TModule, TPublisher, TVersion, TName, TObjectType>
    {
        public ErrorRecord(TError error, TModuleId moduleId, TModule module, TPublisher publisher, TVersion version, TName name, TObjectType objectType)
        {
            Error = error;
            ModuleId = moduleId;
            Module = module;
            Publisher = publisher;
            Version = version;
            Name = name;
            ObjectType = objectType;
        }

        public TError Error { get; }
        public TModuleId ModuleId { get; }
        public TModule Module { get; }
        public TPublisher Publisher { get; }
        public TVersion Version { get; }
        public TName Name { get; }
        public TObjectType ObjectType { get; }
    }

    /// <summary>One row of the compilation unit parse error table (one column per property).</summary>
    public sealed class CompilationUnitRow<TFile, TType, TModuleId, TModule, TPublisher, TVersion>
    {
        public CompilationUnitRow(TFile file, TType type, TModuleId moduleId, TModule module, TPublisher publisher, TVersion version)
        {
            File = file;
            Type = type;
            ModuleId = moduleId;
            Module = module;
            Publisher = publisher;
            Version = version;
        }

        public TFile File { get; }
        public TType Type { get; }
        public TModuleId ModuleId { get; }
        public TModule Module { get; }
        public TPublisher Publisher { get; }
        public TVersion Version { get; }
    }

    public static partial class Report
    {
        /// <summary>
        /// Prints nothing when every compilation unit indexed. Otherwise, as for the translation
        /// errors: the count on the console in red, the table of the failed units to stderr, and
        /// the same table to the log.
        /// </summary>
        public static void printParseErrors(WorkspaceSymbolIndex symbols, ILogger logger)
        {
            int count = symbols.CompilationUnitErrorCount;
            // Nothing is printed or logged when no unit failed.
            if (count == 0)
                return;
            // The second argument is the plural ending: a count of 1 gives "" and a count of 3
            // gives "s"; the count line appears in red.
            PrismConsole.failure(new CompilationUnitParseErrorPrinter(count, count == 1 ? "" : "s"));
            // Only units for which TryGetIndexFileError finds an error are kept, and SelectMany
            // flattens the rows made for each of them into one array.
            var rows = ImmutableArray.CreateRange(
                symbols.CompilationUnitFiles
                    .Where(cuf => symbols.TryGetIndexFileError(cuf.Filestamp.Path) != null)
                    .SelectMany(cuf => SelectCompilationUnitRow(symbols, cuf, null)));
            // Trim drops the whitespace around the formatted table, so the same text goes to
            // stderr and into the log message.
            var tableString = new TableFormatter().FormatObjects(rows).Trim();
            Console.Error.WriteLine(tableString);
            logger.Error("{Count} compilation unit parse error(s):\n{Errors}", count, tableString);
        }

        /// <summary>Removes a handler from the supervisor's ServiceChanged event.</summary>
        internal sealed class SupervisorEventSubscriber : FSharpFunc<FSharpHandler<CodeGraphServiceSupervisorEvent>, Unit>
        {
            public ICodeGraphServiceSupervisor graphServiceSupervisor;

            internal SupervisorEventSubscriber(ICodeGraphServiceSupervisor graphServiceSupervisor)
            {
                this.graphServiceSupervisor = graphServiceSupervisor;
            }

            public override Unit Invoke(FSharpHandler<CodeGraphServiceSupervisorEvent> eventDelegate)
            {
                // Only a delegate equal to one that was added is removed, so the caller must pass
                // the delegate it subscribed; the null returned is the F# unit value.
                graphServiceSupervisor.ServiceChanged -= eventDelegate;
                return null;
            }
        }

        /// <summary>Makes the event's delegate from the curried F# handler.</summary>
        internal sealed class HandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<CodeGraphServiceSupervisorEvent, Unit>>, FSharpHandler<CodeGraphServiceSupervisorEvent>>
        {
            internal static readonly HandlerFactory Instance = new HandlerFactory();

            /// <summary>
            /// The curried handler is applied to the sender first and then to the event, matching
            /// the delegate's (sender, args) order; each call makes a new delegate.
            /// </summary>
            public override FSharpHandler<CodeGraphServiceSupervisorEvent> Invoke(FSharpFunc<object, FSharpFunc<CodeGraphServiceSupervisorEvent, Unit>> handler) =>
                new FSharpHandler<CodeGraphServiceSupervisorEvent>((sender, args) => handler.Invoke(sender).Invoke(args));
        }

        /// <summary>Writes each supervisor event to the log.</summary>
        internal sealed class CodeGraphChangeHandler
        {
            public ILogger logger;

            internal CodeGraphChangeHandler(ILogger logger)
            {
                this.logger = logger;
            }

            internal void Invoke(CodeGraphServiceSupervisorEvent change)
            {
                // Written at Debug level, so it shows only when the log level is Debug or Verbose.
                logger.Debug("Code graph service {ServiceId}: {Status}", change.ServiceId, change.Event.Status);
            }
        }

        /// <summary>The delayed body of loadGraphAsync: starts a supervised code graph service.</summary>
        internal sealed class CodeGraphServiceAsync : FSharpFunc<Unit, FSharpAsync<ICodeGraphService>>
        {
            public ICodeGraphServiceSupervisor supervisor;
            public WorkspaceSymbolIndex symbols;
            public ILogger logger;
            public bool isStrict;

            internal CodeGraphServiceAsync(ICodeGraphServiceSupervisor supervisor, WorkspaceSymbolIndex symbols, ILogger logger, bool isStrict)
            {
                this.supervisor = supervisor;
                this.symbols = symbols;
                this.logger = logger;
                this.isStrict = isStrict;
            }

            /// <summary>
            /// Nothing runs until the F# async needs its body; each invocation makes a fresh
            /// getCodeGraphAsync call with the captured supervisor, index, logger and strict flag.
            /// </summary>
            public override FSharpAsync<ICodeGraphService> Invoke(Unit unitVar) => getCodeGraphAsync(supervisor, symbols, logger, isStrict);
        }

        /// <summary>
        /// Runs one report: the workspace is resolved, the output file named, and the report
        /// pipeline run. Strict failures print their error tables and give their exit codes;
        /// any other failure is printed and gives GenericError.
        /// </summary>
        internal static async Task<int> generateReportCoreAsync(GenerateReportOptions options, CancellationToken cancellationToken, ILogger logger, string fileLockedMessage)
        {
            try
            {
                // Workspace resolution and output naming both run inside the try, so their
                // failures also end as GenericError.
                var wsSrcRef = Dump.resolveSourceRef(options.Workspace);
                var outputFile = Common.outputFilePath(options.OutputFile, defaultFileName(options.Report));
                // The report runs on the current thread until its first wait; the token is passed
                // as Some so that the F# async sees cancellation.
                await FSharpAsync.StartImmediateAsTask(
                    CreateGenerateReportAsync(options, logger, fileLockedMessage, wsSrcRef, outputFile),
                    FSharpOption<CancellationToken>.Some(cancellationToken));
                return (int)PrismCmdExit.Ok;
            }
            catch (StrictSymbolIndexingException ex)
            {
                // Strict failures have their own handlers, which print the error tables and choose
                // the exit code; these handlers must stay before the general catch.
                return (int)HandleCompilationUnitParseError(logger, ex);
            }
            catch (StrictGraphTranslationException ex)
            {
                return (int)HandleSyntaxGraphTranslationError(logger, ex);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Report generation failed");
                // Besides going to the log, the exception is shown on the console in shortened
                // form with links.
                AnsiConsole.WriteException(ex, ExceptionFormats.ShortenEverything | ExceptionFormats.ShowLinks);
                return (int)PrismCmdExit.GenericError;
            }
        }

        /// <summary>The report run of generateReportAsync as a resumable state machine.</summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal struct GenerateReportState : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<int>>
        {
            public TaskStateMachineData<int> Data;
            public int ResumptionPoint;
            public GenerateReportOptions options;
            public CancellationToken cancellationToken;
            public ILogger logger;
            public string fileLockedMessage;
            public TaskAwaiter<int> awaiter;

            public void MoveNext()
            {
                try
                {
                    // ResumptionPoint is 0 on the first call and 1 after a suspension; at 1 the
                    // stored awaiter is read instead of starting the run again.
                    if (ResumptionPoint != 1)
                    {
                        awaiter = generateReportCoreAsync(options, cancellationToken, logger, fileLockedMessage).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // Reached either directly, when the run finished synchronously, or after
                    // resuming; the awaiter is cleared once its result is taken.
                    int code = awaiter.GetResult();
                    awaiter = default;
                    Data.MethodBuilder.SetResult(code);
                }
                catch (Exception error)
                {
                    // An exception that generateReportCoreAsync does not turn into an exit code
                    // faults the returned task.
                    Data.MethodBuilder.SetException(error);
                }
            }

            public void SetStateMachine(IAsyncStateMachine state) => Data.MethodBuilder.SetStateMachine(state);

            /// <summary>
            /// These interface members expose the same fields that the method builder uses.
            /// </summary>
            int IResumableStateMachine<TaskStateMachineData<int>>.ResumptionPoint => ResumptionPoint;

            TaskStateMachineData<int> IResumableStateMachine<TaskStateMachineData<int>>.Data
            {
                get => Data;
                set => Data = value;
            }
        }
    }
}
