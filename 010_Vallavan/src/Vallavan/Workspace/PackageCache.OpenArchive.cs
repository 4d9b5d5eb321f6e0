/*
 * Opens a package archive asynchronously and, once it is open, builds a workflow that extracts it
 * into a target directory, paired with a second step built from the same archive.
 * OpenArchiveWorkflow binds the opening computation to ArchiveOpenHandler, which either records
 * the failure on the tracing span and throws, or returns the extraction workflow. The other
 * classes are the closure objects of an async pattern. A main computation is started with its own
 * success, error and cancellation continuations, and each of these hands its outcome, as a
 * three-way choice, to StartWithCompensationThird together with a compensation computation. A
 * second set of continuations passes a stored first outcome plus a later step's result to
 * RouteOutcomeWithCleanup. No state is shared beyond what each closure captures in its
 * constructor; provider, directory, progress callback, logger and span pass unchanged from
 * workflow to handler.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    internal sealed partial class ArchiveOpenHandler : FSharpFunc<FSharpResult<PackageArchive, Exception>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Provider, directory, progress callback and logger are only forwarded to
        /// extractPackageArchiveAsync on the success path.
        /// </summary>
        public IFileProvider targetFileProvider;
        public FilePath targetDirectory;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        /// <summary>
        /// Tracing activity that receives the error when opening fails; the success path here never
        /// touches it.
        /// </summary>
        public Activity span;

        [DebuggerNonUserCode]
        internal ArchiveOpenHandler(IFileProvider targetFileProvider, FilePath targetDirectory, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger, Activity span)
        {
            this.targetFileProvider = targetFileProvider;
            this.targetDirectory = targetDirectory;
            this.progress = progress;
            this.logger = logger;
            this.span = span;
        }

        /// <summary>
        /// Called with the result of the open step. Tag 1 of an FSharpResult is Error, so the empty
        /// branch falls through to the error code below. The Ok branch returns the built workflow,
        /// so control reaches the error code only for Error.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpResult<PackageArchive, Exception> result)
        {
            PackageArchive packageArchive;
            FSharpAsync<Unit> computation, step;

            if (result.Tag == 1)/* Error */
            {
            }
            else
            {
                packageArchive = result.ResultValue;
                // This yields an FSharpAsync value, which runs only when the returned workflow
                // runs it, so nothing is extracted yet at this point.
                step = PackageCache.extractPackageArchiveAsync(packageArchive.archive, targetFileProvider, targetDirectory, progress, logger);
                computation = AsyncPrimitives.MakeAsync(new BindUnitComputation2(step));
                // Delay invokes PackageArchiveDelay only when this async starts, so the
                // archive-based step is created lazily rather than while the handler runs.
                step = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageArchiveDelay(packageArchive));
                // The outer Delay builds CancellableComputation5 only when the caller runs the
                // result. The extraction goes in as the computation and the archive-based step as
                // the compensation.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CancellableComputation5(computation, step));
            }

            // Error path: the failure is marked on the span before throwing so the trace shows it.
            // The original exception becomes the InnerException of the wrapper, and because the
            // throw happens inside a Bind continuation it ends the enclosing workflow with that
            // error.
            Exception error = result.ErrorValue;
            Typex_OTel.SetError(span, error);
            throw new Exception("Could not open package archive.", error);
        }
    }

    /// <summary>
    /// Body of the async workflow that opens the archive, holding every value the handler later
    /// needs plus the opening computation itself. The async machinery calls Invoke with the
    /// activation context.
    /// </summary>
    [Serializable]
    internal sealed class OpenArchiveWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public IFileProvider targetFileProvider;
        public FilePath targetDirectory;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        public Activity span;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpResult<PackageArchive, Exception>> computation;
        [DebuggerNonUserCode]
        internal OpenArchiveWorkflow(IFileProvider targetFileProvider, FilePath targetDirectory, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger, Activity span, FSharpAsync<FSharpResult<PackageArchive, Exception>> computation)
        {
            this.targetFileProvider = targetFileProvider;
            this.targetDirectory = targetDirectory;
            this.progress = progress;
            this.logger = logger;
            this.span = span;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs the opening computation and feeds its Result to a new handler carrying the
            // same captured fields. Failures of the computation itself skip the handler and go to
            // the context's error path.
            return AsyncPrimitives.Bind(ctxt, computation, new ArchiveOpenHandler(targetFileProvider, targetDirectory, progress, logger, span));
        }
    }

    /// <summary>
    /// Completes an activation at once with unit, which F# represents as null. It holds no state,
    /// so the single shared Instance serves every use.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly CompletedUnitContinuation Instance = new CompletedUnitContinuation();
    }

    [Serializable]
    internal sealed partial class PackageArchiveDelay : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The opened archive, held until the delayed step is invoked.
        /// </summary>
        public PackageArchive packageArchive;

        [DebuggerNonUserCode]
        internal PackageArchiveDelay(PackageArchive packageArchive)
        {
            this.packageArchive = packageArchive;
        }
    }

    /// <summary>
    /// Continuation for when a later step finished normally. It combines the stored outcome
    /// compResult with Choice1Of3 of unit so RouteOutcomeWithCleanup sees both results and can pick
    /// which caller continuation runs.
    /// </summary>
    [Serializable]
    internal sealed class ResumeOnSuccessCompensated<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
    {
        /// <summary>
        /// First outcome, as success, error or cancel; the three functions after it are the
        /// caller's continuations for those cases.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> onSuccess;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;
        [DebuggerNonUserCode]
        internal ResumeOnSuccessCompensated(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// The returned null is the Unit value, as in every continuation here.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            PackageCache.RouteOutcomeWithCleanup(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3((Unit)null), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Error counterpart of ResumeOnSuccessCompensated: the later step's exception travels as
    /// Choice2Of3 next to the stored first outcome, so neither result is lost before routing.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionContinuation<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> onSuccess;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;
        [DebuggerNonUserCode]
        internal ExceptionContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            PackageCache.RouteOutcomeWithCleanup(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation counterpart: the OperationCanceledException travels as Choice3Of3 beside the
    /// stored first outcome.
    /// </summary>
    [Serializable]
    internal sealed class CancellationContinuation<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> onSuccess;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;
        [DebuggerNonUserCode]
        internal CancellationContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            PackageCache.RouteOutcomeWithCleanup(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Success continuation of the main computation. It wraps the unit result as Choice1Of3 and
    /// passes it, with the compensation and the caller's continuations, to
    /// StartWithCompensationThird.
    /// </summary>
    [Serializable]
    internal sealed class SuccessRelay : FSharpFunc<Unit, Unit>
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
        internal SuccessRelay(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit x)
        {
            PackageCache.StartWithCompensationThird<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Error continuation of the main computation; the exception goes on as Choice2Of3, so the
    /// compensation is handed over after a failure just as after success.
    /// </summary>
    [Serializable]
    internal sealed class ErrorRelay : FSharpFunc<Exception, Unit>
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
        internal ErrorRelay(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            PackageCache.StartWithCompensationThird<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation continuation of the main computation; the OperationCanceledException goes on as
    /// Choice3Of3, so the compensation is handed over even when ct is cancelled.
    /// </summary>
    [Serializable]
    internal sealed class CancelRelay : FSharpFunc<OperationCanceledException, Unit>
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
        internal CancelRelay(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            PackageCache.StartWithCompensationThird<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Body given to FSharpAsync.FromContinuations. It receives the outer async's three
    /// continuations and starts the main computation so that each outcome reaches them only through
    /// a relay. Because the same ct is passed in, cancelling the outer workflow sends the
    /// computation down the cancel path to CancelRelay.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedContinuationSet : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CancellationToken ct;
        [DebuggerNonUserCode]
        internal CompensatedContinuationSet(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
        {
            // Item1 to Item3 follow FromContinuations' order: success, exception, cancellation.
            FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
            FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
            // Each relay gets the same compensation and continuations, and they differ only in
            // which choice case they build. The call starts the computation and this method then
            // returns unit, while the relays deliver the result later.
            FSharpAsync.StartWithContinuations(computation, new SuccessRelay(compensation, onNext, onError, onCancel), new ErrorRelay(compensation, onNext, onError, onCancel), new CancelRelay(compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Turns a cancellation token into an async built with FromContinuations around the
    /// continuation set from CreateCompensatedContinuations. The token must come from an earlier
    /// bind such as BindCancellationToken7.
    /// </summary>
    [Serializable]
    internal sealed class CancellableComputation4 : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
        [DebuggerNonUserCode]
        internal CancellableComputation4(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
        {
            // ct is captured at this point, so the computation started later uses the token passed
            // to this call.
            return FSharpAsync.FromContinuations<Unit>(PackageCache.CreateCompensatedContinuations(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Async body that runs a computation yielding a CancellationToken and feeds that token to
    /// binder, for example a CancellableComputation4.
    /// </summary>
    [Serializable]
    internal sealed class BindCancellationToken7 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<CancellationToken> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindCancellationToken7(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // If the token computation fails or is cancelled, the binder never runs and the
            // context's matching continuation takes over.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CancellableComputation5 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// In ArchiveOpenHandler, computation is the extraction workflow and compensation is the
        /// delayed archive-based step.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
        [DebuggerNonUserCode]
        internal CancellableComputation5(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }
    }
}
