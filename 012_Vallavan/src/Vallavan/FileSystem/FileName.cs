/*
 * FileName is a two-case value, file or directory, that stores its path in the field its tag
 * selects and leaves the other field default. Equality, hashing and ordering all use the tag and
 * the selected path, so a file and a directory at the same path are different values. Helpers give
 * the path's text, rebuild the same kind of name at a new path, test a pattern and drop the first
 * segment.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>A path that names a file or a directory.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public readonly struct FileName : IEquatable<FileName>, IComparable<FileName>, IComparable
{
    public static class Tags
    {
        public const int File = 0;
        public const int Directory = 1;
    }

    internal readonly int _tag;
    internal readonly FilePath _filePath;
    internal readonly FilePath _directoryPath;

    /// <summary>
    /// Only NewFile and NewDirectory call this constructor, which keeps the tag and the filled
    /// field in step.
    /// </summary>
    private FileName(int tag, FilePath filePath, FilePath directoryPath)
    {
        _tag = tag;
        _filePath = filePath;
        _directoryPath = directoryPath;
    }

    public static FileName NewFile(FilePath filePath) => new FileName(Tags.File, filePath, default);
    public static FileName NewDirectory(FilePath directoryPath) => new FileName(Tags.Directory, default, directoryPath);

    /// <summary>A file name from a path's text.</summary>
    public static FileName FromFileName(string path) => NewFile(FilePath.New(path.AsSpan()));

    /// <summary>A directory name from a path's text.</summary>
    public static FileName FromDirectoryName(string path) => NewDirectory(FilePath.New(path.AsSpan()));

    public int Tag => _tag;
    public bool IsFile => _tag == Tags.File;
    public bool IsDirectory => _tag == Tags.Directory;

    public FilePath Path => _tag == Tags.File ? _filePath : _directoryPath;

    /// <summary>The path's text.</summary>
    public string Name => Path.item;

    /// <summary>The same kind of name at another path.</summary>
    public FileName With(FilePath path) => _tag == Tags.File ? NewFile(path) : NewDirectory(path);

    public bool Matches(FilePathPattern pattern) => Path.Matches(pattern);

    /// <summary>The name without its first path segment; none when it has a single segment.</summary>
    public FSharpOption<FileName> TryStripFirstName
    {
        get
        {
            var segments = Path.Segments;
            if (segments.Length < 2) return null;
            // Segments from the second one on are joined with "/": segments a, b and c give the
            // same kind of name for "b/c", and fewer than two segments give None.
            return FSharpOption<FileName>.Some(With(FilePath.New(string.Join("/", segments, 1, segments.Length - 1).AsSpan())));
        }
    }

    /// <summary>
    /// The comparer passed in is ignored; plain equality and hashing are used.
    /// </summary>
    public bool Equals(FileName obj, System.Collections.IEqualityComparer comp) => Equals(obj);

    public bool Equals(FileName obj) => _tag == obj._tag && Path.Equals(obj.Path);
    public override bool Equals(object obj) => obj is FileName other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(_tag, Path);
    public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();
    public int CompareTo(FileName obj)
    {
        // Files sort before directories (tag 0 before 1), and names of the same kind compare by
        // path.
        int c = _tag.CompareTo(obj._tag);
        return c != 0 ? c : Path.CompareTo(obj.Path);
    }
    public int CompareTo(object obj) => CompareTo((FileName)obj);
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((FileName)obj);
    public override string ToString() => (_tag == Tags.File ? "File " : "Directory ") + Name;
}
