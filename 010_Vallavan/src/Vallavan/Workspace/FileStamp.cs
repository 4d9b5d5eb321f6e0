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
    internal readonly FilePath ctd;
    internal readonly FSharpOption<FilePath> cte;
    internal readonly DateTimeOffset ctf;
    internal readonly long ctg;
    internal readonly DateTimeOffset cth;

    public FileStamp(FilePath path, FSharpOption<FilePath> physicalPath, DateTimeOffset timestamp, long length, DateTimeOffset lastModified)
    {
        ctd = path;
        cte = physicalPath;
        ctf = timestamp;
        ctg = length;
        cth = lastModified;
    }

    /// <summary>A stamp for a file on disk, named by its physical path, read now.</summary>
    public static FileStamp FromPhysical(FilePath physicalPath)
    {
        var info = new System.IO.FileInfo(physicalPath.Name);
        return new FileStamp(physicalPath, FSharpOption<FilePath>.Some(physicalPath), DateTimeOffset.Now, info.Exists ? info.Length : 0L, info.Exists ? new DateTimeOffset(info.LastWriteTimeUtc) : DateTimeOffset.MinValue);
    }

    public FilePath Path => ctd;

    public FSharpOption<FilePath> PhysicalPath => cte;

    /// <summary>The physical path when there is one, else the provider's path.</summary>
    public FilePath PhysicalOrVirtualPath => cte != null ? cte.Value : ctd;

    public DateTimeOffset Timestamp => ctf;

    public long Length => ctg;

    public DateTimeOffset LastModified => cth;

    public bool Equals(FileStamp other) =>
        other is not null && ctd.Equals(other.ctd) && Equals(cte, other.cte) && ctf == other.ctf && ctg == other.ctg && cth == other.cth;

    public override bool Equals(object obj) => obj is FileStamp other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(ctd, ctg, cth);

    public override string ToString() => ctd.Name;
}
