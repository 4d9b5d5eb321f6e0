/*
 * Serves a read-only directory tree held in memory. MirrorAsync builds one from another provider
 * inside a delayed async, optionally scoped to a subpath first. Lookups resolve paths from
 * rootDir, where an empty path means the root itself. Observe returns a stream that never emits,
 * and Write, Create, Move and Delete call the guard and then throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Serilog;
using static Microsoft.FSharp.Core.Operators;
using System.Reactive.Linq;

namespace Vallavan.FileSystem
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using Serilog;
  using Basis.Cleanup;
  using FileQueries;
  using static Microsoft.FSharp.Core.Operators;

  public sealed partial class MemoryFileProvider : IFileProvider
  {
    /// <summary>
    /// Only OpenRead resolves through this field; the other lookups use rootDir.
    /// </summary>
    internal MemoryDirectory root;
    internal PathComparison comparison;
    internal ResourceTracker<MemoryFileProvider> usage;

    /// <summary>
    /// Delay defers the load, so nothing is read from the source provider until the returned async
    /// is run.
    /// </summary>
    public static FSharpAsync<IFileProvider> MirrorAsync(IFileProvider provider) =>
      ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IFileProvider>(
        new AsyncClosureHost.LoadMemoryDirectoryThunk(provider));

    /// <summary>
    /// An empty subpath skips scoping and mirrors the whole provider.
    /// </summary>
    public static FSharpAsync<IFileProvider> MirrorAsync(IFileProvider provider, FilePath subpath) =>
      subpath.item is { Length: 0 }
        ? MirrorAsync(provider)
        : MirrorAsync(Typex_IFileProviderExtensions_2.ScopeToPath(provider, subpath));

    public static IFileProvider New(MemoryDirectory root, PathComparison comparison) =>
      new MemoryFileProvider(root, comparison);

    internal MemoryEntry rootDir;
    internal DateTimeOffset created;
    internal Uri resource;
    internal string descriptor;

    Uri IFileProvider.Address => resource;

    PathComparison IFileProvider.Comparison => comparison;

    /// <summary>
    /// Subscribers get neither events nor completion, since this tree cannot be changed through the
    /// provider.
    /// </summary>
    IObservable<FileProviderEvent> IFileProvider.Observe(FilePath _path, PathRecursionDepth _recursion) =>
      Observable.Never<FileProviderEvent>();

    /// <summary>
    /// Root directory info is included only when TryGet on the empty directory name yields a
    /// Directory entry.
    /// </summary>
    FileProviderInfo IFileProvider.Info =>
      new FileProviderInfo(
        GetType(),
        "Memory",
        ((IFileProvider)this).Address,
        ((IFileProvider)this).Comparison,
        ((IFileProvider)this).TryGet(FileName.NewDirectory(FilePath.NewFilePath(""))) is { } info
        && info.Value is FileSystemInfo.Directory dir
          ? FSharpOption<DirectoryInfo>.Some(dir.item)
          : default,
        default,
        FSharpList<FileProviderInfo>.Empty);

    IEnumerable<FileName> IFileProvider.List(FilePath path, PathRecursionDepth recursion)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      var entry = resolve(path);
      // A path that does not resolve gives an empty sequence, not an error.
      return entry != null ? entry.Value.Enumerate(recursion) : SeqModule.Empty<FileName>();
    }

    bool IFileProvider.Exists(FileName fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      // Unlike TryGet, Exists ignores whether the name is a file or a directory, so a file name
      // whose path resolves to a directory still counts as existing.
      return resolve(fileName.Path) is not null;
    }

    FSharpOption<FileSystemInfo> IFileProvider.TryGet(FileName fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      var entry = resolve(fileName.Path);
      // The entry's kind must match the name's: asking for a file where a directory is stored
      // gives none.
      return entry != null && entry.Value.HasFile == fileName.IsFile
        ? FSharpOption<FileSystemInfo>.Some(entry.Value.Info)
        : default;
    }

    Stream IFileProvider.OpenRead(FileName fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      if (fileName.IsFile)
      {
        // The full file name is resolved from root here, not the path from rootDir.
        var entry = root.Resolve(fileName);
        if (entry == null)
          throw new Exception($"Could not resolve file {fileName.Name}");
        return entry.Value.TryOpenRead;
      }
      throw new Exception(
        $"Cannot open read stream from directory {fileName.Name}");
    }

    Stream IFileProvider.OpenWrite(FileName _fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      throw new NotSupportedException("Write not supported.");
    }

    void IFileProvider.Create(FileName _fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      throw new NotSupportedException("Create not supported.");
    }

    void IFileProvider.Move(FileName _fileName, FilePath _path)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      throw new NotSupportedException("Move not supported.");
    }

    void IFileProvider.Delete(FileName _fileName, PathRecursionDepth _recursion)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      throw new NotSupportedException("Delete not supported.");
    }

    FSharpOption<IFileProvider> IFileProvider.TryAlias(FileName fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      var entry = rootDir.Resolve(fileName.Path);
      // A path that does not resolve, or that resolves to a file, gives none.
      if (entry == null)
        return default;
      // A directory entry becomes a new provider over that subdirectory with the same comparison.
      return entry.Value switch
      {
        MemoryEntry.Directory dir => FSharpOption<IFileProvider>.Some(new MemoryFileProvider(dir._dir, comparison)),
        _ => default
      };
    }

    /// <summary>
    /// An empty path string maps straight to rootDir, so List on "" enumerates the whole tree from
    /// the root.
    /// </summary>
    internal FSharpOption<MemoryEntry> resolve(FilePath path) =>
      path.item is { Length: 0 }
        ? FSharpOption<MemoryEntry>.Some(rootDir)
        : rootDir.Resolve(path);
  }
}
