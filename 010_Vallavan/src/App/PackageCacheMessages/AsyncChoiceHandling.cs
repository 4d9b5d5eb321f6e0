/*
 * Merges the outcome of an async computation with the outcome of a compensation step that runs
 * once that outcome exists, so the caller gets exactly one callback. HandleChoices takes both
 * three-way results and picks success, error or cancel. StartWithCompensation starts the
 * compensation and gives continuation objects the stored computation result together with the
 * three callbacks. CreateCompensatedWorkflow packages a settings computation, its compensation and
 * a token into a function that takes the three callbacks.
 */
using Vallavan.FileSystem;
using Vallavan.Workspace;
using System;
using System.Collections.Frozen;
using System.Threading;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
namespace App.PackageCacheMessages
{
    internal static class AsyncChoiceHandling
    {
        /// <summary>
        /// In both arguments Choice1Of3 is success, Choice2Of3 an exception and Choice3Of3 a
        /// cancellation. onSuccess runs only when both succeed, and onCancel only when the
        /// computation was cancelled and the compensation succeeded. A compensation cancellation
        /// always becomes an error with the message "Unexpected cancellation." and the cancel value
        /// as inner exception.
        /// </summary>
        internal static void HandleChoices<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(
          global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> computationResult,
          global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationResult,
          global::Microsoft.FSharp.Core.FSharpFunc<TResult,
            global::Microsoft.FSharp.Core.Unit> onSuccess,
          global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception,
            global::Microsoft.FSharp.Core.Unit> onError,
          global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> onCancel)
          where TError : global::System.Exception where TCompensationError : global::System.Exception where TCompensationCancel : global::System.Exception
        {
            if (computationResult is
              global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice2Of3 computationFailed)
            {
                if (compensationResult is
                  global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit,
                    TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
                {
                    // Both failures are kept: the AggregateException lists the computation error
                    // first and the compensation error second.
                    onError.Invoke(new global::System.AggregateException(computationFailed.Item, compensationFailed.Item));
                }
                else if (compensationResult is
                  global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit,
                    TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
                {
                    // The computation's own error is dropped here, and only the compensation's
                    // cancellation is reported.
                    onError.Invoke(new global::System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    onError.Invoke(computationFailed.Item);
                }
            }
            else if (computationResult is
              global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice3Of3 computationCancelled)
            {
                if (compensationResult is
                  global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit,
                    TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
                {
                    // A failed compensation turns the cancellation into an error, and the
                    // computation's cancel value is not passed on.
                    onError.Invoke(compensationFailed.Item);
                }
                else if (compensationResult is
                  global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit,
                    TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
                {
                    onError.Invoke(new global::System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    onCancel.Invoke(computationCancelled.Item);
                }
            }
            else
            {
                // Anything that is neither Choice2Of3 nor Choice3Of3 is taken to be Choice1Of3,
                // the success case.
                global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice1Of3 computationSucceeded =
                  (global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel>.Choice1Of3)computationResult;

                if (compensationResult is
                  global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit,
                    TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
                {
                    // A successful computation still ends in onError when its compensation fails.
                    onError.Invoke(compensationFailed.Item);
                }
                else if (compensationResult is
                  global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit,
                    TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
                {
                    onError.Invoke(new global::System.Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    onSuccess.Invoke(computationSucceeded.Item);
                }
            }
        }

        internal static void StartWithCompensation<TResult, TError, TCancel>(
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation,
          global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult,
          global::Microsoft.FSharp.Core.FSharpFunc<TResult, global::Microsoft.FSharp.Core.Unit> onSuccess,
          global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError,
          global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> onCancel) where TError : global::System.Exception
        {
            // Each way the compensation can end (success, exception, cancellation) gets its own
            // continuation object, which carries the stored computation result and all three
            // callbacks. The final null is an absent cancellation-token option, so the default
            // async token applies.
            Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<
              Microsoft.FSharp.Core.Unit>(compensation,
                new global::PackageCacheAsync.SettingsLoaderClosures.UnitCompletionContinuation<TResult, TError, TCancel>(compResult,
                  onSuccess, onError, onCancel),
                new global::PackageCacheAsync.SettingsLoaderClosures.ExceptionContinuation<TResult, TError, TCancel>(compResult,
                  onSuccess, onError, onCancel),
                new global::PackageCacheAsync.SettingsLoaderClosures.CancelledContinuation<TResult, TError, TCancel>(compResult,
                  onSuccess, onError, onCancel), null);
        }

        internal static global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.VsCodeSettings,
          global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception,
            global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException,
              global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Core.Unit> CreateCompensatedWorkflow(
          global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.VsCodeSettings> computation,
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::System.Threading.CancellationToken ct)
        {
            // The returned function takes a tuple of success, error and cancel callbacks, the
            // shape Async.FromContinuations hands out. The computation, the compensation and the
            // token go to its constructor.
            return new global::PackageCacheAsync.SettingsLoaderClosures.StartWithContinuationsHandler(computation, compensation, ct);
        }
    }
}
