using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.License;

namespace Vallavan.Tests.License;

public class ReleaseStateLogicTests
{
    [Theory]
    [InlineData("2.0", "2.1", ReleaseState.Tags.PreviewUpdateAvailable)]
    [InlineData("2.1", "2.1", ReleaseState.Tags.LatestPreview)]
    [InlineData("2.2", "2.1", ReleaseState.Tags.PreRelease)]
    [InlineData("1.9", "2.1", ReleaseState.Tags.StableUpdateAvailable)]
    public void On_the_preview_channel_the_installed_version_is_measured_against_the_preview(string installed, string preview, int expected)
    {
        // The date and URLs are fixed filler; only the version changes between cases.
        PublishedRelease release(string version) => new(Version.Parse(version), DateTime.Today, "http://site/d", "http://site/n");

        var state = ReleaseStateLogic.evaluate(Version.Parse(installed), PrismReleaseChannel.Preview, release("2.0.0.0"), FSharpOption<PublishedRelease>.Some(release(preview)));

        Assert.Equal(expected, state.Tag);
    }
}
