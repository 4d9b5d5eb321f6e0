/*
 * Holds what a parsed .code-workspace file yields: the workspace file's path, its folders, and the
 * package cache folders named by the "al.packageCachePath" setting. VsCodeSettings carries the
 * same setting on its own. The option is null when the setting is absent. All four types are
 * immutable and take their values only through their constructors.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// A folder of a .code-workspace file: its display name (if any), its path as written (relative to
/// the workspace file, or rooted), and its full path.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceFolder : IEquatable<WorkspaceFolder>, IStructuralEquatable
{
    /// <summary>
    /// The name may be null, and ToString then falls back to the written path.
    /// </summary>
    internal readonly string folderName;
    internal readonly string writtenPath;
    internal readonly FilePath folderFullPath;

    public WorkspaceFolder(string name, string path, FilePath fullPath)
    {
        folderName = name;
        writtenPath = path;
        folderFullPath = fullPath;
    }

    public string Name => folderName;

    /// <summary>
    /// Path and WorkspaceRelativePath return the same written value; FullPath and FileInfo return
    /// the same full path.
    /// </summary>
    public string Path => writtenPath;

    public string WorkspaceRelativePath => writtenPath;

    public FilePath FullPath => folderFullPath;

    public FilePath FileInfo => folderFullPath;

    /// <summary>
    /// Compares the name, the written path and the full path, all three. Names compare ordinally,
    /// and two null names are equal.
    /// </summary>
    public bool Equals(WorkspaceFolder other) => other is not null && string.Equals(folderName, other.folderName) && string.Equals(writtenPath, other.writtenPath) && folderFullPath.Equals(other.folderFullPath);
    public override bool Equals(object obj) => obj is WorkspaceFolder other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => HashCode.Combine(folderName, writtenPath, folderFullPath);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    /// <summary>
    /// A folder with no display name prints its path as written.
    /// </summary>
    public override string ToString() => folderName ?? writtenPath;
}

/// <summary>
/// A parsed .code-workspace file: its path, its folders and the package folders its settings name.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceDefinition
{
    /// <summary>
    /// Has no Equals override, so two definitions are equal only when they are the same object.
    /// </summary>
    public WorkspaceDefinition(FilePath workspaceFile, FSharpList<WorkspaceFolder> folders, FSharpOption<AlPackageCachePathSetting> packageCachePaths)
    {
        WorkspaceFile = workspaceFile;
        Folders = folders;
        PackageCachePaths = packageCachePaths;
    }

    public FilePath WorkspaceFile { get; }

    /// <summary>
    /// Another name for WorkspaceFile.
    /// </summary>
    public FilePath Path => WorkspaceFile;

    public FSharpList<WorkspaceFolder> Folders { get; }

    public FSharpOption<AlPackageCachePathSetting> PackageCachePaths { get; }
}

/// <summary>The "al.packageCachePath" setting: the package folders, in order.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AlPackageCachePathSetting : IEquatable<AlPackageCachePathSetting>
{
    internal readonly FSharpList<string> packageFolderPaths;

    public AlPackageCachePathSetting(FSharpList<string> paths)
    {
        packageFolderPaths = paths;
    }

    public FSharpList<string> Paths => packageFolderPaths;

    /// <summary>
    /// F# lists compare element by element, so the same folders in a different order are not equal.
    /// </summary>
    public bool Equals(AlPackageCachePathSetting other) => other is not null && packageFolderPaths.Equals(other.packageFolderPaths);
    public override bool Equals(object obj) => obj is AlPackageCachePathSetting other && Equals(other);
    public override int GetHashCode() => packageFolderPaths.GetHashCode();
    /// <summary>
    /// Gives, for example, "a; b" for the paths a and b.
    /// </summary>
    public override string ToString() => string.Join("; ", packageFolderPaths);
}

/// <summary>The VS Code settings the program reads: the package folders setting, when present.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class VsCodeSettings
{
    /// <summary>
    /// Null stands for None when the settings hold no package folders.
    /// </summary>
    internal readonly FSharpOption<AlPackageCachePathSetting> packageCachePathSetting;

    public VsCodeSettings(FSharpOption<AlPackageCachePathSetting> alPackageCachePath)
    {
        packageCachePathSetting = alPackageCachePath;
    }

    public FSharpOption<AlPackageCachePathSetting> AlPackageCachePath => packageCachePathSetting;
}
