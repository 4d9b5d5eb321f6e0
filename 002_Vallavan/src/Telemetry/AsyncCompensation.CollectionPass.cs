/*
 * Builds one collection pass of feature telemetry as a chain of F# async closures. The pass first
 * checks consent: without it, unconsented data is discarded; with it, usage counts that are due
 * become a summary event. It then flushes stored leftovers when the leftoversDue cell is set, and
 * finally sends pending events. CollectionPass binds to LeftoversSendStep, which binds to
 * SendPendingStep; that step either sends one ping or walks the pending batches through
 * SendBatch2. Every step gets the same collector, pending queue, counts and FSharpRef cells, so a
 * value written into a cell by one step is seen by later steps. The Bind*, Return* and Success*
 * classes only sequence computations and finish with unit, and FinishAndReply saves state, closes
 * the store on a final pass and replies with the interval.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Analysis;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Services.FeatureTelemetry;

namespace Telemetry
{
    internal static partial class AsyncCompensation
    {
        /// <summary>
        /// First step of a pass. It captures all state for the chain and hands it on to
        /// LeftoversSendStep when the chain reaches it.
        /// </summary>
        [Serializable]
        internal sealed class CollectionPass : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// The owning collector. Its context gives the consent check, and the later steps read
            /// its isDisabledByServer and serviceRequestedCollectionInterval.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FeatureTelemetryCollector @this;

            public ILogger logger;

            public PendingTelemetry pending;

            public UsageCounts counts;

            public TelemetryStore store;

            /// <summary>
            /// A reference cell rather than a bool, so LeftoversSendStep reads whatever it holds
            /// when that step runs, not its value at construction.
            /// </summary>
            public FSharpRef<bool> leftoversDue;

            /// <summary>
            /// This cell and the two below are not read in this class. They are only passed down to
            /// the send workflows, which share the same cells.
            /// </summary>
            public FSharpRef<int> sendCount;

            public FSharpRef<int> sendAttemptCount;

            public FSharpRef<Ulid> collectionId;

            /// <summary>
            /// When true, a summary is taken even if counts.IsDue would say no, so counts gathered
            /// up to a final pass still reach the pending queue.
            /// </summary>
            public bool final;
            internal CollectionPass(FeatureTelemetryCollector @this, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, FSharpRef<bool> leftoversDue, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, bool final)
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
              this.final = final;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Read once, so that IsDue and Summary judge the same instant.
                DateTimeOffset now = DateTimeOffset.Now;
                FSharpAsync<Unit> first;
                // Without consent, nothing is summarised. Unconsented pending events are dropped
                // and every count is cleared, so those counts never feed a later summary.
                if (!@this.context.IsTelemetryAllowed)
                {
                    pending.DropUnconsented();
                    counts.counts.Clear();
                    first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else if (final || counts.IsDue(now))
                {
                    // Summary is a value option; it may be empty even when counts are due, and
                    // then nothing is queued.
                    FSharpValueOption<TelemetryEvent> summary = counts.Summary(now);
                    // Counts are cleared only when a summary was queued. Without one they stay and
                    // are tried again on a later pass.
                    if (summary.IsSome)
                    {
                        TelemetryEvent count = summary.Item;
                        // The summary is not sent here; it goes into the pending queue, which
                        // SendPendingStep later reads from.
                        pending.Add(count, true);
                        counts.counts.Clear();
                    }

                    // All branches do their work synchronously above, so each yields only an empty
                    // async to bind the rest of the chain to.
                    first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                FSharpAsync<Unit> second = first;
                // Delay defers building LeftoversSendStep's work until the chain reaches it, so
                // leftoversDue is read after the consent and counts work above, not when this pass
                // is created.
                FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LeftoversSendStep(@this, logger, pending, counts, store, leftoversDue, sendCount, sendAttemptCount, collectionId));
                FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ReturnDeferred(rest);
                // BindDeferred runs the empty first computation, then ReturnDeferred hands over
                // the delayed rest, which runs in the same async context.
                return AsyncPrimitives.MakeAsync<Unit>(new BindDeferred(second, continuation));
            }
        }

        /// <summary>
        /// Continuation that ignores the unit result of the earlier step and returns a computation
        /// built beforehand.
        /// </summary>
        [Serializable]
        internal sealed class ReturnDeferred : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ReturnDeferred(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Runs computation1 in the caller's activation and passes its unit result to part2. The
        /// async that part2 returns then runs in that same activation.
        /// </summary>
        [Serializable]
        internal sealed class BindDeferred : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [DebuggerNonUserCode]
            internal BindDeferred(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Same shape as ReturnDeferred. LeftoversSendStep uses it to continue with SendPendingStep
        /// after the optional flush.
        /// </summary>
        [Serializable]
        internal sealed class ReturnAfterLeftovers : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ReturnAfterLeftovers(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Same shape as BindDeferred, used to sequence the leftovers flush before SendPendingStep.
        /// </summary>
        [Serializable]
        internal sealed class BindAfterLeftovers : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [DebuggerNonUserCode]
            internal BindAfterLeftovers(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation1, part2);
            }
        }

        [Serializable]
        internal sealed partial class LeftoversSendStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// The same collector instance that CollectionPass held, passed on unchanged.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FeatureTelemetryCollector @this;

            public ILogger logger;

            public PendingTelemetry pending;

            public UsageCounts counts;

            public TelemetryStore store;

            /// <summary>
            /// Only this step reads the flag. SendPendingStep is built without it.
            /// </summary>
            public FSharpRef<bool> leftoversDue;

            public FSharpRef<int> sendCount;

            public FSharpRef<int> sendAttemptCount;

            public FSharpRef<Ulid> collectionId;
            internal LeftoversSendStep(FeatureTelemetryCollector @this, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, FSharpRef<bool> leftoversDue, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId)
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
            }

            /// <summary>
            /// Flushes the telemetry store only if leftoversDue holds true when this step runs.
            /// Either way, it then continues with SendPendingStep.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> first;
                if (leftoversDue.contents)
                {
                    // The flush gets the store and every shared cell. It is wrapped in
                    // BindSuccessContinuation so the chain resumes with a plain unit once the
                    // flush completes.
                    FSharpAsync<Unit> second = AsyncWorkflows.FlushTelemetryStoreAsync(@this, logger, pending, counts, store, leftoversDue, sendCount, sendAttemptCount, collectionId, null);
                    first = AsyncPrimitives.MakeAsync<Unit>(new BindSuccessContinuation(second));
                }
                else
                {
                    // No flush is due, so an empty async keeps the same bind shape as the flush
                    // path.
                    first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                FSharpAsync<Unit> computation = first;
                // SendPendingStep gets neither the store nor leftoversDue, so from here on it
                // works from the pending queue alone.
                FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SendPendingStep(@this, logger, pending, counts, sendCount, sendAttemptCount, collectionId));
                FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ReturnAfterLeftovers(rest);
                return AsyncPrimitives.MakeAsync<Unit>(new BindAfterLeftovers(computation, continuation));
            }
        }

        /// <summary>
        /// Completes the current activation with unit (null is F# unit). It holds no state, so the
        /// single shared Instance serves every use.
        /// </summary>
        [Serializable]
        internal sealed class SuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal SuccessContinuation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly SuccessContinuation Instance = new SuccessContinuation();
        }

        /// <summary>
        /// Ignores its unit argument and returns an async that just completes through
        /// SuccessContinuation.
        /// </summary>
        [Serializable]
        internal sealed class ReturnSuccessContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal ReturnSuccessContinuation()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg15)
            {
                return AsyncPrimitives.MakeAsync<Unit>(SuccessContinuation.Instance);
            }

            internal static readonly ReturnSuccessContinuation Instance = new ReturnSuccessContinuation();
        }

        /// <summary>
        /// Runs the flush computation, then finishes with unit through ReturnSuccessContinuation.
        /// </summary>
        [Serializable]
        internal sealed class BindSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindSuccessContinuation(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, ReturnSuccessContinuation.Instance);
            }
        }

        [Serializable]
        internal sealed partial class SendPendingStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Same collector as in the earlier steps; its context is checked again below for
            /// consent.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FeatureTelemetryCollector @this;

            public ILogger logger;

            public PendingTelemetry pending;

            public UsageCounts counts;

            public FSharpRef<int> sendCount;

            public FSharpRef<int> sendAttemptCount;

            public FSharpRef<Ulid> collectionId;
            internal SendPendingStep(FeatureTelemetryCollector @this, ILogger logger, PendingTelemetry pending, UsageCounts counts, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId)
            {
              this.@this = @this;
              this.logger = logger;
              this.pending = pending;
              this.counts = counts;
              this.sendCount = sendCount;
              this.sendAttemptCount = sendAttemptCount;
              this.collectionId = collectionId;
            }

            /// <summary>
            /// Chooses one path in this order: a ping if one is pending, else all pending batches,
            /// else nothing.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpOption<TelemetryEvent> ping = pending.TryFindPing();
                // TryFindPing returns an F# option, where null is None. When a ping exists, only
                // that single event is sent and the step returns, so other pending events wait for
                // a later pass.
                if (ping != null)
                {
                    TelemetryEvent value = ping.Value;
                    // The ping travels alone in a one-element array, with the last flag false,
                    // unlike the batch path.
                    FSharpAsync<Unit> computation = AsyncWorkflows.CollectEventsAsync(@this, logger, pending, counts, sendCount, sendAttemptCount, collectionId, ImmutableArray.Create(value), false);
                    return AsyncPrimitives.MakeAsync<Unit>(new BindSuccessFinish(computation));
                }

                // For enumerates the batches and runs SendBatch2 on each in turn. Each batch's
                // send is awaited before the next one starts.
                if (pending.events.Count != 0)
                {
                    IEnumerable<ImmutableArray<TelemetryEvent>> batches = pending.Batches();
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.For<ImmutableArray<TelemetryEvent>>(batches, new SendBatch2(@this, logger, pending, counts, sendCount, sendAttemptCount, collectionId));
                }

                // Nothing is pending. The verbose line is logged only when telemetry is allowed,
                // and both branches end with an empty async.
                if (@this.context.IsTelemetryAllowed)
                {
                    logger.Verbose<string>("{Descriptor:l} does not have anything to send", "FeatureTelemetryCollector");
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Same role as SuccessContinuation: it completes with unit and is shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class SuccessFinish : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal SuccessFinish()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly SuccessFinish Instance = new SuccessFinish();
        }

        /// <summary>
        /// Ignores its argument and returns an async that completes through SuccessFinish.
        /// </summary>
        [Serializable]
        internal sealed class ReturnSuccessFinish : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal ReturnSuccessFinish()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg16)
            {
                return AsyncPrimitives.MakeAsync<Unit>(SuccessFinish.Instance);
            }

            internal static readonly ReturnSuccessFinish Instance = new ReturnSuccessFinish();
        }

        /// <summary>
        /// Runs the ping send, then finishes with unit through ReturnSuccessFinish.
        /// </summary>
        [Serializable]
        internal sealed class BindSuccessFinish : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindSuccessFinish(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, ReturnSuccessFinish.Instance);
            }
        }

        [Serializable]
        internal sealed partial class SendBatch2 : FSharpFunc<ImmutableArray<TelemetryEvent>, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FeatureTelemetryCollector @this;

            public ILogger logger;

            public PendingTelemetry pending;

            public UsageCounts counts;

            public FSharpRef<int> sendCount;

            public FSharpRef<int> sendAttemptCount;

            public FSharpRef<Ulid> collectionId;
            internal SendBatch2(FeatureTelemetryCollector @this, ILogger logger, PendingTelemetry pending, UsageCounts counts, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId)
            {
              this.@this = @this;
              this.logger = logger;
              this.pending = pending;
              this.counts = counts;
              this.sendCount = sendCount;
              this.sendAttemptCount = sendAttemptCount;
              this.collectionId = collectionId;
            }

            /// <summary>
            /// isDisabledByServer is read each time a batch comes up, not once for the loop. If the
            /// flag changes while earlier batches are sent, the later batches are skipped.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(ImmutableArray<TelemetryEvent> batch)
            {
                // A skipped batch is not sent, and the loop simply moves on to the next batch.
                if (@this.isDisabledByServer)
                {
                }
                else
                {
                    // The last flag is true for batches, unlike the single ping sent from
                    // SendPendingStep.
                    FSharpAsync<Unit> computation = AsyncWorkflows.CollectEventsAsync(@this, logger, pending, counts, sendCount, sendAttemptCount, collectionId, batch, true);
                    return AsyncPrimitives.MakeAsync<Unit>(new BindSuccessIdle(computation));
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Same role as SuccessContinuation: it completes with unit and is shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class SuccessIdle : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal SuccessIdle()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly SuccessIdle Instance = new SuccessIdle();
        }

        /// <summary>
        /// Ignores its argument and returns an async that completes through SuccessIdle.
        /// </summary>
        [Serializable]
        internal sealed class ReturnSuccessIdle : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal ReturnSuccessIdle()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg18)
            {
                return AsyncPrimitives.MakeAsync<Unit>(SuccessIdle.Instance);
            }

            internal static readonly ReturnSuccessIdle Instance = new ReturnSuccessIdle();
        }

        /// <summary>
        /// Runs one batch send, then finishes with unit through ReturnSuccessIdle, so the For loop
        /// can go on.
        /// </summary>
        [Serializable]
        internal sealed class BindSuccessIdle : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindSuccessIdle(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, ReturnSuccessIdle.Instance);
            }
        }

        /// <summary>
        /// Synchronous closing step of a pass. Unlike the steps above, it returns Unit rather than
        /// an async.
        /// </summary>
        [Serializable]
        internal sealed class FinishAndReply : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FeatureTelemetryCollector @this;

            public ILogger logger;

            public PendingTelemetry pending;

            public UsageCounts counts;

            public TelemetryStore store;

            /// <summary>
            /// A shared cell that is handed to SaveState as it stands.
            /// </summary>
            public FSharpRef<bool> tracked;

            public FSharpRef<FSharpValueOption<ProcessEndMark>> ending;

            /// <summary>
            /// Start time of the pass, handed to SaveState.
            /// </summary>
            public DateTimeOffset started;

            public bool final;

            /// <summary>
            /// Reply channel for the mailbox caller that asked for this pass. It receives an
            /// optional interval.
            /// </summary>
            public FSharpAsyncReplyChannel<FSharpOption<TimeSpan>> ch;
            internal FinishAndReply(FeatureTelemetryCollector @this, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, FSharpRef<bool> tracked, FSharpRef<FSharpValueOption<ProcessEndMark>> ending, DateTimeOffset started, bool final, FSharpAsyncReplyChannel<FSharpOption<TimeSpan>> ch)
            {
              this.@this = @this;
              this.logger = logger;
              this.pending = pending;
              this.counts = counts;
              this.store = store;
              this.tracked = tracked;
              this.ending = ending;
              this.started = started;
              this.final = final;
              this.ch = ch;
            }

            /// <summary>
            /// End of a pass. For a final pass the exit mark is set before SaveState runs, the store is
            /// closed only after SaveState has used it, and the reply always goes out last.
            /// </summary>
            public override Unit Invoke(Unit unitVar)
            {
                if (final)
                {
                    // The Exit mark must be in the ending cell before SaveState gets it, since SaveState takes
                    // this cell as an argument.
                    ending.contents = FSharpValueOption<ProcessEndMark>.NewValueSome(ProcessEndMark.Exit);
                }

                // SaveState runs on every pass, final or not, and it gets the store before any
                // close.
                AsyncWorkflows.SaveState(@this, logger, pending, counts, store, started, tracked, ending, null);
                if (final)
                {
                    // Only a final pass closes the store; after a non-final pass it stays open for
                    // later passes.
                    store.Close();
                }

                // Replies with the service-requested interval, which is an option and may be None.
                ch.Reply(@this.serviceRequestedCollectionInterval);
                // Null is F# unit.
                return null;
            }
        }

        /// <summary>
        /// Same shape as ReturnDeferred: it returns its stored computation and ignores the unit
        /// input.
        /// </summary>
        [Serializable]
        internal sealed class ReturnAfterFinish : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ReturnAfterFinish(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }
    }
}
