/*
 * Names one of the three properties of an internalsVisibleTo entry (Id, Name or Publisher), with
 * one shared instance per case. Each instance holds only its tag, which drives equality, hashing,
 * ordering and the printed case name, so the order is Id, Name, Publisher.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A property of an internalsVisibleTo entry in app.json.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class InternalsVisibleToAppProperty : IEquatable<InternalsVisibleToAppProperty>, IStructuralEquatable, IComparable<InternalsVisibleToAppProperty>, IComparable, IStructuralComparable
{
    /// <summary>
    /// 0 means Id, 1 means Name and 2 means Publisher; the tag is also the hash code and the index
    /// into caseNames.
    /// </summary>
    internal readonly int _tag;

    internal InternalsVisibleToAppProperty(int _tag)
    {
        this._tag = _tag;
    }

    internal static readonly InternalsVisibleToAppProperty _unique_Id = new InternalsVisibleToAppProperty(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static InternalsVisibleToAppProperty Id => _unique_Id;
    public bool IsId => _tag == 0;
    internal static readonly InternalsVisibleToAppProperty _unique_Name = new InternalsVisibleToAppProperty(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static InternalsVisibleToAppProperty Name => _unique_Name;
    public bool IsName => _tag == 1;
    internal static readonly InternalsVisibleToAppProperty _unique_Publisher = new InternalsVisibleToAppProperty(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static InternalsVisibleToAppProperty Publisher => _unique_Publisher;
    public bool IsPublisher => _tag == 2;

    public int Tag => _tag;

    public static class Tags
    {
        public const int Id = 0;
        public const int Name = 1;
        public const int Publisher = 2;
    }

    private static readonly string[] caseNames = { "Id", "Name", "Publisher" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// Compares tags rather than references, so separately constructed instances of the same case
    /// are also equal; a null argument is unequal.
    /// </summary>
    public bool Equals(InternalsVisibleToAppProperty obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is InternalsVisibleToAppProperty other && Equals(other);
    /// <summary>
    /// Ignores the comparer, because these cases carry no payload to compare.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    public int CompareTo(InternalsVisibleToAppProperty obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    public int CompareTo(object obj) => CompareTo((InternalsVisibleToAppProperty)obj);
    /// <summary>
    /// Also ignores the comparer; a non-null argument of another type makes the cast throw.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((InternalsVisibleToAppProperty)obj);

}
