/*
 * Merges the outcome of an async computation with the outcome of a compensation step that runs
 * after it, so that callers get exactly one success, error or cancel callback. RunCompensation
 * starts the compensation and hands it continuation objects that capture the first result and the
 * three callbacks. ReportCombinedOutcome sets the precedence when both outcomes are known.
 * BuildCompensationRunner packages a computation, its compensation and a token into a function
 * that takes success, exception and cancellation continuations. The Async-suffixed methods repeat
 * this shape with other closure types, and the two Record methods wrap file-recording closures in
 * delayed async workflows.
 */
namespace App.PackageCacheMessages {
    internal static class CompensationOps {
        /// <summary>
        /// Precedence is compensation cancellation first, then compensation failure, then the
        /// original result. So a failing compensation overrides an original success or
        /// cancellation, and only an original success reaches onSuccess when the compensation
        /// completed normally.
        /// </summary>
        internal static void ReportCombinedOutcome<TResult, TError, TCancel, TCompError, TCompCancel>(Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> result, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompError, TCompCancel> compensationResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception where TCompError : System.Exception where TCompCancel : System.Exception {
            // A cancelled compensation is reported as an error, not a cancellation, whatever the
            // original result was. The cancel exception is kept as the inner exception, so the
            // cause is not lost.
            if (compensationResult is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled) {
                onError.Invoke(new System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }
            if (compensationResult is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed) {
                // When both steps failed, neither error is dropped. With an original error E1 and
                // a compensation error E2, onError receives one AggregateException holding [E1,
                // E2] in that order.
                if (result is Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice2Of3 resultFailed) {
                    onError.Invoke(new System.AggregateException(new System.Exception[]{resultFailed.Item, compensationFailed.Item}));
                }
                else {
                    // The original result was a success or a cancellation, so the compensation
                    // error alone is reported and the original value or cancel is discarded.
                    onError.Invoke(compensationFailed.Item);
                }
                return;
            }
            // Reached only when the compensation finished with Unit, so the original outcome
            // passes through unchanged to its matching callback.
            if (result is Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed) {
                onError.Invoke(failed.Item);
            }
            else if (result is Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled) {
                onCancel.Invoke(cancelled.Item);
            }
            else {
                // By elimination this is Choice1Of3, because the failure and cancel cases were
                // matched above, which makes the direct cast the remaining path.
                onSuccess.Invoke(((Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice1Of3)result).Item);
            }
        }
        /// <summary>
        /// Called after the main computation has produced compResult. The compensation is then
        /// started, and its three possible endings are routed through closures that carry
        /// compResult and the caller's callbacks.
        /// </summary>
        internal static void RunCompensation<TResult, TError, TCancel>(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception {
            // The three closure objects are passed in StartWithContinuations' order (completion,
            // exception, cancellation), each capturing the same four values. Null is passed for
            // the optional cancellation token argument. The method returns without waiting for the
            // compensation.
            global::Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new PackageCacheAsync.RecorderAsyncClosures.CompensationCompleted<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCacheAsync.RecorderAsyncClosures.CompensationFailed<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCacheAsync.RecorderAsyncClosures.CompensationCancelled<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);
            return;
        }
        /// <summary>
        /// The returned function takes a tuple of continuations (unit, Exception,
        /// OperationCanceledException), matching the callback shape used with
        /// FSharpAsync.FromContinuations. Building it only captures computation, compensation and
        /// ct, and runs neither.
        /// </summary>
        internal static global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Core.Unit> BuildCompensationRunner(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::System.Threading.CancellationToken ct) {
            return new PackageCacheAsync.RecorderAsyncClosures.CompensationRunner(computation, compensation, ct);
        }
        /// <summary>
        /// Follows the same precedence as ReportCombinedOutcome. For example, an original
        /// cancellation paired with a compensation failure still ends in onError with only the
        /// compensation's exception.
        /// </summary>
        internal static void ReportCombinedOutcomeAsync<TResult, TError, TCancel, TCompError, TCompCancel>(Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> result, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompError, TCompCancel> compensationResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception where TCompError : System.Exception where TCompCancel : System.Exception {
            if (compensationResult is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled) {
                onError.Invoke(new System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }
            if (compensationResult is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed) {
                if (result is Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice2Of3 resultFailed) {
                    onError.Invoke(new System.AggregateException(new System.Exception[]{resultFailed.Item, compensationFailed.Item}));
                }
                else {
                    onError.Invoke(compensationFailed.Item);
                }
                return;
            }
            if (result is Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed) {
                onError.Invoke(failed.Item);
            }
            else if (result is Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled) {
                onCancel.Invoke(cancelled.Item);
            }
            else {
                onSuccess.Invoke(((Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice1Of3)result).Item);
            }
        }
        /// <summary>
        /// Same flow as RunCompensation, but the compensation's completion, failure and
        /// cancellation are routed through the Choice handler closures instead.
        /// </summary>
        internal static void RunCompensationAsync<TResult, TError, TCancel>(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception {
            global::Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new PackageCacheAsync.RecorderAsyncClosures.ChoiceOkHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCacheAsync.RecorderAsyncClosures.ChoiceErrorHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCacheAsync.RecorderAsyncClosures.ChoiceCancelHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);
            return;
        }
        /// <summary>
        /// Counterpart of BuildCompensationRunner that returns the StartWithContinuationsFunc
        /// closure over the same three captured values.
        /// </summary>
        internal static global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Core.Unit> BuildCompensationRunnerAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::System.Threading.CancellationToken ct) {
            return new PackageCacheAsync.RecorderAsyncClosures.StartWithContinuationsFunc(computation, compensation, ct);
        }
        /// <summary>
        /// Delay means the ResolveAlPackageCachePath closure is not invoked when this method
        /// returns; it is invoked each time the returned async is started. The recorder, directory
        /// context, both paths and the contextual cache path string are captured for that later
        /// run.
        /// </summary>
        internal static global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> RecordFileAsync(global::Vallavan.Workspace.Recorder.WorkspaceRecorder @this, global::Vallavan.Workspace.Recorder.DirectoryContext context, global::Vallavan.FileSystem.FilePath filePath, global::Vallavan.FileSystem.FilePath source, string contextualPackageCachePath) {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new PackageCacheAsync.RecorderAsyncClosures.ResolveAlPackageCachePath(context, filePath, source, contextualPackageCachePath, @this));
        }
        /// <summary>
        /// Differs from RecordFileAsync in taking an AlPackageCachePathSetting instead of a path
        /// string. The captured values go to the ScanAlPackageCachePaths closure, which likewise
        /// runs only when the returned async is started.
        /// </summary>
        internal static global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> RecordFileWithSettingAsync(global::Vallavan.Workspace.Recorder.WorkspaceRecorder @this, global::Vallavan.Workspace.Recorder.DirectoryContext context, global::Vallavan.FileSystem.FilePath filePath, global::Vallavan.FileSystem.FilePath source, global::Vallavan.Workspace.AlPackageCachePathSetting setting) {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new PackageCacheAsync.RecorderAsyncClosures.ScanAlPackageCachePaths(@this, context, filePath, source, setting));
        }
    }
}
