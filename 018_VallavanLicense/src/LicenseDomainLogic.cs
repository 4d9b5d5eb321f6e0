/*
 * Turns a set of license facts into a license status plus an F# list of diagnostics. evaluate
 * works out the shared inputs once (key hash, trial flag, effective expiry date, expired and
 * wrong-machine flags), then picks a branch by key presence, signature result and product edition.
 * The Prism for AL branch passes to BuildLicensedStatus, which checks machine and validation
 * status before building a licensed result from the edition's profile. Both methods append to the
 * one list owned by evaluate, so diagnostics keep the order in which the checks ran.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;

namespace Vallavan.License;

/// <summary>License domain logic: a pure function from <see cref="LicenseFacts"/> to <see cref="LicenseEvaluation"/>.</summary>
public static partial class LicenseDomainLogic
{
    /// <summary>Main method to compute license semantics; results in <see cref="PrismLicenseStatus"/> and a list of <see cref="LicenseDiagnostics"/>, collectively called the <see cref="LicenseEvaluation"/></summary>
    public static LicenseEvaluation evaluate(LicenseFacts facts, TimeProvider timeProvider)
    {
        // Passed by reference to every helper and converted to an F# list only when returning, so
        // anything the helpers add appears in the result.
        var diags = new List<LicenseDiagnostics>();
        {
            // A null or empty key gets an empty hash without calling compute, matching the
            // Unlicensed branch below.
            var licenseHash = string.IsNullOrEmpty(facts.typedLicenseKey) ? "" : LicenseHash.compute(facts.typedLicenseKey);

            var productEdition = facts.editionFromKey;
            // An invalid signature overrides any trial indication, so such a key is never reported
            // as a trial.
            var isTrial = facts.status != LicenseValidationStatus.SignatureInvalid && (facts.licenseSignatureIndicatesTrial || productEdition.IsTrial);
            // The signature's expiry counts only when the signature supplied one; otherwise null.
            var expirationTicks = facts.licenseSignatureDerivedExpired ? (DateTime?)facts.licenseSignatureExpiry : null;
            // Trial keys get an evaluation end of local now plus evaluationDays, e.g.
            // evaluationDays 30 gives 30 days from this call at the same local time.
            var evaluationTicks = !facts.licenseSignatureIndicatesTrial ? null
                : (DateTime?)timeProvider.GetLocalNow().LocalDateTime.AddDays(facts.evaluationDays);
            // When both dates exist they are combined through min; otherwise whichever one is
            // present is used, or null when neither is.
            DateTime? licenseExpiryTicks = expirationTicks.HasValue && evaluationTicks.HasValue
                ? min(expirationTicks.Value, evaluationTicks.Value)
                : expirationTicks ?? evaluationTicks;
            // Usage, execution, run-time, evaluation and plain expiry statuses all count as
            // expired; MachineCodeInvalid does not.
            var isExpired = facts.status == LicenseValidationStatus.UsageDaysExceeded
                            || facts.status == LicenseValidationStatus.UniqueUsageDaysExceeded
                            || facts.status == LicenseValidationStatus.ExecutionsExceeded
                            || facts.status == LicenseValidationStatus.CumulativeRunTimeExceeded
                            || facts.status == LicenseValidationStatus.RunTimeExceeded
                            || facts.status == LicenseValidationStatus.EvaluationExpired
                            || facts.status == LicenseValidationStatus.Expired;
            var isNotValidOnThisMachine = facts.status == LicenseValidationStatus.MachineCodeInvalid;
            // With no expiry at all the reported date is DateTime.MinValue; the no-expiry check
            // below tests licenseExpiryTicks, not this value.
            var expirationDate = licenseExpiryTicks ?? DateTime.MinValue;
            PrismLicenseStatus licenseStatus;
            // Order matters: missing key first, then signature failure, then edition, so a bad
            // signature is reported even when the edition is also wrong.
            if (string.IsNullOrEmpty(facts.typedLicenseKey))
                licenseStatus = PrismLicenseStatus.NewUnlicensed("Please enter license key (real or trial)");
            else if (facts.status == LicenseValidationStatus.SignatureInvalid)
            {
                diags.Add(LicenseDiagnostics.NewSignatureInvalid(LicenseFallbackReason.SignatureInvalid));
                licenseStatus = ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate, LicenseFallbackReason.SignatureInvalid);
            }
            else if (productEdition is ProductEdition._WrongProductPrismForCAL)
                licenseStatus = ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate,
                    "This license key is not valid for Prism for AL; the license key is for Prism for C/AL");
            else if (productEdition is ProductEdition.PrismForAL edition)
            {
                // A Prism for AL key with neither a signature expiry nor a trial date is rejected
                // as Unlicensed before the expiry and validity checks.
                if (licenseExpiryTicks == null)
                    licenseStatus = PrismLicenseStatus.NewUnlicensed("Illegal license - no expiry date");
                else if (isExpired)
                    licenseStatus = ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate, "Expired");
                else if (!isTrial && facts.appProfileSelection is AppProfileSelection.IncludeAppIdDerivedProfile)
                {
                    // Non-trial keys asking for an app-ID-derived profile are rejected, with the
                    // raw validation status recorded.
                    diags.Add(LicenseDiagnostics.NewUnknownLicenseType(facts.status));
                    licenseStatus = ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate, "Unknown license type");
                }
                else
                    licenseStatus = BuildLicensedStatus(facts, diags, licenseHash, productEdition, isTrial, isExpired, isNotValidOnThisMachine, expirationDate);
            }
            else
                licenseStatus = ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate, "The license key is not for Prism for AL");

            // Diagnostics are converted in insertion order.
            return new(licenseStatus, SeqModule.ToList(diags));
        }
    }

    /// <summary>Final step of licence computation: checks the machine and validation status, then the product edition, and activates the edition's application profile</summary>
    internal static PrismLicenseStatus BuildLicensedStatus(
        LicenseFacts facts,
        List<LicenseDiagnostics> diags,
        string licenseHash,
        ProductEdition productEdition,
        bool isTrial,
        bool isExpired,
        bool isNotValidOnThisMachine,
        DateTime expirationDate)
    {
        // Runs before the general validity check so MachineCodeInvalid gets the specific machine
        // diagnostic rather than the generic InvalidLicense one.
        if (facts.status == LicenseValidationStatus.MachineCodeInvalid)
        {
            diags.Add(LicenseDiagnostics.NewMachineCodeMismatch(facts.status));
            return ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate, "Not valid on this machine");
        }
        if (!facts.status.IsValid)
        {
            diags.Add(LicenseDiagnostics.NewInvalidLicense(facts.status));
            return ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate, "Invalid");
        }

        // Reached only with a valid status; the edition then supplies the profile, and an unknown
        // or any other edition fails with its own message.
        switch (productEdition)
        {
            case ProductEdition._Unknown:
                return ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate, "This license key is not valid for Prism for AL");
            case ProductEdition.PrismForAL edition:
                {
                    var profile = edition.item.Profile;
                    // The text appears only when the signature supplied an expiry and keeps its
                    // leading space for joining.
                    var expiry = facts.licenseSignatureDerivedExpired ? $" Expires {facts.licenseSignatureExpiry}." : "";

                    diags.Add(LicenseDiagnostics.NewValidationSucceeded(licenseHash, expiry, profile.ToString()));
                    // isValid is set to true because the status passed IsValid above; the last
                    // argument is passed as null.
                    return PrismLicenseStatus.NewLicensed(
                        new PrismLicense(
                            isValid: true,
                            isExpired,
                            isNotValidOnThisMachine,
                            isTrial,
                            licenseHash,
                            facts.individualName,
                            facts.companyName,
                            facts.deviceCode,
                            expirationDate,
                            facts.appProfileSelection,
                            appProfile: profile,
                            null));
                }

            default:
                return ValidationFailed(facts, diags, licenseHash, isTrial, isExpired, isNotValidOnThisMachine, expirationDate, "This license key is not valid for Prism for AL; the license key is for Prism for C/AL");
        }
    }
}
