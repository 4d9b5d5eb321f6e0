using System;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Services.FeatureTelemetry;

namespace Analysis;

internal static partial class AsyncWorkflows
{
    /// <summary>
    /// Writes what this run still owes (the unsent events, whether it is tracked, how it ended) to
    /// the store, so that a later run can send it. A failed write is logged, never raised.
    /// </summary>
    internal static void SaveTelemetryState(FeatureTelemetryCollector collector, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, DateTimeOffset started, FSharpRef<bool> tracked, FSharpRef<FSharpValueOption<ProcessEndMark>> ending, Unit unitVar)
    {
        try
        {
            var leftover = new TelemetryLeftover(Vallavan.Basis.PrismEnv.ProductVersion, TelemetryCollection.CurrentSchema, collector.sourceOf(), pending.Unsent(), tracked.contents, Environment.ProcessId, started, DateTimeOffset.Now, ending.contents);
            store.Save(leftover);
        }
        catch (Exception ex)
        {
            Vallavan.Basis.Typex_ILogger.LogException(logger, ex, "{Descriptor:l} could not save telemetry state", new object[] { "FeatureTelemetryCollector" });
        }
    }

    /// <summary><see cref="SaveTelemetryState"/> under a second name.</summary>
    internal static void SaveState(FeatureTelemetryCollector collector, ILogger logger, PendingTelemetry pending, UsageCounts counts, TelemetryStore store, DateTimeOffset started, FSharpRef<bool> tracked, FSharpRef<FSharpValueOption<ProcessEndMark>> ending, Unit unitVar) =>
        SaveTelemetryState(collector, logger, pending, counts, store, started, tracked, ending, unitVar);
}
