/*
 * Gives each licence validation outcome a tag from 0 to 9 and a shared instance behind a static
 * getter. IsValid tests for tag 0, and ToString looks the tag up in names, so the tag also serves
 * as an array index.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// What validating a key with the licence library found; the cases mirror the library's licence
/// statuses. One shared instance per case, so statuses compare by reference.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class LicenseValidationStatus
{
    /// <summary>
    /// The tag is set once by the constructor and never changes afterwards.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// The constructor is internal; the ten instances below are each created once, in tag order.
    /// </summary>
    internal LicenseValidationStatus(int tag)
    {
        _tag = tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Each UnionCase number on a getter equals the tag its field was built with, and keeping them
    /// equal lets F# reflection map each case to its instance.
    /// </summary>
    internal static readonly LicenseValidationStatus _unique_Valid = new(0);
    public static LicenseValidationStatus Valid { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Valid; }
    internal static readonly LicenseValidationStatus _unique_SignatureInvalid = new(1);
    public static LicenseValidationStatus SignatureInvalid { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_SignatureInvalid; }
    internal static readonly LicenseValidationStatus _unique_UsageDaysExceeded = new(2);
    public static LicenseValidationStatus UsageDaysExceeded { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_UsageDaysExceeded; }
    internal static readonly LicenseValidationStatus _unique_UniqueUsageDaysExceeded = new(3);
    public static LicenseValidationStatus UniqueUsageDaysExceeded { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => _unique_UniqueUsageDaysExceeded; }
    internal static readonly LicenseValidationStatus _unique_ExecutionsExceeded = new(4);
    public static LicenseValidationStatus ExecutionsExceeded { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get => _unique_ExecutionsExceeded; }
    internal static readonly LicenseValidationStatus _unique_CumulativeRunTimeExceeded = new(5);
    public static LicenseValidationStatus CumulativeRunTimeExceeded { [CompilationMapping(SourceConstructFlags.UnionCase, 5)] get => _unique_CumulativeRunTimeExceeded; }
    internal static readonly LicenseValidationStatus _unique_RunTimeExceeded = new(6);
    public static LicenseValidationStatus RunTimeExceeded { [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get => _unique_RunTimeExceeded; }
    internal static readonly LicenseValidationStatus _unique_EvaluationExpired = new(7);
    public static LicenseValidationStatus EvaluationExpired { [CompilationMapping(SourceConstructFlags.UnionCase, 7)] get => _unique_EvaluationExpired; }
    internal static readonly LicenseValidationStatus _unique_Expired = new(8);
    public static LicenseValidationStatus Expired { [CompilationMapping(SourceConstructFlags.UnionCase, 8)] get => _unique_Expired; }
    internal static readonly LicenseValidationStatus _unique_MachineCodeInvalid = new(9);
    public static LicenseValidationStatus MachineCodeInvalid { [CompilationMapping(SourceConstructFlags.UnionCase, 9)] get => _unique_MachineCodeInvalid; }

    /// <summary>
    /// Only Valid passes; every other status, including the exceeded limits and the expiry cases,
    /// counts as not valid.
    /// </summary>
    public bool IsValid => _tag == 0;

    /// <summary>
    /// Entry i must be the name of the case with tag i; for example, Expired has tag 8 and names[8]
    /// is Expired. A new case needs its name placed at its tag's index, or ToString returns the
    /// wrong name or throws IndexOutOfRangeException.
    /// </summary>
    internal static readonly string[] names =
    {
        nameof(Valid), nameof(SignatureInvalid), nameof(UsageDaysExceeded), nameof(UniqueUsageDaysExceeded), nameof(ExecutionsExceeded), nameof(CumulativeRunTimeExceeded), nameof(RunTimeExceeded), nameof(EvaluationExpired), nameof(Expired), nameof(MachineCodeInvalid)
    };

    public override string ToString() => names[_tag];
}
