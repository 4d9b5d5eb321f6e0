using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;


namespace Vallavan.Basis;

/// <summary>
/// Starts a named span when the telemetry level is enabled and tracing has listeners.
/// </summary>
public static class TelemetrySpanHelper
{
    public static Activity? StartSpan(ActivitySource activitySource, string typeName, TelemetryLevel level, string name)
    {
        // Both checks must pass: the telemetry level gates cost, and without listeners
        // StartActivity would return null anyway.
        if(TelemetryEnv.IsEnabled(level))
            return PrismActivitySources.activitySource.HasListeners() ? activitySource.StartActivity(typeName + "." + name) : null;
        else return null;
    }
}
