/*
 * Builds the asynchronous report-generation pipeline out of F# function objects.
 * ReportGenerationActivation waits for the symbol index to load and hands it to
 * ReportGenerationStep. That step prints parse errors if needed, then pairs the report sequence
 * (Zero, then GenerateReportStep) with a second step on the loaded index, passing them as
 * computation and compensation to TokenAwareAsync. TokenAwareAsync reads the running workflow's
 * cancellation token and builds a FromContinuations async through BuildCompensationContinuations.
 * The three continuation classes package success, error or cancellation as a three-way choice for
 * RunWithCompensation. GenerateReportStep picks the save routine by report kind and chains
 * OutputFileCleanupStep after it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.PrismCmd;

/// <summary>
/// Report generation module.
/// </summary>
public static partial class Report
{
    internal sealed partial class SuccessContinuation : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Captures the compensation and the three outer callbacks so that a successful run of the
        /// computation reaches RunWithCompensation together with the same callbacks the error and
        /// cancel paths get.
        /// </summary>
        [DebuggerNonUserCode]
        internal SuccessContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Wraps the unit result as the first case of the choice, marking success. Which outer
        /// callback finally fires is decided by RunWithCompensation, not here.
        /// </summary>
        public override Unit Invoke(Unit x)
        {
            Report.RunWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Error-path counterpart of SuccessContinuation: it receives the exception the computation
    /// raised and reports it as the second case of the choice.
    /// </summary>
    [Serializable]
    internal sealed class ErrorContinuation : FSharpFunc<Exception, Unit>
    {
        /// <summary>
        /// The async handed to RunWithCompensation alongside the outcome. ComputationRunner gives
        /// the same instance to all three continuations it builds in one call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [DebuggerNonUserCode]
        internal ErrorContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // The exception is not rethrown here. It travels inside the choice value, so
            // RunWithCompensation receives a failure as data rather than as a throw.
            Report.RunWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation counterpart: an OperationCanceledException from the computation becomes the
    /// third case of the choice. It is kept apart from ordinary errors so that onCancel, not
    /// onError, can be reached.
    /// </summary>
    [Serializable]
    internal sealed class CancelContinuation : FSharpFunc<OperationCanceledException, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [DebuggerNonUserCode]
        internal CancelContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            Report.RunWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// A function over the (onNext, onError, onCancel) triple, the shape
    /// FSharpAsync.FromContinuations expects. It starts the computation and routes each of the
    /// three outcomes through its own continuation object.
    /// </summary>
    [Serializable]
    internal sealed class ComputationRunner : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        /// <summary>
        /// The token the computation is started under. Because it is passed explicitly as Some, the
        /// computation observes this token rather than the default one StartWithContinuations would
        /// use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CancellationToken Token;

        [DebuggerNonUserCode]
        internal ComputationRunner(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.Token = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
        {
            FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
            FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
            // All three continuations get the same compensation and callbacks, so whichever
            // outcome happens, RunWithCompensation sees one consistent set. StartWithContinuations
            // returns at once, and completion is signalled only through these continuations.
            FSharpAsync.StartWithContinuations(computation, new Report.SuccessContinuation(compensation, onNext, onError, onCancel), new Report.ErrorContinuation(compensation, onNext, onError, onCancel), new Report.CancelContinuation(compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(Token));
            return null;
        }
    }

    /// <summary>
    /// Given a cancellation token, builds the FromContinuations async. The continuation function
    /// itself comes from BuildCompensationContinuations, which receives the computation, the
    /// compensation and that token.
    /// </summary>
    [Serializable]
    internal sealed class FromContinuationsFactory : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerNonUserCode]
        internal FromContinuationsFactory(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// Each call builds a fresh async for the token passed in, so a token is never reused
        /// across separate runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
        {
            return FSharpAsync.FromContinuations<Unit>(Report.BuildCompensationContinuations(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Activation body that runs an async yielding a CancellationToken and feeds that token to the
    /// binder. This is how TokenAwareAsync reaches the token of the workflow it runs in.
    /// </summary>
    [Serializable]
    internal sealed class CancellationTokenBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<CancellationToken> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal CancellationTokenBinder(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind resumes the binder only when computation produces a token. The binder's async
            // then continues in the same activation context ctxt.
            return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Each time it is invoked, it reads the token of the running workflow and builds the
    /// compensated async for that token. The token is therefore taken at run time, not when the
    /// pipeline is put together.
    /// </summary>
    [Serializable]
    internal sealed class TokenAwareAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerNonUserCode]
        internal TokenAwareAsync(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken yields the token of the workflow that runs it; nothing
            // is captured at this point.
            FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
            FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new Report.FromContinuationsFactory(computation, compensation);
            return AsyncPrimitives.MakeAsync<Unit>(new Report.CancellationTokenBinder(cancellationToken, binder));
        }
    }

    /// <summary>
    /// Prints the parse errors of the loaded symbol index (unless in reference mode),
    /// then generates the report, run together with the continuation on the loaded index.
    /// </summary>
    [Serializable]
    internal sealed class ReportGenerationStep : FSharpFunc<LoadedSymbolIndex, FSharpAsync<Unit>>
    {
        public GenerateReportOptions options;

        public ILogger logger;

        public string fileLockedMessage;

        public WorkspaceSourceRef wsSrcRef;

        public FileInfo outputFile;

        [DebuggerNonUserCode]
        internal ReportGenerationStep(GenerateReportOptions options, ILogger logger, string fileLockedMessage, WorkspaceSourceRef wsSrcRef, FileInfo outputFile)
        {
            this.options = options;
            this.logger = logger;
            this.fileLockedMessage = fileLockedMessage;
            this.wsSrcRef = wsSrcRef;
            this.outputFile = outputFile;
        }

        /// <summary>
        /// symbolsTemp is kept whole for the second step, while only its symbolIndex part goes to
        /// printing and report generation.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(LoadedSymbolIndex symbolsTemp)
        {
            WorkspaceSymbolIndex symbols = symbolsTemp.symbolIndex;
            // Parse errors are printed only when the strictMode option is off; with strictMode set they are not
            // printed at all, and report generation carries on in either case.
            if (!options.strictMode)
            {
                Report.printParseErrors(symbols, logger);
            }
            // Zero followed by GenerateReportStep forms a unit-returning sequence. Because
            // GenerateReportStep is delayed, its Invoke (which chooses the save and may write a
            // file eagerly) runs only when this sequence runs.
            FSharpAsync<Unit> right = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> generateReport = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Report.GenerateReportStep(options, logger, fileLockedMessage, wsSrcRef, outputFile, symbols));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new Report.ConstantAsync(generateReport);
            FSharpAsync<Unit> left = AsyncPrimitives.MakeAsync<Unit>(new Report.SequentialAsync(right, part));
            // The step on the loaded index is also delayed, and it becomes the compensation
            // argument of TokenAwareAsync, paired with the report sequence above.
            FSharpAsync<Unit> right2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Report.IndexedSymbolsContinuation(symbolsTemp));
            // The outer Delay means the token is read and the compensated async built only when
            // the returned async is started.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Report.TokenAwareAsync(left, right2));
        }
    }

    /// <summary>
    /// Entry activation: waits for the async that loads the symbol index, then passes the result to
    /// ReportGenerationStep. That step reuses the options, logger, message, workspace reference and
    /// output file captured here.
    /// </summary>
    [Serializable]
    internal sealed class ReportGenerationActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public GenerateReportOptions options;

        public ILogger logger;

        public string fileLockedMessage;

        public WorkspaceSourceRef wsSrcRef;

        public FileInfo outputFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<LoadedSymbolIndex> computation;

        [DebuggerNonUserCode]
        internal ReportGenerationActivation(GenerateReportOptions options, ILogger logger, string fileLockedMessage, WorkspaceSourceRef wsSrcRef, FileInfo outputFile, FSharpAsync<LoadedSymbolIndex> computation)
        {
            this.options = options;
            this.logger = logger;
            this.fileLockedMessage = fileLockedMessage;
            this.wsSrcRef = wsSrcRef;
            this.outputFile = outputFile;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // If loading the index throws or is cancelled, Bind never calls ReportGenerationStep,
            // so no parse errors are printed and no report is generated.
            return AsyncPrimitives.Bind<Unit, LoadedSymbolIndex>(ctxt, computation, new Report.ReportGenerationStep(options, logger, fileLockedMessage, wsSrcRef, outputFile));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored async, which lets an already built async
    /// serve as the second half of a SequentialAsync.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConstantAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async that part2 returns. Through Bind, part2 is called only
    /// after computation1 finishes with a result, so an exception or cancellation in computation1
    /// skips it.
    /// </summary>
    [Serializable]
    internal sealed class SequentialAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SequentialAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class GenerateReportStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public GenerateReportOptions options;

        public ILogger logger;

        public string fileLockedMessage;

        public WorkspaceSourceRef wsSrcRef;

        public FileInfo outputFile;

        public WorkspaceSymbolIndex symbols;

        [DebuggerNonUserCode]
        internal GenerateReportStep(GenerateReportOptions options, ILogger logger, string fileLockedMessage, WorkspaceSourceRef wsSrcRef, FileInfo outputFile, WorkspaceSymbolIndex symbols)
        {
            this.options = options;
            this.logger = logger;
            this.fileLockedMessage = fileLockedMessage;
            this.wsSrcRef = wsSrcRef;
            this.outputFile = outputFile;
            this.symbols = symbols;
        }

        /// <summary>
        /// Runs the save function of the chosen report kind on the loaded symbol index, into the
        /// output file, then prints where the report was saved. The on-prem usages report needs
        /// the code graph: it holds the graph server's clean-up lock while the graph is loaded and
        /// the report written.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            global::Vallavan.Prism.Reporting.ReportKind kind = options.Report;
            string reportName = Report.commandName(kind);
            // The full path is computed once and passed to whichever save routine is chosen below.
            string fileName = outputFile.FullName;
            FSharpAsync<Unit> save;
            // Only the on-prem usages kind takes the lock branch; every other kind, supported or
            // not, goes through the else branch.
            if (kind.IsOnPremUsages)
            {
                IDisposable graphLock;
                try
                {
                    // The lock file path is the graph server's temp data path with ".cleanup"
                    // appended. The lock is taken as soon as this step runs, before the report
                    // async starts.
                    graphLock = global::Vallavan.Basis.LockFile.aquire(global::Vallavan.Graph.Server.GraphServerEnv.tempDataPath + ".cleanup");
                }
                catch (global::Vallavan.Basis.FileLockedException)
                {
                    // The FileLockedException is replaced by a plain Exception carrying
                    // fileLockedMessage, so the caller sees that message rather than the original
                    // exception.
                    throw new Exception(fileLockedMessage);
                }
                // Using disposes graphLock when the ReportRunner async ends, whether it succeeds
                // or fails, so the lock spans the whole graph load and report write.
                save = ExtraTopLevelOperators.DefaultAsyncBuilder.Using<IDisposable, Unit>(graphLock, new Report.ReportRunner(options, logger, outputFile, symbols, reportName));
            }
            else
            {
                // The message is printed before the kind is checked, so an unsupported kind still
                // prints it just before the NotSupportedException below.
                Console.WriteLine($"Generating {reportName} report...");
                // The active profile name from the license status is read for every non-on-prem
                // kind. It is passed on by the object dependencies and name resolution CSV
                // options.
                string profileName = global::Vallavan.License.LicenseManager.Instance.CurrentLicenseStatus.ActiveApplicationProfile.Name;
                var progress = new Progress<global::Vallavan.Basis.ProgressInfo>();
                if (kind.IsSolutionMetrics)
                {
                    // Solution metrics are written synchronously inside this Invoke, so the file
                    // is complete before save is built. save is then just an empty async so the
                    // chaining below still works.
                    global::Vallavan.Prism.Reporting.SolutionMetricsReport.saveExcelFile(new global::Vallavan.Prism.Reporting.SolutionMetricsReport.Options(fileName, symbols, progress));
                    save = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else if (kind.IsObjectDependencies)
                    save = AsyncPrimitives.MakeAsync<Unit>(new Report.ChainedUnitAsync(global::Vallavan.Prism.Reporting.ObjectDependenciesReport.saveCsvFileAsync(new global::Vallavan.Prism.Reporting.ObjectDependenciesReport.CsvOptions(fileName, profileName, wsSrcRef, symbols))));
                else if (kind.IsCategorizedObjectUsages)
                    save = AsyncPrimitives.MakeAsync<Unit>(new Report.ChainedUnitAsync(global::Vallavan.Prism.Reporting.CategorizedObjectUsagesReport.saveCsvFileAsync(new global::Vallavan.Prism.Reporting.CategorizedObjectUsagesReport.Options(fileName, symbols, progress))));
                else if (kind.IsUnreferencedObjects)
                    save = AsyncPrimitives.MakeAsync<Unit>(new Report.ChainedUnitAsync(global::Vallavan.Prism.Reporting.UnreferencedObjectsReport.saveCsvFileAsync(new global::Vallavan.Prism.Reporting.UnreferencedObjectsReport.Options(fileName, symbols, progress))));
                else if (kind.IsNameResolution || kind.IsUnresolvedNames)
                {
                    // Unresolved names keeps only the references that did not resolve.
                    var csvOptions = kind.IsNameResolution
                        ? new global::Vallavan.Prism.Reporting.NameResolutionReport.CsvFileOptions(fileName, profileName, wsSrcRef, symbols, Report.AlwaysTruePredicate.Instance, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(Report.EmptyAsyncFactory.Instance), progress)
                        : new global::Vallavan.Prism.Reporting.NameResolutionReport.CsvFileOptions(fileName, profileName, wsSrcRef, symbols, Report.IsSpecificDeclarationKind.Instance, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(Report.EmptyAsyncFactoryTwo.Instance), progress);
                    // IsSorted chooses between the sorted and the unsorted writer. Both take the
                    // same csvOptions, so the filter chosen above applies either way.
                    FSharpAsync<Unit> computation = options.IsSorted
                        ? global::Vallavan.Prism.Reporting.NameResolutionReport.saveSortedCsvFileAsync(csvOptions)
                        : global::Vallavan.Prism.Reporting.NameResolutionReport.saveCsvFileAsync(csvOptions);
                    // The chosen writer is wrapped in an activation step so it joins the same
                    // MakeAsync and SequentialAsync chaining as the other kinds.
                    save = AsyncPrimitives.MakeAsync<Unit>(new Report.NameResolutionSaveAltStep(computation));
                }
                else if (kind.IsParseErrors)
                    save = AsyncPrimitives.MakeAsync<Unit>(new Report.ParseErrorsSaveStep(global::Vallavan.Prism.Reporting.ParseErrorsReport.saveTextFileAsync(new global::Vallavan.Prism.Reporting.ParseErrorsReport.Options(fileName, symbols, progress))));
                else
                    throw new NotSupportedException($"The {reportName} report is not implemented.");
            }
            // OutputFileCleanupStep is bound after save, so it runs only once save has finished
            // without an exception. For on-prem usages this is after Using has released the lock.
            return AsyncPrimitives.MakeAsync<Unit>(new Report.SequentialAsync(save, new Report.OutputFileCleanupStep(outputFile)));
        }
    }
}
