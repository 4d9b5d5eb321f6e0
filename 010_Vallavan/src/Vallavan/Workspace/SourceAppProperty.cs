/*
 * Names the two properties of app.json's source, RepositoryUrl and Commit, as shared tagged
 * instances. They are compared, hashed and ordered by tag alone, so RepositoryUrl (0) sorts before
 * Commit (1).
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A property of app.json's source.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class SourceAppProperty : IEquatable<SourceAppProperty>, IStructuralEquatable, IComparable<SourceAppProperty>, IComparable, IStructuralComparable
{
    internal readonly int _tag;

    internal SourceAppProperty(int _tag)
    {
        this._tag = _tag;
    }

    internal static readonly SourceAppProperty _unique_RepositoryUrl = new SourceAppProperty(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static SourceAppProperty RepositoryUrl => _unique_RepositoryUrl;
    public bool IsRepositoryUrl => _tag == 0;
    internal static readonly SourceAppProperty _unique_Commit = new SourceAppProperty(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static SourceAppProperty Commit => _unique_Commit;
    public bool IsCommit => _tag == 1;

    public int Tag => _tag;

    public static class Tags
    {
        public const int RepositoryUrl = 0;
        public const int Commit = 1;
    }

    /// <summary>
    /// Index i holds the name of tag i, which ToString relies on.
    /// </summary>
    private static readonly string[] caseNames = { "RepositoryUrl", "Commit" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// Equal only when the tags match. Null is never equal.
    /// </summary>
    public bool Equals(SourceAppProperty obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is SourceAppProperty other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    /// <summary>
    /// The tag is the hash, so the two properties hash to 0 and 1.
    /// </summary>
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// Null sorts first. Otherwise tags decide.
    /// </summary>
    public int CompareTo(SourceAppProperty obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    public int CompareTo(object obj) => CompareTo((SourceAppProperty)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((SourceAppProperty)obj);

}
