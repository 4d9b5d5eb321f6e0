using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;
using static Telemetry.AsyncCompensation;

namespace Vallavan.Services.FeatureTelemetry;

public sealed partial class FeatureTelemetryCollector
{
    /// <summary>
    /// Starts the agent that owns the pending events, the use counts and the store; its errors are
    /// logged. Use New, which also registers the collector for telemetry messages.
    /// </summary>
    internal FeatureTelemetryCollector(IFeatureTelemetryContext context, Serilog.ILogger logger)
    {
        this.context = context;
        this.usage = new ResourceTracker<FeatureTelemetryCollector>();
        this.pseudonymize = PseudonymizeStep.Instance;
        this.agent = FSharpMailboxProcessor<FeatureTelemetryCollectorMessage>.Start(new CollectorLoop(this, logger), null);
        this.onErrorSubscription = ObservableExtensions.Subscribe<Exception>(
            RuntimeHelpers.CreateEvent<FSharpHandler<Exception>, Exception>(new ErrorSubscriber(agent), new ErrorUnsubscriber(agent), ErrorHandlerFactory2.Instance),
            new ErrorLogger2(logger).Invoke);
    }

    /// <summary>Wraps the events in a collection of this product, schema and version, from this process's source.</summary>
    internal TelemetryCollection collectionOf(ImmutableArray<TelemetryEvent> events) =>
        new TelemetryCollection(PrismEnv.ProductVersion, TelemetryCollection.CurrentProduct, TelemetryCollection.CurrentSchema, Ulid.NewUlid(), sourceOf(), events);
}
