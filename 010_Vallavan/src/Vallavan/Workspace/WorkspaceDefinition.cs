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
    internal readonly string cvc;
    internal readonly string cvd;
    internal readonly FilePath cve;

    public WorkspaceFolder(string name, string path, FilePath fullPath)
    {
        cvc = name;
        cvd = path;
        cve = fullPath;
    }

    public string Name => cvc;

    public string Path => cvd;

    public string WorkspaceRelativePath => cvd;

    public FilePath FullPath => cve;

    public FilePath FileInfo => cve;

    public bool Equals(WorkspaceFolder other) => other is not null && string.Equals(cvc, other.cvc) && string.Equals(cvd, other.cvd) && cve.Equals(other.cve);
    public override bool Equals(object obj) => obj is WorkspaceFolder other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => HashCode.Combine(cvc, cvd, cve);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    public override string ToString() => cvc ?? cvd;
}

/// <summary>
/// A parsed .code-workspace file: its path, its folders and the package folders its settings name.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceDefinition
{
    public WorkspaceDefinition(FilePath workspaceFile, FSharpList<WorkspaceFolder> folders, FSharpOption<AlPackageCachePathSetting> packageCachePaths)
    {
        WorkspaceFile = workspaceFile;
        Folders = folders;
        PackageCachePaths = packageCachePaths;
    }

    public FilePath WorkspaceFile { get; }

    public FilePath Path => WorkspaceFile;

    public FSharpList<WorkspaceFolder> Folders { get; }

    public FSharpOption<AlPackageCachePathSetting> PackageCachePaths { get; }
}

/// <summary>The "al.packageCachePath" setting: the package folders, in order.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AlPackageCachePathSetting : IEquatable<AlPackageCachePathSetting>
{
    internal readonly FSharpList<string> ctr;

    public AlPackageCachePathSetting(FSharpList<string> paths)
    {
        ctr = paths;
    }

    public FSharpList<string> Paths => ctr;

    public bool Equals(AlPackageCachePathSetting other) => other is not null && ctr.Equals(other.ctr);
    public override bool Equals(object obj) => obj is AlPackageCachePathSetting other && Equals(other);
    public override int GetHashCode() => ctr.GetHashCode();
    public override string ToString() => string.Join("; ", ctr);
}

/// <summary>The VS Code settings the program reads: the package folders setting, when present.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class VsCodeSettings
{
    internal readonly FSharpOption<AlPackageCachePathSetting> cts;

    public VsCodeSettings(FSharpOption<AlPackageCachePathSetting> alPackageCachePath)
    {
        cts = alPackageCachePath;
    }

    public FSharpOption<AlPackageCachePathSetting> AlPackageCachePath => cts;
}
