/*
 * Wraps two callbacks, one giving the license hash and one checking a single PrismFeature. It
 * answers feature queries, treating Any as a request covering a filtered part of PrismFeature.All.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Collections;
using Vallavan.License;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[Sealed]
[Serializable]
public sealed class McpLicenseProvider
{
    internal FSharpFunc<Unit, FSharpOption<string>> licenseHash;
    internal FSharpFunc<PrismFeature, bool> isEnabled;

    public McpLicenseProvider(FSharpFunc<Unit, FSharpOption<string>> licenseHash, FSharpFunc<PrismFeature, bool> isEnabled)
    {
        this.licenseHash = licenseHash;
        this.isEnabled = isEnabled;
    }

    public bool IsEnabled(PrismFeature feature)
    {
        // Any is matched by tag. Every feature in PrismFeature.All that passes the
        // FindUsagesFeatureCheck filter must be enabled; if the filter keeps none, the result is
        // true because ForAll holds on an empty set.
        if (feature.Tag == PrismFeature.Any.Tag)
        {
            return Microsoft.FSharp.Collections.SetModule.ForAll<global::Vallavan.License.PrismFeature>(this.isEnabled, Microsoft.FSharp.Collections.SetModule.Filter<global::Vallavan.License.PrismFeature>(global::Telemetry.LicenseFeatureCallbacks.FindUsagesFeatureCheck.Instance, global::Vallavan.License.PrismFeature.All));
        }
        return this.isEnabled.Invoke(feature);
    }

    /// <summary>
    /// Invokes the callback on every read, so the value tracks its current result instead of a copy
    /// stored here.
    /// </summary>
    public FSharpOption<string> LicenseHash => licenseHash.Invoke(null);
}
