/*
 * Turns a product version status into the release to report as latest, or None when the status is
 * not Checked. The release state picks either the stable release or a preview from the state, and
 * for one state the channel decides whether a strictly newer preview replaces stable.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.License;

#nullable enable

namespace Vallavan.Services.ModelContextProtocol.Tools;

[Microsoft.FSharp.Core.RequireQualifiedAccess()]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class LatestReleaseModule
{
    [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
    public static Microsoft.FSharp.Core.FSharpOption<LatestRelease> ofStatus(Vallavan.Basis.PrismReleaseChannel channel, ProductVersionStatus status)
    {
        // Any status other than Checked, including Unchecked, yields null, which is the F# None.
        if (!(status is ProductVersionStatus.Checked checkedStatus))
        {
            return null;
        }

        ReleaseState release = checkedStatus.release;
        ProductStatus product = checkedStatus.product;
        PublishedRelease stable = product.Stable;

        // Only tags 1 and 2 set the LatestRelease flag to true; tags 2 and 3 report the state's
        // own preview, and the others start from stable.
        switch (release.Tag)
        {
            case 1:
                return FSharpOption<LatestRelease>.Some(new LatestRelease(stable, true));
            case 2:
                return FSharpOption<LatestRelease>.Some(new LatestRelease(((ReleaseState.PreviewUpdateAvailable)release).preview, true));
            case 3:
                return FSharpOption<LatestRelease>.Some(new LatestRelease(((ReleaseState.LatestPreview)release).preview, false));
            case 4:
                PublishedRelease latest = stable;
                // Channels other than Tag 0 may switch to the product's preview, but only when one
                // exists and compareVersions finds it strictly newer; equal versions keep stable.
                if (channel.Tag != 0 && product.Preview != null)
                {
                    PublishedRelease preview = product.Preview.Value;
                    if (ReleaseStateLogic.compareVersions(preview.Version, stable.Version) > 0)
                    {
                        latest = preview;
                    }
                }
                return FSharpOption<LatestRelease>.Some(new LatestRelease(latest, false));
            default:
                return FSharpOption<LatestRelease>.Some(new LatestRelease(stable, false));
        }
    }
}
