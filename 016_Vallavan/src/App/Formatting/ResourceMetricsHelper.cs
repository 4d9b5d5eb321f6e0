/*
 * Reports whether a resource metrics source has any active or alive resources.
 */
namespace App.Formatting;

using Vallavan.Basis.Cleanup;

internal static class ResourceMetricsHelper
{
    internal static bool HasResources(IGlobalResourceMetrics x)
    {
        if (x.ActiveCount > 0)
            return true;

        return x.AliveCount > 0;
    }
}
