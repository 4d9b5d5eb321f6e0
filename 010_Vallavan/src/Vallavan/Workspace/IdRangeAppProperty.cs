/*
 * Names which of the two properties of an id range entry is meant, as two shared instances: From
 * (tag 0) and To (tag 1). Equality, hashing and ordering all go through the tag, so From sorts
 * before To and any two references to the same case are equal.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A property of an id range in app.json.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class IdRangeAppProperty : IEquatable<IdRangeAppProperty>, IStructuralEquatable, IComparable<IdRangeAppProperty>, IComparable, IStructuralComparable
{
    internal readonly int _tag;

    internal IdRangeAppProperty(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// This is created once when the type is initialised, and the From property always returns this
    /// same object.
    /// </summary>
    internal static readonly IdRangeAppProperty _unique_From = new IdRangeAppProperty(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static IdRangeAppProperty From => _unique_From;
    public bool IsFrom => _tag == 0;
    internal static readonly IdRangeAppProperty _unique_To = new IdRangeAppProperty(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static IdRangeAppProperty To => _unique_To;
    public bool IsTo => _tag == 1;

    public int Tag => _tag;

    public static class Tags
    {
        public const int From = 0;
        public const int To = 1;
    }

    private static readonly string[] caseNames = { "From", "To" };

    public override string ToString() => caseNames[_tag];

    public bool Equals(IdRangeAppProperty obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is IdRangeAppProperty other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// A null argument counts as smaller than any case, giving 1; otherwise the tags decide, so
    /// From against To gives -1.
    /// </summary>
    public int CompareTo(IdRangeAppProperty obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    public int CompareTo(object obj) => CompareTo((IdRangeAppProperty)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((IdRangeAppProperty)obj);

}
