/*
 * Holds three matching sets of helpers that run a compensation after a computation, one set for
 * each pipeline. Each pipeline has three entry points. A Start method captures the computation,
 * the compensation and a token in a function that waits for the ok, error and cancel callbacks. A
 * Compensate method starts the compensation with continuations that each hold the computation's
 * earlier result. A Resume method hands both results to
 * PackageCacheMessageOps.ReportCombinedOutcome. Every method forwards its arguments unchanged, so
 * the pipelines differ only in which TransformContinuations closures they build.
 */
using System;
using System.Threading;
using App.PackageCacheMessages;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace PackageCacheAsync
{
    /// <summary>
    /// Runs a compensation after a computation, whatever its outcome, and then reports the combined
    /// outcome: the computation's, unless the compensation failed or was cancelled. The three
    /// pipelines of TransformContinuations (stream rewrite, file rewrite, copy to the output file)
    /// each have their own continuation closures (Handler, Reporter, Logger); the outcome rules are
    /// those of PackageCacheMessageOps.ReportCombinedOutcome.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class AsyncCompensation
    {
        /// <summary>
        /// Forwards both outcomes unchanged. The compensation's success case is Unit, so it adds no
        /// value of its own. Both error types are constrained to Exception, so either one can reach
        /// onError.
        /// </summary>
        internal static void ResumeHandler<TOk, TError, TCancel, TCompError, TCompCancel>(FSharpChoice<TOk, TError, TCancel> compResult, FSharpChoice<Unit, TCompError, TCompCancel> compensationResult, FSharpFunc<TOk, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception where TCompError : Exception where TCompCancel : Exception =>
            PackageCacheMessageOps.ReportCombinedOutcome(compResult, compensationResult, onNext, onError, onCancel);

        /// <summary>
        /// Same forwarding as ResumeHandler, used by the reporter pipeline.
        /// </summary>
        internal static void ResumeReporter<TOk, TError, TCancel, TCompError, TCompCancel>(FSharpChoice<TOk, TError, TCancel> compResult, FSharpChoice<Unit, TCompError, TCompCancel> compensationResult, FSharpFunc<TOk, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception where TCompError : Exception where TCompCancel : Exception =>
            PackageCacheMessageOps.ReportCombinedOutcome(compResult, compensationResult, onNext, onError, onCancel);

        /// <summary>
        /// Same forwarding as ResumeHandler, used by the logger pipeline.
        /// </summary>
        internal static void ResumeLogger<TOk, TError, TCancel, TCompError, TCompCancel>(FSharpChoice<TOk, TError, TCancel> compResult, FSharpChoice<Unit, TCompError, TCompCancel> compensationResult, FSharpFunc<TOk, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception where TCompError : Exception where TCompCancel : Exception =>
            PackageCacheMessageOps.ReportCombinedOutcome(compResult, compensationResult, onNext, onError, onCancel);

        /// <summary>
        /// Each of the three continuations captures compResult and all three callbacks. Whether the
        /// compensation succeeds, throws or is cancelled, the closure it reaches still knows how
        /// the computation ended. The null last argument is None for the optional token, so the
        /// compensation runs under the default cancellation token.
        /// </summary>
        internal static void CompensateHandler<TOk, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception =>
            FSharpAsync.StartWithContinuations(compensation,
                new TransformContinuations.ChoiceOkHandler<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                new TransformContinuations.ChoiceErrorHandler<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                new TransformContinuations.ChoiceCancelHandler<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                null);

        /// <summary>
        /// Same start as CompensateHandler, built with the reporter pipeline's ok, error and cancel
        /// closures.
        /// </summary>
        internal static void CompensateReporter<TOk, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception =>
            FSharpAsync.StartWithContinuations(compensation,
                new TransformContinuations.ChoiceOkReporter<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                new TransformContinuations.ChoiceErrorReporter<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                new TransformContinuations.ChoiceCancelReporter<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                null);

        /// <summary>
        /// Same start as CompensateHandler, built with the logger pipeline's ok, error and cancel
        /// closures.
        /// </summary>
        internal static void CompensateLogger<TOk, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception =>
            FSharpAsync.StartWithContinuations(compensation,
                new TransformContinuations.ChoiceOkLogger<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                new TransformContinuations.ChoiceErrorLogger<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                new TransformContinuations.ChoiceCancelLogger<TOk, TError, TCancel>(compResult, onNext, onError, onCancel),
                null);

        /// <summary>
        /// The returned function takes the ok, error and cancel callbacks as one tuple, and the
        /// closure also holds ct, the computation and the compensation. Only the cancel callback is
        /// typed to OperationCanceledException; the error callback accepts any Exception.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> StartHandler(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) =>
            new TransformContinuations.StartWithContinuationsHandler(computation, compensation, ct);

        /// <summary>
        /// Same shape as StartHandler, built on the reporter pipeline's closure.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> StartReporter(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) =>
            new TransformContinuations.StartWithContinuationsReporter(computation, compensation, ct);

        /// <summary>
        /// Same shape as StartHandler, built on the logger pipeline's closure.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> StartLogger(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) =>
            new TransformContinuations.StartWithContinuationsLogger(computation, compensation, ct);
    }
}
