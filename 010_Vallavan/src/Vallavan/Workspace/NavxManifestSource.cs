/*
 * Keeps a package's manifest XML text so it can be parsed again later, as a single-case union
 * whose XmlString case holds the text. Values are built with NewXmlString and read through Item
 * after a cast to XmlString. Equality and hashing compare the stored text, and the type defines no
 * ordering.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Where a package's manifest can be read again: its NavxManifest.xml text.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class NavxManifestSource : IEquatable<NavxManifestSource>, IStructuralEquatable
{
    internal readonly int _tag;

    internal NavxManifestSource(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int XmlString = 0;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static NavxManifestSource NewXmlString(string item) => new XmlString(item);
    public bool IsXmlString => _tag == 0;

    [Serializable]
    public sealed class XmlString : NavxManifestSource
    {
        internal readonly string item;
        internal XmlString(string item) : base(0)
        {
            this.item = item;
        }
        public string Item => item;
    }

    /// <summary>
    /// There is always exactly one item, the text, so ToString prints XmlString, a space and the
    /// whole manifest XML.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((XmlString)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "XmlString" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(NavxManifestSource obj, IEqualityComparer comp)
    {
        // A null argument is unequal; otherwise the comparer compares the two stored strings, so
        // sources holding identical XML text are equal.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(NavxManifestSource obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is NavxManifestSource other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is NavxManifestSource other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // Starting from tag 0, the hash is -1640531527 plus the text's hash, so equal texts give
        // equal hashes, as Equals requires.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

}
