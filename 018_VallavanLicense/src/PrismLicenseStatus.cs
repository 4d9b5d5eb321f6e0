using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// The licence state of this installation: Unlicensed (no usable key, with the reason), Licensed
/// (a key was evaluated; see <see cref="PrismLicense.IsValid"/>), or Community (no key installed,
/// the free edition).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class PrismLicenseStatus
{
    public static class Tags
    {
        public const int Unlicensed = 0;
        public const int Licensed = 1;
        public const int Community = 2;
    }

    internal static readonly PrismLicenseStatus _unique_Community = new _Community();

    internal PrismLicenseStatus()
    {
    }

    public abstract int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PrismLicenseStatus NewUnlicensed(string item) => new Unlicensed(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PrismLicenseStatus NewLicensed(PrismLicense item) => new Licensed(item);

    public static PrismLicenseStatus Community { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_Community; }

    public bool IsUnlicensed => this is Unlicensed;

    public bool IsLicensed => this is Licensed;

    public bool IsCommunity => this is _Community;

    /// <summary>
    /// The profile whose features are enabled: the evaluated licence's profile (Community for a key
    /// that is not valid), and Community when no licence is in force.
    /// </summary>
    public PrismApplicationProfile ActiveApplicationProfile =>
        this is Licensed licensed ? licensed.item.appProfile : PrismApplicationProfiles.Community;

    /// <summary>The hash of the evaluated key, if there is one.</summary>
    public FSharpOption<string> TryGetLicenseHash =>
        this is Licensed licensed && !string.IsNullOrEmpty(licensed.item.licenseHash)
            ? FSharpOption<string>.Some(licensed.item.licenseHash)
            : null;

    [Serializable]
    public class Unlicensed : PrismLicenseStatus
    {
        internal readonly string item;

        internal Unlicensed(string item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public string Item => item;

        public override int Tag => Tags.Unlicensed;

        public override string ToString() => "Unlicensed: " + item;
    }

    [Serializable]
    public class Licensed : PrismLicenseStatus
    {
        internal readonly PrismLicense item;

        internal Licensed(PrismLicense item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public PrismLicense Item => item;

        public override int Tag => Tags.Licensed;

        public override string ToString() =>
            (item.isValid ? "Licensed: " : "Invalid license: ") + item.appProfile.Name
            + (item.fallbackReason != null ? " (" + item.fallbackReason.Value + ")" : "");
    }

    [Serializable]
    public class _Community : PrismLicenseStatus
    {
        internal _Community()
        {
        }

        public override int Tag => Tags.Community;

        public override string ToString() => "Community";
    }
}
