/*
 * Reads a package manifest from a zip archive inside hand-built F# async closures. One filter
 * picks the manifest entry by its decoded name, and small return closures complete an activation
 * at once with a ready value. The rest builds an async try/finally by hand. The current
 * cancellation token is bound first, then the computation is started under that token. Whatever
 * the computation's outcome (result, exception or cancellation), it is wrapped as a three-way
 * choice and passed with the compensation to RunCompensationThenAlt. The branch handlers then pair
 * that stored outcome with the compensation's own outcome and pass both to
 * ResolveThreeWayOutcomeCopy.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

public static partial class Package {
    internal sealed partial class AwaitCancellationToken
        : FSharpFunc<AsyncActivation<FSharpResult<Tuple<Module, string>, Exception>>, AsyncReturn> {
        /// <summary>
        /// Captures the archive and progress callback so they are still available after the token
        /// computation completes.
        /// </summary>
        internal AwaitCancellationToken(
            ZipArchive archive,
            FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress,
            FSharpAsync<CancellationToken> computation) {
            this.archive = archive;
            this.progress = progress;
            this.computation = computation;
        }

        /// <summary>
        /// Bind runs the token computation first and passes the resulting CancellationToken to a
        /// ManifestLoader2 built from the captured archive and progress, so loading starts only
        /// once the token is known.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Tuple<Module, string>, Exception>> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, new ManifestLoader2(archive, progress));
    }

    /// Selects the package manifest entry by its decoded name.
    internal sealed class ManifestEntryFilter : FSharpFunc<ZipArchiveEntry, bool> {
        /// <summary>
        /// The filter holds no state, so this one shared instance can serve every lookup.
        /// </summary>
        internal static readonly ManifestEntryFilter Instance = new ManifestEntryFilter();

        internal ManifestEntryFilter() {
        }

        /// <summary>
        /// ZipArchiveEntry.Name is only the last path segment, so a manifest under any folder in
        /// the archive matches. OrdinalIgnoreCase ignores culture, so "navxmanifest.xml" also
        /// matches.
        /// </summary>
        public override bool Invoke(ZipArchiveEntry e) =>
            string.Equals(decodeUrlString(e.Name), "NavxManifest.xml", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Completes the activation immediately with a precomputed manifest result, for async steps
    /// whose value is already known and need no suspension.
    /// </summary>
    internal sealed class ResultReturn
        : FSharpFunc<AsyncActivation<FSharpResult<Tuple<Module, string>, Exception>>, AsyncReturn> {
        /// <summary>
        /// The result handed to the activation on every invocation.
        /// </summary>
        public FSharpResult<Tuple<Module, string>, Exception> value;

        internal ResultReturn(FSharpResult<Tuple<Module, string>, Exception> value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Tuple<Module, string>, Exception>> ctxt) =>
            AsyncActivation<FSharpResult<Tuple<Module, string>, Exception>>.Success(ctxt, value);
    }

    /// <summary>
    /// Completes a unit-typed activation at once; F# represents unit as null, which is why Success
    /// is given null.
    /// </summary>
    internal sealed class UnitReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        /// <summary>
        /// Stateless, so a single shared instance is reused.
        /// </summary>
        internal static readonly UnitReturn Instance = new UnitReturn();

        internal UnitReturn() {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal sealed partial class StreamContinuation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        /// <summary>
        /// The stream captured for the continuation to use when it is invoked.
        /// </summary>
        public Stream stream;

        internal StreamContinuation(Stream stream) {
            this.stream = stream;
        }
    }

    /// Reports the outcome once the compensation has completed.
    internal sealed class OkBranchHandler<TValue, TException, TCancel> : FSharpFunc<Unit, Unit>
        where TException : Exception {
        /// <summary>
        /// The computation's own outcome, recorded before the compensation ran; the handler only
        /// forwards it.
        /// </summary>
        public FSharpChoice<TValue, TException, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal OkBranchHandler(
            FSharpChoice<TValue, TException, TCancel> compResult,
            FSharpFunc<TValue, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel) {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Choice1Of3(null) records that the compensation finished normally, leaving compResult to
        /// decide which outer continuation is reported.
        /// </summary>
        public override Unit Invoke(Unit unitVar) {
            ResolveThreeWayOutcomeCopy<TValue, TException, TCancel, Exception, Exception>(
                compResult,
                FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null),
                onNext,
                onError,
                onCancel);
            // F# unit is represented as null.
            return null;
        }
    }

    /// Reports the outcome when the compensation has failed.
    internal sealed class ErrorBranchHandler<TValue, TException, TCancel> : FSharpFunc<Exception, Unit>
        where TException : Exception {
        /// <summary>
        /// The computation's outcome as captured before the compensation started.
        /// </summary>
        public FSharpChoice<TValue, TException, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal ErrorBranchHandler(
            FSharpChoice<TValue, TException, TCancel> compResult,
            FSharpFunc<TValue, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel) {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Choice2Of3(exn) records the compensation's own failure alongside the computation's
        /// outcome, so the resolver sees both and can decide which to report.
        /// </summary>
        public override Unit Invoke(Exception exn) {
            ResolveThreeWayOutcomeCopy<TValue, TException, TCancel, Exception, Exception>(
                compResult,
                FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn),
                onNext,
                onError,
                onCancel);
            return null;
        }
    }

    /// Reports the outcome when the compensation was cancelled.
    internal sealed class CancelBranchHandler<TValue, TException, TCancel> : FSharpFunc<OperationCanceledException, Unit>
        where TException : Exception {
        /// <summary>
        /// The computation's outcome as captured before the compensation started.
        /// </summary>
        public FSharpChoice<TValue, TException, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal CancelBranchHandler(
            FSharpChoice<TValue, TException, TCancel> compResult,
            FSharpFunc<TValue, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel) {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// The compensation's cancellation is recorded as the third choice.
        /// </summary>
        public override Unit Invoke(OperationCanceledException exn) {
            // The last type argument is OperationCanceledException rather than Exception, so the
            // third case keeps the cancellation's exact type.
            ResolveThreeWayOutcomeCopy<TValue, TException, TCancel, Exception, OperationCanceledException>(
                compResult,
                FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                onNext,
                onError,
                onCancel);
            return null;
        }
    }

    /// Runs the compensation after the computation has produced a result.
    internal sealed class ResultContinuation : FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit> {
        /// <summary>
        /// The cleanup step, run after the computation whatever its outcome.
        /// </summary>
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal ResultContinuation(
            FSharpAsync<Unit> compensation,
            FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Wraps the successful result as Choice1Of3 so RunCompensationThenAlt can run the
        /// compensation and still know which outer continuation to use afterwards.
        /// </summary>
        public override Unit Invoke(FSharpResult<Tuple<Module, string>, Exception> x) {
            RunCompensationThenAlt<FSharpResult<Tuple<Module, string>, Exception>, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<FSharpResult<Tuple<Module, string>, Exception>, Exception, OperationCanceledException>.NewChoice1Of3(x),
                onNext,
                onError,
                onCancel);
            return null;
        }
    }

    /// Runs the compensation after the computation has failed.
    internal sealed class ExceptionContinuation : FSharpFunc<Exception, Unit> {
        /// <summary>
        /// The cleanup step, run after the computation whatever its outcome.
        /// </summary>
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal ExceptionContinuation(
            FSharpAsync<Unit> compensation,
            FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// A failure is wrapped as Choice2Of3, deferring onError until the compensation has been
        /// run.
        /// </summary>
        public override Unit Invoke(Exception exn) {
            RunCompensationThenAlt<FSharpResult<Tuple<Module, string>, Exception>, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<FSharpResult<Tuple<Module, string>, Exception>, Exception, OperationCanceledException>.NewChoice2Of3(exn),
                onNext,
                onError,
                onCancel);
            return null;
        }
    }

    /// Runs the compensation after the computation was cancelled.
    internal sealed class CancellationContinuation : FSharpFunc<OperationCanceledException, Unit> {
        /// <summary>
        /// The cleanup step, run after the computation whatever its outcome.
        /// </summary>
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CancellationContinuation(
            FSharpAsync<Unit> compensation,
            FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Cancellation is wrapped as Choice3Of3, so the compensation runs before onCancel can be
        /// reached.
        /// </summary>
        public override Unit Invoke(OperationCanceledException exn) {
            RunCompensationThenAlt<FSharpResult<Tuple<Module, string>, Exception>, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<FSharpResult<Tuple<Module, string>, Exception>, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                onNext,
                onError,
                onCancel);
            return null;
        }
    }

    /// Starts the computation and routes every outcome through the compensation.
    internal sealed class CompensatedManifestStarter
        : FSharpFunc<Tuple<FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {
        /// <summary>
        /// The work whose outcome, of any kind, must be followed by the compensation.
        /// </summary>
        public FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation;
        public FSharpAsync<Unit> compensation;
        /// <summary>
        /// The token the computation is started under.
        /// </summary>
        public CancellationToken ct;

        internal CompensatedManifestStarter(
            FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct) {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        /// <summary>
        /// Receives the outer success, error and cancel continuations as one tuple, as
        /// FromContinuations supplies them.
        /// </summary>
        public override Unit Invoke(
            Tuple<FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations) {
            var onNext = continuations.Item1;
            var onError = continuations.Item2;
            var onCancel = continuations.Item3;
            // All three wrappers share the same compensation and outer continuations, so whichever
            // one the computation triggers, the compensation is reached before the caller is
            // notified. Passing Some(ct) ties the computation to the caller's token rather than
            // the default one.
            FSharpAsync.StartWithContinuations(
                computation,
                new ResultContinuation(compensation, onNext, onError, onCancel),
                new ExceptionContinuation(compensation, onNext, onError, onCancel),
                new CancellationContinuation(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            // Unit result, represented as null.
            return null;
        }
    }

    /// <summary>
    /// Turns a cancellation token into an async that runs the computation with the compensation
    /// attached; meant as the binder after the current token has been obtained.
    /// </summary>
    internal sealed class CancellableTryFinally
        : FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>>> {
        public FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableTryFinally(
            FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation,
            FSharpAsync<Unit> compensation) {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// FromContinuations defers the start: nothing runs until the returned async is itself
        /// started, when its continuations are handed to the starter from
        /// BuildCompensatedManifestStarter.
        /// </summary>
        public override FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> Invoke(CancellationToken ct) =>
            FSharpAsync.FromContinuations<FSharpResult<Tuple<Module, string>, Exception>>(
                BuildCompensatedManifestStarter(computation, compensation, ct));
    }

    /// <summary>
    /// Glues a token-producing async to a binder, so the binder receives the token of the running
    /// workflow.
    /// </summary>
    internal sealed class CancellableAsyncStart
        : FSharpFunc<AsyncActivation<FSharpResult<Tuple<Module, string>, Exception>>, AsyncReturn> {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>>> binder;

        internal CancellableAsyncStart(
            FSharpAsync<CancellationToken> computation,
            FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind runs the token computation and feeds its result to the binder, whose async then
        /// completes this activation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Tuple<Module, string>, Exception>> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, binder);
    }

    internal sealed partial class AsyncTryFinallyStep
        : FSharpFunc<Unit, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>>> {
        /// <summary>
        /// Held with the compensation so the step can pair them when it is invoked.
        /// </summary>
        public FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation;
        public FSharpAsync<Unit> compensation;

        internal AsyncTryFinallyStep(
            FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation,
            FSharpAsync<Unit> compensation) {
            this.computation = computation;
            this.compensation = compensation;
        }
    }
}
