/*
 * Combines the outcome of an async computation with the outcome of a cleanup step run after it,
 * and routes the merged result to one of three callbacks. The Dispatch methods take both outcomes
 * as three-way choices (success, exception, cancellation). A failing or cancelled cleanup always
 * overrides the main outcome, and only a cleanup that succeeded lets the main success, failure or
 * cancellation through unchanged. The Run methods start the cleanup async with
 * FSharpAsync.StartWithContinuations, giving the main outcome and the three callbacks to each
 * continuation object they build. The Create methods package a computation, its cleanup and a
 * cancellation token into an object typed as a function over a tuple of success, error and cancel
 * callbacks, the shape FSharpAsync.FromContinuations accepts.
 */
using System;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

public static partial class WorkspaceTranslationScanner
{
    /// <summary>
    /// Calls at most one of f, g or onCancel, once. The cleanup outcome is checked first, so a
    /// cleanup problem is never hidden behind a main success or cancellation. Both outcomes' error
    /// types are constrained to Exception, so either failure can be passed to g or grouped with the
    /// other.
    /// </summary>
    internal static void DispatchCompensatedOutcome<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(FSharpChoice<TResult, TError, TCancel> outcome, FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationOutcome, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> f, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit> g, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      where TError : Exception
      where TCompensationError : Exception where TCompensationCancel : Exception
    {
      switch (compensationOutcome)
      {
        // Cleanup threw. If the main work also threw, both are kept: for a main IOException and a
        // cleanup InvalidOperationException, g receives an AggregateException whose
        // InnerExceptions are the IOException, then the InvalidOperationException. Otherwise the
        // cleanup exception goes to g by itself, and a main success value or cancellation is
        // dropped.
        case FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError:
          if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            g.Invoke(new AggregateException(new Exception[] { failed.Item, compensationError.Item }));
          else
            g.Invoke(compensationError.Item);
          return;
        // Cleanup was cancelled. This is reported through g, not onCancel, whatever the main
        // outcome was. Even a successful main result ends in g with an Exception whose message is
        // "Unexpected cancellation." and whose InnerException is the cancellation exception.
        case FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancel:
          g.Invoke(new Exception("Unexpected cancellation.", compensationCancel.Item));
          return;
      }
      // Reached only when the cleanup succeeded, so the main outcome is forwarded unchanged to its
      // matching callback.
      switch (outcome)
      {
        case FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded:
          f.Invoke(succeeded.Item);
          return;
        case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
          g.Invoke(failed.Item);
          return;
        case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
          onCancel.Invoke(cancelled.Item);
          return;
      }
    }

    /// <summary>
    /// StartWithContinuations begins running the cleanup on the calling thread. Each of the three
    /// continuation objects receives the same main outcome and callbacks, so whichever way the
    /// cleanup ends, the handler that runs has both outcomes. The null last argument supplies no
    /// token, so the async default cancellation token applies.
    /// </summary>
    internal static void RunCompensationWithContinuations<TResult, TError, TCancel>(FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      where TError : Exception => FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new WorkspaceTranslationScanner.CompensatedSuccessContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new WorkspaceTranslationScanner.CompensatedFailureContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new WorkspaceTranslationScanner.CompensatedCancelContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);

    /// <summary>
    /// Builds the callback-taking function for a unit-returning computation with a cleanup step and
    /// token. Its type lets a caller supply the success, error and cancel continuations later as
    /// one tuple. This method only constructs and returns the object, passing the three values on
    /// as given.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> CreateUnitWorkflowRunner(
      FSharpAsync<Microsoft.FSharp.Core.Unit> computation,
      FSharpAsync<Microsoft.FSharp.Core.Unit> compensation,
      CancellationToken ct)
    {
      return new WorkspaceTranslationScanner.UnitWorkflowContinuations(computation, compensation, ct);
    }

    /// <summary>
    /// Applies the same rule as DispatchCompensatedOutcome. A cleanup failure or cancellation wins
    /// and reaches g, and only after a successful cleanup does the main outcome go to f, g or
    /// onCancel.
    /// </summary>
    internal static void DispatchCompensatedResult<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(FSharpChoice<TResult, TError, TCancel> outcome, FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationOutcome, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> f, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit> g, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      where TError : Exception
      where TCompensationError : Exception where TCompensationCancel : Exception
    {
      switch (compensationOutcome)
      {
        // With a main success and a cleanup exception, f is never called and g gets the cleanup
        // exception alone.
        case FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError:
          if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            g.Invoke(new AggregateException(new Exception[] { failed.Item, compensationError.Item }));
          else
            g.Invoke(compensationError.Item);
          return;
        case FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancel:
          g.Invoke(new Exception("Unexpected cancellation.", compensationCancel.Item));
          return;
      }
      switch (outcome)
      {
        case FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded:
          f.Invoke(succeeded.Item);
          return;
        case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
          g.Invoke(failed.Item);
          return;
        case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
          onCancel.Invoke(cancelled.Item);
          return;
      }
    }

    /// <summary>
    /// Uses the same start sequence as RunCompensationWithContinuations. Here
    /// CompensationSuccessHandler, CompensationFailureHandler and CancelChoiceForwarder serve as
    /// the three continuations, each given the main outcome and all three callbacks.
    /// </summary>
    internal static void RunCompensationOutcome<TResult, TError, TCancel>(FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      where TError : Exception => FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new WorkspaceTranslationScanner.CompensationSuccessHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new WorkspaceTranslationScanner.CompensationFailureHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new WorkspaceTranslationScanner.CancelChoiceForwarder<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);

    /// <summary>
    /// Variant for computations whose result is an optional TranslationFileMetadata. The success
    /// callback in the tuple receives an FSharpOption, which may be None, rather than a metadata
    /// value.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<Microsoft.FSharp.Core.FSharpFunc<FSharpOption<TranslationFileMetadata>, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> CreateOptionalMetadataWorkflow(
      FSharpAsync<FSharpOption<TranslationFileMetadata>> computation,
      FSharpAsync<Microsoft.FSharp.Core.Unit> compensation,
      CancellationToken ct)
    {
      return new WorkspaceTranslationScanner.ComputationStarter(computation, compensation, ct);
    }

