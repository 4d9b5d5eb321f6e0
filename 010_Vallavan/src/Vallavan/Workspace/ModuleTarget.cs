/*
 * Represents a module's target environment as a union of three cases. Cloud and OnPremise carry no
 * data and each has one shared instance; Other keeps an unrecognised target name as its string.
 * Equality, hashing and ordering check the tag first and then the payload, so Other values with
 * the same text are equal. Targets sort Cloud, OnPremise, then Other values ordered by their text
 * through the comparer. Build Other with NewOther, then cast to Other to read the name through
 * Item.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// The environment a module targets (app.json "target"); a name that is not known is kept as Other.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class ModuleTarget : IEquatable<ModuleTarget>, IStructuralEquatable, IComparable<ModuleTarget>, IComparable, IStructuralComparable
{
    internal readonly int _tag;

    internal ModuleTarget(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Cloud = 0;
        public const int OnPremise = 1;
        public const int Other = 2;
    }

    internal static readonly ModuleTarget _unique_Cloud = new _Cloud();
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ModuleTarget Cloud => _unique_Cloud;
    public bool IsCloud => _tag == 0;

    [Serializable]
    public sealed class _Cloud : ModuleTarget
    {
        internal _Cloud() : base(0) { }
    }

    internal static readonly ModuleTarget _unique_OnPremise = new _OnPremise();
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ModuleTarget OnPremise => _unique_OnPremise;
    public bool IsOnPremise => _tag == 1;

    [Serializable]
    public sealed class _OnPremise : ModuleTarget
    {
        internal _OnPremise() : base(1) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]

    public static ModuleTarget NewOther(string item) => new Other(item);
    public bool IsOther => _tag == 2;

    [Serializable]
    public sealed class Other : ModuleTarget
    {
        internal readonly string item;
        internal Other(string item) : base(2)
        {
            this.item = item;
        }
        public string Item => item;
    }

    /// <summary>
    /// Only Other carries data, so ToString prints just the case name for Cloud and OnPremise, and
    /// the case name, a space and the text for Other.
    /// </summary>
    private object[] Payload => _tag switch
    {
        2 => new object[] { ((Other)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Cloud", "OnPremise", "Other" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(ModuleTarget obj, IEqualityComparer comp)
    {
        // A null argument or a different case is never equal; two Other values are equal when the
        // comparer finds their strings equal.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(ModuleTarget obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is ModuleTarget other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is ModuleTarget other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // Cloud hashes to 0 and OnPremise to 1, since neither has a payload; Other hashes to
        // -1640531527 plus its string's hash plus 128 (2 shifted left by 6; 2 shifted right by 2
        // is 0).
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public int CompareTo(ModuleTarget obj, IComparer comp)
    {
        if (obj is null) return 1;
        // Different cases are ordered by tag, so any Other sorts after Cloud and OnPremise
        // whatever its text.
        if (_tag != obj._tag) return _tag < obj._tag ? -1 : 1;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0) return c;
        }
        return 0;
    }
    public int CompareTo(ModuleTarget obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((ModuleTarget)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ModuleTarget)obj, comp);

}
