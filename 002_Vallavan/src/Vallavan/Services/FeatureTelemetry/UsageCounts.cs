using System;
using System.Collections.Generic;

namespace Vallavan.Services.FeatureTelemetry;

public sealed partial class UsageCounts
{
    public UsageCounts(TimeSpan window)
    {
        this.window = window;
        this.counts = new Dictionary<string, int>(StringComparer.Ordinal);
    }

    /// <summary>A summary is due once something was counted and the window since the first use has passed.</summary>
    public bool IsDue(DateTimeOffset now) => counts.Count > 0 && now - from >= window;
}
