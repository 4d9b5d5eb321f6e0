/*
 * Runs the telemetry collector's message loop and its batched flush of leftover events, built from
 * F# async function objects. ReceiveLoop waits on the mailbox, ReceiveMessage binds the received
 * message to MessageHandler, and MessageHandler dispatches on the message tag to record an event,
 * flush, save state, mark tracking or dispose. The flush path repeats SendBatch while HasRemaining
 * holds, sending up to 200 events per step; ConsumeBatch trims them from the shared remaining
 * array only after the send completes. The objects share mutable FSharpRef cells, so counters, the
 * collection id, the end mark and the remaining events written by one step are seen by every later
 * step holding the same cell. Exception handlers log a dropped event or a lost leftover and let
 * the workflow carry on.
 */
using System.Collections.Immutable;

namespace Telemetry
{
    internal static partial class AsyncCompensation
    {
        internal sealed partial class FlushLoop : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Builds the flush loop as an F# async while-loop. HasRemaining is the condition and a
            /// delayed SendBatch is the body, and both read the same remaining cell that
            /// ConsumeBatch shrinks.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Delay matters here: SendBatch.Invoke runs again on every iteration. Each pass
                // therefore cuts its batch from the current contents of remaining, not from a
                // snapshot taken when the loop was built.
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> body = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SendBatch(@this, logger, pending, counts, sendCount,
                    sendAttemptCount, collectionId, leftover, remaining));
                // The condition is checked before each pass, including the first, so an empty
                // remaining array finishes the loop with no send at all.
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.While(new HasRemaining(remaining), body);
            }
        }

        /// <summary>
        /// Loop condition for the flush: it reports whether any events are still waiting in the
        /// shared remaining cell.
        /// </summary>
        [System.Serializable]
        internal sealed class HasRemaining : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, bool>
        {
            /// <summary>
            /// This is the same FSharpRef cell that SendBatch reads and ConsumeBatch rewrites, so
            /// the condition sees each trim as soon as it happens.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal HasRemaining(Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining)
            {
                this.remaining = remaining;
            }

            public override bool Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // True while at least one event is left. After ConsumeBatch skips the final
                // partial batch, the array is empty and this returns false.
                return remaining.contents.Length > 0;
            }
        }

        /// <summary>
        /// One pass of the flush loop. It takes the next batch from remaining, wraps it in a new
        /// TelemetryCollection and sends it through CollectTelemetryAsync. It then hands off to
        /// SendThenConsume so the batch is removed only after that send completes.
        /// </summary>
        [System.Serializable]
        internal sealed class SendBatch : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
            public Serilog.ILogger logger;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.FeatureTelemetry.UsageCounts counts;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpRef<int> sendCount;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId;
            /// <summary>
            /// Supplies the version text, schema number and source info stamped on every batch
            /// built from this leftover.
            /// </summary>
            public Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover;
            /// <summary>
            /// Holds the events not yet sent. This pass reads it, and ConsumeBatch replaces it with
            /// the unsent tail.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining;
            internal SendBatch(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, Microsoft.FSharp.Core.FSharpRef<int> sendCount, Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount, Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId, Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover, Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining)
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

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Takes at most 200 events from the front. For example, with 450 remaining, the
                // passes send 200, then 200, then 50. With 120 remaining, all 120 go in one batch.
                Vallavan.Services.FeatureTelemetry.TelemetryEvent[] batch =
                    Microsoft.FSharp.Collections.ArrayModule.Truncate<Vallavan.Services.FeatureTelemetry.TelemetryEvent>(200,
                        remaining.contents);
                // Each batch becomes its own TelemetryCollection with a new Ulid and an immutable
                // copy of the batch array. The literal and the trailing true are passed as given.
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Analysis.AsyncWorkflows.CollectTelemetryAsync(@this, logger, pending, counts, sendCount,
                    sendAttemptCount, collectionId,
                    new Vallavan.Services.FeatureTelemetry.TelemetryCollection(leftover.versionText, "al", leftover.schemaNumber, System.Ulid.NewUlid(), leftover.sourceInfo,
                        ImmutableArray.CreateRange<Vallavan.Services.FeatureTelemetry.TelemetryEvent>(batch)),
                    true);
                // The send is not awaited here. SendThenConsume binds it so that the trim of
                // remaining happens only once the send has finished.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new SendThenConsume(remaining, batch, computation));
            }
        }

        /// <summary>
        /// Continuation that runs after a batch has been sent. It drops the sent events from the
        /// front of the shared remaining array.
        /// </summary>
        [System.Serializable]
        internal sealed class ConsumeBatch : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            public Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining;

            /// <summary>
            /// The exact array sent in this pass. Only its length is used, to know how many events
            /// to skip.
            /// </summary>
            public Vallavan.Services.FeatureTelemetry.TelemetryEvent[] batch;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConsumeBatch(Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining,
                Vallavan.Services.FeatureTelemetry.TelemetryEvent[] batch)
            {
                this.remaining = remaining;
                this.batch = batch;
            }

            /// <summary>
            /// The parameter is the unit result of the send. The handler is reached only when the
            /// send completes without throwing.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit sent)
            {
                // Skips as many events as were sent. For example, 450 remaining and a batch of 200
                // leaves 250. This relies on remaining not having shrunk since SendBatch took the
                // batch from its front.
                remaining.contents =
                    Microsoft.FSharp.Collections.ArrayModule.Skip<Vallavan.Services.FeatureTelemetry.TelemetryEvent>(batch.Length, remaining.contents);
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Sequences one batch send with its trim. It binds the send computation to ConsumeBatch
        /// inside the current async activation.
        /// </summary>
        [System.Serializable]
        internal sealed class SendThenConsume : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            public Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining;

            public Vallavan.Services.FeatureTelemetry.TelemetryEvent[] batch;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SendThenConsume(Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining,
                Vallavan.Services.FeatureTelemetry.TelemetryEvent[] batch, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
            {
                this.remaining = remaining;
                this.batch = batch;
                this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Bind runs ConsumeBatch only on normal completion. If the send throws, the
                // exception goes to the activation's error path and remaining still includes the
                // failed batch.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, new ConsumeBatch(remaining, batch));
            }
        }

        /// <summary>
        /// Exception handler for leftover recovery. It logs that the events left by an earlier
        /// process were lost, then lets the surrounding workflow finish normally.
        /// </summary>
        [System.Serializable]
        internal sealed class LostLeftoverHandler : Microsoft.FSharp.Core.FSharpFunc<System.Exception,
            Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>
        {
            public Serilog.ILogger logger;
            public Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LostLeftoverHandler(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover)
            {
                this.logger = logger;
                this.leftover = leftover;
            }

            public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(System.Exception putBackError)
            {
                // The process id in the message is taken from the leftover's source info, which
                // ties the log entry to the process that wrote the leftover.
                Vallavan.Basis.Typex_ILogger.LogException(logger, putBackError, "{Descriptor:l} lost telemetry left by process {ProcessId}",
                    new object[] { "FeatureTelemetryCollector", leftover.sourceInfo.Id });
                // Returning Some marks the exception as handled. The recovery then completes with
                // unit instead of failing whatever awaits it.
                return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(
                    Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Wraps a leftover-handling computation in try/with, so any exception it raises is handled
        /// by LostLeftoverHandler.
        /// </summary>
        [System.Serializable]
        internal sealed class RecoverLeftover : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
            Microsoft.FSharp.Control.AsyncReturn>
        {
            public Serilog.ILogger logger;
            public Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal RecoverLeftover(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover,
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
            {
                this.logger = logger;
                this.leftover = leftover;
                this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // TryWith runs the computation in the current activation and routes any exception
                // it throws to LostLeftoverHandler.
                return Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation, new LostLeftoverHandler(logger, leftover));
            }
        }

        /// <summary>
        /// Writes the unsent part of a leftover back to the store. The result is a copy of the
        /// original leftover with its events replaced by whatever the remaining cell holds when
        /// this runs.
        /// </summary>
        [System.Serializable]
        internal sealed class PutBackLeftover : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            public Vallavan.Services.FeatureTelemetry.TelemetryStore store;
            public Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover;
            public Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal PutBackLeftover(Vallavan.Services.FeatureTelemetry.TelemetryStore store, Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover,
                Microsoft.FSharp.Core.FSharpRef<Vallavan.Services.FeatureTelemetry.TelemetryEvent[]> remaining)
            {
                this.store = store;
                this.leftover = leftover;
                this.remaining = remaining;
            }

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // All fields except the event array and the boolean are copied from the original
                // leftover. The array is the current remaining contents, which may be empty, and
                // the boolean is set to false. Because ConsumeBatch trims only after a successful
                // send, a batch whose send failed is still in remaining here.
                store.PutBack(new Vallavan.Services.FeatureTelemetry.TelemetryLeftover(leftover.versionText, leftover.schemaNumber, leftover.sourceInfo, remaining.contents, false,
                    leftover.osProcessIdValue, leftover.startedAt, leftover.savedAt, leftover.endingMark));
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Condition object that reports the collector's current usage.IsUsing value each time it
        /// is invoked.
        /// </summary>
        [System.Serializable]
        internal sealed class IsUsingPredicate : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, bool>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
            internal IsUsingPredicate(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this)
            {
              this.@this = @this;
            }

            public override bool Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Reads the flag live on every call, so any change made to usage between calls is
                // picked up.
                return this.@this.usage.IsUsing;
            }
        }

        /// <summary>
        /// Dispatches one mailbox message. Events are recorded, Collect starts a send, Save and
        /// Track update and save state, and Dispose persists state and closes the store. All the
        /// cells it holds are shared with ReceiveLoop and ReceiveMessage.
        /// </summary>
        [System.Serializable]
        internal sealed class MessageHandler : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage,
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;

            public Serilog.ILogger logger;

            public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;

            public Vallavan.Services.FeatureTelemetry.UsageCounts counts;

            public Vallavan.Services.FeatureTelemetry.TelemetryStore store;

            /// <summary>
            /// Shared flag handed to the send workflow on Collect. This handler never reads or
            /// writes it directly.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpRef<bool> leftoversDue;

            /// <summary>
            /// Set to true by the tag-3 message. It is included in every state save and passed to
            /// FlushWithFinalizer.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpRef<bool> tracked;

            /// <summary>
            /// Empty until a Save message arrives. After that it holds the process end mark, so
            /// every later state save includes it.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Services.FeatureTelemetry.ProcessEndMark>> ending;

            /// <summary>
            /// A value captured when the handler was built, not a shared cell. It is passed
            /// unchanged to every state save and to the finalizer.
            /// </summary>
            public System.DateTimeOffset started;

            public Microsoft.FSharp.Core.FSharpRef<int> sendCount;

            public Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount;

            public Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId;
            internal MessageHandler(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, Vallavan.Services.FeatureTelemetry.TelemetryStore store, Microsoft.FSharp.Core.FSharpRef<bool> leftoversDue, Microsoft.FSharp.Core.FSharpRef<bool> tracked, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Services.FeatureTelemetry.ProcessEndMark>> ending, System.DateTimeOffset started, Microsoft.FSharp.Core.FSharpRef<int> sendCount, Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount, Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId)
            {
              this.@this = @this;
              this.logger = logger;
              this.pending = pending;
              this.counts = counts;
              this.store = store;
              this.leftoversDue = leftoversDue;
              this.tracked = tracked;
              this.ending = ending;
              this.started = started;
              this.sendCount = sendCount;
              this.sendAttemptCount = sendAttemptCount;
              this.collectionId = collectionId;
            }

            /// <summary>
            /// Handles one message and returns the async work for it. Event and Collect return
            /// deferred work, while Save and the tag-3 message do their work before returning.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
                Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage message)
            {
                switch (message.Tag)
                {
                    // Any tag not matched by cases 1 to 4 lands here and is cast to Event. The
                    // cast throws if the message is some other case.
                    default:
                        Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Event e =
                            (Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Event)message;
                        Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload ev = e.item;
                        // Delay keeps ProcessEventWork from running until ProcessEventSafely
                        // executes it. Exceptions raised while handling the event are then inside
                        // the try/with rather than thrown here.
                        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> body =
                            Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ProcessEventWork(@this, pending, counts, collectionId, ev));
                        // A failure while processing one event is logged as a dropped event and
                        // does not fault the mailbox loop.
                        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new ProcessEventSafely(logger, ev, body));
                    // Flush request. It carries a final flag and a reply channel expecting an
                    // optional TimeSpan; this handler does not reply itself.
                    case 1:
                        Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Collect collect =
                            (Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Collect)message;
                        bool _final = collect._final;
                        Microsoft.FSharp.Control.FSharpAsyncReplyChannel<Microsoft.FSharp.Core.FSharpOption<System.TimeSpan>> collectReply = collect.item2;
                        // The send workflow gets the final flag and the shared counters,
                        // collection id and leftover flag, and it runs only when the returned
                        // async is executed.
                        body = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SendTelemetryWorkflow(@this, logger, pending, counts, store,
                            leftoversDue, sendCount, sendAttemptCount, collectionId, _final));
                        // FlushWithFinalizer receives the reply channel and the tracking and
                        // end-mark state along with the send body. What reply is sent, and when,
                        // is up to it.
                        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new FlushWithFinalizer(@this, logger, pending, counts, store,
                            tracked, ending, started, _final, collectReply, body));
                    // Save request. It records the end mark, saves state and replies to the
                    // caller.
                    case 2:
                        Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Save save =
                            (Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Save)message;
                        Vallavan.Services.FeatureTelemetry.ProcessEndMark endMark = save.item1;
                        Microsoft.FSharp.Control.FSharpAsyncReplyChannel<Microsoft.FSharp.Core.Unit> replyChannel = save.item2;
                        // The end mark is stored before saving, so the saved state already carries
                        // it.
                        ending.contents = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Services.FeatureTelemetry.ProcessEndMark>.NewValueSome(endMark);
                        // The save is called directly while the message is handled, so it finishes
                        // before the reply below.
                        Analysis.AsyncWorkflows.SaveTelemetryState(@this, logger, pending, counts, store, started, tracked, ending, null);
                        // The null argument is the F# unit value. Replying releases a caller
                        // waiting for the save to complete.
                        replyChannel.Reply(null);
                        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    // Tag 3 carries no payload. It marks the collector as tracked and saves state
                    // right away, with no reply.
                    case 3:
                        tracked.contents = true;
                        Analysis.AsyncWorkflows.SaveTelemetryState(@this, logger, pending, counts, store, started, tracked, ending, null);
                        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    // Dispose request. It marks the collector disposed, saves final state, closes
                    // the store and replies once the wrap-up step has run.
                    case 4:
                        Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Dispose dispose =
                            (Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Dispose)message;
                        replyChannel = dispose.item;
                        // The disposed flag is set before anything else in this case, ahead of the
                        // state save and store close.
                        this.@this.disposed = true;
                        // The store is passed to the save, and the save is called before
                        // store.Close() closes that store.
                        Analysis.AsyncWorkflows.SaveTelemetryState(@this, logger, pending, counts, store, started, tracked, ending, null);
                        store.Close();
                        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> wrapUp;
                        // Both branches complete at once. The only difference is the debug log
                        // line, written when telemetry is allowed.
                        if (this.@this.context.IsTelemetryAllowed)
                        {
                            logger.Debug<string>("{Descriptor:l} disposed", "FeatureTelemetryCollector");
                            wrapUp = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                        else
                        {
                            wrapUp = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                        // The reply is deferred in its own delayed step, so it is sent only after
                        // the wrap-up before it has run.
                        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> chained =
                            Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ReplyAndComplete(replyChannel));
                        // Binds the wrap-up to the deferred reply. The Dispose caller is answered
                        // only after state is saved and the store is closed.
                        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindStep(wrapUp, new ReturnAfterFinish(chained)));
                }
            }
        }

        /// <summary>
        /// Runs one receive step: it waits for the receive computation to yield a message, then
        /// hands that message to a new MessageHandler.
        /// </summary>
        [System.Serializable]
        internal sealed class ReceiveMessage : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
            Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;

            public Serilog.ILogger logger;

            public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;

            public Vallavan.Services.FeatureTelemetry.UsageCounts counts;

            public Vallavan.Services.FeatureTelemetry.TelemetryStore store;

            public Microsoft.FSharp.Core.FSharpRef<bool> leftoversDue;

            public Microsoft.FSharp.Core.FSharpRef<bool> tracked;

            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Services.FeatureTelemetry.ProcessEndMark>> ending;

            public System.DateTimeOffset started;

            public Microsoft.FSharp.Core.FSharpRef<int> sendCount;

            public Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount;

            public Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> computation;
            internal ReceiveMessage(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, Vallavan.Services.FeatureTelemetry.TelemetryStore store, Microsoft.FSharp.Core.FSharpRef<bool> leftoversDue, Microsoft.FSharp.Core.FSharpRef<bool> tracked, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Services.FeatureTelemetry.ProcessEndMark>> ending, System.DateTimeOffset started, Microsoft.FSharp.Core.FSharpRef<int> sendCount, Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount, Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId, Microsoft.FSharp.Control.FSharpAsync<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> computation)
            {
              this.@this = @this;
              this.logger = logger;
              this.pending = pending;
              this.counts = counts;
              this.store = store;
              this.leftoversDue = leftoversDue;
              this.tracked = tracked;
              this.ending = ending;
              this.started = started;
              this.sendCount = sendCount;
              this.sendAttemptCount = sendAttemptCount;
              this.collectionId = collectionId;
              this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Bind passes the received message to MessageHandler. The shared cells are
                // forwarded by reference, so its updates persist into later steps.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation,
                    new MessageHandler(@this, logger, pending, counts, store, leftoversDue, tracked, ending, started, sendCount, sendAttemptCount, collectionId));
            }
        }

        /// <summary>
        /// Builds one receive-and-handle step for the collector's mailbox, carrying the shared
        /// state cells into ReceiveMessage.
        /// </summary>
        [System.Serializable]
        internal sealed class ReceiveLoop : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;

            public Serilog.ILogger logger;

            /// <summary>
            /// The mailbox that messages are read from. Each invocation of this object issues one
            /// Receive on it.
            /// </summary>
            public Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox;

            public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;

            public Vallavan.Services.FeatureTelemetry.UsageCounts counts;

            public Vallavan.Services.FeatureTelemetry.TelemetryStore store;

            public Microsoft.FSharp.Core.FSharpRef<bool> leftoversDue;

            public Microsoft.FSharp.Core.FSharpRef<bool> tracked;

            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Services.FeatureTelemetry.ProcessEndMark>> ending;

            /// <summary>
            /// The start time is held by value and copied into each ReceiveMessage and
            /// MessageHandler built from this object.
            /// </summary>
            public System.DateTimeOffset started;

            public Microsoft.FSharp.Core.FSharpRef<int> sendCount;

            public Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount;

            public Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId;
            internal ReceiveLoop(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, Serilog.ILogger logger, Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, Vallavan.Services.FeatureTelemetry.TelemetryStore store, Microsoft.FSharp.Core.FSharpRef<bool> leftoversDue, Microsoft.FSharp.Core.FSharpRef<bool> tracked, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Services.FeatureTelemetry.ProcessEndMark>> ending, System.DateTimeOffset started, Microsoft.FSharp.Core.FSharpRef<int> sendCount, Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount, Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId)
            {
              this.@this = @this;
              this.logger = logger;
              this.inbox = inbox;
              this.pending = pending;
              this.counts = counts;
              this.store = store;
              this.leftoversDue = leftoversDue;
              this.tracked = tracked;
              this.ending = ending;
              this.started = started;
              this.sendCount = sendCount;
              this.sendAttemptCount = sendAttemptCount;
              this.collectionId = collectionId;
            }

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Passing null gives Receive no explicit timeout, so the mailbox's default timeout
                // applies.
                Microsoft.FSharp.Control.FSharpAsync<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> computation =
                    inbox.Receive((Microsoft.FSharp.Core.FSharpOption<int>)null);
                // Starts no work yet. The receive is awaited only when the returned async runs
                // ReceiveMessage.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new ReceiveMessage(@this, logger, pending, counts, store,
                    leftoversDue, tracked, ending, started, sendCount, sendAttemptCount, collectionId, computation));
            }
        }

        /// <summary>
        /// Exception handler for a single event. It logs the event that failed together with the
        /// exception and lets processing continue.
        /// </summary>
        [System.Serializable]
        internal sealed class DroppedEventHandler : Microsoft.FSharp.Core.FSharpFunc<System.Exception,
            Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>
        {
            public Serilog.ILogger logger;
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload ev;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DroppedEventHandler(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload ev)
            {
                this.logger = logger;
                this.ev = ev;
            }

            public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(System.Exception ex)
            {
                // The failing payload itself is logged as a structured property, so the entry
                // shows which event was lost.
                Vallavan.Basis.Typex_ILogger.LogException(logger, ex, "{Descriptor:l} dropped event {Event}",
                    new object[] { "FeatureTelemetryCollector", ev });
                // Returning Some treats the exception as handled, so the message handler completes
                // normally and the mailbox keeps receiving.
                return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(
                    Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Wraps the processing of one event in try/with, pairing the work with DroppedEventHandler
        /// for the same payload.
        /// </summary>
        [System.Serializable]
        internal sealed class ProcessEventSafely : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
            Microsoft.FSharp.Control.AsyncReturn>
        {
            public Serilog.ILogger logger;
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload ev;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ProcessEventSafely(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload ev,
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
            {
                this.logger = logger;
                this.ev = ev;
                this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // TryWith runs the delayed event work in the current activation and routes any
                // exception it throws to the dropped-event handler.
                return Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation, new DroppedEventHandler(logger, ev));
            }
        }

        [System.Serializable]
        internal sealed partial class ProcessEventWork : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Deferred work for one Event message. It holds the collector, the pending and count
            /// state, the shared collection id cell and the payload to record.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;

            public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;

            public Vallavan.Services.FeatureTelemetry.UsageCounts counts;

            public Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId;
            /// <summary>
            /// The payload taken from the Event message. DroppedEventHandler receives the same
            /// payload for logging if processing fails.
            /// </summary>
            public Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload payload;
            /// <summary>
            /// Captures the state references for one event. The collection id is held as the shared
            /// cell, so a change made elsewhere is seen when this work runs.
            /// </summary>
            internal ProcessEventWork(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId, Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload payload)
            {
              this.@this = @this;
              this.pending = pending;
              this.counts = counts;
              this.collectionId = collectionId;
              this.payload = payload;
            }
        }
    }
}
