namespace Vallavan.FileSystem;

using System;
using System.IO;
using Microsoft.FSharp.Core;

/// <summary>
/// An abstraction over files defined in a <see cref="IFileProvider"/> which represents a single file upon which I/O operations can be performed.
/// </summary>
[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IFileAccessor
{
    /// <summary>
    /// Path to this file within its provider.
    /// </summary>
    FilePath Path { get; }
    /// <summary>
    /// None when no file-system info is available for this handle.
    /// </summary>
    FSharpOption<FileInfo> Info { get; }
    long Length { get; }
    bool Exists { get; }
    Stream OpenRead();
}

/// <summary>
/// Represents a file system, local or potentially remote, upon which read/write/query file system structure operations can be performed.
/// </summary>
[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IFileProvider
{
    /// <summary>
    /// Address of this file system provider - either implicit or expilicitly defined.
    /// </summary>
    Uri Address { get; }

    /// <summary>
    /// Sensitivity level of path comparison.
    /// </summary>
    PathComparison Comparison { get; }
    /// <summary>
    /// Information on the file-system provider itself.
    /// </summary>
    FileProviderInfo Info { get; }

    /// <summary>
    /// Register an observer to a common path through this file provider.
    /// </summary>
    /// <param name="p">An absolute file path, normal or pattern.</param>
    /// <param name="mode">The recursion depth into subdirectories in which events may occur.</param>
    /// <returns>Observed file events and changes occuring in the provided path and it's subdirectories, up to the specified recursion depth.</returns>
    IObservable<FileProviderEvent> Observe(FilePath p, PathRecursionDepth mode);
    /// <summary>
    /// View all file entities contained in the specified path and it's subdirectories, up to the specisified recursion depth.
    /// </summary>
    /// <param name="p">An absolute file path, normal or dotted - normalized later.</param>
    /// <param name="mode">The recursion depth into subdirectories.</param>
    System.Collections.Generic.IEnumerable<FileName> List(FilePath p, PathRecursionDepth mode);
    /// <summary>
    /// Determine if the provided file-name exists.
    /// </summary>
    /// <param name="p">File name, whether directory or file, or it's alias if one exists.</param>
    /// <returns>True if the provided file name exists, otherwise false.</returns>
    bool Exists(FileName p);
    /// <summary>
    /// Gets information regarding the specified file or directory.
    /// </summary>
    /// <param name="p">File name, whether directory or file, possibly an alias if it exists.</param>
    FSharpOption<FileSystemInfo> TryGet(FileName p);
    /// <summary>
    /// Opens the file specified and returns a read-only stream.
    /// </summary>
    /// <param name="p">File contained in this provider's address to open - may exist as a file.</param>
    Stream OpenRead(FileName p);
    /// <summary>
    /// Creates or opens the indicated file for writing.
    /// </summary>
    /// <param name="p">File in this provider to open for writing, whether this file exists or not.</param>
    Stream OpenWrite(FileName p);
    /// <summary>
    /// Relocates a file or directory to the new location.
    /// </summary>
    /// <param name="p">Provided file source - either file or directory.</param>
    /// <param name="p1">New file or directory target to hold <paramref name="p"/>.</param>
    /// <remarks>If the path ends with a name and no trailing directory separator is present in <paramref name="p1"/>, then directory name (bar/) will be moved as file named "bar".</remarks>
    void Move(FileName p, FilePath p1);
    /// <summary>
    /// Removes a file or directory with it's descendants to the designated depth.
    /// </summary>
    /// <param name="p">File or directory to remove.</param>
    /// <param name="mode">Depth of recursion (for directories) where the given file or directory is a target.</param>
    void Delete(FileName p, PathRecursionDepth mode);
    /// <summary>
    /// Creates a file or directory and any missing components with respect to <paramref name="p"/>.
    /// </summary>
    /// <param name="p">File or directory to create.</param>
    void Create(FileName p);
    /// <summary>
    /// Given a file name - whether a file or directory - will attempt to unwrap an alias until it resolves to a non-alias name.
    /// If <paramref name="p"/> is not an alias, if the path is not registered in <see cref="IFileProvider.Info"/>, or cyclic alias usage is detected, then None.
    /// </summary>
    /// <param name="p">File or directory which may be an alias.</param>
    FSharpOption<IFileProvider> TryAlias(FileName p);
}
