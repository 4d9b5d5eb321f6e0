using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// A directory as a provider sees it: its path, the path it stands for when an alias (or its
/// physical path), when it was last written, and its version-control origin when known.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DirectoryInfo
{
    internal readonly FilePath path;
    internal readonly FSharpOption<FilePath> target;
    internal readonly DateTimeOffset directoryModified;
    internal readonly FSharpOption<VersionInfo> versionInfo;

    public DirectoryInfo(FilePath path, FSharpOption<FilePath> target, DateTimeOffset directoryModified, FSharpOption<VersionInfo> versionInfo)
    {
        this.path = path;
        this.target = target;
        this.directoryModified = directoryModified;
        this.versionInfo = versionInfo;
    }

    public FilePath Path => path;
    public FSharpOption<FilePath> Alias => target;
    public DateTimeOffset LastWriteTime => directoryModified;
    public FSharpOption<VersionInfo> IncludedInGitRepository => versionInfo;
}
