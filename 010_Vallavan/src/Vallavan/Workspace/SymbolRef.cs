/*
 * Wraps an ObjectReference as the single case of a tagged type. This gives the reference
 * structural equality and hashing through the F# generic comparers. Payload boxes the field, so
 * equality, hashing and ToString handle it like any case's data. No ordering is defined.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Workspace;

/// <summary>
/// The symbol that a slice of source text holds: one object.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class SymbolRef : IEquatable<SymbolRef>, IStructuralEquatable
{
    /// <summary>
    /// Always 0, since Object is the only case.
    /// </summary>
    internal readonly int _tag;

    internal SymbolRef(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Object = 0;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static SymbolRef NewObject(ObjectReference item) => new Object(item);
    public bool IsObject => _tag == 0;

    [Serializable]
    public sealed class Object : SymbolRef
    {
        internal readonly ObjectReference item;
        internal Object(ObjectReference item) : base(0)
        {
            this.item = item;
        }
        public ObjectReference Item => item;
    }

    /// <summary>
    /// Boxes the ObjectReference into an array so that equality, hashing and printing can loop over
    /// it.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((Object)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Object" };

    /// <summary>
    /// Prints "Object", a space, and the reference's own ToString.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(SymbolRef obj, IEqualityComparer comp)
    {
        // Null or a different tag is never equal. Otherwise the fields are compared one by one.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    /// <summary>
    /// Plain Equals supplies the F# equivalence-relation comparer for the field comparison.
    /// </summary>
    public bool Equals(SymbolRef obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is SymbolRef other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is SymbolRef other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // Same mixing as the other single-field types here. The result depends only on tag 0 and
        // the reference's hash.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

}
