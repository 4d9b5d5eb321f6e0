/*
 * Runs a computation followed by a compensation step and then reports one combined outcome from
 * the two. The computation's result and the compensation's result are each an F# three-case
 * choice: success, failure or cancellation. The three Dispatch methods map every pairing of these
 * onto exactly one of a success callback, an error callback or a cancel callback. The Start
 * methods run the compensation with continuation objects that carry the computation's result
 * along. The Create methods return F# functions that take a (success, error, cancel) continuation
 * tuple and capture the computation, compensation and token to start later. A separate static
 * class holds a trace handle created once and a shared counter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using PackageCacheAsync;
using Vallavan;
using Vallavan.Basis;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;
using static Vallavan.Basis.Tracers;

namespace PackageCacheAsync
{
    internal static class PackageCacheExpiry2
    {
        /// <summary>
        /// DebuggerBrowsable Never hides the field from debugger variable windows; the field is
        /// still readable from code.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ATrace ExpiryTrace;

        /// <summary>
        /// Static and mutable, so the one value is shared by every thread in the process; it starts
        /// at zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int ExpiryCounter;

        /// <summary>
        /// The static constructor runs once, before the first access to either field, so
        /// ExpiryTrace is set before any code can read it.
        /// </summary>
        static PackageCacheExpiry2()
        {
            ExpiryTrace = atrace("PackageCacheExpiry");
        }
    }
}

namespace App.PackageCacheMessages
{
    internal static class CompensationDispatch
    {
        /// <summary>
        /// Cases are checked in this order: computation failure, then computation cancellation,
        /// then success. Whatever the computation did, a cancelled compensation always goes to g as
        /// a new Exception with the message "Unexpected cancellation." wrapping the cancellation
        /// value. A compensation failure also always goes to g. When the compensation succeeded,
        /// the computation's own outcome is forwarded: failure to g, cancellation to onCancel and
        /// success value to f. DispatchCompensatedOutcome and DispatchCompensatedValue contain the
        /// same branches.
        /// </summary>
        internal static void DispatchCompensatedResult<a, b, c, d, e>(FSharpChoice<a, b, c> compResult, FSharpChoice<Unit, d, e> compensationResult, FSharpFunc<a, Unit> f, FSharpFunc<Exception, Unit> g, FSharpFunc<c, Unit> onCancel) where b : Exception where d : Exception where e : Exception
        {
            if (compResult is FSharpChoice<a, b, c>.Choice2Of3 failed)
            {
                // Only this case keeps both errors. For example, if the computation failed with an
                // IOException and the compensation failed with an InvalidOperationException, g
                // receives an AggregateException whose InnerExceptions are those two, in that
                // order.
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    g.Invoke(failed.Item);
                }
            }
            else if (compResult is FSharpChoice<a, b, c>.Choice3Of3 cancelled)
            {
                // Once the computation was cancelled, a compensation failure takes precedence. It
                // is reported as an error, and onCancel is not called.
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(compensationFailed.Item);
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    onCancel.Invoke(cancelled.Item);
                }
            }
            else
            {
                // This line is reached when compResult is neither Choice2Of3 nor Choice3Of3, which
                // for a non-null value leaves Choice1Of3. A null compResult also passes the cast,
                // and reading succeeded.Item then throws NullReferenceException.
                FSharpChoice<a, b, c>.Choice1Of3 succeeded = (FSharpChoice<a, b, c>.Choice1Of3)compResult;
                // The success value is dropped when the compensation fails or is cancelled. In
                // those cases f is never called, and only g runs.
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(compensationFailed.Item);
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    f.Invoke(succeeded.Item);
                }
            }
        }

        /// <summary>
        /// The three continuation objects each capture compResult and all three callbacks.
        /// Whichever way the compensation ends (completion, exception or cancellation), its handler
        /// still has the computation's original outcome. The final null is the F# None option, so
        /// no explicit token is given and the default async cancellation token applies.
        /// </summary>
        internal static void StartCompensatedAsync<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<c, Unit> onCancel) where b : Exception
        {
            FSharpAsync.StartWithContinuations<Unit>(compensation, new AsyncClosures.ChoiceSuccessHandler<a, b, c>(compResult, onSuccess, onError, onCancel), new AsyncClosures.ChoiceExceptionHandler<a, b, c>(compResult, onSuccess, onError, onCancel), new AsyncClosures.ChoiceCancellationHandler<a, b, c>(compResult, onSuccess, onError, onCancel), null);
        }

        /// <summary>
        /// The returned function's argument tuple has the continuation shape F# uses for
        /// asynchronous primitives. The success continuation is typed to receive the whole
        /// FSharpResult&lt;PackageCommit, Exception&gt;. The computation, compensation and ct are
        /// only captured here. Nothing runs until the returned function is invoked.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<FSharpResult<PackageCommit, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedWorkflow(FSharpAsync<FSharpResult<PackageCommit, Exception>> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return new AsyncClosures.ComputationStarter(computation, compensation, ct);
        }

        /// <summary>
        /// Each pairing of outcomes is handled exactly as in DispatchCompensatedResult. Both errors
        /// are combined only when the computation and the compensation both failed. A cancelled
        /// compensation always becomes "Unexpected cancellation." for g. The computation's outcome
        /// is forwarded only when the compensation completed normally.
        /// </summary>
        internal static void DispatchCompensatedOutcome<a, b, c, d, e>(FSharpChoice<a, b, c> compResult, FSharpChoice<Unit, d, e> compensationResult, FSharpFunc<a, Unit> f, FSharpFunc<Exception, Unit> g, FSharpFunc<c, Unit> onCancel) where b : Exception where d : Exception where e : Exception
        {
            if (compResult is FSharpChoice<a, b, c>.Choice2Of3 failed)
            {
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    g.Invoke(failed.Item);
                }
            }
            else if (compResult is FSharpChoice<a, b, c>.Choice3Of3 cancelled)
            {
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(compensationFailed.Item);
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    onCancel.Invoke(cancelled.Item);
                }
            }
            else
            {
                FSharpChoice<a, b, c>.Choice1Of3 succeeded = (FSharpChoice<a, b, c>.Choice1Of3)compResult;
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(compensationFailed.Item);
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    f.Invoke(succeeded.Item);
                }
            }
        }

        /// <summary>
        /// Has the same shape as StartCompensatedAsync but uses a different set of continuation
        /// classes. Null again means no explicit cancellation token.
        /// </summary>
        internal static void StartUnitCompensatedAsync<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<c, Unit> onCancel) where b : Exception
        {
            FSharpAsync.StartWithContinuations<Unit>(compensation, new AsyncClosures.ChoiceUnitContinuation<a, b, c>(compResult, onSuccess, onError, onCancel), new AsyncClosures.ChoiceErrorContinuation<a, b, c>(compResult, onSuccess, onError, onCancel), new AsyncClosures.ChoiceCancelContinuation<a, b, c>(compResult, onSuccess, onError, onCancel), null);
        }

        /// <summary>
        /// Here the computation yields Unit, so the success continuation receives Unit rather than
        /// a result value. The returned function captures computation, compensation and ct and does
        /// nothing until invoked.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateUnitCompensatedWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return new AsyncClosures.UnitCompensatedWorkflow(computation, compensation, ct);
        }

        /// <summary>
        /// Uses the same decision table as the other two Dispatch methods. A failed compensation
        /// alone goes to g, and is aggregated only with a computation failure. A cancelled
        /// compensation is wrapped as "Unexpected cancellation.".
        /// </summary>
        internal static void DispatchCompensatedValue<a, b, c, d, e>(FSharpChoice<a, b, c> compResult, FSharpChoice<Unit, d, e> compensationResult, FSharpFunc<a, Unit> f, FSharpFunc<Exception, Unit> g, FSharpFunc<c, Unit> onCancel) where b : Exception where d : Exception where e : Exception
        {
            if (compResult is FSharpChoice<a, b, c>.Choice2Of3 failed)
            {
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    g.Invoke(failed.Item);
                }
            }
            else if (compResult is FSharpChoice<a, b, c>.Choice3Of3 cancelled)
            {
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(compensationFailed.Item);
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    onCancel.Invoke(cancelled.Item);
                }
            }
            else
            {
                FSharpChoice<a, b, c>.Choice1Of3 succeeded = (FSharpChoice<a, b, c>.Choice1Of3)compResult;
                if (compensationResult is FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed)
                {
                    g.Invoke(compensationFailed.Item);
                }
                else if (compensationResult is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
                {
                    g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    f.Invoke(succeeded.Item);
                }
            }
        }

        /// <summary>
        /// The three continuations again capture compResult and all callbacks. Passing null as the
        /// token option leaves cancellation to the default async token.
        /// </summary>
        internal static void StartCompensatedResultAsync<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<c, Unit> onCancel) where b : Exception
        {
            FSharpAsync.StartWithContinuations<Unit>(compensation, new AsyncClosures.ChoiceOkHandler<a, b, c>(compResult, onSuccess, onError, onCancel), new AsyncClosures.ChoiceErrorHandler<a, b, c>(compResult, onSuccess, onError, onCancel), new AsyncClosures.ChoiceCancelHandler<a, b, c>(compResult, onSuccess, onError, onCancel), null);
        }

        /// <summary>
        /// The signature is identical to CreateUnitCompensatedWorkflow, but it returns a different
        /// closure type. Callers pick between the two by method name, not by types.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateResultCompensatedWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return new AsyncClosures.CompensatedStarter(computation, compensation, ct);
        }
    }
}
