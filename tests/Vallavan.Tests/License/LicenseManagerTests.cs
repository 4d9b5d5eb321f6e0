/*
 * Drives LicenseManager against a license file in a per-test temporary folder, with the system
 * clock. With no file it loads as Unlicensed, and a feature outside any license stays enabled.
 * Saving key text trims it and writes it to the file, creating the missing sub folder, and the
 * next Load then refuses the key on its signature. Saving an empty string deletes the file, and
 * the manager is unlicensed again.
 */
using Vallavan.License;

namespace Vallavan.Tests.License;

public sealed class LicenseManagerTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own folder, and Dispose
    /// deletes it.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("license-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void Load_reads_the_licence_file_and_the_library_refuses_every_key()
    {
        // The sub folder does not exist yet, so Save at 489 must create it for the file read at
        // 490 to succeed.
        var manager = new LicenseManager(Path.Join(folder, "sub", "License.key"), TimeProvider.System);

        var none = Assert.IsType<PrismLicenseStatus.Unlicensed>(manager.Load());
        Assert.Equal("Please enter license key (real or trial)", none.Item);
        Assert.False(manager.IsEnabled(PrismFeature.Developer));
        // FindParameterUsages is enabled even while unlicensed.
        Assert.True(manager.IsEnabled(PrismFeature.FindParameterUsages));

        // Leading and trailing whitespace and the newline are trimmed before writing, as 490
        // shows.
        manager.Save("  SOME-KEY-TEXT \n");
        Assert.Equal("SOME-KEY-TEXT", File.ReadAllText(manager.LicenseFilePath));
        var status = manager.Load();
        var refused = Assert.IsType<PrismLicenseStatus.Licensed>(status).Item;
        Assert.False(refused.IsValid);
        Assert.Equal(LicenseFallbackReason.SignatureInvalid, refused.FallbackReason.Value);
        Assert.False(manager.IsEnabled(PrismFeature.CodeGraph));
        Assert.False(manager.HasDeveloperFeatures);

        // Saving an empty key removes the file instead of writing an empty one.
        manager.Save("");
        Assert.False(File.Exists(manager.LicenseFilePath));
        Assert.IsType<PrismLicenseStatus.Unlicensed>(manager.Load());
    }
}
