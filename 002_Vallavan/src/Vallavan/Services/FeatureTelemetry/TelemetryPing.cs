using System;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>The arguments of a Ping event; PendingTelemetry tells pings from other events by it.</summary>
[Serializable]
public sealed class TelemetryPing
{
    internal TelemetryPing() { }

    public static TelemetryPing Value { get; } = new();
}
