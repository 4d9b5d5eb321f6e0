using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// The lock and pin files. They sit beside the cache's packages folder, in its ".locks" folder,
/// spread over shard folders named after the package: a package's lock is
/// "&lt;shard&gt;/&lt;package&gt;.lock" and its pins are the files of "&lt;shard&gt;/&lt;package&gt;.pins".
/// A lock or pin is held while its file is open; a pin file nobody holds open is stale.
/// </summary>
public static partial class PackageCacheLocks
{
    /// <summary>The ".locks" folder of the cache the provider shows; the provider must have a physical root.</summary>
    internal static string locksDirectory(IFileProvider fileSystem)
    {
        FSharpOption<FilePath> root = Typex_IFileProviderExtensions_2.GetRootPath(fileSystem);
        if (root == null)
        {
            throw new UnsupportedCacheLocationException($"The package cache {fileSystem} has no physical directory to keep locks in.");
        }
        string packages = root.Value.Name.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        string parent = Path.GetDirectoryName(packages);
        if (string.IsNullOrEmpty(parent))
        {
            throw new UnsupportedCacheLocationException($"The package cache {packages} has no parent directory to keep locks in.");
        }
        return Path.Combine(parent, PackageCacheAsync.PinState.LockName);
    }

    /// <summary>The shard folder of a package: two hex digits of a hash of its lower-cased name.</summary>
    internal static string shardDirectory(IFileProvider fileSystem, string name)
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(name.ToLowerInvariant()));
        return Path.Combine(locksDirectory(fileSystem), Convert.ToHexStringLower(hash, 0, 1));
    }

    internal static string pinsDirectory(IFileProvider fileSystem, string name) =>
        Path.Combine(shardDirectory(fileSystem, name), name + ".pins");

    /// <summary>
    /// Takes the cross-process lock of a package, waiting up to the timeout; None when another
    /// process still holds it then. The wait is logged and measured.
    /// </summary>
    public static FSharpAsync<FSharpOption<IDisposable>> tryAcquirePackageAsyncLogged(IFileProvider fileSystem, string name, TimeSpan timeout, Serilog.ILogger logger) =>
        FSharpAsync.AwaitTask(tryAcquirePackageTask(fileSystem, name, timeout, logger));

    private static async Task<FSharpOption<IDisposable>> tryAcquirePackageTask(IFileProvider fileSystem, string name, TimeSpan timeout, Serilog.ILogger logger)
    {
        string shard = shardDirectory(fileSystem, name);
        Directory.CreateDirectory(shard);
        string lockFile = Path.Combine(shard, name + ".lock");
        var watch = Stopwatch.StartNew();
        while (true)
        {
            try
            {
                var stream = new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                WorkspaceMetrics.PackageCache.RecordLockWait("package", "acquired", watch.Elapsed.TotalMilliseconds);
                return FSharpOption<IDisposable>.Some(stream);
            }
            catch (IOException) when (watch.Elapsed < timeout)
            {
                await Task.Delay(50);
            }
            catch (IOException ex)
            {
                WorkspaceMetrics.PackageCache.RecordLockWait("package", "timeout", watch.Elapsed.TotalMilliseconds);
                logger.Debug(ex, "Package cache lock for {package} is held by another process after {timeout}.", name, timeout);
                return null;
            }
        }
    }

    /// <summary>
    /// Pins a package on disk for this process: the pin file names this process and the holder,
    /// and is removed when the returned handle is disposed.
    /// </summary>
    public static IDisposable acquirePin(IFileProvider fileSystem, string name, FSharpOption<string> holder)
    {
        string pins = pinsDirectory(fileSystem, name);
        Directory.CreateDirectory(pins);
        int revision = Interlocked.Increment(ref PackageCacheAsync.PinState.PinRevision);
        string pinFile = Path.Combine(pins, $"{PackageCacheAsync.PinState.LockOwnerId:N}.{revision}.pin");
        var stream = new FileStream(pinFile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete, 4096, FileOptions.DeleteOnClose);
        var text = new StringBuilder();
        foreach (PinField field in currentPinFields(holder))
        {
            text.Append(field.Name).Append('=').Append(field.Value).Append('\n');
        }
        byte[] bytes = Encoding.UTF8.GetBytes(text.ToString());
        stream.Write(bytes, 0, bytes.Length);
        stream.Flush();
        return stream;
    }

    /// <summary>The fields this process writes into a pin: who it is, how it describes itself, and the holder.</summary>
    internal static IEnumerable<PinField> currentPinFields(FSharpOption<string> holder)
    {
        foreach (PinField field in PackageCacheAsync.PinState.PinFields)
        {
            yield return field;
        }
        FSharpOption<PinHostDescription> host = PackageCacheAsync.PinState.PinHost;
        if (host != null)
        {
            yield return new PinField("mode", host.Value.Mode);
            if (host.Value.Command != null) yield return new PinField("command", host.Value.Command.Value);
            if (host.Value.Workspace != null) yield return new PinField("workspace", host.Value.Workspace.Value);
            if (host.Value.Port != null) yield return new PinField("port", host.Value.Port.Value.ToString());
        }
        if (holder != null)
        {
            yield return new PinField("holder", holder.Value);
        }
    }

    /// <summary>The pin files of a package that another process wrote.</summary>
    private static IEnumerable<string> foreignPinFiles(IFileProvider fileSystem, string name)
    {
        string pins = pinsDirectory(fileSystem, name);
        if (!Directory.Exists(pins))
        {
            return Enumerable.Empty<string>();
        }
        string own = PackageCacheAsync.PinState.LockOwnerId.ToString("N");
        return Directory.EnumerateFiles(pins, "*.pin").Where(f => !Path.GetFileName(f).StartsWith(own, StringComparison.OrdinalIgnoreCase)).ToArray();
    }

    /// <summary>True when no process holds the pin file open.</summary>
    private static bool isStale(string pinFile)
    {
        try
        {
            using (new FileStream(pinFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                return true;
            }
        }
        catch (FileNotFoundException)
        {
            return false;
        }
        catch (IOException)
        {
            return false;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
    }

    /// <summary>The processes that hold pins on the package, other than this one.</summary>
    public static IEnumerable<PinOwner> enumerateForeignPinOwners(IFileProvider fileSystem, string name)
    {
        foreach (string pinFile in foreignPinFiles(fileSystem, name))
        {
            if (isStale(pinFile))
            {
                continue;
            }
            string text;
            try
            {
                using var stream = new FileStream(pinFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                using var reader = new StreamReader(stream, Encoding.UTF8);
                text = reader.ReadToEnd();
            }
            catch (IOException)
            {
                continue;
            }
            yield return ownerOf(text);
        }
    }

    private static PinOwner ownerOf(string text)
    {
        var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = line.IndexOf('=');
            if (eq > 0)
            {
                fields[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        }
        FSharpOption<string> get(string key) => fields.TryGetValue(key, out var v) ? FSharpOption<string>.Some(v) : null;
        FSharpOption<int> getInt(string key) => fields.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? FSharpOption<int>.Some(i) : null;
        FSharpOption<DateTimeOffset> started = fields.TryGetValue("started", out var s) && DateTimeOffset.TryParse(s, out var t) ? FSharpOption<DateTimeOffset>.Some(t) : null;
        string summary = string.Join(" ", new[] { get("process")?.Value, get("pid") == null ? null : "#" + get("pid").Value, get("host")?.Value, get("holder")?.Value }.Where(p => p != null));
        return new PinOwner(summary, get("host"), get("process"), getInt("pid"), getInt("port"), get("workspace"), get("mode"), started);
    }

    /// <summary>Deletes the package's pin files that no process holds any more; gives how many.</summary>
    public static int tryGcStalePins(IFileProvider fileSystem, string name)
    {
        int collected = 0;
        foreach (string pinFile in foreignPinFiles(fileSystem, name))
        {
            if (!isStale(pinFile))
            {
                continue;
            }
            try
            {
                File.Delete(pinFile);
                collected++;
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
        return collected;
    }

    /// <summary>Removes the empty pin and shard folders of the ".locks" folder; gives how many shard folders went.</summary>
    public static int pruneEmptyShards(IFileProvider fileSystem)
    {
        string locks;
        try
        {
            locks = locksDirectory(fileSystem);
        }
        catch (UnsupportedCacheLocationException)
        {
            return 0;
        }
        if (!Directory.Exists(locks))
        {
            return 0;
        }
        int pruned = 0;
        foreach (string shard in Directory.EnumerateDirectories(locks).ToArray())
        {
            try
            {
                foreach (string pins in Directory.EnumerateDirectories(shard, "*.pins").ToArray())
                {
                    if (!Directory.EnumerateFileSystemEntries(pins).Any())
                    {
                        Directory.Delete(pins);
                    }
                }
                if (!Directory.EnumerateFileSystemEntries(shard).Any())
                {
                    Directory.Delete(shard);
                    pruned++;
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
        return pruned;
    }
}
