/*
 * Tests LicenseDomainLogic.evaluate as a pure function of a LicenseFacts record and a clock fixed
 * at one instant. A builder fills in defaults: Standard edition, Valid status, no trial, no
 * expiry, and the edition's own profile. Each test overrides only the fact it is about. The tests
 * cover an empty key, a bad signature, keys refused for product, expiry, machine or profile
 * reasons, the trial expiry rule, and a valid key. They check the resulting status, fallback
 * reason, diagnostics, license hash and active feature profile.
 */
using Vallavan.License;

namespace Vallavan.Tests.License;

public class LicenseDomainLogicTests
{
    /// <summary>
    /// Always returns the same instant and reports UTC as the local zone, so date arithmetic gives
    /// the same result on every machine.
    /// </summary>
    sealed class FixedTime(DateTimeOffset now) : TimeProvider
    {
        public override DateTimeOffset GetUtcNow() => now;
        public override TimeZoneInfo LocalTimeZone => TimeZoneInfo.Utc;
    }

    static readonly DateTimeOffset Now = new(2030, 1, 10, 12, 0, 0, TimeSpan.Zero);

    /// <summary>
    /// When no expiry is given, HasValue passes false as the has-expiry flag, and DateTime.MinValue
    /// fills the date slot.
    /// </summary>
    static LicenseFacts Facts(
        string key = "KEY-1",
        ProductEdition edition = null,
        LicenseValidationStatus status = null,
        bool trial = false,
        DateTime? expiry = null,
        int evaluationDays = 0,
        AppProfileSelection selection = null) =>
        new(key, edition ?? ProductEdition.NewPrismForAL(PrismForALEdition.Standard), status ?? LicenseValidationStatus.Valid,
            trial, expiry.HasValue, expiry ?? DateTime.MinValue, evaluationDays, selection ?? AppProfileSelection.EditionProfile,
            "Ada Lovelace", "Analytical Ltd", "ada@example.org");

    static LicenseEvaluation Evaluate(LicenseFacts facts) => LicenseDomainLogic.evaluate(facts, new FixedTime(Now));

    /// <summary>
    /// Fails the test when the status is not Licensed, and otherwise unwraps the license.
    /// </summary>
    static PrismLicense Licensed(LicenseEvaluation evaluation) =>
        Assert.IsType<PrismLicenseStatus.Licensed>(evaluation.Status).Item;

    [Fact]
    public void No_key_is_unlicensed_with_the_community_profile()
    {
        // The key is empty, so the result is Unlicensed with no diagnostics even though the status
        // says the signature is invalid; the empty key is decided before the signature.
        var evaluation = Evaluate(Facts(key: "", status: LicenseValidationStatus.SignatureInvalid));

        var status = Assert.IsType<PrismLicenseStatus.Unlicensed>(evaluation.Status);
        Assert.Equal("Please enter license key (real or trial)", status.Item);
        Assert.Empty(evaluation.Diagnostics);
        Assert.Same(PrismApplicationProfiles.Community, evaluation.Status.ActiveApplicationProfile);
        Assert.Null(evaluation.Status.TryGetLicenseHash);
    }

    [Fact]
    public void An_invalid_signature_falls_back_to_community_and_is_never_a_trial()
    {
        // The trial flag, a future expiry and the Developer edition are all ignored once the
        // signature is invalid: the license is neither valid nor a trial, and it gets no developer
        // features.
        var evaluation = Evaluate(Facts(status: LicenseValidationStatus.SignatureInvalid, trial: true, expiry: Now.DateTime.AddDays(5), evaluationDays: 30,
            edition: ProductEdition.NewPrismForAL(PrismForALEdition.Developer)));

        var license = Licensed(evaluation);
        Assert.False(license.IsValid);
        Assert.False(license.IsTrial);
        Assert.Equal(LicenseFallbackReason.SignatureInvalid, license.FallbackReason.Value);
        // The hash is still computed from the key text, even for a refused key.
        Assert.Equal(LicenseHash.compute("KEY-1"), license.LicenseHash);
        Assert.IsType<LicenseDiagnostics.SignatureInvalid>(Assert.Single(evaluation.Diagnostics));
        Assert.False(evaluation.Status.ActiveApplicationProfile.HasDeveloperFeatures);
        Assert.DoesNotContain(PrismFeature.CodeGraph, evaluation.Status.ActiveApplicationProfile.Features);
    }

