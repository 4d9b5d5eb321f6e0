/*
 * Combines the outcome of a main asynchronous step with the outcome of a compensation step, and
 * hands the pair to one of three callbacks: success, error or cancel. The Start methods launch a
 * unit-returning compensation through FSharpAsync.StartWithContinuations. Each passes handler
 * objects that all capture the main result and the same three callbacks. The RouteUnitOutcome
 * methods hold the precedence rules for merging two three-way choices into one outcome. The Build
 * methods package a computation, a compensation and a cancellation token into a function that
 * takes a tuple of success, error and cancel continuations. LogExtractionProgress writes one
 * verbose line about archive extraction progress.
 */
namespace Vallavan.Workspace {
    public static partial class PackageCache {
        /// <summary>
        /// Merges the main result (value, error or cancellation) with the compensation result
        /// (unit, error or cancellation). Each branch invokes exactly one callback and returns. The
        /// order of the checks is the precedence: a cancelled compensation beats everything, a main
        /// error beats a compensation error, any error beats a main cancellation, and success is
        /// reached only when both sides succeeded.
        /// </summary>
        internal static void RouteUnitOutcome<TValue, TError, TCancel, TCompensationError, TCompensationCancel>(Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel> result, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationResult, Microsoft.FSharp.Core.FSharpFunc<TValue, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception where TCompensationError : System.Exception where TCompensationCancel : System.Exception {
            // A cancelled compensation is checked before anything else. No main outcome, not even
            // success, reaches its own callback once the compensation was cancelled.
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled = compensationResult as Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3;
            if (compensationCancelled != null) {
                // The compensation's cancellation is reported as an error, not through onCancel,
                // with the cancellation item kept as the inner exception. onCancel takes TCancel,
                // and the compensation's cancel type is unrelated to it.
                onError.Invoke(new System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }
            // Each 'as' cast yields null unless the choice holds that case. The null tests below
            // therefore act as case matches without throwing.
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed = compensationResult as Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3;
            Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice2Of3 failed = result as Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice2Of3;
            if (failed != null) {
                if (compensationFailed != null) {
                    // Both failures are kept, main first and compensation second, so neither error
                    // is lost. Example: main fails with an IOException and the compensation fails
                    // with an InvalidOperationException. onError then receives one
                    // AggregateException whose InnerExceptions are those two, in that order.
                    onError.Invoke(new System.AggregateException(new System.Exception[]{failed.Item, compensationFailed.Item}));
                } else {
                    onError.Invoke(failed.Item);
                }
                return;
            }
            // Reached only when the main step succeeded or was cancelled. A failed compensation
            // still turns that into an error. Example: main Choice3Of3 plus compensation
            // Choice2Of3(e) calls onError(e), and onCancel is never called.
            if (compensationFailed != null) {
                onError.Invoke(compensationFailed.Item);
                return;
            }
            Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice3Of3 cancelled = result as Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice3Of3;
            // A main cancellation surfaces through onCancel only when the compensation finished
            // normally. That is the only case still left apart from success.
            if (cancelled != null) {
                onCancel.Invoke(cancelled.Item);
                return;
            }
            // By elimination the main result holds Choice1Of3, and the compensation result is its
            // unit case. The direct cast unwraps the value for onSuccess.
            onSuccess.Invoke(((Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice1Of3)result).Item);
        }
        /// <summary>
        /// Runs the compensation asynchronously and leaves the routing to three handler objects:
        /// completion, exception and cancellation. Each is built from the same main result and
        /// callbacks, so whichever way the compensation ends, its handler still holds the main
        /// outcome to report. The last argument is null, which F# reads as None for the optional
        /// cancellation token, so the default token is used.
        /// </summary>
        internal static void StartResultCompensation<TValue, TError, TCancel>(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TValue, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception {
            Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new PackageCache.ChoiceMatchRunner<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCache.ChoiceExceptionHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCache.CancelHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);
        }
        /// <summary>
        /// Does no work itself. It returns a ContinuationBundle that captures the computation, the
        /// compensation and the token. The result is an F# function taking a tuple of unit-success,
        /// exception and OperationCanceledException continuations, in that order.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> BuildContinuations(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, System.Threading.CancellationToken ct) {
            return new PackageCache.ContinuationBundle(computation, compensation, ct);
        }
        /// <summary>
        /// Applies the same precedence as RouteUnitOutcome, in the same order, with identical
        /// results for every combination. Example: main success with value v and compensation
        /// success calls onSuccess(v). Main success with compensation cancelled calls onError with
        /// an "Unexpected cancellation." exception instead.
        /// </summary>
        internal static void RouteUnitOutcomeChecked<TValue, TError, TCancel, TCompensationError, TCompensationCancel>(Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel> result, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationResult, Microsoft.FSharp.Core.FSharpFunc<TValue, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception where TCompensationError : System.Exception where TCompensationCancel : System.Exception {
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled = compensationResult as Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3;
            if (compensationCancelled != null) {
                onError.Invoke(new System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed = compensationResult as Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3;
            Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice2Of3 failed = result as Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice2Of3;
            // A main error is always reported. Whether it is wrapped depends only on whether the
            // compensation also failed.
            if (failed != null) {
                if (compensationFailed != null) {
                    onError.Invoke(new System.AggregateException(new System.Exception[]{failed.Item, compensationFailed.Item}));
                } else {
                    onError.Invoke(failed.Item);
                }
                return;
            }
            if (compensationFailed != null) {
                onError.Invoke(compensationFailed.Item);
                return;
            }
            Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice3Of3 cancelled = result as Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice3Of3;
            // As in RouteUnitOutcome, onCancel receives the main step's own cancellation item
            // unchanged.
            if (cancelled != null) {
                onCancel.Invoke(cancelled.Item);
                return;
            }
            onSuccess.Invoke(((Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice1Of3)result).Item);
        }
        /// <summary>
        /// Starts the compensation with ChoiceCompletionHandler, ChoiceErrorHandler and
        /// CancellationCompletionHandler. Each is constructed from the captured main result and the
        /// three callbacks. The null token argument again selects the default cancellation token.
        /// </summary>
        internal static void StartChoiceCompensation<TValue, TError, TCancel>(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TValue, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception {
            Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new PackageCache.ChoiceCompletionHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCache.ChoiceErrorHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCache.CancellationCompletionHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);
        }
        /// <summary>
        /// Returns a ChoiceContinuationBundle over the computation, the compensation and the token.
        /// Its shape matches BuildContinuations: a function awaiting a unit-success, exception and
        /// cancellation continuation tuple.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> BuildUnitContinuations(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, System.Threading.CancellationToken ct) {
            return new PackageCache.ChoiceContinuationBundle(computation, compensation, ct);
        }
        /// <summary>
        /// Follows exactly the RouteUnitOutcome precedence. Example: main error e1 with
        /// compensation cancelled calls onError with the "Unexpected cancellation." exception only,
        /// and e1 is not reported. The cancellation check runs before the main error is inspected.
        /// </summary>
        internal static void RouteUnitOutcomeStrict<TValue, TError, TCancel, TCompensationError, TCompensationCancel>(Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel> result, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationResult, Microsoft.FSharp.Core.FSharpFunc<TValue, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception where TCompensationError : System.Exception where TCompensationCancel : System.Exception {
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled = compensationResult as Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3;
            if (compensationCancelled != null) {
                onError.Invoke(new System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed = compensationResult as Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3;
            Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice2Of3 failed = result as Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice2Of3;
            if (failed != null) {
                if (compensationFailed != null) {
                    // The array order fixes the order of the AggregateException's inner
                    // exceptions: main failure first, compensation failure second.
                    onError.Invoke(new System.AggregateException(new System.Exception[]{failed.Item, compensationFailed.Item}));
                } else {
                    onError.Invoke(failed.Item);
                }
                return;
            }
            if (compensationFailed != null) {
                // Compensation failure alone becomes the reported error, passed through without
                // wrapping.
                onError.Invoke(compensationFailed.Item);
                return;
            }
            Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice3Of3 cancelled = result as Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice3Of3;
            if (cancelled != null) {
                onCancel.Invoke(cancelled.Item);
                return;
            }
            onSuccess.Invoke(((Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice1Of3)result).Item);
        }
        /// <summary>
        /// Shares its completion and error handlers with StartChoiceCompensation. It differs only
        /// in using CancelChoiceContinuation for the compensation's cancellation path.
        /// </summary>
        internal static void StartPairCompensation<TValue, TError, TCancel>(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TValue, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception {
            Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new PackageCache.ChoiceCompletionHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCache.ChoiceErrorHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCache.CancelChoiceContinuation<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);
        }
        /// <summary>
        /// Boolean variant of the builders. The computation yields a bool, so the returned function
        /// expects a success continuation that takes a bool rather than unit. The compensation is
        /// still unit-returning.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> BuildBoolContinuations(Microsoft.FSharp.Control.FSharpAsync<bool> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, System.Threading.CancellationToken ct) {
            return new PackageCache.BoolContinuationBundle(computation, compensation, ct);
        }
        /// <summary>
        /// The unitVar0 parameter carries no data. The progress cell is read twice, once for the
        /// percentage and once for the count logged.
        /// </summary>
        internal static void LogExtractionProgress(Serilog.ILogger logger, int total, Microsoft.FSharp.Core.FSharpRef<Vallavan.Basis.ProgressIndex> packageExtractionProgress, Microsoft.FSharp.Core.Unit unitVar0) {
            double percent;
            // A zero total yields 0 percent instead of dividing by zero. With doubles that would
            // give NaN or infinity rather than throw.
            if (total == 0) {
                percent = 0d;
            } else {
                // Both operands are converted to double before dividing, so a partial fraction is
                // not truncated to zero. Example: Index 37 with total 150 gives 37 / 150 * 100,
                // about 24.67. Integer division would have given 0.
                percent = (double)packageExtractionProgress.Value.Index / (double)total * 100d;
            }
            // The logged file count is TotalOrZero, while the percentage comes from Index. Format
            // "n0" rounds the percentage to a whole number with culture-specific grouping: 24.67
            // is written as "25".
            logger.Verbose<uint, string>("Processed {fileCount} embedded files from package archive ({percent}% complete).", packageExtractionProgress.Value.TotalOrZero, percent.ToString("n0"));
        }
        /// <summary>
        /// Uses the same precedence as RouteUnitOutcome. Example: main cancelled with compensation
        /// succeeded calls onCancel with the main cancellation item. Main success with compensation
        /// failed e calls onError(e) and drops the value.
        /// </summary>
        internal static void RouteUnitOutcomeFinal<TValue, TError, TCancel, TCompensationError, TCompensationCancel>(Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel> result, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationResult, Microsoft.FSharp.Core.FSharpFunc<TValue, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception where TCompensationError : System.Exception where TCompensationCancel : System.Exception {
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled = compensationResult as Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3;
            if (compensationCancelled != null) {
                onError.Invoke(new System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed = compensationResult as Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3;
            Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice2Of3 failed = result as Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice2Of3;
            if (failed != null) {
                // Only the pairing of two failures produces an AggregateException. Every other
                // error path passes a single exception.
                if (compensationFailed != null) {
                    onError.Invoke(new System.AggregateException(new System.Exception[]{failed.Item, compensationFailed.Item}));
                } else {
                    onError.Invoke(failed.Item);
                }
                return;
            }
            if (compensationFailed != null) {
                onError.Invoke(compensationFailed.Item);
                return;
            }
            Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice3Of3 cancelled = result as Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice3Of3;
            // Reached only after both error checks and the compensation-cancel check found
            // nothing.
            if (cancelled != null) {
                onCancel.Invoke(cancelled.Item);
                return;
            }
            // Only here does the main value reach a caller. Every other combination of the two
            // results ends in onError or onCancel first.
            onSuccess.Invoke(((Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel>.Choice1Of3)result).Item);
        }
        /// <summary>
        /// Starts the compensation with the ChoiceOneContinuation, ChoiceTwoContinuation and
        /// ChoiceThreeContinuation handlers. They are attached to the success, exception and
        /// cancellation paths respectively, and all share the main result and callbacks.
        /// </summary>
        internal static void StartUnitCompensation<TValue, TError, TCancel>(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpChoice<TValue, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TValue, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel) where TError : System.Exception {
            Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new PackageCache.ChoiceOneContinuation<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCache.ChoiceTwoContinuation<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new PackageCache.ChoiceThreeContinuation<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);
        }
        /// <summary>
        /// Builds the same ContinuationBundle type from the same three arguments as
        /// BuildContinuations. The returned function therefore expects the same unit-success,
        /// exception and cancellation continuation tuple.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> BuildCancelableContinuations(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, System.Threading.CancellationToken ct) {
            return new PackageCache.ContinuationBundle(computation, compensation, ct);
        }
    }
}
