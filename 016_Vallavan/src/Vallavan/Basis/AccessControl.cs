/*
 * Names the five kinds of access as fixed singleton values, told apart only by an integer tag from
 * 0 (Read) to 4 (Move). Equality, hashing and ordering all go by that tag, so two instances with
 * the same tag behave as one value.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// A kind of access an access-control token can allow. Write, Delete and Move change or remove
/// what exists, and count as destructive updates.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class AccessControl : IEquatable<AccessControl>, IStructuralEquatable, IComparable<AccessControl>, IComparable, IStructuralComparable
{
    internal readonly int _tag;

    internal AccessControl(int tag) { _tag = tag; }

    public static AccessControl Read { get; } = new AccessControl(0);
    public static AccessControl Write { get; } = new AccessControl(1);
    public static AccessControl Create { get; } = new AccessControl(2);
    public static AccessControl Delete { get; } = new AccessControl(3);
    public static AccessControl Move { get; } = new AccessControl(4);

    /// <summary>Every kind of access.</summary>
    public static FSharpList<AccessControl> All { get; } = ListModule.OfArray(new[] { Read, Write, Create, Delete, Move });

    public int Tag => _tag;
    public bool IsRead => _tag == 0;
    public bool IsWrite => _tag == 1;
    public bool IsCreate => _tag == 2;
    public bool IsDelete => _tag == 3;
    public bool IsMove => _tag == 4;

    /// <summary>
    /// True for tags 1, 3 and 4 (Write, Delete, Move); Read and Create give false.
    /// </summary>
    public bool IsDestructiveUpdate => _tag == 1 || _tag == 3 || _tag == 4;

    /// <summary>
    /// Any tag above 3 prints as Move, because the last arm catches everything else.
    /// </summary>
    public override string ToString() => _tag switch
    {
        0 => nameof(Read),
        1 => nameof(Write),
        2 => nameof(Create),
        3 => nameof(Delete),
        _ => nameof(Move)
    };

    /// <summary>
    /// Orders by tag, so Read &lt; Write &lt; Create &lt; Delete &lt; Move, and any instance sorts
    /// after null.
    /// </summary>
    public int CompareTo(AccessControl obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    /// <summary>
    /// An argument that isn't an AccessControl makes the cast throw InvalidCastException; null
    /// casts through and compares as 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((AccessControl)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((AccessControl)obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    public bool Equals(AccessControl obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is AccessControl other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
}
