/*
 * Wraps a memory file or directory as one entry type, so a memory tree can be walked and reported
 * without caring which kind each node is. Names and infos are built from the node's Path on each
 * call, so they follow a directory after it is re-added elsewhere. Resolve walks a relative path
 * one segment at a time through each directory's name index; MemoryDirectory.Resolve builds on it
 * and also checks the entry's kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>An entry of a memory directory: a file or a directory.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class MemoryEntry
{
    internal MemoryEntry() { }

    public abstract int Tag { get; }

    public static MemoryEntry NewFile(MemoryFile item) => new File(item);
    public static MemoryEntry NewDirectory(MemoryDirectory item) => new Directory(item);

    /// <summary>
    /// Tests the runtime case, which matches Tag 0.
    /// </summary>
    public bool HasFile => this is File;

    public sealed class File : MemoryEntry
    {
        internal readonly MemoryFile _file;
        internal File(MemoryFile file) { _file = file; }
        public MemoryFile Item => _file;
        public override int Tag => 0;
    }

    public sealed class Directory : MemoryEntry
    {
        internal readonly MemoryDirectory _dir;
        internal Directory(MemoryDirectory dir) { _dir = dir; }
        public MemoryDirectory Item => _dir;
        public override int Tag => 1;
    }

    /// <summary>The entry's name, with its path from the top directory.</summary>
    public FileName FileName => this is File f
        ? FileName.NewFile(FilePath.NewFilePath(f._file.Path))
        : FileName.NewDirectory(FilePath.NewFilePath(((Directory)this)._dir.Path));

    /// <summary>
    /// The file size is the length of the held byte array.
    /// </summary>
    public FileSystemInfo Info => this is File f
        ? FileSystemInfo.NewFile(new FileInfo(FilePath.NewFilePath(f._file.Path), null, f._file.data.LongLength, f._file.created, null))
        : FileSystemInfo.NewDirectory(new DirectoryInfo(FilePath.NewFilePath(((Directory)this)._dir.Path), null, ((Directory)this)._dir.created, null));

    /// <summary>A read-only stream over a file's bytes.</summary>
    public Stream TryOpenRead => this is File f
        ? new MemoryStream(f._file.data, writable: false)
        : throw new InvalidOperationException($"Cannot open read stream from directory {((Directory)this)._dir.Path}");

    /// <summary>The names below this entry, each before those under it, down to the depth.</summary>
    public IEnumerable<FileName> Enumerate(PathRecursionDepth depth) =>
        new FileQueries.AsyncClosureHost.EnumerateFileNamesSequence(this, depth, null, null, null, 0, default);

    /// <summary>The entry at the relative path below this one.</summary>
    public FSharpOption<MemoryEntry> Resolve(FilePath path)
    {
        // Empty segments and "." are skipped, so "a//./b" resolves like "a/b" and an empty path
        // yields this entry; ".." is looked up as an ordinary name.
        MemoryEntry entry = this;
        foreach (var segment in PathSyntax.PathSegments(path.item))
        {
            if (segment.Length == 0 || segment == ".") continue;
            // A segment left over after reaching a file cannot match anything, so the result is
            // none.
            if (entry is not Directory d) return null;
            // The lookup goes through the directory's index, so name matching follows that
            // directory's path comparison.
            var next = d._dir.TryFind(segment);
            if (next is null) return null;
            entry = next.Value;
        }
        return FSharpOption<MemoryEntry>.Some(entry);
    }
}
