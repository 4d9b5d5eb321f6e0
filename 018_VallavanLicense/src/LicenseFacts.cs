using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// What is known about the typed licence key before it is judged: the key, the product edition and
/// validation status the licence library read from it, the signed trial and expiry data, and the
/// names the key was issued to. <see cref="LicenseDomainLogic.evaluate"/> turns these into a status.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class LicenseFacts
{
    public LicenseFacts(
        string typedLicenseKey,
        ProductEdition editionFromKey,
        LicenseValidationStatus status,
        bool licenseSignatureIndicatesTrial,
        bool licenseSignatureDerivedExpired,
        DateTime licenseSignatureExpiry,
        int evaluationDays,
        AppProfileSelection appProfileSelection,
        string individualName,
        string companyName,
        string deviceCode)
    {
        this.typedLicenseKey = typedLicenseKey;
        this.editionFromKey = editionFromKey;
        this.status = status;
        this.licenseSignatureIndicatesTrial = licenseSignatureIndicatesTrial;
        this.licenseSignatureDerivedExpired = licenseSignatureDerivedExpired;
        this.licenseSignatureExpiry = licenseSignatureExpiry;
        this.evaluationDays = evaluationDays;
        this.appProfileSelection = appProfileSelection;
        this.individualName = individualName;
        this.companyName = companyName;
        this.deviceCode = deviceCode;
    }

    /// <summary>The key as typed (trimmed); empty when none is installed.</summary>
    public string typedLicenseKey { get; }

    public ProductEdition editionFromKey { get; }

    public LicenseValidationStatus status { get; }

    /// <summary>The signature says the key is an evaluation (trial) key.</summary>
    public bool licenseSignatureIndicatesTrial { get; }

    /// <summary>The signature says the key expires, at <see cref="licenseSignatureExpiry"/>.</summary>
    public bool licenseSignatureDerivedExpired { get; }

    public DateTime licenseSignatureExpiry { get; }

    /// <summary>Length of the trial window in days, for a trial key.</summary>
    public int evaluationDays { get; }

    public AppProfileSelection appProfileSelection { get; }

    public string individualName { get; }

    public string companyName { get; }

    /// <summary>The e-mail address the key was issued to (shown as <see cref="PrismLicense.UserEmailAddress"/>).</summary>
    public string deviceCode { get; }
}
