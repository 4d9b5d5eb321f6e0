using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// An installed licence key as evaluated: whether it is valid here, its trial and expiry state,
/// whom it was issued to, the profile it activates and, for a key that is not valid, the reason it
/// falls back to the Community profile.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PrismLicense
{
    internal readonly bool isValid;
    internal readonly bool isExpired;
    internal readonly bool isNotValidOnThisMachine;
    internal readonly bool isTrial;
    internal readonly string licenseHash;
    internal readonly string licensedToUser;
    internal readonly string licensedToCompany;
    internal readonly string userEmailAddress;
    internal readonly DateTime expirationDate;
    internal readonly AppProfileSelection appProfileSelection;
    internal readonly PrismApplicationProfile appProfile;
    internal readonly FSharpOption<string> fallbackReason;

    public PrismLicense(
        bool isValid,
        bool isExpired,
        bool isNotValidOnThisMachine,
        bool isTrial,
        string licenseHash,
        string licensedToUser,
        string licensedToCompany,
        string userEmailAddress,
        DateTime expirationDate,
        AppProfileSelection appProfileSelection,
        PrismApplicationProfile appProfile,
        FSharpOption<string> fallbackReason)
    {
        this.isValid = isValid;
        this.isExpired = isExpired;
        this.isNotValidOnThisMachine = isNotValidOnThisMachine;
        this.isTrial = isTrial;
        this.licenseHash = licenseHash;
        this.licensedToUser = licensedToUser;
        this.licensedToCompany = licensedToCompany;
        this.userEmailAddress = userEmailAddress;
        this.expirationDate = expirationDate;
        this.appProfileSelection = appProfileSelection;
        this.appProfile = appProfile;
        this.fallbackReason = fallbackReason;
    }

    public bool IsValid => isValid;

    public bool IsExpired => isExpired;

    public bool IsNotValidOnThisMachine => isNotValidOnThisMachine;

    public bool IsTrial => isTrial;

    public string LicenseHash => licenseHash;

    public string LicensedToUser => licensedToUser;

    public string LicensedToCompany => licensedToCompany;

    public string UserEmailAddress => userEmailAddress;

    /// <summary><see cref="DateTime.MinValue"/> when the key has no expiry.</summary>
    public DateTime ExpirationDate => expirationDate;

    public AppProfileSelection AppProfileSelection => appProfileSelection;

    public PrismApplicationProfile AppProfile => appProfile;

    public FSharpOption<string> FallbackReason => fallbackReason;
}
