using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>Extensions for <see cref="FlowDirection"/> values</summary>
public static class Typex_FlowDirection
{
    /// <summary>Renders the flow direction as a preposition: "to" for inbound, "from" for outbound</summary>
    public static string ToPreposition(this FlowDirection x)
    {
        // Only In and Out are handled; any other case throws a match failure.
        if (x is FlowDirection.In)
            return "to";

        else if (x is FlowDirection.Out)
            return "from";

        throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\License\\PrismFeature.fs", 40, 18);
    }
}
