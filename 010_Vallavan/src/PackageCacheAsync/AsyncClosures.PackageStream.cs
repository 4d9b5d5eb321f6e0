/*
 * Runs one package-processing pass of the package cache agent as an F# async workflow, and
 * supplies closure objects that run a computation followed by a compensation step, whichever way
 * it ends. PackageCommitLoadClosure opens a trace activity named processPackageAsync and hands it
 * to DelayedPackageStep. DelayedPackageStep delays ProcessPackageBody and wraps it in
 * TryPackageStep, so an exception reaches PackageFailureHandler, which records a failed agent
 * state instead of propagating. The Choice and Compensated handler families turn each async
 * outcome (success, exception, cancellation) into a Choice case. They pass that case to
 * CompensationDispatch together with the caller's three callbacks. CompensatedStarter starts the
 * main computation with those handlers on a captured token, and AsyncActivationRunner with
 * CancellationTokenContinuation binds a token-producing computation into that workflow.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using App.PackageCacheMessages;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

// ignore object is unused warnings
#pragma warning disable 219
// ignore function is unused warrings
#pragma warning disable 168
namespace PackageCacheAsync;
using static AsyncClosures;

internal static partial class AsyncClosures {
    internal sealed partial class PackageCommitLoadClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
        /// <summary>
        /// The Activity from trace.Info is the resource of the builder's Using, so it is disposed
        /// when the guarded body completes, fails or is cancelled. The agent, packageAccessor and
        /// agent channel are passed through to DelayedPackageStep unchanged.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => ExtraTopLevelOperators.DefaultAsyncBuilder
            .Using<Activity, Unit>(PackageCacheModuleAgent.trace.Info("processPackageAsync"),
                new DelayedPackageStep(this.@this, packageAccessor, agent));
    }

    [Serializable]
    internal sealed partial class PackageFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
        /// <summary>
        /// Agent whose updateWorkStateAsync receives the failure state.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PackageCacheModuleAgent @this;

        /// <summary>
        /// Handler for TryWith that always returns Some, so every exception counts as handled: the
        /// workflow goes on with the state update instead of rethrowing to its caller.
        /// </summary>
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex) {
            // Any exception, whatever its type, is recorded as an Unknown failure of the agent.
            FSharpAsync<Unit> computation = @this.updateWorkStateAsync(
                PackageCacheModuleAgentState.NewFailed(PackageCacheModuleAgentFailure.NewUnknown(ex)));
            // The state update is wrapped in SequenceWithZero and made into an async with
            // MakeAsync, giving the unit result that TryWith needs from the handler.
            return FSharpOption<FSharpAsync<Unit>>.Some(
                AsyncPrimitives.MakeAsync(new SequenceWithZero(computation)));
        }
    }

    [Serializable]
    internal sealed partial class TryPackageStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        /// <summary>
        /// Agent handed to each PackageFailureHandler this step creates.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PackageCacheModuleAgent @this;
        /// <summary>
        /// Delayed package-processing body that the try-with guards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Runs the computation under TryWith in the current activation. A new
        /// PackageFailureHandler for this agent is created on each run, so exceptions are routed to
        /// it.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.TryWith(ctxt, this.computation,
            new PackageFailureHandler(this.@this));
    }

    [Serializable]
    internal sealed partial class DelayedPackageStep : FSharpFunc<Activity, FSharpAsync<Unit>> {
        /// <summary>
        /// Agent, file accessor and channel agent captured for ProcessPackageBody; this step only
        /// forwards them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PackageCacheModuleAgent @this;
        public global::Vallavan.FileSystem.IFileAccessor packageAccessor;
        public global::Vallavan.Basis.Agent.ChannelAgent<PackageCacheModuleAgentMessage> agent;

        /// <summary>
        /// The activity argument is the trace scope opened by Using; it is not read here, and its
        /// lifetime is governed by that enclosing Using.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Activity activity) {
            // Delay defers calling ProcessPackageBody until the async is started, so an exception
            // thrown while the body is being built also falls inside the TryWith below.
            FSharpAsync<Unit> delay = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new ProcessPackageBody(this.@this, packageAccessor, agent));
            // MakeAsync turns TryPackageStep into an FSharpAsync whose activation runs the
            // try-with.
            return AsyncPrimitives.MakeAsync(new TryPackageStep(this.@this, delay));
        }
    }

    /// <summary>
    /// Async body that completes the activation at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class SuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal SuccessContinuation() {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncActivation<Unit>.Success(ctxt, (Unit)null);

        /// <summary>
        /// Shared instance; the class has no fields, so one object serves every use.
        /// </summary>
        internal static readonly SuccessContinuation Instance = new SuccessContinuation();
    }

    /// <summary>
    /// Disposes a captured stream and yields an empty async; the null-conditional makes a null
    /// stream a no-op.
    /// </summary>
    [Serializable]
    internal sealed class PackageStreamStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public Stream packageStream;

        [DebuggerNonUserCode]
        internal PackageStreamStep(Stream packageStream) => this.packageStream = packageStream;
        /// <summary>
        /// Disposal happens at the moment Invoke is called, not when the returned Zero async runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) { packageStream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
    }

    /// <summary>
    /// Success callback that pairs the stored compResult with a Choice1Of3 unit outcome and sends
    /// both, with the three callbacks, to CompensationDispatch.DispatchCompensatedValue.
    /// </summary>
    [Serializable]
    internal sealed class ChoiceOkHandler<TValue, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception {
        /// <summary>
        /// Result captured when the handler is built; passed unchanged to the dispatcher together
        /// with the outcome.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TValue, TError, TCancel> compResult;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TValue, Unit> onNext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;

        [DebuggerNonUserCode]
        internal ChoiceOkHandler(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext,
            FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit unitVar0) {
            // Choice1Of3 marks success. The error and cancel handlers pass Choice2Of3 and
            // Choice3Of3, so the dispatcher can tell the three outcomes apart only by case.
            CompensationDispatch.DispatchCompensatedValue<TValue, TError, TCancel, Exception, Exception>(compResult,
                FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3((Unit)null), this.onNext, this.onError,
                this.onCancel);
            return (Unit)null;
        }
    }

    /// <summary>
    /// Error counterpart of ChoiceOkHandler: the caught exception is wrapped as Choice2Of3 before
    /// dispatch.
    /// </summary>
    [Serializable]
    internal sealed class ChoiceErrorHandler<TValue, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TValue, TError, TCancel> compResult;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TValue, Unit> onNext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;

        [DebuggerNonUserCode]
        internal ChoiceErrorHandler(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext,
            FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn) {
            // The last type argument is Exception here, matching the outcome Choice built on the
            // next line.
            CompensationDispatch.DispatchCompensatedValue<TValue, TError, TCancel, Exception, Exception>(this.compResult,
                FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), this.onNext, this.onError,
                this.onCancel);
            return (Unit)null;
        }
    }

    /// <summary>
    /// Cancellation counterpart of ChoiceOkHandler: the OperationCanceledException is wrapped as
    /// Choice3Of3.
    /// </summary>
    [Serializable]
    internal sealed class ChoiceCancelHandler<TValue, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TValue, TError, TCancel> compResult;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TValue, Unit> onNext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;

        [DebuggerNonUserCode]
        internal ChoiceCancelHandler(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext,
            FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn) {
            // Unlike the other two handlers, the third Choice type is OperationCanceledException
            // rather than Exception, so the outcome keeps its cancellation type.
            CompensationDispatch.DispatchCompensatedValue<TValue, TError, TCancel, Exception, OperationCanceledException>(
                this.compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                this.onNext, this.onError, this.onCancel);
            return (Unit)null;
        }
    }

    /// <summary>
    /// Success callback for the main computation. It hands the compensation and a Choice1Of3 of the
    /// result to StartCompensatedResultAsync along with the caller's callbacks, so that call
    /// chooses which caller callback finally runs.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedOkHandler : FSharpFunc<Unit, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [DebuggerNonUserCode]
        internal CompensatedOkHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext,
            FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit x) {
            // The success value x is forwarded as is; for this unit workflow it carries no data.
            CompensationDispatch.StartCompensatedResultAsync<Unit, Exception, OperationCanceledException>(
                this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x),
                this.onNext, this.onError, this.onCancel);
            return (Unit)null;
        }
    }

    /// <summary>
    /// Error callback for the main computation: the exception becomes Choice2Of3 and goes with the
    /// compensation to StartCompensatedResultAsync.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedErrorHandler : FSharpFunc<Exception, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [DebuggerNonUserCode]
        internal CompensatedErrorHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext,
            FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn) {
            CompensationDispatch.StartCompensatedResultAsync<Unit, Exception, OperationCanceledException>(
                this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn),
                this.onNext, this.onError, this.onCancel);
            return (Unit)null;
        }
    }

    /// <summary>
    /// Cancel callback for the main computation: the OperationCanceledException becomes Choice3Of3
    /// and goes with the compensation to StartCompensatedResultAsync.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedCancelHandler : FSharpFunc<OperationCanceledException, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [DebuggerNonUserCode]
        internal CompensatedCancelHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext,
            FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn) {
            CompensationDispatch.StartCompensatedResultAsync<Unit, Exception, OperationCanceledException>(
                this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                this.onNext, this.onError, this.onCancel);
            return (Unit)null;
        }
    }

    /// <summary>
    /// Shaped as the tupled function that FSharpAsync.FromContinuations expects: it receives the
    /// success, error and cancel callbacks and starts the main computation with them.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedStarter : FSharpFunc<
        Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
        /// <summary>
        /// Token the computation is started with; fixed at construction rather than read from the
        /// running workflow.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CancellationToken ct;

        [DebuggerNonUserCode]
        internal CompensatedStarter(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(
            Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>
                tupledArg) {
            FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
            FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
            // StartWithContinuations starts the computation on the current thread. Each of the
            // three outcomes goes to a handler holding the same compensation and callbacks, so
            // every outcome is passed through StartCompensatedResultAsync before a caller callback
            // can run.
            FSharpAsync.StartWithContinuations<Unit>(this.computation,
                new CompensatedOkHandler(this.compensation, onNext, onError, onCancel),
                new CompensatedErrorHandler(this.compensation, onNext, onError, onCancel),
                new CompensatedCancelHandler(this.compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(this.ct));
            return (Unit)null;
        }
    }

    /// <summary>
    /// Bind continuation that receives a CancellationToken and builds the compensated workflow for
    /// it through FromContinuations.
    /// </summary>
    [Serializable]
    internal sealed class CancellationTokenContinuation : FSharpFunc<CancellationToken, FSharpAsync<Unit>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerNonUserCode]
        internal CancellationTokenContinuation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation) {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// The token is passed to CreateResultCompensatedWorkflow, which produces the
        /// callback-taking function that FromContinuations calls when the resulting async starts.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(CancellationToken ct) =>
            FSharpAsync.FromContinuations<Unit>(CompensationDispatch.CreateResultCompensatedWorkflow(this.computation, this.compensation, ct));
    }

    /// <summary>
    /// Bind step: runs computation to obtain a CancellationToken, then passes it to binder within
    /// the same activation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncActivationRunner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<CancellationToken> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncActivationRunner(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind continues in ctxt, so the async returned by binder completes the
        /// caller's activation directly.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }

    [Serializable]
    internal sealed partial class CompensatedComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        /// <summary>
        /// Main computation and its compensation, kept together for the compensated run.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
    }
}
