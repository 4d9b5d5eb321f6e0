/*
 * Names the three properties of app.json's resourceExposurePolicy as shared tagged instances, with
 * tags 0 to 2. Equality, hashing and ordering all come down to the tag, so the properties sort in
 * declaration order, with AllowDebugging first and IncludeSourceInSymbolFile last. ToString reads
 * the case name from a table that has to stay in tag order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A property of app.json's resourceExposurePolicy.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ResourceExposurePolicyAppProperty : IEquatable<ResourceExposurePolicyAppProperty>, IStructuralEquatable, IComparable<ResourceExposurePolicyAppProperty>, IComparable, IStructuralComparable
{
    /// <summary>
    /// From 0 to 2, used both as the hash code and as the index into caseNames.
    /// </summary>
    internal readonly int _tag;

    internal ResourceExposurePolicyAppProperty(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// One shared instance per property, built when the type initialises. Equality compares tags,
    /// not references.
    /// </summary>
    internal static readonly ResourceExposurePolicyAppProperty _unique_AllowDebugging = new ResourceExposurePolicyAppProperty(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ResourceExposurePolicyAppProperty AllowDebugging => _unique_AllowDebugging;
    public bool IsAllowDebugging => _tag == 0;
    internal static readonly ResourceExposurePolicyAppProperty _unique_AllowDownloadingSource = new ResourceExposurePolicyAppProperty(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ResourceExposurePolicyAppProperty AllowDownloadingSource => _unique_AllowDownloadingSource;
    public bool IsAllowDownloadingSource => _tag == 1;
    internal static readonly ResourceExposurePolicyAppProperty _unique_IncludeSourceInSymbolFile = new ResourceExposurePolicyAppProperty(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ResourceExposurePolicyAppProperty IncludeSourceInSymbolFile => _unique_IncludeSourceInSymbolFile;
    public bool IsIncludeSourceInSymbolFile => _tag == 2;

    public int Tag => _tag;

    public static class Tags
    {
        public const int AllowDebugging = 0;
        public const int AllowDownloadingSource = 1;
        public const int IncludeSourceInSymbolFile = 2;
    }

    /// <summary>
    /// Index i holds the name of tag i, so caseNames[1] is "AllowDownloadingSource".
    /// </summary>
    private static readonly string[] caseNames = { "AllowDebugging", "AllowDownloadingSource", "IncludeSourceInSymbolFile" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// Equal only when the tags match. Null is never equal.
    /// </summary>
    public bool Equals(ResourceExposurePolicyAppProperty obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is ResourceExposurePolicyAppProperty other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// Null sorts first. Otherwise tags decide, so AllowDebugging (0) sorts before
    /// IncludeSourceInSymbolFile (2).
    /// </summary>
    public int CompareTo(ResourceExposurePolicyAppProperty obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    /// <summary>
    /// Another non-null type makes the cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ResourceExposurePolicyAppProperty)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ResourceExposurePolicyAppProperty)obj);

}
