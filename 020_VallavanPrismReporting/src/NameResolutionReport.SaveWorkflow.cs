/*
 * Builds the asynchronous workflow that saves a name resolution report to a SQL database, written
 * as hand-built F# async closures. SaveReportWorkflow creates the connection, writer, header and
 * report options. It wraps saveAsync in a computation that ends with unit and pairs that
 * computation with a compensation workflow built from ConnectionOpener. When the workflow runs,
 * CompensatedWorkflow2 reads the current cancellation token, and CancellationTokenWorkflow turns
 * the pair into an async through FromContinuations. CompensatedComputation starts the computation
 * under that token, and the three continuation classes tag its success, error or cancellation as a
 * three-way choice and hand it to RunWithCompensation along with the caller's continuations.
 */
using System;
using System.Threading;
using Microsoft.Data.SqlClient;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        /// <summary>
        /// Success path: it keeps the caller's three continuations so that it can pass them,
        /// together with the compensation, to RunWithCompensation.
        /// </summary>
        internal sealed class SuccessContinuation : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// This field and the three continuation fields below are set by CompensatedComputation
            /// from a single FromContinuations call, so the success, error and cancel wrappers
            /// always share the same set.
            /// </summary>
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal SuccessContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit x)
            {
                // Tags the value as the first (success) case of the choice; ErrorContinuation and
                // CancelContinuation use the second and third cases.
                RunWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                // F# represents unit as null in .NET, so null is the unit return value.
                return null;
            }
        }

        /// <summary>
        /// Error path of the same scheme: the exception is tagged as the second case instead of
        /// going straight to onError.
        /// </summary>
        internal sealed class ErrorContinuation : FSharpFunc<Exception, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal ErrorContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                // Choice2Of3 marks the error case, so the exception reaches RunWithCompensation
                // tagged rather than being raised.
                RunWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation path: an OperationCanceledException from the computation is tagged as the
        /// third case.
        /// </summary>
        internal sealed class CancelContinuation : FSharpFunc<OperationCanceledException, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal CancelContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                RunWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Has the shape FromContinuations expects: a function that takes the success, error and
        /// cancel continuations, starts the work and returns unit.
        /// </summary>
        internal sealed class CompensatedComputation : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;
            /// <summary>
            /// The token the outer workflow read when it ran; it is passed on so the computation
            /// runs under it.
            /// </summary>
            public CancellationToken Token;

            internal CompensatedComputation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken token)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.Token = token;
            }

            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
            {
                var onNext = continuations.Item1;
                var onError = continuations.Item2;
                var onCancel = continuations.Item3;
                // Passes the captured token explicitly because StartWithContinuations would
                // otherwise use the default cancellation token, and cancelling the outer workflow
                // would then not reach the save.
                FSharpAsync.StartWithContinuations<Unit>(
                    computation,
                    new SuccessContinuation(compensation, onNext, onError, onCancel),
                    new ErrorContinuation(compensation, onNext, onError, onCancel),
                    new CancelContinuation(compensation, onNext, onError, onCancel),
                    FSharpOption<CancellationToken>.Some(Token));
                return null;
            }
        }

        /// <summary>
        /// Receives the current cancellation token at run time and builds the FromContinuations
        /// async from it.
        /// </summary>
        internal sealed class CancellationTokenWorkflow : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            internal CancellationTokenWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                // BuildCompensatedComputation supplies the function that takes the continuations;
                // ct is the token read by the bind in CompensatedWorkflow2.
                return FSharpAsync.FromContinuations<Unit>(BuildCompensatedComputation(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Async body that runs the token-reading computation first and then feeds its result to
        /// the binder, like let! ct = Async.CancellationToken in an async block.
        /// </summary>
        internal sealed class BindCancellationToken3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<CancellationToken> computation;
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            internal BindCancellationToken3(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Body of the outer Delay, so the token lookup and continuation setup are built again each
        /// time the returned async is started.
        /// </summary>
        internal sealed class CompensatedWorkflow2 : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            internal CompensatedWorkflow2(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // FSharpAsync.CancellationToken is itself an async, so this line only describes
                // the lookup; the token value is obtained when BindCancellationToken3 runs.
                var cancellationToken = FSharpAsync.CancellationToken;
                var binder = new CancellationTokenWorkflow(computation, compensation);
                return AsyncPrimitives.MakeAsync<Unit>(new BindCancellationToken3(cancellationToken, binder));
            }
        }

        /// <summary>
        /// Writes the name resolution report into the SQL database given by the options.
        /// </summary>
        internal sealed class SaveReportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public SqlOptions options;

            internal SaveReportWorkflow(SqlOptions options)
            {
                this.options = options;
            }

            /// <summary>
            /// The connection, writer and header are created on each call, and the header time is
            /// taken from DateTimeOffset.Now at the moment Invoke runs.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                var connection = new SqlConnection(options.ConnectionString2);
                var writer = new DatabaseNameResolutionWriter(connection, options.Symbols2);
                var header = new PrismReportHeader(DateTimeOffset.Now, options.WorkspaceSource2.Descriptor, options.ProfileName2);
                // Passes the same Symbols2 value to both the writer and the report options, and
                // uses the shared accept-all filter so no declaration is excluded.
                var reportOptions = new Options(options.Symbols2, AcceptAllFilter.AcceptAll, writer, header, options.SuspendResume2, options.Progress2);
                var save = saveAsync(reportOptions);
                // ComputationBinder wraps the save async so that the computation completes with
                // unit after the save succeeds.
                var computation = AsyncPrimitives.MakeAsync<Unit>(new ComputationBinder(save));
                // Delay defers the call into ConnectionOpener until the compensation async runs;
                // it shares the connection object with the writer.
                var compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ConnectionOpener(connection));
                // Wrapping in Delay means CompensatedWorkflow2 builds its token bind only when the
                // returned async is started.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompensatedWorkflow2(computation, compensation));
            }
        }

        /// <summary>
        /// Accepts every declaration.
        /// </summary>
        internal sealed class AcceptAllFilter : FSharpFunc<DeclarationReference, bool>
        {
            internal AcceptAllFilter()
            {
            }

            public override bool Invoke(DeclarationReference _)
            {
                return true;
            }

            /// <summary>
            /// A single shared instance is enough because the filter holds no state.
            /// </summary>
            internal static readonly AcceptAllFilter AcceptAll = new AcceptAllFilter();
        }

        /// <summary>
        /// Async body that completes its activation at once with unit (null) and does no other
        /// work.
        /// </summary>
        internal sealed class ReturnUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            internal ReturnUnitActivation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly ReturnUnitActivation ReturnUnit = new ReturnUnitActivation();
        }

        internal sealed class UnitWorkflowFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            internal UnitWorkflowFactory()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _)
            {
                // Wraps the shared ReturnUnit body in an async; serves as the step after a bind
                // whose result is discarded.
                return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation.ReturnUnit);
            }

            internal static readonly UnitWorkflowFactory UnitWorkflow = new UnitWorkflowFactory();
        }

        /// <summary>
        /// Async body that runs the captured computation and then moves on to UnitWorkflow.
        /// </summary>
        internal sealed class ComputationBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            internal ComputationBinder(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Bind calls UnitWorkflow only after the computation succeeds, so the overall
                // result is unit; error and cancellation outcomes go to the activation instead of
                // reaching it.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, UnitWorkflowFactory.UnitWorkflow);
            }
        }
    }
}
