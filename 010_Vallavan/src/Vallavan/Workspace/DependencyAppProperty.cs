/*
 * Names one of seven properties of an app.json dependency entry, from Id through CompatibilityId.
 * Each is a single shared instance created when the type loads. The tag alone identifies the case,
 * so equality, hashing and ordering all compare tags, and the caseNames array must stay in Tags
 * order for ToString.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A property of a dependency in app.json.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class DependencyAppProperty : IEquatable<DependencyAppProperty>, IStructuralEquatable, IComparable<DependencyAppProperty>, IComparable, IStructuralComparable
{
    internal readonly int _tag;

    internal DependencyAppProperty(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Each case is a static singleton returned by its property, so all Id values are the same
    /// instance and the Is* tests only read the tag.
    /// </summary>
    internal static readonly DependencyAppProperty _unique_Id = new DependencyAppProperty(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DependencyAppProperty Id => _unique_Id;
    public bool IsId => _tag == 0;
    internal static readonly DependencyAppProperty _unique_AppId = new DependencyAppProperty(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DependencyAppProperty AppId => _unique_AppId;
    public bool IsAppId => _tag == 1;
    internal static readonly DependencyAppProperty _unique_Name = new DependencyAppProperty(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DependencyAppProperty Name => _unique_Name;
    public bool IsName => _tag == 2;
    internal static readonly DependencyAppProperty _unique_Publisher = new DependencyAppProperty(3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static DependencyAppProperty Publisher => _unique_Publisher;
    public bool IsPublisher => _tag == 3;
    internal static readonly DependencyAppProperty _unique_Version = new DependencyAppProperty(4);
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static DependencyAppProperty Version => _unique_Version;
    public bool IsVersion => _tag == 4;
    internal static readonly DependencyAppProperty _unique_MinVersion = new DependencyAppProperty(5);
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static DependencyAppProperty MinVersion => _unique_MinVersion;
    public bool IsMinVersion => _tag == 5;
    internal static readonly DependencyAppProperty _unique_CompatibilityId = new DependencyAppProperty(6);
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static DependencyAppProperty CompatibilityId => _unique_CompatibilityId;
    public bool IsCompatibilityId => _tag == 6;

    public int Tag => _tag;

    public static class Tags
    {
        public const int Id = 0;
        public const int AppId = 1;
        public const int Name = 2;
        public const int Publisher = 3;
        public const int Version = 4;
        public const int MinVersion = 5;
        public const int CompatibilityId = 6;
    }

    /// <summary>
    /// Indexed by tag, so its order must match the Tags constants; ToString of MinVersion (tag 5)
    /// reads the sixth entry.
    /// </summary>
    private static readonly string[] caseNames = { "Id", "AppId", "Name", "Publisher", "Version", "MinVersion", "CompatibilityId" };

    public override string ToString() => caseNames[_tag];

    public bool Equals(DependencyAppProperty obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is DependencyAppProperty other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    /// <summary>
    /// The hash is the tag itself, from 0 to 6, so equal cases share a hash and distinct cases get
    /// distinct hashes.
    /// </summary>
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// Orders by declaration: Version (4) compared with MinVersion (5) gives -1, and any instance
    /// is greater than null.
    /// </summary>
    public int CompareTo(DependencyAppProperty obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    public int CompareTo(object obj) => CompareTo((DependencyAppProperty)obj);
    /// <summary>
    /// Ignores the comparer. An argument of another type makes the cast throw InvalidCastException,
    /// while null gives 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((DependencyAppProperty)obj);

}
