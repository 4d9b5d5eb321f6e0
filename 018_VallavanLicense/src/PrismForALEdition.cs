/*
 * Names the four editions a licence of this program can be issued for, as a closed set of shared
 * instances that each hold a fixed integer tag. The constructor is internal, and the class itself
 * builds only the four static instances, so callers can compare editions by reference or by Tag.
 * Profile and ToString both switch on the tag. Their default arm covers Community and any other
 * tag, so a tag outside 0 to 3 reads as Community.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// The edition of this program a licence key is issued for; <see cref="ProductEdition.PrismForAL"/>
/// carries it, and <see cref="Profile"/> is the application profile it activates.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PrismForALEdition
{
    /// <summary>
    /// Profile and ToString switch on these constants. A new case needs an arm in both switches, or
    /// it falls through to Community.
    /// </summary>
    public static class Tags
    {
        public const int Developer = 0;
        public const int Standard = 1;
        public const int StandardTrial = 2;
        public const int Community = 3;
    }

    internal readonly int _tag;

    internal PrismForALEdition(int tag)
    {
        _tag = tag;
    }

    public int Tag => _tag;

    internal static readonly PrismForALEdition _unique_Developer = new(Tags.Developer);
    internal static readonly PrismForALEdition _unique_Standard = new(Tags.Standard);
    internal static readonly PrismForALEdition _unique_StandardTrial = new(Tags.StandardTrial);
    internal static readonly PrismForALEdition _unique_Community = new(Tags.Community);

    public static PrismForALEdition Developer { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Developer; }
    public static PrismForALEdition Standard { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_Standard; }
    public static PrismForALEdition StandardTrial { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_StandardTrial; }
    public static PrismForALEdition Community { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => _unique_Community; }

    public PrismApplicationProfile Profile => _tag switch
    {
        Tags.Developer => PrismApplicationProfiles.Development,
        Tags.Standard => PrismApplicationProfiles.Standard,
        Tags.StandardTrial => PrismApplicationProfiles.StandardTrial,
        _ => PrismApplicationProfiles.Community
    };

    public override string ToString() => _tag switch
    {
        Tags.Developer => "Developer",
        Tags.Standard => "Standard",
        Tags.StandardTrial => "StandardTrial",
        _ => "Community"
    };
}
