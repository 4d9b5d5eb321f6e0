/*
 * Represents a two-case release channel as a class with two shared instances, Stable with tag 0
 * and Preview with tag 1. Equality, hashing and ordering all compare only the tag. So two
 * instances with the same tag are equal, and Stable sorts before Preview. The structural
 * interfaces ignore the comparer they are given and use the same tag logic.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
public sealed class PrismReleaseChannel : System.IEquatable<PrismReleaseChannel>, System.Collections.IStructuralEquatable, System.IComparable<PrismReleaseChannel>, System.IComparable, System.Collections.IStructuralComparable {
    internal readonly int _tag;

    private static readonly PrismReleaseChannel StableInstance = new PrismReleaseChannel(0);

    private static readonly PrismReleaseChannel PreviewInstance = new PrismReleaseChannel(1);

    internal PrismReleaseChannel(int _tag) {
        this._tag = _tag;
    }

    public static PrismReleaseChannel Stable => StableInstance;

    public bool IsStable => Tag == 0;

    public static PrismReleaseChannel Preview => PreviewInstance;

    public bool IsPreview => Tag == 1;

    public int Tag => _tag;

    public override string ToString() {
        // Any tag other than 1 prints as "Stable".
        return _tag == 1 ? "Preview" : "Stable";
    }

    public int CompareTo(PrismReleaseChannel obj) {
        if (obj == null) {
            // Any instance sorts after null.
            return 1;
        }
        // The tags are 0 and 1, so the difference is always -1, 0 or 1.
        return _tag - obj._tag;
    }

    public int CompareTo(object obj) {
        // A cast that fails throws InvalidCastException when obj is not a PrismReleaseChannel. A
        // null obj passes the cast and returns 1.
        return CompareTo((PrismReleaseChannel)obj);
    }

    public int CompareTo(object obj, IComparer comp) {
        return CompareTo((PrismReleaseChannel)obj);
    }

    public int GetHashCode(IEqualityComparer comp) {
        // The tag is the hash, so Stable hashes to 0 and Preview to 1, whatever the comparer.
        return _tag;
    }

    public override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(PrismReleaseChannel obj, IEqualityComparer comp) {
        return obj != null && _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp) {
        return obj is PrismReleaseChannel other && Equals(other, comp);
    }

    public bool Equals(PrismReleaseChannel obj) {
        return obj != null && _tag == obj._tag;
    }

    public override bool Equals(object obj) {
        return obj is PrismReleaseChannel other && Equals(other);
    }
}