    [Fact]
    public void Keys_that_do_not_fit_are_refused_with_their_reason()
    {
        var inTenDays = Now.DateTime.AddDays(10);

        Assert.Equal("This license key is not valid for Prism for AL; the license key is for Prism for C/AL",
            Licensed(Evaluate(Facts(edition: ProductEdition.WrongProductPrismForCAL, expiry: inTenDays))).FallbackReason.Value);
        Assert.Equal("The license key is not for Prism for AL",
            Licensed(Evaluate(Facts(edition: ProductEdition.Unknown, expiry: inTenDays))).FallbackReason.Value);
        // With no expiry, the has-expiry flag is false and the result is Unlicensed, not a refused
        // Licensed.
        Assert.Equal("Illegal license - no expiry date",
            Assert.IsType<PrismLicenseStatus.Unlicensed>(Evaluate(Facts(expiry: null)).Status).Item);

        var expired = Licensed(Evaluate(Facts(status: LicenseValidationStatus.Expired, expiry: Now.DateTime.AddDays(-1))));
        Assert.True(expired.IsExpired);
        Assert.False(expired.IsValid);
        Assert.Equal("Expired", expired.FallbackReason.Value);

        var elsewhere = Evaluate(Facts(status: LicenseValidationStatus.MachineCodeInvalid, expiry: inTenDays));
        Assert.True(Licensed(elsewhere).IsNotValidOnThisMachine);
        Assert.Equal("Not valid on this machine", Licensed(elsewhere).FallbackReason.Value);
        Assert.IsType<LicenseDiagnostics.MachineCodeMismatch>(Assert.Single(elsewhere.Diagnostics));

        // A valid key whose profile selection is derived from an app id is refused as an unknown
        // license type.
        var appIdProfile = Evaluate(Facts(expiry: inTenDays, selection: AppProfileSelection.NewIncludeAppIdDerivedProfile(Guid.NewGuid())));
        Assert.Equal("Unknown license type", Licensed(appIdProfile).FallbackReason.Value);
    }

    [Fact]
    public void A_trial_expires_at_the_earlier_of_its_signature_expiry_and_its_window()
    {
        // A 30-day trial window with a signature expiry 10 days out expires at day 10, the earlier
        // of the two.
        var shortExpiry = Licensed(Evaluate(Facts(trial: true, evaluationDays: 30, expiry: Now.DateTime.AddDays(10),
            edition: ProductEdition.NewPrismForAL(PrismForALEdition.StandardTrial))));
        Assert.True(shortExpiry.IsValid);
        Assert.True(shortExpiry.IsTrial);
        Assert.Equal(Now.DateTime.AddDays(10), shortExpiry.ExpirationDate);
        Assert.Same(PrismApplicationProfiles.StandardTrial, shortExpiry.AppProfile);
        // The StandardTrial profile leaves out OfflineUsage.
        Assert.DoesNotContain(PrismFeature.OfflineUsage, shortExpiry.AppProfile.Features);

        // With the signature expiry 60 days out, the 30-day window is earlier, so the license
        // expires at day 30.
        var window = Licensed(Evaluate(Facts(trial: true, evaluationDays: 30, expiry: Now.DateTime.AddDays(60))));
        Assert.True(window.IsTrial);
        Assert.Equal(Now.DateTime.AddDays(30), window.ExpirationDate);
    }

    [Fact]
    public void A_valid_key_activates_its_editions_profile()
    {
        // A Valid status, the Standard edition and an expiry 100 days out give a valid license
        // with no fallback reason.
        var evaluation = Evaluate(Facts(expiry: Now.DateTime.AddDays(100)));

        var license = Licensed(evaluation);
        Assert.True(license.IsValid);
        Assert.Null(license.FallbackReason);
        Assert.Equal("Ada Lovelace", license.LicensedToUser);
        Assert.Same(PrismApplicationProfiles.Standard, evaluation.Status.ActiveApplicationProfile);
        Assert.Contains(PrismFeature.CodeGraph, evaluation.Status.ActiveApplicationProfile.Features);
        Assert.Contains(PrismFeature.SolutionMetricsReport, evaluation.Status.ActiveApplicationProfile.Features);
        Assert.DoesNotContain(PrismFeature.Developer, evaluation.Status.ActiveApplicationProfile.Features);
        Assert.IsType<LicenseDiagnostics.ValidationSucceeded>(Assert.Single(evaluation.Diagnostics));
        Assert.Equal(LicenseHash.compute("KEY-1"), evaluation.Status.TryGetLicenseHash.Value);

        var developer = Evaluate(Facts(expiry: Now.DateTime.AddDays(100), edition: ProductEdition.NewPrismForAL(PrismForALEdition.Developer)));
        Assert.True(developer.Status.ActiveApplicationProfile.HasDeveloperFeatures);
        // The Developer profile also holds PrismFeature.Any.
        Assert.Contains(PrismFeature.Any, developer.Status.ActiveApplicationProfile.Features);
    }
}
