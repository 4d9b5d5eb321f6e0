using System;
using System.IO;
using LogicNP.CryptoLicensing;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;

namespace Vallavan.License;

/// <summary>
/// The licence of this installation: the key is kept in the licence file, validated by the licence
/// library, and judged by <see cref="LicenseDomainLogic.evaluate"/>; the features of the resulting
/// status's profile are the ones enabled.
/// </summary>
[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class LicenseManager
{
    internal readonly string licenseFilePath;
    internal readonly TimeProvider timeProvider;
    /// <summary>Holds the library's view of the key last loaded.</summary>
    internal readonly UserData userData = new UserData();
    internal volatile PrismLicenseStatus currentLicenseStatus;

    public LicenseManager(string licenseFilePath, TimeProvider timeProvider)
    {
        this.licenseFilePath = licenseFilePath;
        this.timeProvider = timeProvider;
    }

    /// <summary>The installation's licence, kept in the user's local application data.</summary>
    public static LicenseManager Instance { get; } =
        new LicenseManager(Path.Join(PrismEnv.LocalApplicationDataPath, "License.key"), TimeProvider.System);

    public string LicenseFilePath => licenseFilePath;

    /// <summary>The status of the last <see cref="Load"/>; the first read loads the licence.</summary>
    public PrismLicenseStatus CurrentLicenseStatus => currentLicenseStatus ?? Load();

    public bool IsEnabled(PrismFeature feature) => CurrentLicenseStatus.ActiveApplicationProfile.Features.Contains(feature);

    public bool HasDeveloperFeatures => CurrentLicenseStatus.ActiveApplicationProfile.HasDeveloperFeatures;

    /// <summary>The code that identifies this machine to the licence issuer.</summary>
    public string GetLocalMachineCode() => (userData.license ?? new CryptoLicense("")).GetLocalMachineCode();

    /// <summary>
    /// Reads the key from the licence file (no file: no key), validates and evaluates it, and makes
    /// the result the current status. A file that cannot be read leaves the status Unlicensed and
    /// throws.
    /// </summary>
    public PrismLicenseStatus Load()
    {
        string key;
        try
        {
            key = File.Exists(licenseFilePath) ? File.ReadAllText(licenseFilePath).Trim() : "";
        }
        catch (Exception e)
        {
            currentLicenseStatus = PrismLicenseStatus.NewUnlicensed("The license file " + licenseFilePath + " could not be read: " + e.Message);
            throw;
        }

        var license = new CryptoLicense(key);
        userData.license = license;
        var evaluation = LicenseDomainLogic.evaluate(readFacts(key, license), timeProvider);
        var logger = Log.Logger.ForContext<LicenseManager>();
        foreach (var diagnostic in evaluation.Diagnostics)
            logger.Debug("License: {Diagnostic}", diagnostic);
        logger.Information("License status: {Status}", evaluation.Status);
        currentLicenseStatus = evaluation.Status;
        return evaluation.Status;
    }

    /// <summary>Writes the key to the licence file; an empty key removes the file (and with it the licence).</summary>
    public void Save(string licenseCode)
    {
        var key = (licenseCode ?? "").Trim();
        if (key.Length == 0)
        {
            File.Delete(licenseFilePath);
            return;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(licenseFilePath)));
        File.WriteAllText(licenseFilePath, key);
    }

    /// <summary>What the library read from the key, as facts for the evaluation.</summary>
    internal static LicenseFacts readFacts(string key, CryptoLicense license)
    {
        // The signed user data: "Name=value" pairs separated by ';' (Edition, Name, Company, Email, AppId).
        var data = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var pair in license.UserData.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var equals = pair.IndexOf('=');
            if (equals > 0)
                data[pair[..equals].Trim()] = pair[(equals + 1)..].Trim();
        }
        string field(string name) => data.TryGetValue(name, out var value) ? value : "";

        var edition = field("Edition") switch
        {
            "PrismForAL.Developer" => ProductEdition.NewPrismForAL(PrismForALEdition.Developer),
            "PrismForAL.Standard" => ProductEdition.NewPrismForAL(PrismForALEdition.Standard),
            "PrismForAL.StandardTrial" => ProductEdition.NewPrismForAL(PrismForALEdition.StandardTrial),
            "PrismForAL.Community" => ProductEdition.NewPrismForAL(PrismForALEdition.Community),
            var other when other.StartsWith("PrismForCAL", StringComparison.Ordinal) => ProductEdition.WrongProductPrismForCAL,
            _ => ProductEdition.Unknown
        };
        var selection = Guid.TryParse(field("AppId"), out var appId)
            ? AppProfileSelection.NewIncludeAppIdDerivedProfile(appId)
            : AppProfileSelection.EditionProfile;

        return new LicenseFacts(
            key,
            edition,
            validationStatus(license.Status),
            license.IsEvaluationLicense,
            license.HasExpiryDate,
            license.ExpiryDate,
            license.EvaluationDays,
            selection,
            field("Name"),
            field("Company"),
            field("Email"));
    }

    internal static LicenseValidationStatus validationStatus(LicenseStatus status) => status switch
    {
        LicenseStatus.Valid => LicenseValidationStatus.Valid,
        LicenseStatus.UsageDaysExceeded => LicenseValidationStatus.UsageDaysExceeded,
        LicenseStatus.UniqueUsageDaysExceeded => LicenseValidationStatus.UniqueUsageDaysExceeded,
        LicenseStatus.ExecutionsExceeded => LicenseValidationStatus.ExecutionsExceeded,
        LicenseStatus.CumulativeRunTimeExceeded => LicenseValidationStatus.CumulativeRunTimeExceeded,
        LicenseStatus.RunTimeExceeded => LicenseValidationStatus.RunTimeExceeded,
        LicenseStatus.EvaluationExpired => LicenseValidationStatus.EvaluationExpired,
        LicenseStatus.Expired => LicenseValidationStatus.Expired,
        LicenseStatus.MachineCodeInvalid => LicenseValidationStatus.MachineCodeInvalid,
        _ => LicenseValidationStatus.SignatureInvalid
    };
}
