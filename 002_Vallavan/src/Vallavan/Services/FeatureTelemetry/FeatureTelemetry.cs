/*
 * Defines two closed sets of tagged values, feature freshness and search outcome, and an attribute
 * that tags a field with a feature id plus the version it was introduced in and, optionally, the
 * version it was updated in. In each set, every case is one shared static instance holding an
 * integer tag. Equality, hashing and ordering all work on that tag alone. The attribute checks
 * both version strings when it is built and keeps only major.minor, so a malformed version fails
 * at construction instead of being stored.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>
/// The freshness of a feature: whether it has been here for a while, was just introduced, or was updated.
/// </summary>
[Serializable]
public sealed class FeatureFreshness : IEquatable<FeatureFreshness>, IStructuralEquatable, IComparable<FeatureFreshness>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Case number that identifies the case; Unchanged, New and Updated use 0, 1 and 2, and every
    /// comparison and hash below uses only this value.
    /// </summary>
    internal readonly int tag;

    internal FeatureFreshness(int tag)
    {
        this.tag = tag;
    }

    /// <summary>
    /// Each case is created once, so the cases can be compared by reference as well as by Equals.
    /// </summary>
    public static FeatureFreshness Unchanged { get; } = new FeatureFreshness(0);
    public static FeatureFreshness New { get; } = new FeatureFreshness(1);
    public static FeatureFreshness Updated { get; } = new FeatureFreshness(2);

    public bool IsUnchanged => Tag == 0;
    public bool IsNew => Tag == 1;
    public bool IsUpdated => Tag == 2;

    public int Tag => tag;

    /// <summary>
    /// Any tag other than 0 or 1 falls to the default branch and prints as Updated.
    /// </summary>
    public override string ToString() => tag switch
    {
        0 => "Unchanged",
        1 => "New",
        _ => "Updated",
    };

    /// <summary>
    /// Orders by tag difference, so Unchanged &lt; New &lt; Updated; for example,
    /// New.CompareTo(Unchanged) is 1 - 0 = 1, and any instance ranks above null.
    /// </summary>
    public int CompareTo(FeatureFreshness? obj)
    {
        if( obj is null )
            return 1;
        return tag - obj.tag;
    }

    /// <summary>
    /// The explicit cast throws InvalidCastException when obj is not a FeatureFreshness, whereas
    /// Equals(object) simply returns false for such an object.
    /// </summary>
    public int CompareTo(object? obj) => CompareTo((FeatureFreshness?)obj);

    public int CompareTo(object? obj, IComparer comp)
    {
        var other = (FeatureFreshness?)obj;
        if( other is null )
            return 1;
        return tag - other.tag;
    }

    /// <summary>
    /// The hash is the tag itself and ignores comp, which keeps it consistent with tag-only
    /// equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => tag;

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(FeatureFreshness? obj, IEqualityComparer comp) => obj is not null && tag == obj.tag;

    public bool Equals(object? obj, IEqualityComparer comp) => obj is FeatureFreshness other && Equals(other, comp);

    public bool Equals(FeatureFreshness? obj) => obj is not null && tag == obj.tag;

    public sealed override bool Equals(object? obj) => obj is FeatureFreshness other && Equals(other);
}

/// <summary>The resulting state given a 'search'.</summary>
[Serializable]
public sealed class SearchOutcome : IEquatable<SearchOutcome>, IStructuralEquatable, IComparable<SearchOutcome>, IComparable, IStructuralComparable
{
    internal readonly int tag;

    internal SearchOutcome(int tag)
    {
        this.tag = tag;
    }

    public static SearchOutcome Nothing { get; } = new SearchOutcome(0);
    public static SearchOutcome Cancelled { get; } = new SearchOutcome(1);

    public bool IsNothing => Tag == 0;
    public bool IsCancelled => Tag == 1;

    public int Tag => tag;

    /// <summary>
    /// Text form for the outcome: tag 1 gives "cancelled" and anything else gives "none".
    /// </summary>
    public string Suffix => Tag == 1 ? "cancelled" : "none";

    public override string ToString() => tag == 1 ? "Cancelled" : "Nothing";

    public int CompareTo(SearchOutcome? obj)
    {
        if( obj is null )
            return 1;
        return tag - obj.tag;
    }

    public int CompareTo(object? obj) => CompareTo((SearchOutcome?)obj);

    public int CompareTo(object? obj, IComparer comp)
    {
        var other = (SearchOutcome?)obj;
        if( other is null )
            return 1;
        return tag - other.tag;
    }

    public int GetHashCode(IEqualityComparer comp) => tag;

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(SearchOutcome? obj, IEqualityComparer comp) => obj is not null && tag == obj.tag;

    public bool Equals(object? obj, IEqualityComparer comp) => obj is SearchOutcome other && Equals(other, comp);

    public bool Equals(SearchOutcome? obj) => obj is not null && tag == obj.tag;

    public sealed override bool Equals(object? obj) => obj is SearchOutcome other && Equals(other);
}

/// <summary>Attribute that identifies a feature that is being reported to telemetry for usage.</summary>
[Serializable]
[AttributeUsage(AttributeTargets.Field)]
public sealed class FeatureIdAttribute : Attribute
{
    internal string id;
#pragma warning disable IDE1006
    /// <summary>
    /// ValueNone means no version was given; when a version is present it holds only major and
    /// minor.
    /// </summary>
    internal FSharpValueOption<Version> introducedInVersion;
    internal FSharpValueOption<Version> updatedInVersion;
#pragma warning restore IDE1006

#pragma warning disable IDE1006
    public string Id => id;
    public FSharpValueOption<Version> IntroducedInVersion => introducedInVersion;
    public FSharpValueOption<Version> UpdatedInVersion => updatedInVersion;
#pragma warning restore IDE1006

    /// <summary>
    /// Without an updated version, null is passed through, so UpdatedInVersion becomes ValueNone.
    /// </summary>
    public FeatureIdAttribute(string id, string introducedInVersion) : this(id, introducedInVersion, null) { }

    public FeatureIdAttribute(string id, string introducedInVersion, string? updatedInVersion)
    {
        // id is assigned before either version is parsed because parseVersion puts id into its
        // error message.
        this.id = id;
        this.introducedInVersion = parseVersion(nameof(introducedInVersion), introducedInVersion);
        this.updatedInVersion = parseVersion(nameof(updatedInVersion), updatedInVersion);
    }

    internal FSharpValueOption<Version> parseVersion(string argument, string? value)
    {
        if( value == null )
            return FSharpValueOption<Version>.ValueNone;

        Version? v = null;
        if( Version.TryParse(value, out v) )
            return FSharpValueOption<Version>.NewValueSome(new(v.Major, v.Minor));

        // argument is the constructor parameter name from nameof, so the exception reports which
        // of the two parameters is wrong.
        var msg = $"Feature '{id}' declares {argument} = '{value}', which is not a version.";
        throw new ArgumentException(msg, argument);
    }
}