    /// <summary>
    /// Same merging rule again. A main failure paired with a cleanup failure is the only case that
    /// builds an AggregateException.
    /// </summary>
    internal static void DispatchCompensatedCompletion<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(FSharpChoice<TResult, TError, TCancel> outcome, FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationOutcome, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> f, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit> g, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      where TError : Exception
      where TCompensationError : Exception where TCompensationCancel : Exception
    {
      switch (compensationOutcome)
      {
        case FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError:
          if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            g.Invoke(new AggregateException(new Exception[] { failed.Item, compensationError.Item }));
          else
            g.Invoke(compensationError.Item);
          return;
        case FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancel:
          // A cancelled cleanup after a main failure also discards that main exception, so g sees
          // only the wrapping Exception.
          g.Invoke(new Exception("Unexpected cancellation.", compensationCancel.Item));
          return;
      }
      switch (outcome)
      {
        case FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded:
          f.Invoke(succeeded.Item);
          return;
        case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
          g.Invoke(failed.Item);
          return;
        case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
          onCancel.Invoke(cancelled.Item);
          return;
      }
    }

    /// <summary>
    /// Starts the cleanup with ChoiceResultHandler, ChoiceExceptionHandler and CancellationHandler
    /// as its success, exception and cancellation continuations, each built from the same outcome
    /// and callbacks.
    /// </summary>
    internal static void RunCompensatedContinuations<TResult, TError, TCancel>(FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      where TError : Exception => FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new WorkspaceTranslationScanner.ChoiceResultHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new WorkspaceTranslationScanner.ChoiceExceptionHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new WorkspaceTranslationScanner.CancellationHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);

    /// <summary>
    /// Wraps a computation producing a non-optional TranslationFileMetadata. The tuple's third
    /// element accepts an OperationCanceledException.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<Microsoft.FSharp.Core.FSharpFunc<TranslationFileMetadata, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> CreateMetadataWorkflow(
      FSharpAsync<TranslationFileMetadata> computation,
      FSharpAsync<Microsoft.FSharp.Core.Unit> compensation,
      CancellationToken ct)
    {
      return new WorkspaceTranslationScanner.MetadataWorkflowContinuations(computation, compensation, ct);
    }

    /// <summary>
    /// Same dispatch rule for the report callbacks. The callback chosen depends only on which case
    /// each outcome holds; the result value itself is never inspected, only passed to f.
    /// </summary>
    internal static void DispatchCompensatedReport<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(FSharpChoice<TResult, TError, TCancel> outcome, FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> compensationOutcome, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> f, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit> g, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      where TError : Exception
      where TCompensationError : Exception where TCompensationCancel : Exception
    {
      switch (compensationOutcome)
      {
        case FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError:
          if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            g.Invoke(new AggregateException(new Exception[] { failed.Item, compensationError.Item }));
          else
            g.Invoke(compensationError.Item);
          return;
        case FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancel:
          g.Invoke(new Exception("Unexpected cancellation.", compensationCancel.Item));
          return;
      }
      switch (outcome)
      {
        case FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded:
          f.Invoke(succeeded.Item);
          return;
        case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
          g.Invoke(failed.Item);
          return;
        case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
          onCancel.Invoke(cancelled.Item);
          return;
      }
    }

    /// <summary>
    /// Starts the cleanup for the report path with ChoiceSuccessContinuation,
    /// ChoiceExceptionContinuation and ChoiceCancelContinuation2. The null last argument again
    /// leaves cancellation to the default token.
    /// </summary>
    internal static void RunCompensatedReport<TResult, TError, TCancel>(FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onSuccess, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      where TError : Exception => FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(compensation, new WorkspaceTranslationScanner.ChoiceSuccessContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new WorkspaceTranslationScanner.ChoiceExceptionContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), new WorkspaceTranslationScanner.ChoiceCancelContinuation2<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel), null);

    /// <summary>
    /// Has the same signature as CreateMetadataWorkflow, but returns a MetadataStarter built from
    /// the computation, cleanup and token.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<Microsoft.FSharp.Core.FSharpFunc<TranslationFileMetadata, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> CreateMetadataRunner(
      FSharpAsync<TranslationFileMetadata> computation,
      FSharpAsync<Microsoft.FSharp.Core.Unit> compensation,
      CancellationToken ct)
    {
      return new WorkspaceTranslationScanner.MetadataStarter(computation, compensation, ct);
    }
}
