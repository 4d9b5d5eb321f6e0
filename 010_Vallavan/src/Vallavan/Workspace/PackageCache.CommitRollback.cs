/*
 * Closure classes that build the async steps of a package commit by hand. A bool-producing
 * computation is started with three continuations, and each outcome is tagged as a three-way
 * choice and handed to StartPairCompensation together with a compensation async. CancellableRunner
 * supplies the ambient cancellation token for that start. BindThenNotifyCommit and CommitNotifier
 * chain a step, a progress report carrying the commit, and a final true. TryWithRollback runs a
 * step and logs and absorbs any failure it raises.
 */
using System;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    /// <summary>
    /// Continuation for the cancel path of a second computation: it pairs an already known outcome,
    /// compResult, with that cancellation and passes both to RouteUnitOutcomeStrict along with the
    /// original continuations.
    /// </summary>
    internal sealed class CancelChoiceContinuation<TSuccess, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit>
        where TError : Exception
    {
        /// <summary>
        /// Outcome captured before this continuation runs, so the cancellation can be routed with
        /// whichever of the three cases the earlier step ended in.
        /// </summary>
        public FSharpChoice<TSuccess, TError, TCancel> compResult;
        public FSharpFunc<TSuccess, Unit> onSuccess;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal CancelChoiceContinuation(
            FSharpChoice<TSuccess, TError, TCancel> compResult,
            FSharpFunc<TSuccess, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel
        )
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// The cancellation is wrapped as the third choice case, so RouteUnitOutcomeStrict receives
        /// it in the same shape as a success or error of the unit step.
        /// </summary>
        public override Unit Invoke(OperationCanceledException exn)
        {
            PackageCache.RouteUnitOutcomeStrict<TSuccess, TError, TCancel, Exception, OperationCanceledException>(
                compResult,
                FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                onSuccess,
                onError,
                onCancel
            );
            // F# represents Unit as null in .NET, so null is the only value an FSharpFunc
            // returning Unit gives back.
            return null;
        }
    }

    /// <summary>
    /// Success continuation for the bool computation; for example, a result of false becomes
    /// Choice1Of3(false) and goes with the compensation to StartPairCompensation instead of
    /// straight to onNext.
    /// </summary>
    internal sealed class BoolResultContinuation : FSharpFunc<bool, Unit>
    {
        public FSharpAsync<Unit> compensation;
        /// <summary>
        /// The caller's success continuation, stored so StartPairCompensation can still reach it
        /// once the compensation is involved.
        /// </summary>
        public FSharpFunc<bool, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal BoolResultContinuation(
            FSharpAsync<Unit> compensation,
            FSharpFunc<bool, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel
        )
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(bool x)
        {
            PackageCache.StartPairCompensation<bool, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<bool, Exception, OperationCanceledException>.NewChoice1Of3(x),
                onNext,
                onError,
                onCancel
            );
            return null;
        }
    }

    /// <summary>
    /// Error continuation, the counterpart of BoolResultContinuation: the exception is tagged as
    /// the second choice case.
    /// </summary>
    internal sealed class ErrorResultContinuation : FSharpFunc<Exception, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<bool, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal ErrorResultContinuation(
            FSharpAsync<Unit> compensation,
            FSharpFunc<bool, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel
        )
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            PackageCache.StartPairCompensation<bool, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<bool, Exception, OperationCanceledException>.NewChoice2Of3(exn),
                onNext,
                onError,
                onCancel
            );
            return null;
        }
    }

    /// <summary>
    /// Cancel continuation: the cancellation is tagged as the third choice case, so all three
    /// outcomes reach StartPairCompensation through one entry point.
    /// </summary>
    internal sealed class CancelResultContinuation : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<bool, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CancelResultContinuation(
            FSharpAsync<Unit> compensation,
            FSharpFunc<bool, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel
        )
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            PackageCache.StartPairCompensation<bool, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<bool, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                onNext,
                onError,
                onCancel
            );
            return null;
        }
    }

    /// <summary>
    /// Callback for FSharpAsync.FromContinuations: it receives the outer async's three
    /// continuations as one tuple and starts the inner computation, wiring each outcome through the
    /// matching result continuation.
    /// </summary>
    internal sealed class BoolContinuationBundle
        : FSharpFunc<
            Tuple<
                FSharpFunc<bool, Unit>,
                FSharpFunc<Exception, Unit>,
                FSharpFunc<OperationCanceledException, Unit>
            >,
            Unit
        >
    {
        public FSharpAsync<bool> computation;
        public FSharpAsync<Unit> compensation;
        /// <summary>
        /// Token passed explicitly to StartWithContinuations, so the inner computation observes the
        /// same cancellation as the async that created this bundle.
        /// </summary>
        public CancellationToken ct;

        internal BoolContinuationBundle(
            FSharpAsync<bool> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct
        )
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(
            Tuple<
                FSharpFunc<bool, Unit>,
                FSharpFunc<Exception, Unit>,
                FSharpFunc<OperationCanceledException, Unit>
            > continuations
        )
        {
            // Tuple items are in FromContinuations order: success, exception, then cancellation.
            var onNext = continuations.Item1;
            var onError = continuations.Item2;
            var onCancel = continuations.Item3;
            // StartWithContinuations begins running the computation on the current thread, so the
            // result continuations can fire before Invoke returns.
            FSharpAsync.StartWithContinuations(
                computation,
                new BoolResultContinuation(compensation, onNext, onError, onCancel),
                new ErrorResultContinuation(compensation, onNext, onError, onCancel),
                new CancelResultContinuation(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct)
            );
            return null;
        }
    }

    /// <summary>
    /// Maps a cancellation token to a fresh async that, when run, starts the computation through
    /// BuildBoolContinuations with that token.
    /// </summary>
    internal sealed class CancellableComputation2 : FSharpFunc<CancellationToken, FSharpAsync<bool>>
    {
        public FSharpAsync<bool> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableComputation2(
            FSharpAsync<bool> computation,
            FSharpAsync<Unit> compensation
        )
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// A new FromContinuations async is built on each call, so each run starts the computation
        /// again.
        /// </summary>
        public override FSharpAsync<bool> Invoke(CancellationToken ct)
        {
            return FSharpAsync.FromContinuations(
                PackageCache.BuildBoolContinuations(computation, compensation, ct)
            );
        }
    }

    /// <summary>
    /// Activation body that runs an async yielding a CancellationToken and feeds the token to the
    /// binder, whose async then supplies the final bool.
    /// </summary>
    internal sealed class BindCancellationToken4 : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<bool>> binder;

        internal BindCancellationToken4(
            FSharpAsync<CancellationToken> computation,
            FSharpFunc<CancellationToken, FSharpAsync<bool>> binder
        )
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed entry point: nothing runs until Invoke is called. The async it returns first reads
    /// the ambient token, then runs the computation with the compensation under that token.
    /// </summary>
    internal sealed class CancellableRunner : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpAsync<bool> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableRunner(
            FSharpAsync<bool> computation,
            FSharpAsync<Unit> compensation
        )
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken is itself an async that yields the token of whatever
            // run executes it, not a token captured here.
            var cancellationToken = FSharpAsync.CancellationToken;
            var run = new CancellableComputation2(computation, compensation);
            return AsyncPrimitives.MakeAsync(
                new BindCancellationToken4(cancellationToken, run)
            );
        }
    }

    /// <summary>
    /// Delayed step that reports the commit to the progress callback and then yields true.
    /// </summary>
    internal sealed class CommitNotifier : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public PackageCache.CommitOptions options;
        public PackageCommit commit;

        internal CommitNotifier(PackageCache.CommitOptions options, PackageCommit commit)
        {
            this.options = options;
            this.commit = commit;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // The callback is invoked at this point, when the step is forced, but the async it
            // returns only runs once bound below.
            var notify =
                options.progressCallback.Invoke(
                    PackageCacheProcessingStatus.NewPackageTransactionCommit(
                        FSharpResult<PackageCommit, Exception>.NewOk(commit)
                    )
                );
            // Binding discards the unit result of the notification and continues with the shared
            // true-returning step.
            return AsyncPrimitives.MakeAsync(new BindThenReturnTrue(notify));
        }
    }

    /// <summary>
    /// Stateless, so one shared instance serves every binding that ends in true.
    /// </summary>
    internal sealed class ReturnTrueFactory : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        internal static readonly ReturnTrueFactory ReturnTrueInstance = new ReturnTrueFactory();

        internal ReturnTrueFactory()
        {
        }

        /// <summary>
        /// The unit argument is ignored; each call wraps the shared SuccessTrueActivation in a new
        /// async.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(SuccessTrueActivation.SuccessTrueInstance);
        }
    }

    /// <summary>
    /// Activation body that completes at once with true and does no other work.
    /// </summary>
    internal sealed class SuccessTrueActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly SuccessTrueActivation SuccessTrueInstance = new SuccessTrueActivation();

        internal SuccessTrueActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, true);
        }
    }

    /// <summary>
    /// Runs the given unit computation and then yields true. If the computation fails or is
    /// cancelled, Bind does not reach the true step.
    /// </summary>
    internal sealed class BindThenReturnTrue : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal BindThenReturnTrue(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, ReturnTrueFactory.ReturnTrueInstance);
        }
    }

    /// <summary>
    /// Runs the given unit computation and then CommitNotifier, so the progress report is sent only
    /// after that computation succeeds, and the result is true.
    /// </summary>
    internal sealed class BindThenNotifyCommit : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public PackageCache.CommitOptions options;
        public PackageCommit commit;
        public FSharpAsync<Unit> computation;

        internal BindThenNotifyCommit(
            PackageCache.CommitOptions options,
            PackageCommit commit,
            FSharpAsync<Unit> computation
        )
        {
            this.options = options;
            this.commit = commit;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            // A new CommitNotifier is built on each activation, so the callback is invoked again
            // for each run of this step.
            return AsyncPrimitives.Bind(ctxt, computation, new CommitNotifier(options, commit));
        }
    }

    /// <summary>
    /// Exception handler for AsyncPrimitives.TryWith: returning Some marks the exception as handled
    /// and gives the async to continue with.
    /// </summary>
    internal sealed class RollbackFailureLogger : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public PackageCache.CommitOptions options;
        public Vallavan.FileSystem.FileName commitFileName;
        /// <summary>
        /// Exception captured when the handler was built; this is what gets logged, while the
        /// handler's argument x is not used.
        /// </summary>
        public Exception ex;

        internal RollbackFailureLogger(
            PackageCache.CommitOptions options,
            Vallavan.FileSystem.FileName commitFileName,
            Exception ex
        )
        {
            this.options = options;
            this.commitFileName = commitFileName;
            this.ex = ex;
        }

        /// <summary>
        /// The message template names {file}, and the single argument, commitFileName, fills it.
        /// </summary>
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            Typex_ILogger.ErrorSafely(
                options.serilogLogger,
                ex,
                "Could not roll back package commit file {file}.",
                new object[] { commitFileName }
            );
            // Zero is a unit async that does nothing, so after a failure is logged the whole
            // try-with completes normally with unit.
            return FSharpOption<FSharpAsync<Unit>>.Some(
                ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()
            );
        }
    }

    /// <summary>
    /// Runs the computation under TryWith with RollbackFailureLogger as handler, so an exception it
    /// raises is logged and then absorbed.
    /// </summary>
    internal sealed class TryWithRollback : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public PackageCache.CommitOptions options;
        public Vallavan.FileSystem.FileName commitFileName;
        public Exception ex;
        public FSharpAsync<Unit> computation;

        internal TryWithRollback(
            PackageCache.CommitOptions options,
            Vallavan.FileSystem.FileName commitFileName,
            Exception ex,
            FSharpAsync<Unit> computation
        )
        {
            this.options = options;
            this.commitFileName = commitFileName;
            this.ex = ex;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith(
                ctxt,
                computation,
                new RollbackFailureLogger(options, commitFileName, ex)
            );
        }
    }

    /// <summary>
    /// Delayed step that returns the stored async; every call returns the same instance, and the
    /// unit argument is ignored.
    /// </summary>
    internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpAsync<bool> computation2;

        internal ReturnComputation2(FSharpAsync<bool> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequencing step: runs computation1, then calls part2 with its unit result and continues with
    /// the bool async part2 returns.
    /// </summary>
    internal sealed class SequenceBind : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<bool>> part2;

        internal SequenceBind(
            FSharpAsync<Unit> computation1,
            FSharpFunc<Unit, FSharpAsync<bool>> part2
        )
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    internal sealed partial class CommitRecovery : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        /// <summary>
        /// Options, file name and exception captured at construction for the recovery step.
        /// </summary>
        public PackageCache.CommitOptions options;
        public Vallavan.FileSystem.FileName commitFileName;
        public Exception ex;

        internal CommitRecovery(
            PackageCache.CommitOptions options,
            Vallavan.FileSystem.FileName commitFileName,
            Exception ex
        )
        {
            this.options = options;
            this.commitFileName = commitFileName;
            this.ex = ex;
        }
    }
}
