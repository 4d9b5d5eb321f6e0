/*
 * Wraps either a FileInfo or a DirectoryInfo in one of two cases, told apart by the class or by
 * Tag, whose values are fixed in Tags. Path reads the path from whichever case holds it.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>What a provider knows of a name: a file's or a directory's information.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class FileSystemInfo
{
    public static class Tags
    {
        public const int File = 0;
        public const int Directory = 1;
    }

    internal FileSystemInfo() { }

    public abstract int Tag { get; }
    /// <summary>
    /// IsFile and IsDirectory compare Tag with the Tags constants, so they agree with the subclass
    /// each factory builds.
    /// </summary>
    public bool IsFile => Tag == Tags.File;
    public bool IsDirectory => Tag == Tags.Directory;

    /// <summary>
    /// The factories are the only public way to build a case, because every constructor here is
    /// internal.
    /// </summary>
    public static FileSystemInfo NewFile(FileInfo item) => new File(item);
    public static FileSystemInfo NewDirectory(DirectoryInfo item) => new Directory(item);

    /// <summary>The path of the file or directory.</summary>
    public FilePath Path => this is File f ? f.item.Path : ((Directory)this).item.Path;

    [Serializable]
    public sealed class File : FileSystemInfo
    {
        internal readonly FileInfo item;
        internal File(FileInfo item) { this.item = item; }
        public FileInfo Item => item;
        public override int Tag => Tags.File;
    }

    [Serializable]
    public sealed class Directory : FileSystemInfo
    {
        internal readonly DirectoryInfo item;
        internal Directory(DirectoryInfo item) { this.item = item; }
        public DirectoryInfo Item => item;
        public override int Tag => Tags.Directory;
    }
}
