/*
 * Records the outcome of licence evaluation as an F# union of five cases. The cases are a
 * signature failure with its text, three failures that each carry the LicenseValidationStatus
 * behind them, and a success with a hash, an expiry and a profile. Cases are built through the
 * New* factories and told apart by Tag, and each case's ToString renders a message. No equality is
 * overridden, so two diagnostics with the same contents are distinct objects.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>What <see cref="LicenseDomainLogic.evaluate"/> noted on the way to a licence status.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class LicenseDiagnostics
{
    /// <summary>
    /// These values must match each case's Tag override and the numbers in the factories' UnionCase
    /// attributes.
    /// </summary>
    public static class Tags
    {
        public const int SignatureInvalid = 0;
        public const int UnknownLicenseType = 1;
        public const int MachineCodeMismatch = 2;
        public const int InvalidLicense = 3;
        public const int ValidationSucceeded = 4;
    }

    /// <summary>
    /// The constructor is internal, so cases can only be added inside this assembly.
    /// </summary>
    internal LicenseDiagnostics()
    {
    }

    public abstract int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static LicenseDiagnostics NewSignatureInvalid(string item) => new SignatureInvalid(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static LicenseDiagnostics NewUnknownLicenseType(LicenseValidationStatus item) => new UnknownLicenseType(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static LicenseDiagnostics NewMachineCodeMismatch(LicenseValidationStatus item) => new MachineCodeMismatch(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static LicenseDiagnostics NewInvalidLicense(LicenseValidationStatus item) => new InvalidLicense(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static LicenseDiagnostics NewValidationSucceeded(string licenseHash, string expiry, string profile) =>
        new ValidationSucceeded(licenseHash, expiry, profile);

    /// <summary>
    /// The item is the text passed to NewSignatureInvalid, and ToString prefixes it, so "bad"
    /// prints as License signature invalid: bad.
    /// </summary>
    [Serializable]
    public class SignatureInvalid : LicenseDiagnostics
    {
        internal readonly string item;

        internal SignatureInvalid(string item) => this.item = item;

        public string Item => item;

        public override int Tag => Tags.SignatureInvalid;

        public override string ToString() => "License signature invalid: " + item;
    }

    /// <summary>
    /// Like MachineCodeMismatch and InvalidLicense, this case wraps a status rather than text, so
    /// the failing status stays readable through Item.
    /// </summary>
    [Serializable]
    public class UnknownLicenseType : LicenseDiagnostics
    {
        internal readonly LicenseValidationStatus item;

        internal UnknownLicenseType(LicenseValidationStatus item) => this.item = item;

        public LicenseValidationStatus Item => item;

        public override int Tag => Tags.UnknownLicenseType;

        public override string ToString() => "Unknown license type (validation status " + item + ")";
    }

    [Serializable]
    public class MachineCodeMismatch : LicenseDiagnostics
    {
        internal readonly LicenseValidationStatus item;

        internal MachineCodeMismatch(LicenseValidationStatus item) => this.item = item;

        public LicenseValidationStatus Item => item;

        public override int Tag => Tags.MachineCodeMismatch;

        public override string ToString() => "License not valid on this machine (validation status " + item + ")";
    }

    [Serializable]
    public class InvalidLicense : LicenseDiagnostics
    {
        internal readonly LicenseValidationStatus item;

        internal InvalidLicense(LicenseValidationStatus item) => this.item = item;

        public LicenseValidationStatus Item => item;

        public override int Tag => Tags.InvalidLicense;

        /// <summary>
        /// The status is concatenated through its ToString, so InvalidLicense with Expired prints
        /// License invalid (validation status Expired).
        /// </summary>
        public override string ToString() => "License invalid (validation status " + item + ")";
    }

    /// <summary>
    /// This is the only case with several fields; each is a string held as given and exposed
    /// through its own property.
    /// </summary>
    [Serializable]
    public class ValidationSucceeded : LicenseDiagnostics
    {
        internal readonly string licenseHash;
        internal readonly string expiry;
        internal readonly string profile;

        internal ValidationSucceeded(string licenseHash, string expiry, string profile)
        {
            this.licenseHash = licenseHash;
            this.expiry = expiry;
            this.profile = profile;
        }

        public string LicenseHash => licenseHash;

        public string Expiry => expiry;

        public string Profile => profile;

        public override int Tag => Tags.ValidationSucceeded;

        public override string ToString() => "License " + licenseHash + " validated for profile " + profile + "." + expiry;
    }
}
