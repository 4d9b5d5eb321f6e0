using System;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using static GraphServerAsync.ClientStatics;

namespace App.Comparison;

/// <summary>
/// Continuation plumbing of the graph client's requests: a computation whose compensation (the
/// release of the response stream) runs before any of its outcomes reaches the caller.
/// </summary>
internal static class AsyncContinuationHelpers
{
    /// <summary>The start function for FSharpAsync.FromContinuations: runs the computation under ct, the compensation before each handler.</summary>
    internal static FSharpFunc<Tuple<FSharpFunc<GraphNodePath, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedComputation(
        FSharpAsync<GraphNodePath> computation, FSharpAsync<Unit> compensation, CancellationToken ct) =>
        new NodePathStartWithContinuations(computation, compensation, ct);

    /// <summary>Runs the compensation (not cancellable), then hands the outcome to its handler.</summary>
    internal static void RunWithCompensation<T, TError, TCancel>(
        FSharpAsync<Unit> compensation, FSharpChoice<T, TError, TCancel> outcome,
        FSharpFunc<T, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
    {
        FSharpAsync.StartWithContinuations(compensation,
            new CompletionDispatchOk<T, TError, TCancel>(outcome, onNext, onError, onCancel),
            new CompletionDispatchError<T, TError, TCancel>(outcome, onNext, onError, onCancel),
            new CompletionDispatchCancel<T, TError, TCancel>(outcome, onNext, onError, onCancel),
            FSharpOption<CancellationToken>.Some(CancellationToken.None));
    }

    /// <summary>
    /// After a clean compensation the outcome goes to its own handler. A compensation that threw
    /// reports its exception, together with the outcome's error if there was one; a cancelled
    /// compensation reports a cancellation.
    /// </summary>
    internal static void ResolveChoiceOutcomes<TSuccess, TError, TCancel, TCompError, TCompCancel>(
        FSharpChoice<TSuccess, TError, TCancel> outcome, FSharpChoice<Unit, TCompError, TCompCancel> compensation,
        FSharpFunc<TSuccess, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
        where TCompError : Exception
        where TCompCancel : Exception
    {
        switch (compensation)
        {
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 { Item: var cleanupError }:
                onError.Invoke(outcome is FSharpChoice<TSuccess, TError, TCancel>.Choice2Of3 { Item: var error }
                    ? new AggregateException(error, cleanupError)
                    : cleanupError);
                return;
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 { Item: var cleanupCancel }:
                if (outcome is FSharpChoice<TSuccess, TError, TCancel>.Choice3Of3 { Item: var cancel }) onCancel.Invoke(cancel);
                else if (cleanupCancel is TCancel asCancel) onCancel.Invoke(asCancel);
                else onError.Invoke(cleanupCancel);
                return;
        }
        switch (outcome)
        {
            case FSharpChoice<TSuccess, TError, TCancel>.Choice1Of3 { Item: var value }:
                onSuccess.Invoke(value);
                break;
            case FSharpChoice<TSuccess, TError, TCancel>.Choice2Of3 { Item: var error }:
                onError.Invoke(error);
                break;
            case FSharpChoice<TSuccess, TError, TCancel>.Choice3Of3 { Item: var cancel }:
                onCancel.Invoke(cancel);
                break;
        }
    }

    /// <summary>Whether a traversal step at depth is kept: every depth when no maximum is given, else up to the maximum.</summary>
    internal static bool IsWithinDepth(FSharpOption<int> maxDepth, int depth) =>
        maxDepth is null || depth <= maxDepth.Value;
}
