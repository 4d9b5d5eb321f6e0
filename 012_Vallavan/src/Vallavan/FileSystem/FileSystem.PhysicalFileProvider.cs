using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.FileSystem;

public sealed partial class PhysicalFileProvider
{
    /// <summary>A provider over the directory at the options' root, made first when asked to.</summary>
    public PhysicalFileProvider(PhysicalFileProviderOptions options)
    {
        this.options = options;
        this.root = options.RootLocation;
        this.filter = options.FileFilter;
        this.accessToken = options.AccessTokenValue;
        this.logger = options.LogSink ?? Serilog.Core.Logger.None;
        this.comparison = PathComparison.Platform;
        if (options.CreateIfMissing)
            System.IO.Directory.CreateDirectory(root.item);
    }

    Stream IFileProvider.OpenRead(FileName fileName)
    {
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Read, fileName.Name);
        if (!fileName.IsFile || !this.accepts(fileName))
            throw new FileNotFoundException($"Not a file of this provider: {fileName.Name}", fileName.Name);
        var path = this.resolve(fileName._filePath.item);
        return options.ReadOptions is null
            ? new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete)
            : new FileStream(path, options.ReadOptions.Value);
    }

    /// <summary>Opens the file for writing, making it and its directories when missing.</summary>
    Stream IFileProvider.OpenWrite(FileName fileName)
    {
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Write, fileName.Name);
        if (!fileName.IsFile || !this.accepts(fileName))
            throw new IOException($"Cannot write {fileName.Name} through this provider.");
        var path = this.resolve(fileName._filePath.item);
        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        return options.WriteOptions is null
            ? new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read)
            : new FileStream(path, options.WriteOptions.Value);
    }

    /// <summary>Moves a file or directory; an existing target file is replaced only when overwriting is allowed.</summary>
    void IFileProvider.Move(FileName fileName, FilePath target)
    {
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Move, fileName.Name);
        var source = this.resolve(fileName.Path.item);
        var destination = this.resolve(target.item);
        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(destination)!);
        if (fileName.IsFile) System.IO.File.Move(source, destination, options.AllowOverwrite);
        else System.IO.Directory.Move(source, destination);
    }

    /// <summary>Deletes a file, or a directory with what is below it unless the depth is DownTo 0.</summary>
    void IFileProvider.Delete(FileName fileName, PathRecursionDepth recursion)
    {
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Delete, fileName.Name);
        var path = this.resolve(fileName.Path.item);
        if (fileName.IsFile) System.IO.File.Delete(path);
        else if (System.IO.Directory.Exists(path))
            System.IO.Directory.Delete(path, recursion.IsInfinity || recursion.item > 0u);
    }

    /// <summary>Makes a directory, or an empty file, with the directories above it.</summary>
    /// Write allows it, as OpenWrite makes missing directories: the package caches grant Write to add packages.
    void IFileProvider.Create(FileName fileName)
    {
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Write, fileName.Name);
        var path = this.resolve(fileName.Path.item);
        if (fileName.IsDirectory)
        {
            System.IO.Directory.CreateDirectory(path);
        }
        else
        {
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            if (!System.IO.File.Exists(path)) System.IO.File.Create(path).Dispose();
        }
    }

    /// <summary>The changes a file-system watcher sees under the directory, named relative to the root.</summary>
    IObservable<FileProviderEvent> IFileProvider.Observe(FilePath path, PathRecursionDepth recursion)
    {
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Read, path.item);
        var directory = this.resolve(path.item);
        return Observable.Create<FileProviderEvent>(observer =>
        {
            var watcher = new FileSystemWatcher(directory) { IncludeSubdirectories = !(recursion.IsDownTo && recursion.item == 0u) };
            FileName nameOf(string fullPath) =>
                System.IO.Directory.Exists(fullPath) ? FileName.NewDirectory(resolveOutput(FilePath.NewFilePath(fullPath))) : FileName.NewFile(resolveOutput(FilePath.NewFilePath(fullPath)));
            void emit(FileProviderEvent e) { if (this.accepts(e.FileName)) observer.OnNext(e); }
            watcher.Created += (_, e) => emit(FileProviderEvent.NewCreated(nameOf(e.FullPath)));
            watcher.Changed += (_, e) => emit(FileProviderEvent.NewChanged(nameOf(e.FullPath)));
            watcher.Deleted += (_, e) => emit(FileProviderEvent.NewDeleted(FileName.NewFile(resolveOutput(FilePath.NewFilePath(e.FullPath)))));
            watcher.Renamed += (_, e) => emit(FileProviderEvent.NewRenamed(nameOf(e.OldFullPath), nameOf(e.FullPath)));
            watcher.Error += (_, e) => observer.OnError(e.GetException());
            watcher.EnableRaisingEvents = true;
            return watcher;
        });
    }
}

/// <summary>
/// The names under a physical directory, each before those below it, directories and files in
/// name order, down to the depth, named relative to the provider's root and passed through its
/// filter.
/// </summary>
internal sealed class PhysicalFileNameEnumerator : IEnumerable<FileName>
{
    internal readonly PhysicalFileProvider @this;
    internal readonly PathRecursionDepth depth;
    internal readonly string directoryPath;

    internal PhysicalFileNameEnumerator(PhysicalFileProvider @this, PathRecursionDepth depth, IFileProvider fileProvider, string directoryPath, FileName current, object enum0, object enum1, object enum2, int state, FileName last)
    {
        this.@this = @this;
        this.depth = depth;
        this.directoryPath = directoryPath;
    }

    public IEnumerator<FileName> GetEnumerator() => Walk(directoryPath, depth).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private IEnumerable<FileName> Walk(string directory, PathRecursionDepth depth)
    {
        if (!System.IO.Directory.Exists(directory)) yield break;
        foreach (var entry in System.IO.Directory.EnumerateFileSystemEntries(directory).OrderBy(e => e, StringComparer.Ordinal))
        {
            bool isDirectory = System.IO.Directory.Exists(entry);
            var path = @this.resolveOutput(FilePath.NewFilePath(entry));
            var name = isDirectory ? FileName.NewDirectory(path) : FileName.NewFile(path);
            if (!@this.accepts(name)) continue;
            yield return name;
            if (isDirectory && (depth.IsInfinity || depth.item > 0u))
                foreach (var below in Walk(entry, depth.Up))
                    yield return below;
        }
    }
}
