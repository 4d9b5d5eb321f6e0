/*
 * Runs an async computation, then a compensation step, and reduces both outcomes to exactly one
 * success, error or cancellation callback. It also builds the delayed async bodies that send
 * telemetry. These share FSharpRef cells for send counts and the collection id with their caller,
 * so updates made while sending stay visible afterwards.
 */
using System;
using System.Collections.Immutable;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Services.FeatureTelemetry;
using Telemetry;

namespace Analysis;

internal static partial class AsyncWorkflows
{
    /// <summary>
    /// Choice1Of3 is the result, Choice2Of3 the error and Choice3Of3 the cancellation. A failed or
    /// cancelled compensation overrides a main success or cancellation. For example, outcome
    /// Choice1Of3 5 with compensation Choice2Of3 ex calls onError(ex), never onSuccess(5).
    /// </summary>
    internal static void CombineChoiceOutcomes<TResult, TError, TCancel, TCompError, TCompCancel>(
        FSharpChoice<TResult, TError, TCancel> outcome,
        FSharpChoice<Unit, TCompError, TCompCancel> compensationOutcome,
        FSharpFunc<TResult, Unit> onSuccess,
        FSharpFunc<Exception, Unit> onError,
        FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
        where TCompError : Exception
        where TCompCancel : Exception
    {
        if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
        {
            // When both fail, the main error comes first in the AggregateException. A cancelled
            // compensation is turned into an error with the cancellation as its inner exception. A
            // successful compensation passes the original error through unchanged.
            if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 bothFailed)
                onError.Invoke(new AggregateException(new Exception[] { failed.Item, bothFailed.Item }));
            else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 cancelledAfterFailure)
                onError.Invoke(new Exception("Unexpected cancellation.", cancelledAfterFailure.Item));
            else
                onError.Invoke(failed.Item);
        }
        else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
            onError.Invoke(compensationFailed.Item);
        else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
            onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
        else if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled)
            onCancel.Invoke(cancelled.Item);
        else
            onSuccess.Invoke(((FSharpChoice<TResult, TError, TCancel>.Choice1Of3)outcome).Item);
    }

    /// <summary>
    /// compResult is the finished outcome of the main computation. Each completion object carries
    /// it, so whichever way the compensation ends, that ending can be combined with it.
    /// </summary>
    internal static void StartCompensated<TResult, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception
    {
        // The final null is the F# None option, so the compensation runs under the default
        // cancellation token.
        FSharpAsync.StartWithContinuations<Unit>(
            compensation,
            new AsyncCompensation.ChoiceResultCompletion<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
            new AsyncCompensation.ExceptionCompletion<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
            new AsyncCompensation.CancellationCompletion<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
            null);
    }

    /// <summary>
    /// The returned function takes the success, error and cancellation continuations as one tuple,
    /// the shape Async.FromContinuations expects.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> BuildContinuations(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
    {
        return new AsyncCompensation.StartWithCompensation(computation, compensation, ct);
    }

    internal static FSharpAsync<Unit> CollectTelemetryAsync(FeatureTelemetryCollector collector, ILogger logger, PendingTelemetry pending, UsageCounts counts, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, TelemetryCollection telemetry, bool logging)
    {
        // Delay defers building the send loop until the async is started, and each start runs a
        // fresh body.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncCompensation.PendingSendLoop(logger, pending, counts, sendCount, sendAttemptCount, collectionId, telemetry, logging, collector));
    }

    internal static FSharpAsync<Unit> CollectEventsAsync(FeatureTelemetryCollector collector, ILogger logger, PendingTelemetry pending, UsageCounts counts, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, ImmutableArray<TelemetryEvent> eventsToCollect, bool logging)
    {
        // eventsToCollect is an immutable array, so events added elsewhere after this call are not
        // part of this send.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncCompensation.SendCollectedEventsAsync(collector, logger, pending, counts, sendCount, sendAttemptCount, collectionId, eventsToCollect, logging, collector));
    }

    internal static FSharpAsync<Unit> FlushTelemetryStoreAsync(FeatureTelemetryCollector collector, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, FSharpRef<bool> leftoversDue, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, Unit unitVar0)
    {
        // leftoversDue is passed as a ref cell, so the body can read and change a flag the caller
        // also holds.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncCompensation.SendLeftoversAsync(collector, logger, pending, counts, store, leftoversDue, sendCount, sendAttemptCount, collectionId, collector));
    }
}
