using System;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>The message FeatureTelemetryMessenger carries to the collectors: one payload.</summary>
[Serializable]
public sealed class FeatureTelemetryPrismMessage
{
    internal FeatureTelemetryPayload eut;

    public FeatureTelemetryPrismMessage(FeatureTelemetryPayload payload)
    {
        eut = payload;
    }

    public FeatureTelemetryPayload Payload => eut;
}
