/*
 * Builds the F# async continuations that send feature telemetry: current pending events go through
 * a collection workflow, and leftovers kept in a TelemetryStore go one by one. Each class is a
 * closure that captures the values it needs. The FSharpRef cells for the send counters, the
 * collection id, the leftovers-due flag and the remaining events are handed from closure to
 * closure, so all of them read and write the same cell. SendLeftoversAsync clears the due flag,
 * takes leftovers from the store and runs SendLeftoverAsync for each one in turn.
 * SendLeftoverAsync adds an ending event when ProcessEnding.tell yields one, then runs FlushLoop
 * under SendLeftoverWithRecovery, whose HandleLeftoverSendFailure sets the flag again and
 * schedules recovery. Smaller closures handle HTTP responses: they check the status, read and log
 * an error body, and update the send counters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Net.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Services;
using FeatureTelemetry = Vallavan.Services.FeatureTelemetry;

namespace Telemetry
{
  internal static partial class AsyncCompensation
  {
    /// <summary>
    /// Runs a wrapped computation under try-with and sends any exception to the shared
    /// AsyncCompensation.ErrorHandlers.Instance handler. The option that handler returns decides
    /// whether the error is recovered or passed on to the caller.
    /// </summary>
    [Serializable]
    internal sealed class ComputationWithErrorHandler : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerNonUserCode]
      internal ComputationWithErrorHandler(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        // The activation context carries the continuations, so a successful result flows on
        // unchanged and only exceptions reach the handler.
        return AsyncPrimitives.TryWith(ctxt, computation, AsyncCompensation.ErrorHandlers.Instance);
      }
    }
    /// <summary>
    /// Continuation that takes the response body text, once it has been read, and writes it to the
    /// log at Error level. It returns an empty async, so the chain ends after logging.
    /// </summary>
    [Serializable]
    internal sealed class ResponseErrorLogger : FSharpFunc<string, FSharpAsync<Unit>>
    {
      public ILogger logger;
      [DebuggerNonUserCode]
      internal ResponseErrorLogger(ILogger logger)
      {
        this.logger = logger;
      }
      public override FSharpAsync<Unit> Invoke(string errorStr)
      {
        // The body is passed as a structured property, so an empty body is still logged, with an
        // empty Error value.
        logger.Error("Telemetry service response error:{Error}", errorStr);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Joins the read of the response body to ResponseErrorLogger. Bind starts the computation,
    /// then hands its string result to the logger. If reading fails, the logger is not called and
    /// the exception travels up.
    /// </summary>
    [Serializable]
    internal sealed class LogResponseErrorAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public ILogger logger;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<string> computation;
      [DebuggerNonUserCode]
      internal LogResponseErrorAsync(ILogger logger, FSharpAsync<string> computation)
      {
        this.logger = logger;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<string, FSharpAsync<Unit>>)new ResponseErrorLogger(logger));
      }
    }
    /// <summary>
    /// Builds the step that reads Content as a string and then logs it as an error. Invoke only
    /// creates the async; nothing is logged until the returned async is run.
    /// </summary>
    [Serializable]
    internal sealed class ReadResponseContent : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public ILogger logger;
      public HttpResponseMessage response;
      [DebuggerNonUserCode]
      internal ReadResponseContent(ILogger logger, HttpResponseMessage response)
      {
        this.logger = logger;
        this.response = response;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // ReadAsStringAsync starts its task at this call, when Invoke runs. AwaitTask only waits
        // on that task inside the async.
        FSharpAsync<string> computation = FSharpAsync.AwaitTask(response.Content.ReadAsStringAsync());
        return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new LogResponseErrorAsync(logger, computation));
      }
    }
    /// <summary>
    /// Status check as an async step. EnsureSuccessStatusCode throws HttpRequestException for a
    /// status outside 200–299, which stops the chain and goes to any surrounding try-with. On
    /// success the step yields an empty async.
    /// </summary>
    [Serializable]
    internal sealed class EnsureSuccessResponse : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public HttpResponseMessage response;
      [DebuggerNonUserCode]
      internal EnsureSuccessResponse(HttpResponseMessage response)
      {
        this.response = response;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        response.EnsureSuccessStatusCode();
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Success step after a send: it lowers the shared attempt counter and logs how many events
    /// went out in which collection.
    /// </summary>
    [Serializable]
    internal sealed class LogSentEvents : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public ILogger logger;
      /// <summary>
      /// These two cells are shared with the other closures built from the same FSharpRef objects,
      /// not copied.
      /// </summary>
      public FSharpRef<int> sendAttemptCount;
      public FSharpRef<Ulid> collectionId;
      public ImmutableArray<FeatureTelemetry.TelemetryEvent> eventsToCollect;
      [DebuggerNonUserCode]
      internal LogSentEvents(ILogger logger, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, ImmutableArray<FeatureTelemetry.TelemetryEvent> eventsToCollect)
      {
        this.logger = logger;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.eventsToCollect = eventsToCollect;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Works on the shared cell, so every closure holding the same FSharpRef sees the new
        // value. For example, an attempt counter at 1 drops to 0 after one completed send.
        sendAttemptCount.contents--;
        // The collection id is read from its cell when logging, so the log shows the value last
        // stored there, not the value at construction.
        logger.Debug("{Descriptor:l} sent {Count} telemetry events in collection {CollectionId}", "FeatureTelemetryCollector", eventsToCollect.Length, collectionId.contents);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Adds exactly one to the shared send counter cell each time it runs.
    /// </summary>
    [Serializable]
    internal sealed class IncrementSendCount : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FSharpRef<int> sendCount;
      [DebuggerNonUserCode]
      internal IncrementSendCount(FSharpRef<int> sendCount)
      {
        this.sendCount = sendCount;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        sendCount.contents++;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Continuation that drops the just-sent events from pending. It runs only after the send
    /// computation has finished without throwing.
    /// </summary>
    [Serializable]
    internal sealed class RemoveCollectedEvents : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FeatureTelemetry.PendingTelemetry pending;
      public ImmutableArray<FeatureTelemetry.TelemetryEvent> eventsToCollect;
      [DebuggerNonUserCode]
      internal RemoveCollectedEvents(FeatureTelemetry.PendingTelemetry pending, ImmutableArray<FeatureTelemetry.TelemetryEvent> eventsToCollect)
      {
        this.pending = pending;
        this.eventsToCollect = eventsToCollect;
      }
      public override FSharpAsync<Unit> Invoke(Unit _arg8)
      {
        // Passes the same ImmutableArray that was given to the collection workflow. Events added
        // to pending after this array was taken are not part of it.
        this.pending.Remove(eventsToCollect);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Binds the send computation to RemoveCollectedEvents. Bind runs the send first and calls the
    /// removal only on success, so a send that throws leaves the events in pending.
    /// </summary>
    [Serializable]
    internal sealed class RemoveCollectedEventsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public FeatureTelemetry.PendingTelemetry pending;
      public ImmutableArray<FeatureTelemetry.TelemetryEvent> eventsToCollect;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerNonUserCode]
      internal RemoveCollectedEventsAsync(FeatureTelemetry.PendingTelemetry pending, ImmutableArray<FeatureTelemetry.TelemetryEvent> eventsToCollect, FSharpAsync<Unit> computation)
      {
        this.pending = pending;
        this.eventsToCollect = eventsToCollect;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<Unit, FSharpAsync<Unit>>)new RemoveCollectedEvents(pending, eventsToCollect));
      }
    }
    /// <summary>
    /// Starts one collection for a batch of pending events. It builds the send with
    /// Analysis.AsyncWorkflows.CollectTelemetryAsync, then wraps it so the batch is removed from
    /// pending afterwards.
    /// </summary>
    [Serializable]
    internal sealed class SendCollectedEventsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.FeatureTelemetryCollector @this;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ILogger logger;
      public FeatureTelemetry.PendingTelemetry pending;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.UsageCounts counts;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> sendCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> sendAttemptCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<Ulid> collectionId;
      public ImmutableArray<FeatureTelemetry.TelemetryEvent> eventsToCollect;
      public bool logging;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.FeatureTelemetryCollector this0;
      internal SendCollectedEventsAsync(FeatureTelemetry.FeatureTelemetryCollector @this, ILogger logger, FeatureTelemetry.PendingTelemetry pending, FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, ImmutableArray<FeatureTelemetry.TelemetryEvent> eventsToCollect, bool logging, FeatureTelemetry.FeatureTelemetryCollector this0)
      {
        this.@this = @this;
        this.logger = logger;
        this.pending = pending;
        this.counts = counts;
        this.sendCount = sendCount;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.eventsToCollect = eventsToCollect;
        this.logging = logging;
        this.this0 = this0;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // The batch goes to the workflow through this0.collectionOf, while eventsToCollect itself
        // is kept for the removal step. The counter and id cells are passed by reference, so
        // updates made inside the workflow are seen by the other closures.
        FSharpAsync<Unit> computation = Analysis.AsyncWorkflows.CollectTelemetryAsync(@this, logger, pending, counts, sendCount, sendAttemptCount, collectionId, this0.collectionOf(eventsToCollect), logging);
        // Only the computation is created here; neither the send nor the removal runs until the
        // returned async is started.
        return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new RemoveCollectedEventsAsync(pending, eventsToCollect, computation));
      }
    }
    /// <summary>
    /// Entry point for sending every stored leftover. It holds the same cells as the other
    /// closures, so one pass can report back through leftoversDue.
    /// </summary>
    [Serializable]
    internal sealed class SendLeftoversAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.FeatureTelemetryCollector @this;
      public ILogger logger;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.PendingTelemetry pending;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.UsageCounts counts;
      public FeatureTelemetry.TelemetryStore store;
      public FSharpRef<bool> leftoversDue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> sendCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> sendAttemptCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<Ulid> collectionId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.FeatureTelemetryCollector this0;
      internal SendLeftoversAsync(FeatureTelemetry.FeatureTelemetryCollector @this, ILogger logger, FeatureTelemetry.PendingTelemetry pending, FeatureTelemetry.UsageCounts counts, FeatureTelemetry.TelemetryStore store, FSharpRef<bool> leftoversDue, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, FeatureTelemetry.FeatureTelemetryCollector this0)
      {
        this.@this = @this;
        this.logger = logger;
        this.pending = pending;
        this.counts = counts;
        this.store = store;
        this.leftoversDue = leftoversDue;
        this.sendCount = sendCount;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.this0 = this0;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // The flag is cleared before any send, and each failing leftover sets it again in
        // HandleLeftoverSendFailure. After the pass it is true whenever at least one send failed.
        // Example: with three leftovers where the second fails, the flag ends true even though the
        // third succeeds.
        leftoversDue.contents = false;
        // TakeLeftovers is called once, when Invoke runs, and not as each iteration starts.
        IEnumerable<FeatureTelemetry.TelemetryLeftover> source = store.TakeLeftovers();
        // For runs the body for each leftover in sequence and waits for each async to finish
        // before starting the next. An empty sequence finishes at once and leaves the flag false.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.For(source, (FSharpFunc<FeatureTelemetry.TelemetryLeftover, FSharpAsync<Unit>>)new SendLeftoverAsync(@this, logger, pending, counts, store, leftoversDue, sendCount, sendAttemptCount, collectionId, this0));
      }
    }
    /// <summary>
    /// Sends one leftover. It checks that telemetry may be sent, adds an ending event when one can
    /// be derived, then flushes the events with failure recovery.
    /// </summary>
    [Serializable]
    internal sealed class SendLeftoverAsync : FSharpFunc<FeatureTelemetry.TelemetryLeftover, FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.FeatureTelemetryCollector @this;
      public ILogger logger;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.PendingTelemetry pending;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.UsageCounts counts;
      public FeatureTelemetry.TelemetryStore store;
      public FSharpRef<bool> leftoversDue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> sendCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> sendAttemptCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<Ulid> collectionId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.FeatureTelemetryCollector this0;
      internal SendLeftoverAsync(FeatureTelemetry.FeatureTelemetryCollector @this, ILogger logger, FeatureTelemetry.PendingTelemetry pending, FeatureTelemetry.UsageCounts counts, FeatureTelemetry.TelemetryStore store, FSharpRef<bool> leftoversDue, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, FeatureTelemetry.FeatureTelemetryCollector this0)
      {
        this.@this = @this;
        this.logger = logger;
        this.pending = pending;
        this.counts = counts;
        this.store = store;
        this.leftoversDue = leftoversDue;
        this.sendCount = sendCount;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.this0 = this0;
      }
      public override FSharpAsync<Unit> Invoke(FeatureTelemetry.TelemetryLeftover leftover)
      {
        // Both conditions are read per leftover, so a change to either during the pass affects the
        // leftovers that follow. When the check fails, an empty async is returned with no send and
        // no recovery step.
        if (this0.context.IsTelemetryAllowed && !this0.isDisabledByServer)
        {
          FeatureTelemetry.TelemetryEvent[] array;
          try
          {
            // tell returns a value option. Tag 1 is ValueSome, which gives a one-element array;
            // ValueNone gives an empty array.
            FSharpValueOption<FeatureTelemetry.TelemetryEvent> fSharpValueOption = FeatureTelemetry.ProcessEnding.tell(leftover);
            array = ((fSharpValueOption.Tag != 1) ? Array.Empty<FeatureTelemetry.TelemetryEvent>() : new FeatureTelemetry.TelemetryEvent[1]
            {
              fSharpValueOption.Item
            });
          }
          catch (Exception)
          {
            // Any exception from tell is discarded, and the leftover is still sent, just without
            // an ending event.
            array = Array.Empty<FeatureTelemetry.TelemetryEvent>();
          }
          FeatureTelemetry.TelemetryEvent[] array2 = array;
          // Builds a new leftover with the extra event appended and false in the fifth position;
          // the other fields are copied. Append makes a new array: 4 stored events plus one ending
          // event give 5, with the ending event last.
          FeatureTelemetry.TelemetryLeftover telemetryLeftover = new FeatureTelemetry.TelemetryLeftover(leftover.versionText, leftover.schemaNumber, leftover.sourceInfo, ArrayModule.Append(leftover.eventList, array2), false, leftover.osProcessIdValue, leftover.startedAt, leftover.savedAt, leftover.endingMark);
          // The remaining cell starts as the full event list. It is shared by FlushLoop and the
          // failure handler, so the handler sees whatever value the cell holds when a failure
          // occurs.
          FSharpRef<FeatureTelemetry.TelemetryEvent[]> remaining = new FSharpRef<FeatureTelemetry.TelemetryEvent[]>(telemetryLeftover.eventList);
          // Delay defers running FlushLoop's Invoke until the async runs. An exception thrown
          // there is therefore caught by the try-with below rather than escaping from this method.
          FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay((FSharpFunc<Unit, FSharpAsync<Unit>>)new FlushLoop(@this, logger, pending, counts, sendCount, sendAttemptCount, collectionId, telemetryLeftover, remaining));
          // The rebuilt leftover goes to the recovery wrapper instead of the original, so the
          // recovery path gets the version that includes the ending event.
          return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new SendLeftoverWithRecovery(logger, store, leftoversDue, telemetryLeftover, remaining, computation));
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Exception handler for one leftover's send. It marks leftovers as due again, logs at Debug
    /// and always returns Some, so TryWith treats the exception as handled and does not rethrow it.
    /// </summary>
    [Serializable]
    internal sealed class HandleLeftoverSendFailure : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
      public ILogger logger;
      public FeatureTelemetry.TelemetryStore store;
      public FSharpRef<bool> leftoversDue;
      public FeatureTelemetry.TelemetryLeftover leftover;
      public FSharpRef<FeatureTelemetry.TelemetryEvent[]> remaining;
      [DebuggerNonUserCode]
      internal HandleLeftoverSendFailure(ILogger logger, FeatureTelemetry.TelemetryStore store, FSharpRef<bool> leftoversDue, FeatureTelemetry.TelemetryLeftover leftover, FSharpRef<FeatureTelemetry.TelemetryEvent[]> remaining)
      {
        this.logger = logger;
        this.store = store;
        this.leftoversDue = leftoversDue;
        this.leftover = leftover;
        this.remaining = remaining;
      }
      public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
      {
        leftoversDue.contents = true;
        // The evp value from sourceInfo fills the ProcessId slot. Only ex.Message is logged, not
        // the stack trace.
        this.logger.Debug("{Descriptor:l} could not send telemetry left by process {ProcessId}: {Error}", "FeatureTelemetryCollector", leftover.sourceInfo.evp, ex.Message);
        // Delay means PutBackLeftover's Invoke runs only when the recovery runs. It gets the
        // remaining cell, so it reads the value held there at that time.
        FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay((FSharpFunc<Unit, FSharpAsync<Unit>>)new PutBackLeftover(store, leftover, remaining));
        // Returning Some makes TryWith run this recovery instead of rethrowing. If the recovery
        // itself throws, this handler does not catch that exception.
        return FSharpOption<FSharpAsync<Unit>>.Some(AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new RecoverLeftover(logger, leftover, computation)));
      }
    }
    /// <summary>
    /// Wraps one leftover's flush so that any exception it throws goes to
    /// HandleLeftoverSendFailure, together with the same store, flag, leftover and remaining cell.
    /// </summary>
    [Serializable]
    internal sealed class SendLeftoverWithRecovery : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public ILogger logger;
      public FeatureTelemetry.TelemetryStore store;
      public FSharpRef<bool> leftoversDue;
      public FeatureTelemetry.TelemetryLeftover leftover;
      public FSharpRef<FeatureTelemetry.TelemetryEvent[]> remaining;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerNonUserCode]
      internal SendLeftoverWithRecovery(ILogger logger, FeatureTelemetry.TelemetryStore store, FSharpRef<bool> leftoversDue, FeatureTelemetry.TelemetryLeftover leftover, FSharpRef<FeatureTelemetry.TelemetryEvent[]> remaining, FSharpAsync<Unit> computation)
      {
        this.logger = logger;
        this.store = store;
        this.leftoversDue = leftoversDue;
        this.leftover = leftover;
        this.remaining = remaining;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.TryWith(ctxt, computation, (FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>)new HandleLeftoverSendFailure(logger, store, leftoversDue, leftover, remaining));
      }
    }
    [Serializable]
    internal sealed partial class FlushLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.FeatureTelemetryCollector @this;
      public ILogger logger;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.PendingTelemetry pending;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FeatureTelemetry.UsageCounts counts;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> sendCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> sendAttemptCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<Ulid> collectionId;
      /// <summary>
      /// The leftover whose events are flushed, including any ending event added by
      /// SendLeftoverAsync.
      /// </summary>
      public FeatureTelemetry.TelemetryLeftover leftover;
      /// <summary>
      /// The same cell that HandleLeftoverSendFailure receives, so both closures read and write one
      /// shared event array.
      /// </summary>
      public FSharpRef<FeatureTelemetry.TelemetryEvent[]> remaining;
      /// <summary>
      /// Receives the same counter and collection-id cells that SendLeftoverAsync received, so
      /// changes made by a leftover send reach every closure holding those cells.
      /// </summary>
      internal FlushLoop(FeatureTelemetry.FeatureTelemetryCollector @this, ILogger logger, FeatureTelemetry.PendingTelemetry pending, FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, FeatureTelemetry.TelemetryLeftover leftover, FSharpRef<FeatureTelemetry.TelemetryEvent[]> remaining)
      {
        this.@this = @this;
        this.logger = logger;
        this.pending = pending;
        this.counts = counts;
        this.sendCount = sendCount;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.leftover = leftover;
        this.remaining = remaining;
      }
    }
  }
}
