using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// A file as a provider sees it: its path, the path it stands for when an alias (or its physical
/// path), its size, when it was last written, and its version-control origin when known.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class FileInfo : IEquatable<FileInfo>
{
    internal readonly FilePath path;
    internal readonly FSharpOption<FilePath> target;
    internal readonly long fileBytes;
    internal readonly DateTimeOffset fileModified;
    internal readonly FSharpOption<VersionInfo> versionInfo;

    public FileInfo(FilePath path, FSharpOption<FilePath> target, long fileBytes, DateTimeOffset fileModified, FSharpOption<VersionInfo> versionInfo)
    {
        this.path = path;
        this.target = target;
        this.fileBytes = fileBytes;
        this.fileModified = fileModified;
        this.versionInfo = versionInfo;
    }

    public FilePath Path => path;
    public FSharpOption<FilePath> Alias => target;
    public long Length => fileBytes;
    public long Size => fileBytes;
    public DateTimeOffset LastWriteTime => fileModified;
    public DateTimeOffset LastWriteTimeUtc => fileModified.ToUniversalTime();
    public FSharpOption<VersionInfo> IncludedInGitRepository => versionInfo;

    public bool Equals(FileInfo obj) => obj is not null && Comparisons.VersionInfoComparers.CompareFileInfo(this, obj, null) == 0;
    public override bool Equals(object obj) => obj is FileInfo other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(path, fileBytes, fileModified);
}
