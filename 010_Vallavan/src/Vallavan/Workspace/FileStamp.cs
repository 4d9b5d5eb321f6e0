using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// What identifies a file's state: its path in its provider, its physical path on disk (when it
/// has one), the time the stamp was taken, and the file's length and last write time.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class FileStamp : IEquatable<FileStamp>
{
    internal readonly FilePath filePath;
    internal readonly FSharpOption<FilePath> physicalFilePath;
    internal readonly DateTimeOffset stampTime;
    internal readonly long fileLength;
    internal readonly DateTimeOffset lastWriteTime;

    public FileStamp(FilePath path, FSharpOption<FilePath> physicalPath, DateTimeOffset timestamp, long length, DateTimeOffset lastModified)
    {
        filePath = path;
        physicalFilePath = physicalPath;
        stampTime = timestamp;
        fileLength = length;
        lastWriteTime = lastModified;
    }

    /// <summary>A stamp for a file on disk, named by its physical path, read now.</summary>
    public static FileStamp FromPhysical(FilePath physicalPath)
    {
        var info = new System.IO.FileInfo(physicalPath.Name);
        return new FileStamp(physicalPath, FSharpOption<FilePath>.Some(physicalPath), DateTimeOffset.Now, info.Exists ? info.Length : 0L, info.Exists ? new DateTimeOffset(info.LastWriteTimeUtc) : DateTimeOffset.MinValue);
    }

    public FilePath Path => filePath;

    public FSharpOption<FilePath> PhysicalPath => physicalFilePath;

    /// <summary>The physical path when there is one, else the provider's path.</summary>
    public FilePath PhysicalOrVirtualPath => physicalFilePath != null ? physicalFilePath.Value : filePath;

    public DateTimeOffset Timestamp => stampTime;

    public long Length => fileLength;

    public DateTimeOffset LastModified => lastWriteTime;

    public bool Equals(FileStamp other) =>
        other is not null && filePath.Equals(other.filePath) && Equals(physicalFilePath, other.physicalFilePath) && stampTime == other.stampTime && fileLength == other.fileLength && lastWriteTime == other.lastWriteTime;

    public override bool Equals(object obj) => obj is FileStamp other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(filePath, fileLength, lastWriteTime);

    public override string ToString() => filePath.Name;
}
