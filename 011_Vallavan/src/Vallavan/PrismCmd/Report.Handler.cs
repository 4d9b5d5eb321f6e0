/*
 * Defines the function objects that the prism report command composes into F# async workflows.
 * ReportRunner builds the report async: it creates a graph service supervisor, describes the graph
 * load, and hands both, with the output file, symbol index and report name, to a single async. A
 * second group runs a computation followed by a compensation step. CompensatedWorkflow reads the
 * ambient cancellation token, CompensatedRunBinder turns it into a FromContinuations async built
 * by CreateCompensatedComputation, and ComputationWithCompensation starts the computation with
 * that token, routing each outcome through a handler to StartWithCompensation. The Choice runners
 * forward a stored result, tagged with the path that reached them, to DispatchCompletion.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// Command handler for prism report.
    /// </summary>
    public static partial class Report
    {
        /// <summary>
        /// Function from the layout handle to the async that produces the named report, holding the
        /// inputs it needs in fields set once by the constructor.
        /// </summary>
        [Serializable]
        internal sealed class ReportRunner : FSharpFunc<IDisposable, FSharpAsync<Unit>>
        {
            /// <summary>
            /// These five fields are the captured report inputs, read on every Invoke; options only
            /// feeds strictMode into the graph load here.
            /// </summary>
            public GenerateReportOptions options;
            public ILogger logger;
            public FileInfo outputFile;
            public WorkspaceSymbolIndex symbols;
            public string reportName;

            internal ReportRunner(GenerateReportOptions options, ILogger logger, FileInfo outputFile, WorkspaceSymbolIndex symbols, string reportName)
            {
                this.options = options;
                this.logger = logger;
                this.outputFile = outputFile;
                this.symbols = symbols;
                this.reportName = reportName;
            }

            public override FSharpAsync<Unit> Invoke(IDisposable layout)
            {
                // A supervisor is requested on every Invoke, so each returned async carries its
                // own supervisor rather than one shared across calls.
                ICodeGraphServiceSupervisor graphSupervisor = createGraphServiceSupervisor(logger);
                // The graph load is only described here and runs when the returned async is
                // started; options.strictMode is forwarded to it unchanged.
                FSharpAsync<ICodeGraphService> graphLoad = loadGraphAsync(graphSupervisor, symbols, logger, options.strictMode);
                // graphLoad is passed on still unstarted, so GraphBoundReportAsync decides when
                // the graph is loaded relative to writing the report.
                return AsyncPrimitives.MakeAsync<Unit>(new GraphBoundReportAsync(logger, outputFile, symbols, reportName, graphLoad));
            }
        }

        /// <summary>
        /// Continuation that completes an activation at once with the unit result.
        /// </summary>
        [Serializable]
        internal sealed class ReturnUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            /// <summary>
            /// The type has no state, so one shared instance serves every use.
            /// </summary>
            internal static readonly ReturnUnitContinuation Instance = new ReturnUnitContinuation();

            internal ReturnUnitContinuation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // In F# compiled code the unit value is null, so this reports plain success with
                // no payload.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        [Serializable]
        internal sealed partial class GraphServiceHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// The graph service captured when this function object was built, kept for the body of
            /// Invoke.
            /// </summary>
            public ICodeGraphService graphService;

            internal GraphServiceHolder(ICodeGraphService graphService)
            {
                this.graphService = graphService;
            }
        }

        /// <summary>
        /// Success-path runner: when invoked it hands its stored result and continuations to
        /// DispatchCompletion, marked as reached through success.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceSuccessRunner<TSuccess, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
        {
            /// <summary>
            /// compResult is fixed at construction and forwarded unchanged; onError takes Exception
            /// rather than TError, so any exception can reach it.
            /// </summary>
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            public FSharpFunc<TSuccess, Unit> onSuccess;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            internal ChoiceSuccessRunner(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onSuccess = onSuccess;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit unitVar)
            {
                // The unit argument is ignored; Choice1Of3(null) tells DispatchCompletion that
                // this runner was reached through the success path, with null as unit.
                DispatchCompletion<TSuccess, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onSuccess, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error-path twin of ChoiceSuccessRunner, invoked with the exception that ended the step.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceErrorRunner<TSuccess, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            public FSharpFunc<TSuccess, Unit> onSuccess;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            internal ChoiceErrorRunner(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onSuccess = onSuccess;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                // The caught exception is wrapped as Choice2Of3 so DispatchCompletion receives
                // both the stored result and the error that arrived.
                DispatchCompletion<TSuccess, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onSuccess, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation-path twin, invoked with the OperationCanceledException raised on cancel.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceCancelRunner<TSuccess, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            public FSharpFunc<TSuccess, Unit> onSuccess;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            internal ChoiceCancelRunner(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onSuccess = onSuccess;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                // Here the fifth type argument is OperationCanceledException, matching the
                // Choice3Of3 case that carries the cancellation.
                DispatchCompletion<TSuccess, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Runs after the computation succeeds, passing the outcome to StartWithCompensation
        /// together with the compensation and the caller's three continuations.
        /// </summary>
        [Serializable]
        internal sealed class CompensatedSuccessHandler : FSharpFunc<Unit, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal CompensatedSuccessHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit x)
            {
                // The result x is tagged Choice1Of3, so StartWithCompensation can tell success
                // from error (Choice2Of3) and cancellation (Choice3Of3) coming from the sibling
                // handlers.
                StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Same forwarding as CompensatedSuccessHandler, but for a computation that threw; the
        /// exception travels as Choice2Of3.
        /// </summary>
        [Serializable]
        internal sealed class CompensatedErrorHandler : FSharpFunc<Exception, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal CompensatedErrorHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Same forwarding for a cancelled computation; the OperationCanceledException travels as
        /// Choice3Of3.
        /// </summary>
        [Serializable]
        internal sealed class CompensatedCancelHandler : FSharpFunc<OperationCanceledException, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal CompensatedCancelHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Body for FromContinuations: given the caller's success, error and cancel continuations,
        /// it starts the computation and sends every outcome through a compensated handler.
        /// </summary>
        [Serializable]
        internal sealed class ComputationWithCompensation : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;
            public CancellationToken ct;

            internal ComputationWithCompensation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            /// <summary>
            /// FromContinuations supplies the continuations as one tuple, unpacked here into the
            /// three paths.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
            {
                FSharpFunc<Unit, Unit> onNext = continuations.Item1;
                FSharpFunc<Exception, Unit> onError = continuations.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
                // All three handlers share the same compensation and continuations, so whether the
                // computation succeeds, fails or is cancelled, StartWithCompensation is called
                // with the outcome. Passing Some(ct) runs the computation under the token read
                // from the enclosing workflow, so cancelling that workflow also reaches the
                // computation.
                FSharpAsync.StartWithContinuations<Unit>(
                    computation,
                    new CompensatedSuccessHandler(compensation, onNext, onError, onCancel),
                    new CompensatedErrorHandler(compensation, onNext, onError, onCancel),
                    new CompensatedCancelHandler(compensation, onNext, onError, onCancel),
                    FSharpOption<CancellationToken>.Some(ct));
                // Returns the unit value; the result reaches the caller through the continuations,
                // not through this return.
                return null;
            }
        }

        /// <summary>
        /// Takes the current cancellation token and builds the async that runs computation then
        /// compensation under it.
        /// </summary>
        [Serializable]
        internal sealed class CompensatedRunBinder : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            internal CompensatedRunBinder(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                // FromContinuations yields an async that, when run, calls the function built by
                // CreateCompensatedComputation with that async's own continuations.
                return FSharpAsync.FromContinuations<Unit>(CreateCompensatedComputation(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Activation step that runs the token-reading async and feeds its result to the binder.
        /// </summary>
        [Serializable]
        internal sealed class CancellationTokenBinder2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<CancellationToken> computation;
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            internal CancellationTokenBinder2(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Bind runs computation inside ctxt and passes the token it returns to binder,
                // whose async then continues in the same activation.
                return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Entry point for the compensated run: a unit function that returns an async, so nothing
        /// is read or started until that async runs.
        /// </summary>
        [Serializable]
        internal sealed class CompensatedWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            internal CompensatedWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // FSharpAsync.CancellationToken yields the token of the workflow that runs it, not
                // a token fixed when this async is built.
                FSharpAsync<CancellationToken> tokenAsync = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CompensatedRunBinder(computation, compensation);
                // Reading the token and running the compensated async are joined into one async,
                // so the token that is read is the one in force when that async is started.
                return AsyncPrimitives.MakeAsync<Unit>(new CancellationTokenBinder2(tokenAsync, binder));
            }
        }

        [Serializable]
        internal sealed partial class GraphReportBuilder : FSharpFunc<ICodeGraphService, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Report inputs captured for Invoke; the graph service is not stored here but arrives
            /// as the function's argument.
            /// </summary>
            public ILogger logger;
            public FileInfo outputFile;
            public WorkspaceSymbolIndex symbols;
            public string reportName;

            internal GraphReportBuilder(ILogger logger, FileInfo outputFile, WorkspaceSymbolIndex symbols, string reportName)
            {
                this.logger = logger;
                this.outputFile = outputFile;
                this.symbols = symbols;
                this.reportName = reportName;
            }
        }
    }
}
