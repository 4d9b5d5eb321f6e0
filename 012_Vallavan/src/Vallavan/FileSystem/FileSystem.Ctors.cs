/*
 * Constructors and small members for several file accessors and providers. A disposable temp
 * directory counts its instances and removes itself on disposal, logging a failed delete instead
 * of raising it. Two accessors pair a path with either a physical location or a provider. The
 * access-control provider checks read rights before it passes a request to its inner provider. The
 * up provider mounts an inner provider under a context path: it resolves each request to an inner
 * path and maps the events and names that come back to sit under the context path again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;

namespace Vallavan.FileSystem;

public sealed partial class DisposablePhysicalDirectory
{
    /// <summary>
    /// Internal, so instances come from factories such as CreateTransientTemp. That factory builds
    /// the name from the prefix, 14 digits of local time from year down to second, an underscore,
    /// and the first 8 of the 32 hex digits of a new GUID, so two calls in the same second still
    /// get different names.
    /// </summary>
    internal DisposablePhysicalDirectory(FilePath path, Serilog.ILogger logger)
    {
        this.path = path;
        this.logger = logger;
        // The increment is atomic, so constructions on several threads are all counted.
        Interlocked.Increment(ref InstanceCount);
    }

    /// <summary>A new directory under the temp folder, named by the prefix and a timestamp.</summary>
    public static DisposablePhysicalDirectory CreateTransientTemp(string prefix, Serilog.ILogger logger) =>
        Create(FilePath.PhysicalTemp.Combine(prefix + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N")[..8]), logger);

    /// <summary>Removes the directory and all it holds; a failure is logged, not raised.</summary>
    void IDisposable.Dispose()
    {
        try
        {
            // The existence check lets Dispose run on a directory that is already gone, and
            // passing true deletes everything inside it.
            if (Directory.Exists(path.item)) Directory.Delete(path.item, true);
        }
        catch (Exception ex)
        {
            // The null-conditional call keeps a missing logger silent. An exception from either
            // the check or the delete is caught and only logged.
            logger?.Warning(ex, "Could not delete directory {path}", path.item);
        }
    }
}

public partial class PhysicalFileAccessor
{
    public PhysicalFileAccessor(FilePath path, IAccessControlToken accessToken)
    {
        this.path = path;
        this.accessToken = accessToken;
    }

    /// <summary>
    /// Explicit implementation, so Path is visible only through an IFileAccessor reference.
    /// </summary>
    FilePath IFileAccessor.Path => path;
}

public partial class FileProviderFileAccessor
{
    public FileProviderFileAccessor(IFileProvider provider, FilePath path)
    {
        this.provider = provider;
        this.path = path;
    }

    FilePath IFileAccessor.Path => path;
    /// <summary>
    /// Each call builds a fresh file name from the path and asks the provider, so Exists and
    /// OpenRead reflect the provider at call time and nothing is cached.
    /// </summary>
    bool IFileAccessor.Exists => provider.Exists(FileName.NewFile(path));
    Stream IFileAccessor.OpenRead() => provider.OpenRead(FileName.NewFile(path));
}

public sealed partial class AccessControlFileProvider
{
    public AccessControlFileProvider(IFileProvider impl, IAccessControlToken accessToken)
    {
        this.impl = impl;
        this.accessToken = accessToken;
    }

    /// <summary>
    /// Address and Comparison pass straight through, so the wrapper names and compares paths
    /// exactly as the inner provider does.
    /// </summary>
    Uri IFileProvider.Address => impl.Address;
    PathComparison IFileProvider.Comparison => impl.Comparison;

    /// <summary>An alias of the inner provider, under the same token.</summary>
    FSharpOption<IFileProvider> IFileProvider.TryAlias(FileName fileName)
    {
        // The read check comes before the inner lookup and is made with the requested name.
        Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Read, fileName.Name);
        var alias = impl.TryAlias(fileName);
        // A null option is F# None and is passed on as it is. A found alias is wrapped with the
        // same token, so access through the alias is checked the same way as access through this
        // provider.
        return alias is null ? null : FSharpOption<IFileProvider>.Some(new AccessControlFileProvider(alias.Value, accessToken));
    }
}

internal sealed partial class UpFileProvider
{
    /// <summary>The provider seen one or more directories down, under the context path.</summary>
    internal static IFileProvider New(IFileProvider fileProvider, FilePath contextPath) => new UpFileProvider(fileProvider, contextPath);

    internal UpFileProvider(IFileProvider fileProvider, FilePath contextPath)
    {
        this.fileProvider = fileProvider;
        this.contextPath = contextPath;
        // For example, a context path whose item is "a/b" gives the descriptor "Up[a/b]", which
        // goes to the usage guard on each Observe.
        this.descriptor = "Up[" + contextPath.item + "]";
        this.usage = new ResourceTracker<UpFileProvider>();
        this.segmentCount = (uint)contextPath.Segments.Length;
    }

    /// <summary>The inner events, with the context path in front of their names.</summary>
    IObservable<FileProviderEvent> IFileProvider.Observe(FilePath path, PathRecursionDepth recursion)
    {
        // The usage guard runs before any resolution or inner call.
        usage.Guard(FSharpOption<string>.Some(descriptor));
        var mapped = resolveInput(FileName.NewDirectory(path));
        // Only a Sub result carries an inner path. Any other result that is not Void, such as the
        // root, observes the inner provider from FilePath.Empty.
        FilePath inner = mapped is MappedFileName.Sub sub ? sub.item.Path : FilePath.Empty;
        // A Void path maps to nothing inside, so it gets a stream that never emits and never
        // completes.
        if (mapped.IsVoid) return Observable.Never<FileProviderEvent>();
        // Inner event names come back relative to the inner provider, and Map passes each of them
        // through resolveFileName, including both names of a rename.
        return Observable.Select(fileProvider.Observe(inner, recursion), e => e.Map(resolveFileName));
    }
}

/// <summary>
/// The names an up provider lists: at its root the context directory, inside it the inner
/// provider's names with the context path in front.
/// </summary>
internal sealed class FileNameEnumerator : IEnumerable<FileName>
{
    internal readonly UpFileProvider @this;
    internal readonly FilePath path;
    internal readonly PathRecursionDepth depth;

    internal FileNameEnumerator(UpFileProvider @this, FilePath path, PathRecursionDepth depth, object enum0, object enum1, int state, FileName current)
    {
        this.@this = @this;
        this.path = path;
        this.depth = depth;
    }

    /// <summary>
    /// Names is an iterator, so resolution and listing run again each time enumeration starts, not
    /// when this object is built.
    /// </summary>
    public IEnumerator<FileName> GetEnumerator() => Names().GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    private IEnumerable<FileName> Names()
    {
        var mapped = @this.resolveInput(FileName.NewDirectory(path));
        if (mapped.IsRoot)
        {
            // The root listing always begins with the context directory itself, whatever the
            // depth.
            yield return FileName.NewDirectory(@this.contextPath);
            // Inner names are listed only when the depth allows at least one more level. For
            // example, a depth of 0 yields just the context directory.
            if (depth.IsInfinity || depth.item > 0u)
                foreach (var name in @this.fileProvider.List(FilePath.Empty, depth.Up))
                    yield return @this.resolveFileName(name);
        }
        else if (mapped is MappedFileName.Sub sub)
        {
            // Below the root, the requested depth is passed on unchanged and each inner name is
            // mapped back under the context path. Any other resolution, such as Void, yields no
            // names.
            foreach (var name in @this.fileProvider.List(sub.item.Path, depth))
                yield return @this.resolveFileName(name);
        }
    }
}
