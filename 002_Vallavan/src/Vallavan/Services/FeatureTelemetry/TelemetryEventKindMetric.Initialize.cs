using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

public sealed partial class TelemetryEventKindMetric
{
    /// <summary>The metric of one event kind; the feature is the one whose telemetry id is the kind's name, if any.</summary>
    public static TelemetryEventKindMetric Initialize(TelemetryEventKind kind, int usages, FSharpValueOption<DateTimeOffset> firstAt, FSharpValueOption<string> firstVersion, FSharpValueOption<DateTimeOffset> lastAt, FSharpValueOption<string> lastVersion, bool dismissed) =>
        new TelemetryEventKindMetric(FeatureEventKindMetadata.tryFindFeatureKind(kind.Name), usages, firstAt, firstVersion, lastAt, lastVersion, dismissed);
}
