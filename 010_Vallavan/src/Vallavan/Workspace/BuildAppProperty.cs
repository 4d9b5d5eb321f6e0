/*
 * Names one of two properties of app.json's build, By or Url. Each is a single shared instance
 * chosen by tag, so equality, hashing and ordering all come down to comparing the tag.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A property of app.json's build.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class BuildAppProperty : IEquatable<BuildAppProperty>, IStructuralEquatable, IComparable<BuildAppProperty>, IComparable, IStructuralComparable
{
    internal readonly int _tag;

    internal BuildAppProperty(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Created once when the type loads and returned by By every time, so reference equality and
    /// value equality agree for this case.
    /// </summary>
    internal static readonly BuildAppProperty _unique_By = new BuildAppProperty(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static BuildAppProperty By => _unique_By;
    public bool IsBy => _tag == 0;
    internal static readonly BuildAppProperty _unique_Url = new BuildAppProperty(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static BuildAppProperty Url => _unique_Url;
    public bool IsUrl => _tag == 1;

    public int Tag => _tag;

    public static class Tags
    {
        public const int By = 0;
        public const int Url = 1;
    }

    private static readonly string[] caseNames = { "By", "Url" };

    public override string ToString() => caseNames[_tag];

    public bool Equals(BuildAppProperty obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is BuildAppProperty other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// Orders By before Url by tag. Any instance compares greater than null, so Url.CompareTo(null)
    /// is 1.
    /// </summary>
    public int CompareTo(BuildAppProperty obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    public int CompareTo(object obj) => CompareTo((BuildAppProperty)obj);
    /// <summary>
    /// The comparer argument is ignored. A non-null argument of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((BuildAppProperty)obj);

}
