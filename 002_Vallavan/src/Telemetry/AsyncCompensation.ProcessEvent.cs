/*
 * Builds the asynchronous work that records one feature-telemetry event, and the guarded send
 * step, as function objects over the F# async primitives. ProcessEventWork.Invoke either tallies a
 * counted event or chains a workspace and symbol pseudonym lookup ahead of EnqueueTelemetryEvent.
 * The two steps pass their results through shared FSharpRef cells, so the lookup must run first.
 * SendTelemetryWorkflow wraps GuardedSendWorkflow in SendRetryGuard, whose SendFailureHandler
 * absorbs every exception, so a failed or disabled send ends quietly. FlushWithFinalizer attaches
 * FinishAndReply as a finally step around a flush computation.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.Basis.Crypto;
using Vallavan.Index.Symbol;
using Vallavan.Services.FeatureTelemetry;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Telemetry
{
    internal static partial class AsyncCompensation
    {
        internal sealed partial class ProcessEventWork : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Decides, per event, between tallying and queueing. The returned async does the
            /// queueing work only when it is run, except that the workspace pseudonym is looked up
            /// immediately during this call.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // When the server has disabled collection, nothing is counted or queued, and an
                // async that does nothing is returned.
                if (@this.isDisabledByServer)
                {
                    return DefaultAsyncBuilder.Zero();
                }

                // Events whose eus is absent and whose euo is counted never enter the pending
                // queue; they are only tallied by name with the current local time.
                if (payload.eus.IsValueNone && payload.euo.IsCounted)
                {
                    if (@this.context.IsTelemetryAllowed)
                    {
                        counts.Add(payload.Name, DateTimeOffset.Now);
                        return DefaultAsyncBuilder.Zero();
                    }
                    // Without consent, every tally is cleared and the pending queue is asked to
                    // drop unconsented entries, so withdrawing consent discards what was gathered
                    // rather than keeping it.
                    counts.counts.Clear();
                    pending.DropUnconsented();
                    return DefaultAsyncBuilder.Zero();
                }

                // These cells start empty and are shared: the workspace lookup below and
                // ResolveSymbolObject write them, and EnqueueTelemetryEvent reads them later. An
                // event with no workspace or no match is therefore queued with ValueNone.
                var pseudoWorkspaceId = new FSharpRef<FSharpValueOption<string>>(FSharpValueOption<string>.ValueNone);
                var pseudoObject = new FSharpRef<FSharpValueOption<TelemetryObject>>(FSharpValueOption<TelemetryObject>.ValueNone);

                FSharpAsync<Unit> resolveReferences;
                // eup is an F# option, whose None is represented as null, hence the null test
                // instead of IsNone.
                FSharpOption<Ulid> workspaceIdOption = payload.eup;
                if (workspaceIdOption == null)
                {
                    resolveReferences = DefaultAsyncBuilder.Zero();
                }
                else
                {
                    Ulid workspaceId = workspaceIdOption.Value;
                    // The source reference is looked up now, not when the async runs. Only the
                    // pseudonymized descriptor is stored, and an unknown workspace leaves the cell
                    // empty.
                    FSharpValueOption<WorkspaceSourceRef> sourceRef =
                        @this.context.TryFindSourceRef(WorkspaceId.NewWorkspaceId(workspaceId));
                    if (sourceRef.IsValueSome)
                    {
                        pseudoWorkspaceId.contents =
                            FSharpValueOption<string>.NewValueSome(Pseudonymizer.transformLocal(sourceRef.Item.Descriptor));
                    }
                    // resolveWorkspace does nothing, but the chain still runs it before the symbol
                    // lookup. That lookup is built with Delay, so TryFindSymbols is called only
                    // when the async runs.
                    FSharpAsync<Unit> resolveWorkspace = DefaultAsyncBuilder.Zero();
                    FSharpAsync<Unit> resolveSymbol =
                        DefaultAsyncBuilder.Delay<Unit>(new ResolveSymbolObject(@this, payload, pseudoObject, workspaceId));
                    resolveReferences = AsyncPrimitives.MakeAsync<Unit>(
                        new BindSequenceAlt(resolveWorkspace, new SequenceTailAlt(resolveSymbol)));
                }

                // Binding resolveReferences before enqueue guarantees both cells hold their final
                // values when the event is built; reversing the order would queue events without
                // pseudonyms.
                FSharpAsync<Unit> enqueue = DefaultAsyncBuilder.Delay<Unit>(
                    new EnqueueTelemetryEvent(@this, pending, collectionId, payload, pseudoWorkspaceId, pseudoObject));
                return AsyncPrimitives.MakeAsync<Unit>(new BindSequence(resolveReferences, new SequenceTail(enqueue)));
            }
        }

        /// <summary>
        /// Continuation that ignores the unit result of the previous step and hands back a fixed
        /// next computation; every call returns the same async instance.
        /// </summary>
        [Serializable]
        internal sealed class SequenceTail : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            internal SequenceTail(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Async body that runs computation1 and, once it completes, continues with the async part2
        /// returns. An exception or cancellation in computation1 takes the context's error or
        /// cancel path, so part2 is not called.
        /// </summary>
        [Serializable]
        internal sealed class BindSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            internal BindSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Behaves exactly like SequenceTail; here it is the tail of the workspace and symbol
        /// lookup chain.
        /// </summary>
        [Serializable]
        internal sealed class SequenceTailAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            internal SequenceTailAlt(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Same sequencing as BindSequence, used to run resolveWorkspace before resolveSymbol.
        /// </summary>
        [Serializable]
        internal sealed class BindSequenceAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            internal BindSequenceAlt(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Delayed body that fills pseudoObject from the symbol index of one workspace, or leaves
        /// it empty.
        /// </summary>
        [Serializable]
        internal sealed class ResolveSymbolObject : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector @this;
            public FeatureTelemetryPayload payload;
            public FSharpRef<FSharpValueOption<TelemetryObject>> pseudoObject;
            public Ulid workspaceId;
            internal ResolveSymbolObject(FeatureTelemetryCollector @this, FeatureTelemetryPayload payload, FSharpRef<FSharpValueOption<TelemetryObject>> pseudoObject, Ulid workspaceId)
            {
              this.@this = @this;
              this.payload = payload;
              this.pseudoObject = pseudoObject;
              this.workspaceId = workspaceId;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // euq is a value option holding a symbol id. Without it, or without a symbol index
                // for the workspace, the cell stays ValueNone and nothing fails.
                FSharpValueOption<int> symbolId = payload.euq;
                if (!symbolId.IsValueSome)
                {
                    return DefaultAsyncBuilder.Zero();
                }

                FSharpValueOption<WorkspaceSymbolIndex> symbols =
                    @this.context.TryFindSymbols(WorkspaceId.NewWorkspaceId(workspaceId));
                if (!symbols.IsValueSome)
                {
                    return DefaultAsyncBuilder.Zero();
                }

                WorkspaceSymbolIndex index = symbols.Item;
                // The same symbol id selects both the name, which is pseudonymized with
                // transformLocalN, and the object, whose ObjectType is kept as is.
                string name = index.Name(symbolId.Item);
                pseudoObject.contents = FSharpValueOption<TelemetryObject>.NewValueSome(
                    new TelemetryObject(Pseudonymizer.transformLocalN(name, 7), index.Object(symbolId.Item).ObjectType));
                return DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Final step of ProcessEventWork: builds the queued event from the payload and the two
        /// pseudonym cells filled by the earlier steps.
        /// </summary>
        [Serializable]
        internal sealed class EnqueueTelemetryEvent : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector @this;
            public PendingTelemetry pending;
            public FSharpRef<Ulid> collectionId;
            public FeatureTelemetryPayload payload;
            public FSharpRef<FSharpValueOption<string>> pseudoWorkspaceId;
            public FSharpRef<FSharpValueOption<TelemetryObject>> pseudoObject;
            internal EnqueueTelemetryEvent(FeatureTelemetryCollector @this, PendingTelemetry pending, FSharpRef<Ulid> collectionId, FeatureTelemetryPayload payload, FSharpRef<FSharpValueOption<string>> pseudoWorkspaceId, FSharpRef<FSharpValueOption<TelemetryObject>> pseudoObject)
            {
              this.@this = @this;
              this.pending = pending;
              this.collectionId = collectionId;
              this.payload = payload;
              this.pseudoWorkspaceId = pseudoWorkspaceId;
              this.pseudoObject = pseudoObject;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // A null eur becomes ValueNone, so the event carries either real data or an
                // explicit absence, never a null inside ValueSome.
                object data = payload.eur;
                FSharpValueOption<object> dataOption = data == null
                    ? FSharpValueOption<object>.ValueNone
                    : FSharpValueOption<object>.NewValueSome(data);

                var queueEntry = new TelemetryEvent(
                    payload.eun,
                    payload.Name,
                    pseudoWorkspaceId.contents,
                    pseudoObject.contents,
                    dataOption);
                // Consent is read again here, at run time, so it can differ from the check made in
                // ProcessEventWork; the flag travels with the entry into PendingTelemetry.
                pending.Add(queueEntry, @this.context.IsTelemetryAllowed);
                // collectionId is a shared cell. Replacing it after each enqueued event means
                // every closure holding the same cell, including the send workflows, sees a fresh
                // Ulid.
                collectionId.contents = Ulid.NewUlid();
                return DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Async body that runs computation and then FinishAndReply, whether computation finishes
        /// or throws. All the flush state, including the reply channel, is handed to that
        /// finalizer.
        /// </summary>
        [Serializable]
        internal sealed class FlushWithFinalizer : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FeatureTelemetryCollector @this;
            public ILogger logger;
            public PendingTelemetry pending;
            public UsageCounts counts;
            public TelemetryStore store;
            public FSharpRef<bool> tracked;
            public FSharpRef<FSharpValueOption<ProcessEndMark>> ending;
            public DateTimeOffset started;
            public bool final;
            public FSharpAsyncReplyChannel<FSharpOption<TimeSpan>> replyChannel;
            public FSharpAsync<Unit> computation;
            internal FlushWithFinalizer(FeatureTelemetryCollector @this, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, FSharpRef<bool> tracked, FSharpRef<FSharpValueOption<ProcessEndMark>> ending, DateTimeOffset started, bool final, FSharpAsyncReplyChannel<FSharpOption<TimeSpan>> replyChannel, FSharpAsync<Unit> computation)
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
              this.replyChannel = replyChannel;
              this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryFinally<Unit>(
                    ctxt,
                    computation,
                    new FinishAndReply(@this, logger, pending, counts, store, tracked, ending, started, final, replyChannel));
            }
        }

        /// <summary>
        /// Handler for exceptions from a guarded send. It always returns Some of an empty async, so
        /// every exception is absorbed and the surrounding workflow completes normally.
        /// </summary>
        [Serializable]
        internal sealed class SendFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public FeatureTelemetryCollector @this;
            public ILogger logger;
            public FSharpRef<int> sendAttemptCount;
            internal SendFailureHandler(FeatureTelemetryCollector @this, ILogger logger, FSharpRef<int> sendAttemptCount)
            {
              this.@this = @this;
              this.logger = logger;
              this.sendAttemptCount = sendAttemptCount;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
            {
                // Failures are logged only with consent, outside a potential end-user environment,
                // and while sendAttemptCount is at most 3. This handler reads the count but does
                // not change it.
                if (@this.context.IsTelemetryAllowed && !PrismEnv.IsPotentialEndUserEnvironment)
                {
                    if (sendAttemptCount.contents <= 3)
                    {
                        // At Verbose level the exception itself is attached; otherwise only the
                        // descriptor and attempt number are written, at Error level in both cases.
                        // The :l format writes the descriptor string without quotes.
                        if (logger.IsEnabled(LogEventLevel.Verbose))
                        {
                            logger.Error(ex, "{Descriptor:l} failed to send telemetry - attempt #{Count}",
                                "FeatureTelemetryCollector", sendAttemptCount.contents);
                        }
                        else
                        {
                            logger.Error("{Descriptor:l} failed to send telemetry - attempt #{Count}",
                                "FeatureTelemetryCollector", sendAttemptCount.contents);
                        }
                    }
                }
                return FSharpOption<FSharpAsync<Unit>>.Some(DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Async body that runs computation under TryWith with SendFailureHandler, so any exception
        /// from the send becomes a normal completion.
        /// </summary>
        [Serializable]
        internal sealed class SendRetryGuard : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FeatureTelemetryCollector @this;
            public ILogger logger;
            public FSharpRef<int> sendAttemptCount;
            public FSharpAsync<Unit> computation;
            internal SendRetryGuard(FeatureTelemetryCollector @this, ILogger logger, FSharpRef<int> sendAttemptCount, FSharpAsync<Unit> computation)
            {
              this.@this = @this;
              this.logger = logger;
              this.sendAttemptCount = sendAttemptCount;
              this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(
                    ctxt,
                    computation,
                    new SendFailureHandler(@this, logger, sendAttemptCount));
            }
        }

        /// <summary>
        /// Entry body for a send: it builds GuardedSendWorkflow with Delay inside SendRetryGuard.
        /// Because of the Delay, even the exception GuardedSendWorkflow throws for a
        /// server-disabled collector is raised within the TryWith and absorbed.
        /// </summary>
        [Serializable]
        internal sealed class SendTelemetryWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector @this;
            public ILogger logger;
            public PendingTelemetry pending;
            public UsageCounts counts;
            public TelemetryStore store;
            public FSharpRef<bool> leftoversDue;
            public FSharpRef<int> sendCount;
            public FSharpRef<int> sendAttemptCount;
            public FSharpRef<Ulid> collectionId;
            public bool final;
            internal SendTelemetryWorkflow(FeatureTelemetryCollector @this, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, FSharpRef<bool> leftoversDue, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, bool final)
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
                FSharpAsync<Unit> guardedSend = DefaultAsyncBuilder.Delay<Unit>(
                    new GuardedSendWorkflow(@this, logger, pending, counts, store, leftoversDue, sendCount, sendAttemptCount, collectionId, final));
                return AsyncPrimitives.MakeAsync<Unit>(new SendRetryGuard(@this, logger, sendAttemptCount, guardedSend));
            }
        }

        /// <summary>
        /// Continuation that discards the unit result and returns the prepared CollectionPass
        /// async.
        /// </summary>
        [Serializable]
        internal sealed class SendContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            internal SendContinuation(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Runs computation1, then the async its part2 returns; used to put the empty serverCheck
        /// step before CollectionPass.
        /// </summary>
        [Serializable]
        internal sealed class BindSendContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            internal BindSendContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Body run inside SendRetryGuard. It refuses to send when the server has disabled
        /// collection, and otherwise runs CollectionPass with the shared send state.
        /// </summary>
        [Serializable]
        internal sealed class GuardedSendWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector @this;
            public ILogger logger;
            public PendingTelemetry pending;
            public UsageCounts counts;
            public TelemetryStore store;
            public FSharpRef<bool> leftoversDue;
            public FSharpRef<int> sendCount;
            public FSharpRef<int> sendAttemptCount;
            public FSharpRef<Ulid> collectionId;
            public bool final;
            internal GuardedSendWorkflow(FeatureTelemetryCollector @this, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, FSharpRef<bool> leftoversDue, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<Ulid> collectionId, bool final)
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
                if (@this.isDisabledByServer)
                {
                    // The throw reaches SendFailureHandler, which may log it as a failed send and
                    // then completes the workflow without running CollectionPass.
                    throw new Exception("Telemetry collection disabled by telemetry service");
                }

                FSharpAsync<Unit> serverCheck = DefaultAsyncBuilder.Zero();
                // CollectionPass is delayed, so it is built and run only after serverCheck
                // completes. The cells leftoversDue, sendCount, sendAttemptCount and collectionId
                // are passed through, so any change it makes to them is visible to other holders
                // of the same cells.
                FSharpAsync<Unit> collectionPass = DefaultAsyncBuilder.Delay<Unit>(
                    new CollectionPass(@this, logger, pending, counts, store, leftoversDue, sendCount, sendAttemptCount, collectionId, final));
                return AsyncPrimitives.MakeAsync<Unit>(
                    new BindSendContinuation(serverCheck, new SendContinuation(collectionPass)));
            }
        }
    }
}
