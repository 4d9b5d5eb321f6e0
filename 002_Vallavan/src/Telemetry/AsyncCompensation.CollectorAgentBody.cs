using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Services.FeatureTelemetry;

namespace Telemetry;

internal static partial class AsyncCompensation
{
    /// <summary>
    /// The agent's body once its error subscription is in place: the state it owns (pending events,
    /// use counts, the store, the shared cells), then one message after another until the
    /// collector is disposed. Leftovers of earlier runs are due at the first collection.
    /// </summary>
    [Serializable]
    internal sealed class CollectorAgentBody : FSharpFunc<IDisposable, FSharpAsync<Unit>>
    {
        public FeatureTelemetryCollector @this;
        public ILogger logger;
        public FSharpMailboxProcessor<FeatureTelemetryCollectorMessage> inbox;

        internal CollectorAgentBody(FeatureTelemetryCollector @this, ILogger logger, FSharpMailboxProcessor<FeatureTelemetryCollectorMessage> inbox)
        {
            this.@this = @this;
            this.logger = logger;
            this.inbox = inbox;
        }

        public override FSharpAsync<Unit> Invoke(IDisposable subscription)
        {
            var pending = new PendingTelemetry(10000, 200);
            var counts = new UsageCounts(TimeSpan.FromHours(1));
            var store = new TelemetryStore(TelemetryStore.DefaultFolder, FeatureTelemetry.JsonSerializerOptions);
            var loop = new ReceiveLoop(@this, logger, inbox, pending, counts, store,
                new FSharpRef<bool>(true), new FSharpRef<bool>(false),
                new FSharpRef<FSharpValueOption<ProcessEndMark>>(FSharpValueOption<ProcessEndMark>.ValueNone),
                DateTimeOffset.Now, new FSharpRef<int>(0), new FSharpRef<int>(0), new FSharpRef<Ulid>(Ulid.NewUlid()));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.While(new NotDisposed(@this), ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(loop));
        }
    }

    /// <summary>
    /// Loop condition: runs until the Dispose message was handled (not until disposal began, so
    /// the Dispose message posted after that is still received and answered).
    /// </summary>
    [Serializable]
    internal sealed class NotDisposed : FSharpFunc<Unit, bool>
    {
        public FeatureTelemetryCollector @this;
        internal NotDisposed(FeatureTelemetryCollector @this) { this.@this = @this; }
        public override bool Invoke(Unit unitVar) => !@this.disposed;
    }
}
