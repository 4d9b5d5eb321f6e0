/*
 * Holds a reference either by integer id or by qualified name as an unboxed, read-only value, and
 * gives it equality, hashing, ordering and a short text form. The factories set the tag and leave
 * the unused field at 0 or null. Every comparison checks the tag first and then reads only the
 * field that tag selects. Because it is a struct, default(Reference) has tag 0 and id 0, and so it
 * equals NewIdReference(0).
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A reference to an object by its id or by its (possibly qualified) name. A struct union: the tag
/// says which of _id and _qname holds the value (Typex_Reference reads them directly).
/// </summary>
[Serializable]
[Struct]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{DebuggerDisplay,nq}")]
public readonly struct Reference : IEquatable<Reference>, IStructuralEquatable, IComparable<Reference>, IComparable, IStructuralComparable
{
    public static class Tags
    {
        public const int IdReference = 0;
        public const int NameReference = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _id;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly QualifiedName _qname;

    /// <summary>
    /// The constructor stores all three values without checking them, so a caller inside the
    /// assembly must pass a tag that matches the field it fills.
    /// </summary>
    internal Reference(int _tag, int _id, QualifiedName _qname)
    {
        this._tag = _tag;
        this._id = _id;
        this._qname = _qname;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Reference NewIdReference(int id) => new Reference(0, id, null);

    public bool IsIdReference => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Reference NewNameReference(QualifiedName qname) => new Reference(1, 0, qname);

    public bool IsNameReference => _tag == 1;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public int id => _id;

    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    public QualifiedName qname => _qname;

    /// <summary>The id, or the name as AL text.</summary>
    public string DebuggerDisplay => _tag == 0 ? _id.ToString(System.Globalization.CultureInfo.InvariantCulture) : _qname.DebuggerDisplay;

    public bool Equals(Reference obj, IEqualityComparer comp)
    {
        // A tag mismatch ends the check early, so an id reference never equals a name reference.
        if (_tag != obj._tag) return false;
        return _tag == 0 ? _id == obj._id : LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QualifiedName>(comp, _qname, obj._qname);
    }

    public bool Equals(Reference obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Reference o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Reference o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        // The tag seeds the mix. For an id reference the shift term is 0, so NewIdReference(5)
        // hashes to -1640531527 + 5 = -1640531522. For a name reference it is (1 << 6) + (1 >> 2)
        // = 64, which is added to the name's hash.
        var num = _tag;
        var h = _tag == 0 ? _id : LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<QualifiedName>(comp, _qname);
        return -1640531527 + (h + ((num << 6) + (num >> 2)));
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public int CompareTo(Reference obj, IComparer comp)
    {
        // All id references sort before all name references, whatever their values. Within a case,
        // ids compare as integers and names use the supplied comparer.
        if (_tag != obj._tag) return _tag < obj._tag ? -1 : 1;
        return _tag == 0 ? _id.CompareTo(obj._id) : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<QualifiedName>(comp, _qname, obj._qname);
    }

    public int CompareTo(Reference obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// The object is unboxed: null throws NullReferenceException and any other type throws
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((Reference)obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj, IComparer comp) => CompareTo((Reference)obj, comp);

    /// <summary>
    /// ToString returns the same text as the debugger display.
    /// </summary>
    public override string ToString() => DebuggerDisplay;
}
