/*
 * Defines a closed set of three flows: license check, update check and feature usage. Each flow is
 * one shared instance with an integer tag, and equality, hashing and ordering use only that tag.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services;

[Serializable]
public sealed class RecordedFlow : IEquatable<RecordedFlow>, IStructuralEquatable, IComparable<RecordedFlow>, IComparable, IStructuralComparable
{
    internal readonly int tag;

    internal RecordedFlow(int tag)
    {
        this.tag = tag;
    }

    /// <summary>
    /// Tags 0, 1 and 2 set the order LicenseCheck &lt; UpdateCheck &lt; FeatureUsage, and ToString
    /// returns FeatureUsage for any other tag.
    /// </summary>
    public static RecordedFlow LicenseCheck { get; } = new RecordedFlow(0);
    public static RecordedFlow UpdateCheck { get; } = new RecordedFlow(1);
    public static RecordedFlow FeatureUsage { get; } = new RecordedFlow(2);

    public bool IsLicenseCheck => Tag == 0;
    public bool IsUpdateCheck => Tag == 1;
    public bool IsFeatureUsage => Tag == 2;

    public int Tag => tag;

    public override string ToString() => tag switch
    {
        0 => "LicenseCheck",
        1 => "UpdateCheck",
        _ => "FeatureUsage",
    };

    /// <summary>
    /// Returns the tag difference, for example FeatureUsage against LicenseCheck gives 2, and any
    /// instance ranks above null.
    /// </summary>
    public int CompareTo(RecordedFlow? obj)
    {
        if( obj is null )
            return 1;
        return tag - obj.tag;
    }

    public int CompareTo(object? obj) => CompareTo((RecordedFlow?)obj);

    public int CompareTo(object? obj, IComparer comp)
    {
        var other = (RecordedFlow?)obj;
        if( other is null )
            return 1;
        return tag - other.tag;
    }

    /// <summary>
    /// The comparer is ignored; the hash equals the tag, which matches tag-only equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => tag;

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(RecordedFlow? obj, IEqualityComparer comp) => obj is not null && tag == obj.tag;

    public bool Equals(object? obj, IEqualityComparer comp) => obj is RecordedFlow other && Equals(other, comp);

    public bool Equals(RecordedFlow? obj) => obj is not null && tag == obj.tag;

    public sealed override bool Equals(object? obj) => obj is RecordedFlow other && Equals(other);
}
