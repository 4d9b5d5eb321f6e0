/*
 * Starts the release site in-process on a free loopback port and points ProductVersionClient at
 * it. The site is told to publish the installed version as the release and the next major version
 * as a preview. The check must return Checked, with the stable version read back and an UpToDate
 * state that carries the newer preview.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog.Core;
using Vallavan.Basis;
using Vallavan.License;
using Vallavan.Services.License;
using VallavanSiteStandIn;

namespace Vallavan.Tests.License;

/// <summary>The version client against the site stand-in, started in-process on a free loopback port.</summary>
public class SiteClientTests
{
    /// <summary>
    /// Port 0 lets the site take a free port, and the caller's arguments follow it. The URL is
    /// trimmed and ends with exactly one slash, so relative paths are joined under it and do not
    /// replace its last segment. await using stops the site even if the callback throws.
    /// </summary>
    static async Task<T> WithSite<T>(string[] args, Func<Uri, Task<T>> use)
    {
        await using var site = SiteStandIn.Build(["--ports", "0", .. args]);
        await site.StartAsync();
        return await use(new Uri(site.Urls.Single().TrimEnd('/') + "/"));
    }

    [Fact]
    public async Task The_version_check_reads_the_published_release_and_a_newer_preview()
    {
        var installed = PrismEnv.FullProductVersion;
        // The preview is one major version above the installed build, so it is always newer.
        var preview = new Version(installed.Major + 1, 0, 0);

        var status = await WithSite(["--release", installed.ToString(3), "--preview", preview.ToString()], root =>
            new ProductVersionClient(Logger.None).CheckAsync(new Uri(root, "PrismForAL/Stable"), FSharpOption<CancellationToken>.None));

        var check = Assert.IsType<ProductVersionStatus.Checked>(status);
        // Only three version parts are compared, matching the ToString(3) form passed to the site.
        Assert.Equal(installed.ToString(3), check.product.Stable.Version.ToString());
        // The installed version equals the published release, so the state is UpToDate, with the
        // preview attached.
        var upToDate = Assert.IsType<ReleaseState.UpToDate>(check.release);
        Assert.Equal(preview, upToDate.preview.Value.Version);
    }
}
