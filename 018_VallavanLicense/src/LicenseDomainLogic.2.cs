using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

public static partial class LicenseDomainLogic
{
    /// <summary>
    /// A key that does not validate: the licence is kept with its flags and dates, marked not
    /// valid, falls back to the Community profile and carries the reason.
    /// </summary>
    internal static PrismLicenseStatus ValidationFailed(
        LicenseFacts facts,
        List<LicenseDiagnostics> diags,
        string licenseHash,
        bool isTrial,
        bool isExpired,
        bool isNotValidOnThisMachine,
        DateTime expirationDate,
        string reason) =>
        PrismLicenseStatus.NewLicensed(
            new PrismLicense(
                isValid: false,
                isExpired,
                isNotValidOnThisMachine,
                isTrial,
                licenseHash,
                facts.individualName,
                facts.companyName,
                facts.deviceCode,
                expirationDate,
                facts.appProfileSelection,
                appProfile: PrismApplicationProfiles.Community,
                FSharpOption<string>.Some(reason)));

    /// <summary>The earlier of two dates.</summary>
    internal static DateTime min(DateTime a, DateTime b) => a <= b ? a : b;
}
