/*
 * Lists twelve file kinds as shared tagged instances, with tags 0 to 11, used to label the files a
 * workspace recording captures. Equality and hashing use only the tag. Ordering follows tag order,
 * so sorting places App first and PackageCacheAlpkgXml last, in declaration order rather than
 * alphabetically. ToString reads the case name from a table kept in tag order. A new kind needs
 * its own tag, shared instance, Is property, Tags constant, and a name at the matching index.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace.Recorder;

/// <summary>
/// The kinds of file a workspace recording captures: packages and their manifests, app.json, cache commit markers, AL files, workspace and settings files, launch files, and the manifest forms a played-back recording writes.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class WorkspaceRecorderFileKind : IEquatable<WorkspaceRecorderFileKind>, IStructuralEquatable, IComparable<WorkspaceRecorderFileKind>, IComparable, IStructuralComparable
{
    /// <summary>
    /// From 0 to 11. ToString uses it as an index into caseNames, so no other values may occur.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so code outside the assembly cannot make new kinds. The twelve shared instances
    /// below are the only ones built here.
    /// </summary>
    internal WorkspaceRecorderFileKind(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Built once when the type initialises. Because equality uses the tag, reference identity does
    /// not matter for comparisons.
    /// </summary>
    internal static readonly WorkspaceRecorderFileKind _unique_App = new WorkspaceRecorderFileKind(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static WorkspaceRecorderFileKind App => _unique_App;
    public bool IsApp => _tag == 0;
    internal static readonly WorkspaceRecorderFileKind _unique_AppJson = new WorkspaceRecorderFileKind(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static WorkspaceRecorderFileKind AppJson => _unique_AppJson;
    public bool IsAppJson => _tag == 1;
    internal static readonly WorkspaceRecorderFileKind _unique_NavxManifest = new WorkspaceRecorderFileKind(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static WorkspaceRecorderFileKind NavxManifest => _unique_NavxManifest;
    public bool IsNavxManifest => _tag == 2;
    internal static readonly WorkspaceRecorderFileKind _unique_PrismPackageCacheCommit = new WorkspaceRecorderFileKind(3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static WorkspaceRecorderFileKind PrismPackageCacheCommit => _unique_PrismPackageCacheCommit;
    public bool IsPrismPackageCacheCommit => _tag == 3;
    internal static readonly WorkspaceRecorderFileKind _unique_Al = new WorkspaceRecorderFileKind(4);
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static WorkspaceRecorderFileKind Al => _unique_Al;
    public bool IsAl => _tag == 4;
    internal static readonly WorkspaceRecorderFileKind _unique_VsCodeWorkspace = new WorkspaceRecorderFileKind(5);
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static WorkspaceRecorderFileKind VsCodeWorkspace => _unique_VsCodeWorkspace;
    public bool IsVsCodeWorkspace => _tag == 5;
    internal static readonly WorkspaceRecorderFileKind _unique_VsCodeSettings = new WorkspaceRecorderFileKind(6);
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static WorkspaceRecorderFileKind VsCodeSettings => _unique_VsCodeSettings;
    public bool IsVsCodeSettings => _tag == 6;
    internal static readonly WorkspaceRecorderFileKind _unique_LaunchJson = new WorkspaceRecorderFileKind(7);
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static WorkspaceRecorderFileKind LaunchJson => _unique_LaunchJson;
    public bool IsLaunchJson => _tag == 7;
    internal static readonly WorkspaceRecorderFileKind _unique_LaunchYaml = new WorkspaceRecorderFileKind(8);
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static WorkspaceRecorderFileKind LaunchYaml => _unique_LaunchYaml;
    public bool IsLaunchYaml => _tag == 8;
    /// <summary>
    /// Tags 9 and 10 name the XML and JSON manifest forms as separate kinds, so equality keeps them
    /// apart.
    /// </summary>
    internal static readonly WorkspaceRecorderFileKind _unique_AlPackageAppManifestXml = new WorkspaceRecorderFileKind(9);
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static WorkspaceRecorderFileKind AlPackageAppManifestXml => _unique_AlPackageAppManifestXml;
    public bool IsAlPackageAppManifestXml => _tag == 9;
    internal static readonly WorkspaceRecorderFileKind _unique_AlPackageAppManifestJson = new WorkspaceRecorderFileKind(10);
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static WorkspaceRecorderFileKind AlPackageAppManifestJson => _unique_AlPackageAppManifestJson;
    public bool IsAlPackageAppManifestJson => _tag == 10;
    internal static readonly WorkspaceRecorderFileKind _unique_PackageCacheAlpkgXml = new WorkspaceRecorderFileKind(11);
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static WorkspaceRecorderFileKind PackageCacheAlpkgXml => _unique_PackageCacheAlpkgXml;
    public bool IsPackageCacheAlpkgXml => _tag == 11;

    /// <summary>
    /// Returns the same numbers as the Tags constants, so callers can switch on Tag using those
    /// constants.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Constant copies of the tags for switch labels. Each value must equal the tag passed to the
    /// matching shared instance.
    /// </summary>
    public static class Tags
    {
        public const int App = 0;
        public const int AppJson = 1;
        public const int NavxManifest = 2;
        public const int PrismPackageCacheCommit = 3;
        public const int Al = 4;
        public const int VsCodeWorkspace = 5;
        public const int VsCodeSettings = 6;
        public const int LaunchJson = 7;
        public const int LaunchYaml = 8;
        public const int AlPackageAppManifestXml = 9;
        public const int AlPackageAppManifestJson = 10;
        public const int PackageCacheAlpkgXml = 11;
    }

    /// <summary>
    /// Index i holds the name of tag i; for example, caseNames[7] is "LaunchJson". Reordering this
    /// table without the tags would mislabel every kind.
    /// </summary>
    private static readonly string[] caseNames = { "App", "AppJson", "NavxManifest", "PrismPackageCacheCommit", "Al", "VsCodeWorkspace", "VsCodeSettings", "LaunchJson", "LaunchYaml", "AlPackageAppManifestXml", "AlPackageAppManifestJson", "PackageCacheAlpkgXml" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// Matches by tag alone. Null is never equal.
    /// </summary>
    public bool Equals(WorkspaceRecorderFileKind obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is WorkspaceRecorderFileKind other && Equals(other);
    /// <summary>
    /// The comparer is ignored because there is no field beyond the tag.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    /// <summary>
    /// The tag itself is the hash, so each kind hashes to a distinct value from 0 to 11.
    /// </summary>
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// Null sorts before every kind. Otherwise tags decide, so Al (4) sorts before LaunchJson (7).
    /// </summary>
    public int CompareTo(WorkspaceRecorderFileKind obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    /// <summary>
    /// Another non-null type makes the cast throw InvalidCastException. Null passes the cast and
    /// sorts first.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((WorkspaceRecorderFileKind)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((WorkspaceRecorderFileKind)obj);

}
