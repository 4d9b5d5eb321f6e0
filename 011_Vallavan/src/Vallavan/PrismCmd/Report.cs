/*
 * Supplies the report command's helpers: fixed per-kind tables for command names, default output
 * formats and file names, plus console and log printing of graph translation errors. It also holds
 * the async steps that load the symbol index, start the code graph service and run report
 * generation. The load and start helpers wrap deferred F# asyncs, so no work begins until the
 * caller runs them. The completion helpers pass an outcome along only after a compensation step
 * has finished.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Spectre.Console;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.License;
using Vallavan.PrismCmd;
using Vallavan.Prism.Reporting;
using Vallavan.Services;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Tababular;

namespace Vallavan.PrismCmd
{
    [RequireQualifiedAccess]
    public static partial class Report
    {
        /// <summary>
        /// Gives the kinds that report generation handles; supportsSorted below gives a subset of
        /// these.
        /// </summary>
        public static bool isImplemented(ReportKind kind) =>
            kind.IsSolutionMetrics
                || kind.IsObjectDependencies
                || kind.IsCategorizedObjectUsages
                || kind.IsUnreferencedObjects
                || kind.IsOnPremUsages
                || kind.IsNameResolution
                || kind.IsUnresolvedNames
                || kind.IsParseErrors;

        public static bool supportsSorted(ReportKind kind) =>
            kind.IsNameResolution
                || kind.IsUnresolvedNames;

        /// <summary>
        /// Any kind without a match falls back to "solution-metrics", the same fallback that
        /// defaultOutputKind uses with Xlsx.
        /// </summary>
        public static string commandName(ReportKind kind) =>
            kind switch
        {
            _ when kind.IsSolutionMetrics => "solution-metrics",
            _ when kind.IsObjectDependencies => "object-dependencies",
            _ when kind.IsCategorizedObjectUsages => "categorized-object-usages",
            _ when kind.IsUnreferencedObjects => "unreferenced-objects",
            _ when kind.IsOnPremUsages => "onprem-usages",
            _ when kind.IsDeclarationUsages => "declaration-usages",
            _ when kind.IsNameResolution => "name-resolution",
            _ when kind.IsUnresolvedNames => "unresolved-names",
            _ when kind.IsParseErrors => "parse-errors",
            _ => "solution-metrics",
        };

        public static ReportOutputKind defaultOutputKind(ReportKind kind) =>
            kind switch
        {
            _ when kind.IsSolutionMetrics => ReportOutputKind.Xlsx,
            _ when kind.IsObjectDependencies => ReportOutputKind.Csv,
            _ when kind.IsCategorizedObjectUsages => ReportOutputKind.Csv,
            _ when kind.IsUnreferencedObjects => ReportOutputKind.Csv,
            _ when kind.IsOnPremUsages => ReportOutputKind.Csv,
            _ when kind.IsDeclarationUsages => ReportOutputKind.Csv,
            _ when kind.IsNameResolution => ReportOutputKind.Csv,
            _ when kind.IsUnresolvedNames => ReportOutputKind.Csv,
            _ when kind.IsParseErrors => ReportOutputKind.Txt,
            _ => ReportOutputKind.Xlsx,
        };

        /// <summary>
        /// Joins the command name with the default format's extension, so the file name stays in
        /// step with both tables.
        /// </summary>
        public static string defaultFileName(ReportKind kind) =>
            $"{commandName(kind)}{defaultOutputKind(kind).Extension}";

        /// <summary>
        /// Returns null for null input; otherwise returns the text on one line, cut to at most
        /// maxLength characters plus a trailing "...".
        /// </summary>
        public static string? cropErrorString(int maxLength, string? str)
        {
            if (str is null) return str;

            // Line breaks are replaced before the length check, so the limit counts the
            // replacement glyph rather than the newline characters.
            var ss = str.Replace(Environment.NewLine, "⮒");
            if (ss.Length <= maxLength) return ss;

            // Works out how many leading characters to keep: for maxLength 5 and "abcdefgh", n is
            // 4, i is min(4, 7) = 4 and count is 5, which gives "abcde...".
            var n = maxLength - 1;
            var s = ss.Length;
            var count = 0;
            if (s != 0)
            {
                var i = n < s - 1 ? n : s - 1;
                // A maxLength of zero or less makes i negative, so count is 0 and the result is
                // just "...".
                count = i < 0 ? 0 : i + 1;
            }

            var ss1 = count <= 0 ? string.Empty : ss.Substring(0, count);

            return $"{ss1}...";
        }

        /// <summary>
        /// Does nothing when there are no syntax translation errors; otherwise it writes the same
        /// table to standard error and to the log.
        /// </summary>
        public static void printSyntaxGraphTranslationErrors(
            WorkspaceSymbolIndex symbols,
            WorkspaceCodeGraphIndex graphIndex,
            global::Serilog.ILogger logger)
        {
            if (graphIndex.SyntaxTranslationErrors.Count > 0)
            {
                var es = graphIndex.SyntaxTranslationErrors;
                // Plural suffix for the failure headline: an empty string for one error and "s"
                // for more.
                var s = es.Count == 1 ? "" : "s";

                PrismConsole.failure(new SyntaxErrorMessage(es, s));

                // The rows are built once into an immutable array, so the printed table and the
                // logged count both come from the same snapshot.
                var objects = ImmutableArray.CreateRange(
                    new SyntaxErrorRows(symbols, es, null, 0, null));

                var tableString = new TableFormatter().FormatObjects(objects).Trim();

                // The table goes to standard error so it stays out of any report written to
                // standard output.
                System.Console.Error.WriteLine(tableString);

                logger.Error(
                    "{Count} syntax graph translation error(s):\n{Errors}",
                    objects.Length,
                    tableString);
            }
        }

        /// <summary>
        /// Works the same way as printSyntaxGraphTranslationErrors, but for name resolution
        /// translation errors.
        /// </summary>
        public static void printNameResolutionGraphTranslationErrors(
            WorkspaceSymbolIndex symbols,
            WorkspaceCodeGraphIndex graphIndex,
            global::Serilog.ILogger logger)
        {
            if (graphIndex.NameResolutionTranslationErrors.Count > 0)
            {
                var es = graphIndex.NameResolutionTranslationErrors;
                var s = es.Count == 1 ? "" : "s";

                PrismConsole.failure(new NameResolutionErrorMessage(es, s));

                var objects = ImmutableArray.CreateRange(
                    new NameResolutionErrorRows(symbols, es, null, 0, null));

                var tableString = new TableFormatter().FormatObjects(objects).Trim();

                System.Console.Error.WriteLine(tableString);

                logger.Error(
                    "{Count} name resolution graph translation error(s):\n{Errors}",
                    objects.Length,
                    tableString);
            }
        }

        public static FSharpAsync<Report.LoadedSymbolIndex> loadSymbolsWithProgressAsync(
            WorkspaceSourceRef sourceRef,
            global::Serilog.ILogger logger,
            bool isStrict,
            FSharpOption<FilePath> packageCachePathOverride,
            FSharpFunc<double, Unit> onProgress)
        {
            // Delay defers the load, so calling this only describes the work; it starts when the
            // returned async is run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Report.LoadedSymbolIndex>(
                new LoadSymbolIndexFunc(sourceRef, logger, isStrict, packageCachePathOverride, onProgress));
        }

        /// <summary>
        /// Same load with progress reporting switched off by a callback that ignores every value.
        /// </summary>
        public static FSharpAsync<Report.LoadedSymbolIndex> loadSymbolsAsync(
            WorkspaceSourceRef sourceRef,
            global::Serilog.ILogger logger,
            bool isStrict,
            FSharpOption<FilePath> packageCachePathOverride) =>
                loadSymbolsWithProgressAsync(sourceRef, logger, isStrict, packageCachePathOverride, IgnoreDoubleFunc.Instance);

        /// <summary>
        /// Deferred like the symbol load; the progress callback gets CodeGraphStartProgressInfo
        /// updates under the given task title.
        /// </summary>
        public static FSharpAsync<Unit> startProceduralGraphWithProgressAsync(
            ICodeGraphService graphService,
            string taskTitle,
            FSharpFunc<CodeGraphStartProgressInfo, Unit> onProgress) =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new ProgressDisplayAsync(graphService, taskTitle, onProgress));

        public static FSharpAsync<Unit> startProceduralGraphAsync(
            ICodeGraphService graphService,
            string taskTitle) =>
                startProceduralGraphWithProgressAsync(
                    graphService,
                    taskTitle,
                    GraphTaskCallbacks.Instance);

        /// <summary>
        /// The event configuration is applied before the change subscription is attached, so both
        /// are in place before the supervisor is returned.
        /// </summary>
        public static ICodeGraphServiceSupervisor createGraphServiceSupervisor(
            global::Serilog.ILogger logger)
        {
            var supervisor = global::Vallavan.Graph.Server.CodeGraphServiceSupervisor.New();
            configureGraphServerEvents(supervisor, logger);

            // Adapts the supervisor's F# event to an observable and logs each event through
            // CodeGraphChangeHandler; the subscription handle is not stored, so nothing here ever
            // unsubscribes.
            ObservableExtensions.Subscribe(
                global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<FSharpHandler<CodeGraphServiceSupervisorEvent>, CodeGraphServiceSupervisorEvent>(
                    new ServiceChangedSubscriber(supervisor),
                    new SupervisorEventSubscriber(supervisor),
                    HandlerFactory.Instance),
                new Action<CodeGraphServiceSupervisorEvent>(new CodeGraphChangeHandler(logger).Invoke));

            return supervisor;
        }

        /// <summary>
        /// Deferred: it gets a graph service from the supervisor for the given symbols only when
        /// the returned async is run.
        /// </summary>
        public static FSharpAsync<ICodeGraphService> loadGraphAsync(
            ICodeGraphServiceSupervisor supervisor,
            WorkspaceSymbolIndex symbols,
            global::Serilog.ILogger logger,
            bool isStrict) =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ICodeGraphService>(
                    new CodeGraphServiceAsync(supervisor, symbols, logger, isStrict));

        /// <summary>
        /// Sets up logging, then hands the options, token, logger and locked-directory message to
        /// an async state machine and returns that machine's task, whose int is the command result.
        /// </summary>
        public static Task<int> generateReportAsync(
            GenerateReportOptions options,
            CancellationToken cancellationToken)
        {
            var logger = Common.createLogger(options.logFilePath, options.logEventLevel);

            Common.logEnvironmentInfo(
                logger,
                LicenseManager.Instance.CurrentLicenseStatus);

            var fileLockedMessage = "Graph server temporary directory is already in use. Please try again, " +
                "as the directory should only be locked for a brief time by Prism for AL.";

            try
            {
                // Removing leftover package cache folders is best effort: a failure is logged at
                // debug level and report generation goes on.
                TempPackageCache.RemoveAbandonedTempPackageCacheDirectories(logger);
            }
            catch (Exception ex)
            {
                Typex_ILogger.Debug(logger, ex, "Failed to cleanup residual temporary package cache directories");
            }

            // Every field has to be set before Start, because Start runs the machine at once up to
            // its first await.
            var state = default(GenerateReportState);
            state.options = options;
            state.cancellationToken = cancellationToken;
            state.logger = logger;
            state.fileLockedMessage = fileLockedMessage;
            state.Data.MethodBuilder = AsyncTaskMethodBuilder<int>.Create();
            state.Data.MethodBuilder.Start(ref state);
            return state.Data.MethodBuilder.Task;
        }

        /// <summary>
        /// Returns one row per compilation unit file; the Unit argument is unused.
        /// </summary>
        internal static IEnumerable<CompilationUnitRow<string, CompilationUnitType, Guid, string, string, string>> SelectCompilationUnitRow(
            WorkspaceSymbolIndex symbols,
            CompilationUnitFile cuf,
            Unit unitVar)
        {
            var moduleInfo = symbols.TryGetModule(cuf.ModuleId);
            var fileName = cuf.Filestamp.Path.LastName.ToString();

            // When the module is not in the symbol index, name, publisher and version are all null
            // in the row.
            string? publisher = moduleInfo != null ? moduleInfo.Value.Publisher : null;
            string? name = moduleInfo != null ? moduleInfo.Value.Name : null;
            string? version = moduleInfo != null ? moduleInfo.Value.Version : null;

            // The row takes name before publisher, which is not the order in which the locals
            // above are declared.
            return SeqModule.Singleton(
                new CompilationUnitRow<string, CompilationUnitType, Guid, string, string, string>(
                    fileName,
                    cuf.Type,
                    cuf.ModuleId,
                    name,
                    publisher,
                    version));
        }

        /// <summary>
        /// A blank or whitespace title is ignored, so the task keeps its previous description.
        /// </summary>
        internal static void SetProgressDescription(ProgressTask startingTask, string t)
        {
            if (!string.IsNullOrWhiteSpace(t))
                startingTask.Description = t;
        }

        internal static FSharpFunc<ProgressTask, Unit> CreateTaskTitleUpdate(string title) =>
            new SetDescriptionAction(title);

        internal static FSharpFunc<ProgressTask, Unit> CreateTaskValueUpdate(double value) =>
            new SetValueAction(value);

        /// <summary>
        /// Decides the outcome once both the main computation and its compensation have finished,
        /// and the compensation result takes precedence.
        /// </summary>
        internal static void DispatchCompletion<TResult, TError, TCancel, TCompError, TCompCancel>(
            FSharpChoice<TResult, TError, TCancel> result,
            FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompError : Exception
            where TCompCancel : Exception
        {
            // A cancelled compensation is reported as an error, not through onCancel, and the main
            // result is dropped.
            if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }

            // A failed compensation hides a successful or cancelled main result; if the main
            // computation also failed, both exceptions go into one AggregateException, main first.
            if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
            {
                if (result is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 bothFailed)
                    onError.Invoke(new AggregateException(bothFailed.Item, compensationFailed.Item));
                else
                    onError.Invoke(compensationFailed.Item);
                return;
            }

            // The compensation succeeded, so the main result alone chooses which callback runs.
            switch (result)
            {
                case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
                    onError.Invoke(failed.Item);
                    break;
                case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
                    onCancel.Invoke(cancelled.Item);
                    break;
                default:
                    onSuccess.Invoke(((FSharpChoice<TResult, TError, TCancel>.Choice1Of3)result).Item);
                    break;
            }
        }

        /// <summary>
        /// Runs the compensation async with three continuations, each of which carries the main
        /// result and all three callbacks.
        /// </summary>
        internal static void StartWithCompensation<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations(
                compensation,
                new ChoiceSuccessRunner<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                new ChoiceErrorRunner<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                new ChoiceCancelRunner<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                null);
        }

        /// <summary>
        /// Packs the computation, compensation and token into an F# function over the success,
        /// error and cancel continuations.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedComputation(
            FSharpAsync<Unit> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct) =>
                new ComputationWithCompensation(computation, compensation, ct);

        /// <summary>
        /// Forwards unchanged to DispatchCompletion, so both entry points share the same precedence
        /// rules.
        /// </summary>
        internal static void DispatchCompensatedCompletion<TResult, TError, TCancel, TCompError, TCompCancel>(
            FSharpChoice<TResult, TError, TCancel> result,
            FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompError : Exception
            where TCompCancel : Exception =>
                DispatchCompletion(result, compensationResult, onSuccess, onError, onCancel);
    }
}
