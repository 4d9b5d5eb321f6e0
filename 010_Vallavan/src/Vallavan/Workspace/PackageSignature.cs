/*
 * Wraps the hash string that identifies a package file's content in a single-case tagged type,
 * with structural equality, hashing and ordering over that string. AppendToLastName puts up to
 * twelve leading hash characters on a path's last name. This gives packages that share a file name
 * but differ in content their own folders. Equality, hashing and comparison box the case field
 * into Payload and pass it to the F# generic comparers. A later case would plug into those loops
 * without changes.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// What identifies the content of a package file: the hash of its bytes (empty when it could not be computed).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PackageSignature : IEquatable<PackageSignature>, IStructuralEquatable, IComparable<PackageSignature>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Always 0, since Hash is the only case.
    /// </summary>
    internal readonly int _tag;

    internal PackageSignature(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Hash = 0;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static PackageSignature NewHash(string item) => new Hash(item);
    public bool IsHash => _tag == 0;

    [Serializable]
    public sealed class Hash : PackageSignature
    {
        internal readonly string item;
        internal Hash(string item) : base(0)
        {
            this.item = item;
        }
        public string Item => item;
    }

    /// <summary>
    /// Boxes the case field into an array, so that Equals, GetHashCode, CompareTo and ToString can
    /// loop over the fields the same way for any case.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((Hash)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Hash" };

    /// <summary>The hash text (the only case's field).</summary>
    public string Item => ((Hash)this).item;

    /// <summary>
    /// The path with the start of the hash added to its last name (name.hash), so that packages of
    /// the same file name and different content get folders of their own; an empty hash leaves the
    /// path as it is.
    /// </summary>
    public FilePath AppendToLastName(FilePath path)
    {
        // Hash is the only subclass, so the cast holds for every instance.
        string hash = ((Hash)this).item;
        // A null or empty hash returns the path unchanged. Two packages of the same name without a
        // hash therefore map to the same path.
        if (string.IsNullOrEmpty(hash))
        {
            return path;
        }
        // Takes at most 12 characters. With hash "abcdef0123456789" and last name "Base.app", the
        // new name is "Base.app.abcdef012345". A hash shorter than 12 characters is used whole.
        string lastName = path.LastName.ToString() + "." + hash.Substring(0, System.Math.Min(12, hash.Length));
        // A path with a parent keeps that parent and gets the new name under it. A path without
        // one becomes a single-segment path holding only the new name.
        return path.TryParent is { } parent ? parent.Value.Combine(lastName) : FilePath.New(new[] { lastName });
    }

    /// <summary>
    /// Prints as "Hash" followed by a space and the hash text. A null hash prints as "Hash " with
    /// nothing after it.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(PackageSignature obj, IEqualityComparer comp)
    {
        // Different tags never match. Matching tags move on to the field-by-field comparison.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(PackageSignature obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is PackageSignature other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is PackageSignature other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // Each field's hash is mixed into the running value with shifts, an add, and a fixed
        // constant. With a single field, the result depends only on tag 0 and the hash string's
        // own hash.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public int CompareTo(PackageSignature obj, IComparer comp)
    {
        // Null sorts before every signature. The tag decides next, and then the first field that
        // differs decides.
        if (obj is null) return 1;
        if (_tag != obj._tag) return _tag < obj._tag ? -1 : 1;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0) return c;
        }
        return 0;
    }
    public int CompareTo(PackageSignature obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    /// <summary>
    /// Another non-null type makes the cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PackageSignature)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((PackageSignature)obj, comp);

}
