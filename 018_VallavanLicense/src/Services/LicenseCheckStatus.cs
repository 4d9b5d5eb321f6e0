/*
 * Carries the licence service's verdict as a closed set of three cases. Ok and Suspicious carry
 * nothing and exist as single shared instances in static fields. Blacklisted is built for each
 * answer by NewBlacklisted and holds the service's optional explanation as an F# value option.
 * ToString gives the case name, and for a blacklisting that has an explanation it appends the
 * explanation after a space.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.License;

/// <summary>
/// The licence service's answer for a licence: Ok, Suspicious (served, but noted), or Blacklisted
/// (no longer valid), with the service's optional explanation. Callers tell the cases apart by type.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class LicenseCheckStatus
{
    public static class Tags
    {
        public const int Ok = 0;
        public const int Suspicious = 1;
        public const int Blacklisted = 2;
    }

    internal static readonly LicenseCheckStatus _unique_Ok = new Ok();
    internal static readonly LicenseCheckStatus _unique_Suspicious = new Suspicious();

    internal LicenseCheckStatus()
    {
    }

    public abstract int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static LicenseCheckStatus NewBlacklisted(FSharpValueOption<string> item) => new Blacklisted(item);

    [Serializable]
    public class Ok : LicenseCheckStatus
    {
        internal Ok()
        {
        }

        public override int Tag => Tags.Ok;

        public override string ToString() => "Ok";
    }

    [Serializable]
    public class Suspicious : LicenseCheckStatus
    {
        internal Suspicious()
        {
        }

        public override int Tag => Tags.Suspicious;

        public override string ToString() => "Suspicious";
    }

    [Serializable]
    public class Blacklisted : LicenseCheckStatus
    {
        /// <summary>
        /// ValueNone when the service gave no explanation; a value option, so an absent explanation
        /// is not a null reference.
        /// </summary>
        internal readonly FSharpValueOption<string> item;

        internal Blacklisted(FSharpValueOption<string> item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public FSharpValueOption<string> Item => item;

        public override int Tag => Tags.Blacklisted;

        /// <summary>
        /// With an explanation the text is "Blacklisted " followed by that explanation; with
        /// ValueNone it is just "Blacklisted".
        /// </summary>
        public override string ToString() => item.IsSome ? "Blacklisted " + item.Value : "Blacklisted";
    }
}
