/*
 * Buffers telemetry events and drives their collection through a mailbox agent. Messages published
 * on the feature telemetry messenger reach the collector's Receive, which posts them to the agent.
 * Save, track, collect and shutdown requests go into that same mailbox. PendingTelemetry holds the
 * queued events, tells ping events apart from the rest, and drops events by id once they have been
 * sent. The collector also exposes its disable flag, its requested collection interval and its
 * last request time, and can build a sample collection from pseudonymized example names.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry
{
    [Serializable]
    public sealed partial class PendingTelemetry
    {
        internal int capacity;
        internal int batchSize;
        internal List<TelemetryEvent> events;

        /// <summary>
        /// An event counts as a ping only when its optional payload is present and is a
        /// TelemetryPing; a missing payload or any other payload type gives false.
        /// </summary>
        public static bool IsPing(TelemetryEvent ev)
        {
            FSharpValueOption<object> evo = ev.evo;
            return evo.IsSome && evo.Item is TelemetryPing;
        }

        /// <summary>
        /// Returns the first event in list order that the ping predicate accepts, or None when the
        /// list is empty or nothing matches.
        /// </summary>
        public FSharpOption<TelemetryEvent> TryFindPing()
        {
            var events = this.events;
            return SeqModule.TryFind<TelemetryEvent>(global::Telemetry.AsyncCompensation.PingPredicate.Instance, events);
        }

        /// <summary>
        /// Copies the events the non-ping predicate accepts into a new array, so later changes to
        /// the pending list do not affect the result.
        /// </summary>
        public TelemetryEvent[] Unsent()
        {
            var events = this.events;
            return SeqModule.ToArray<TelemetryEvent>(
                SeqModule.Filter<TelemetryEvent>(global::Telemetry.AsyncCompensation.NonPingPredicate.Instance, events));
        }

        public void Remove(ImmutableArray<TelemetryEvent> sent)
        {
            var events = this.events;
            // Sent ids go into a set so each pending event is checked in constant time instead of
            // by scanning the sent array; an empty sent array gives an empty set.
            var ids = new HashSet<Ulid>(SeqModule.Map<TelemetryEvent, Ulid>(global::Telemetry.AsyncCompensation.EventIdSelector.Instance, sent));
            // Removes in place every pending event for which the filter built over those ids
            // returns true.
            events.RemoveAll(new global::Telemetry.AsyncCompensation.AllowedEventFilter(ids).Invoke);
        }
    }

    [Serializable]
    public sealed partial class FeatureTelemetryCollector : IAsyncDisposable, IDisposable, IRecipient<FeatureTelemetryPrismMessage>
    {
        internal IFeatureTelemetryContext context;
        internal Vallavan.Basis.Cleanup.ResourceTracker<FeatureTelemetryCollector> usage;
        internal bool disposed;
        internal FSharpOption<TimeSpan> serviceRequestedCollectionInterval;
        internal FSharpOption<DateTimeOffset> lastServiceCollectionRequestTimestamp;
        internal bool isDisabledByServer;
        internal FSharpFunc<string, string> pseudonymize;
        internal FSharpMailboxProcessor<FeatureTelemetryCollectorMessage> agent;
        internal IDisposable onErrorSubscription;

        public static FeatureTelemetryCollector New(IFeatureTelemetryContext context, Serilog.ILogger logger)
        {
            // Registering with the default messenger subscribes the new collector, so published
            // FeatureTelemetryPrismMessage instances reach Receive.
            var collector = new FeatureTelemetryCollector(context, logger);

            FeatureTelemetryMessenger.Default.Register(collector);
            return collector;
        }

        internal TelemetrySource sourceOf()
        {
            return new TelemetrySource(FeatureTelemetry.ProcessId, context.LicenseMachineCode, context.LicenseHash);
        }

        public bool IsDisabledByServer => isDisabledByServer;

        public FSharpOption<DateTimeOffset> LastServiceCollectionRequestTimestamp => lastServiceCollectionRequestTimestamp;

        public FSharpOption<TimeSpan> ServiceRequestedCollectionInterval => serviceRequestedCollectionInterval;

        public static byte[] Serialize(TelemetryCollection collection)
        {
            // Writes straight to UTF-8 bytes, using the serializer options returned by
            // createSerializationCheck.
            return System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(collection, FeatureTelemetry.createSerializationCheck());
        }

        public TelemetryCollection Example()
        {
            // supposed to give an example of what data we are using so that users can gain trust
            var ev = new TelemetryEvent(
                Ulid.NewUlid(),
                TelemetryEventKind.OpenTransferFieldsDialog.Name,
                FSharpValueOption<string>.NewValueSome(Vallavan.Basis.Crypto.Pseudonymizer.transformLocal("My workspace")),
                FSharpValueOption<TelemetryObject>.NewValueSome(
                    new TelemetryObject(
                        Vallavan.Basis.Crypto.Pseudonymizer.transformLocal("Customer"),
                        Vallavan.Syntax.ObjectType.Table)),
                FSharpValueOption<object>.ValueNone);

            // The single sample event carries pseudonymized workspace and object names and no
            // payload, and collectionOf turns it into a collection.
            return this.collectionOf(ImmutableArray.Create(ev));
        }

        public FSharpAsync<FSharpOption<TimeSpan>> CollectAsync(TimeSpan timeout)
        {
            // Delay defers the work: nothing is collected until the returned async is started, and
            // each start runs it again.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<TimeSpan>>(
                new global::Telemetry.AsyncCompensation.CollectWithTimeout(this, timeout));
        }

        public void SaveNow(ProcessEndMark ending, TimeSpan timeout)
        {
            try
            {
                // Blocks until the agent replies or the timeout passes; the timeout is cut to
                // whole milliseconds, so 2.5 s becomes 2500. Any exception, including the one
                // PostAndReply raises on timeout, is discarded, so the caller never sees a
                // failure.
                agent.PostAndReply<Unit>(
                    new global::Telemetry.AsyncCompensation.SaveRequestFactory(ending),
                    FSharpOption<int>.Some((int)timeout.TotalMilliseconds));
            }
            catch (Exception)
            {
            }
        }

        public void TrackEnding()
        {
            // Posts without waiting; the agent handles the Track message later.
            agent.Post(FeatureTelemetryCollectorMessage.Track);
        }

        public void Shutdown(TimeSpan timeout)
        {
            // The guard runs before the exit event is raised or any request is posted.
            usage.Guard(FSharpOption<string>.None);

            try
            {
                // The Exit event is raised before the flush request is posted.
                FeatureTelemetry.Trigger(TelemetryEventKind.Exit, null, null, null);

                // Waits up to the timeout for the agent to answer the flush request; the reply
                // value is not used, and any failure, including a timeout, is swallowed.
                agent.PostAndReply<FSharpOption<TimeSpan>>(
                    global::Telemetry.AsyncCompensation.CollectFlushRequestFactory.Instance,
                    FSharpOption<int>.Some((int)timeout.TotalMilliseconds));
            }
            catch (Exception)
            {
            }
        }

        public FSharpAsync<Unit> ShutdownAsync(TimeSpan timeout)
        {
            // Deferred like CollectAsync: the shutdown steps run only when the returned async is
            // started.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new global::Telemetry.AsyncCompensation.ShutdownAsync(this, timeout));
        }

        void IRecipient<FeatureTelemetryPrismMessage>.Receive(FeatureTelemetryPrismMessage message)
        {
            // Only the message's eut value is forwarded, wrapped with NewEvent and posted without
            // waiting.
            agent.Post(FeatureTelemetryCollectorMessage.NewEvent(message.eut));
        }

        void IDisposable.Dispose()
        {
            // Disposal goes through the resource tracker, which is handed the collector's dispose
            // callback.
            usage.DisposeSync(new global::Telemetry.AsyncCompensation.DisposeCollector(this));
        }

        ValueTask IAsyncDisposable.DisposeAsync()
        {
            // The asynchronous disposal uses the same tracker; no logger is passed.
            return usage.DisposeAsync(new global::Telemetry.AsyncCompensation.RunAsyncTask(this), FSharpOption<Serilog.ILogger>.None);
        }
    }
}
