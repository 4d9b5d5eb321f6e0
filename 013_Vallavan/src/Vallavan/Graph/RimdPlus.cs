/*
 * Models the RIMD-plus operation kinds as a closed set of five shared instances told apart only by
 * an integer tag from 0 to 4. Equality, hashing, ordering and the printed name all derive from
 * that tag, so two instances with the same tag behave as one value.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// The table operation an AL access performs: read, insert, modify or delete (RIMD), plus rename.
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class RimdPlus : IEquatable<RimdPlus>, IStructuralEquatable, IComparable<RimdPlus>, IComparable
{
    /// <summary>
    /// The tag runs from 0 to 4, indexes caseNames and fixes the sort order Read &lt; Insert &lt;
    /// Modify &lt; Delete &lt; Rename.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// An instance built here with the same tag equals the matching shared case, because no member
    /// compares references.
    /// </summary>
    internal RimdPlus(int _tag) { this._tag = _tag; }

    public int Tag => _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly RimdPlus _unique_Read = new RimdPlus(0);

    public static RimdPlus Read { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Read; }

    public bool IsRead => _tag == 0;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly RimdPlus _unique_Insert = new RimdPlus(1);

    public static RimdPlus Insert { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_Insert; }

    public bool IsInsert => _tag == 1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly RimdPlus _unique_Modify = new RimdPlus(2);

    public static RimdPlus Modify { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_Modify; }

    public bool IsModify => _tag == 2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly RimdPlus _unique_Delete = new RimdPlus(3);

    public static RimdPlus Delete { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => _unique_Delete; }

    public bool IsDelete => _tag == 3;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly RimdPlus _unique_Rename = new RimdPlus(4);

    public static RimdPlus Rename { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get => _unique_Rename; }

    public bool IsRename => _tag == 4;

    private static readonly string[] caseNames = { "Read", "Insert", "Modify", "Delete", "Rename" };

    /// <summary>
    /// Only tags 0 to 4 have a name here; any other tag makes this index throw.
    /// </summary>
    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// The comparer argument is ignored, and a null argument is unequal.
    /// </summary>
    public bool Equals(RimdPlus obj, IEqualityComparer comp) => obj is not null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is RimdPlus other && Equals(other, comp);

    public bool Equals(RimdPlus obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is RimdPlus other && Equals(other);

    public int GetHashCode(IEqualityComparer comp) => _tag;

    /// <summary>
    /// The tag is the hash, so each case hashes to a distinct value from 0 to 4.
    /// </summary>
    public override int GetHashCode() => _tag;

    /// <summary>
    /// A null argument sorts first, so any case compares greater than null and the result is 1.
    /// </summary>
    public int CompareTo(RimdPlus obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);

    /// <summary>
    /// A non-RimdPlus argument throws InvalidCastException from the cast; null passes the cast and
    /// yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((RimdPlus)obj);
}
