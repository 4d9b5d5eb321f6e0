/*
 * Names where a resolved module was found, as three shared instances with no data: Workspace,
 * PackageModule and PackageCacheModule. The tag alone drives equality, hashing, ordering and
 * ToString, so sources sort Workspace, PackageModule, PackageCacheModule.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Where a resolved module comes from: a workspace folder, a package file (.app) found by the workspace, or the shared package cache.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ModuleSource : IEquatable<ModuleSource>, IStructuralEquatable, IComparable<ModuleSource>, IComparable, IStructuralComparable
{
    /// <summary>
    /// 0, 1 or 2; the tag is also the hash code and the index into caseNames.
    /// </summary>
    internal readonly int _tag;

    internal ModuleSource(int _tag)
    {
        this._tag = _tag;
    }

    internal static readonly ModuleSource _unique_Workspace = new ModuleSource(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ModuleSource Workspace => _unique_Workspace;
    public bool IsWorkspace => _tag == 0;
    internal static readonly ModuleSource _unique_PackageModule = new ModuleSource(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ModuleSource PackageModule => _unique_PackageModule;
    public bool IsPackageModule => _tag == 1;
    internal static readonly ModuleSource _unique_PackageCacheModule = new ModuleSource(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ModuleSource PackageCacheModule => _unique_PackageCacheModule;
    public bool IsPackageCacheModule => _tag == 2;

    public int Tag => _tag;

    public static class Tags
    {
        public const int Workspace = 0;
        public const int PackageModule = 1;
        public const int PackageCacheModule = 2;
    }

    private static readonly string[] caseNames = { "Workspace", "PackageModule", "PackageCacheModule" };

    public override string ToString() => caseNames[_tag];

    public bool Equals(ModuleSource obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is ModuleSource other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// A null argument counts as smaller, giving 1; otherwise the tags decide, so Workspace against
    /// PackageCacheModule gives -1.
    /// </summary>
    public int CompareTo(ModuleSource obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    public int CompareTo(object obj) => CompareTo((ModuleSource)obj);
    /// <summary>
    /// The comparer goes unused because the tag is the whole value; a non-null argument of another
    /// type makes the cast throw.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((ModuleSource)obj);

}
