/*
 * Builds an F# async workflow, from hand-written closure classes, that runs a computation and then
 * hands its outcome, together with a compensation workflow, to RunCompensatedAsyncWithCancel.
 * CompensationWorkflow reads the running async's cancellation token and passes it to
 * CancellableCompensation. That class wraps CreateCompensatedWorkflowTracked in FromContinuations.
 * RunWithContinuations2 starts the computation with that token, and one of three Unit handlers
 * tags the result as success, error or cancellation. The generic Choice handlers pair a stored
 * computation outcome with a second success, error or cancellation outcome and pass both to
 * RouteCompensatedOutcome.
 */
using System;
using System.Threading;
using Microsoft.Data.SqlClient;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
namespace Vallavan.Prism.Reporting;
public static partial class NameResolutionReport
{
    /// <summary>
    /// Success continuation for the computation started by RunWithContinuations2. It forwards the
    /// same four captured values as UnitErrorHandler and UnitCancelHandler, so all three outcomes
    /// reach one routing method.
    /// </summary>
    internal sealed class UnitSuccessHandler2 : FSharpFunc<Unit, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal UnitSuccessHandler2(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit x)
        {
            // Choice1Of3 marks a normal finish, so RunCompensatedAsyncWithCancel can tell it apart
            // from the Choice2Of3 error and Choice3Of3 cancellation built by the sibling handlers.
            // Returning null is how F# unit is represented to C#.
            NameResolutionReport.RunCompensatedAsyncWithCancel<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Error continuation. Instead of the exception going straight to onError, it travels with the
    /// compensation as Choice2Of3.
    /// </summary>
    internal sealed class UnitErrorHandler : FSharpFunc<Exception, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal UnitErrorHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            NameResolutionReport.RunCompensatedAsyncWithCancel<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation continuation. A cancelled run still goes through RunCompensatedAsyncWithCancel
    /// with the compensation, tagged Choice3Of3, rather than calling onCancel directly.
    /// </summary>
    internal sealed class UnitCancelHandler : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal UnitCancelHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            NameResolutionReport.RunCompensatedAsyncWithCancel<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Body passed to FromContinuations: it receives the caller's success, error and cancel
    /// continuations as one tuple and starts the computation wired to the three Unit handlers
    /// above.
    /// </summary>
    internal sealed class RunWithContinuations2 : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal RunWithContinuations2(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
        {
            FSharpFunc<Unit, Unit> onSuccess = continuations.Item1;
            FSharpFunc<Exception, Unit> onError = continuations.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
            // Passing Some(ct) makes the computation observe the caller's token. If that token is
            // cancelled, UnitCancelHandler runs instead of the other two handlers, and each
            // handler carries the compensation along.
            FSharpAsync.StartWithContinuations<Unit>(computation, new UnitSuccessHandler2(compensation, onSuccess, onError, onCancel), new UnitErrorHandler(compensation, onSuccess, onError, onCancel), new UnitCancelHandler(compensation, onSuccess, onError, onCancel), FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Binder that runs once the ambient cancellation token is known. It turns
    /// CreateCompensatedWorkflowTracked's continuation body into an async value with the same
    /// token.
    /// </summary>
    internal sealed class CancellableCompensation : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableCompensation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
        {
            return FSharpAsync.FromContinuations<Unit>(NameResolutionReport.CreateCompensatedWorkflowTracked(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Activation body that first runs the token-reading computation and then feeds its result into
    /// the binder, as a let-bang does in an async block.
    /// </summary>
    internal sealed class BindCancellationToken2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        internal BindCancellationToken2(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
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
    /// Entry point of the chain: calling it with unit returns an async that, when run, reads the
    /// current cancellation token and continues into CancellableCompensation.
    /// </summary>
    internal sealed class CompensationWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CompensationWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken is read when the async runs, not when Invoke is
            // called, so the token is the one supplied by whoever eventually starts the returned
            // workflow.
            FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
            FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CancellableCompensation(computation, compensation);
            return AsyncPrimitives.MakeAsync<Unit>(new BindCancellationToken2(cancellationToken, binder));
        }
    }

    /// <summary>
    /// Activation that completes at once with unit; one shared instance is enough because it holds
    /// no state.
    /// </summary>
    internal sealed class SuccessActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SuccessActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SuccessActivation Instance = new SuccessActivation();
    }

    /// <summary>
    /// Factory for an already completed unit async. SequenceAsync uses it as the continuation after
    /// its computation.
    /// </summary>
    internal sealed class CompletedAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal CompletedAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessActivation.Instance);
        }

        internal static readonly CompletedAsyncFactory Instance = new CompletedAsyncFactory();
    }

    internal sealed class SequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal SequenceAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        /// <summary>
        /// Binding the computation to CompletedAsyncFactory runs it to completion and then finishes
        /// with unit. Any error or cancellation from the computation goes through the context's own
        /// continuations.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, CompletedAsyncFactory.Instance);
        }
    }

    /// <summary>
    /// Same body as SuccessActivation: completes the given context with unit immediately.
    /// </summary>
    internal sealed class UnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal UnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly UnitActivation Instance = new UnitActivation();
    }

    internal sealed partial class ConnectionOpener : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Connection captured for this function from unit to async.
        /// </summary>
        public SqlConnection connection;

        internal ConnectionOpener(SqlConnection connection)
        {
            this.connection = connection;
        }
    }

    /// <summary>
    /// Success continuation carrying a stored outcome in compResult. When invoked, it sends that
    /// outcome to RouteCompensatedOutcome together with a successful second result.
    /// </summary>
    internal sealed class ChoiceSuccessHandler<TSuccess, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
    {
        public FSharpChoice<TSuccess, TError, TCancel> compResult;
        public FSharpFunc<TSuccess, Unit> onSuccess;
        public FSharpFunc<Exception, Unit> onError;
        /// <summary>
        /// onError accepts any Exception rather than TError, so the error from either the stored
        /// outcome or the second outcome can reach it.
        /// </summary>
        public FSharpFunc<TCancel, Unit> onCancel;

        internal ChoiceSuccessHandler(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // The second outcome is Choice1Of3(null), a unit success; RouteCompensatedOutcome
            // receives both choices and picks the continuation. For example, a stored Choice2Of3
            // error paired with this success still carries the error.
            NameResolutionReport.RouteCompensatedOutcome<TSuccess, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Error continuation paired with the same stored outcome. Its second choice carries the
    /// exception.
    /// </summary>
    internal sealed class ChoiceErrorHandler<TSuccess, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
    {
        public FSharpChoice<TSuccess, TError, TCancel> compResult;
        public FSharpFunc<TSuccess, Unit> onSuccess;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal ChoiceErrorHandler(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // The exception goes in as Choice2Of3, so RouteCompensatedOutcome sees both the stored
            // compResult and this new error.
            NameResolutionReport.RouteCompensatedOutcome<TSuccess, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation continuation for the same stored outcome. Unlike the other two handlers, it
    /// instantiates the routing call's last type parameter as OperationCanceledException.
    /// </summary>
    internal sealed class CancelledContinuation<TSuccess, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        public FSharpChoice<TSuccess, TError, TCancel> compResult;
        public FSharpFunc<TSuccess, Unit> onSuccess;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal CancelledContinuation(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            // Choice3Of3 carries the OperationCanceledException; both choices are passed on so
            // RouteCompensatedOutcome decides between onSuccess, onError and onCancel.
            NameResolutionReport.RouteCompensatedOutcome<TSuccess, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel);
            return null;
        }
    }
}
