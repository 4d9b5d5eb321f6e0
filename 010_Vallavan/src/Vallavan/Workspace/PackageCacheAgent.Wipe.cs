/*
 * Removes packages from the cache, one at a time or all of them. wipePackageAsync and
 * wipeCleanAsync both go through wipeAndAnnounceAsync, which runs wipeOnePackageAsync, then
 * records the outcome, logs it and raises an event. Failures come back as values rather than being
 * thrown, so a batch can carry on. The checks run in a fixed order: the package exists, it is not
 * pinned here, it is not extracting, and its cross-process lock can be taken. Only after that is
 * its folder removed and its module agent dropped from packageAgentsByFilePath and completed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public sealed partial class PackageCacheAgent
{
    /// <summary>
    /// Starts the F# computation on the current thread and hands back a task to await; null means
    /// no cancellation token of its own.
    /// </summary>
    private static Task<T> run<T>(FSharpAsync<T> computation) => FSharpAsync.StartImmediateAsTask(computation, null);

    /// <summary>
    /// Removes one package from the cache: refused while this process pins it or its module agent
    /// is still extracting, while another process holds its lock, or while another process pins
    /// it; otherwise its commit marker and folder are deleted and its module agent completed.
    /// </summary>
    internal async Task wipeOnePackageAsync(FilePath key)
    {
        packageAgentsByFilePath.TryGetValue(key, out IPackageCacheModuleAgent agent);
        // A key with neither a module agent nor a folder returns without error, so the caller
        // still counts and announces it as wiped.
        if (agent == null && !options.fileSystem.Exists(FileName.NewDirectory(key)))
        {
            options.logger.Debug("{agent:l} has no package {path} to wipe.", agentDescriptor, key.Name);
            return;
        }
        if (pinCounts.TryGetValue(key, out int count) && count > 0)
        {
            FSharpList<string> holders = pinHolders.TryGetValue(key, out var h) ? h : FSharpList<string>.Empty;
            throw new PackageInUseException(key, count, holders, $"Package '{key.Name}' is pinned {count} time(s) and cannot be wiped.");
        }
        // A module agent whose completion has not finished is taken to be still extracting.
        if (agent != null && !((IProcessAgent<PackageCommit>)agent).Completion.IsCompleted)
        {
            throw PackageInUseException.Extracting(key);
        }
        // Waits up to one second. A lock held elsewhere is reported the same way as a local
        // extraction.
        FSharpOption<IDisposable> packageLock = await run(PackageCacheLocks.tryAcquirePackageAsyncLogged(options.fileSystem, key.Name, TimeSpan.FromSeconds(1.0), options.logger));
        if (packageLock == null)
        {
            throw PackageInUseException.Extracting(key);
        }
        // The commit closure runs only while the package lock is held; the using releases the lock
        // even if the closure throws.
        using (packageLock.Value)
        {
            // A known package's folder is its module agent's local path (where it was extracted).
            FilePath folder = agent != null ? agent.LocalPath : key;
            FileName commitFileName = FileName.NewFile(folder.Combine(new[] { ".prism-commit" }));
            await run(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.PinCheckedCommit(this, key.Name, key, folder, commitFileName)));
        }
        if (agent != null)
        {
            // The agent is dropped only after the folder step succeeds; any throw above leaves it
            // registered.
            packageAgentsByFilePath = packageAgentsByFilePath.Remove(key);
            await run(((IProcessAgent<PackageCommit>)agent).CompleteAsync());
        }
    }

    /// <summary>Wipes one package, counts and announces the outcome, and answers the caller.</summary>
    internal async Task wipePackageAsync(FilePath path, Reply<Unit> reply)
    {
        FilePath key = path.LastNameAsPath;
        Exception failure = await wipeAndAnnounceAsync(key);
        if (failure == null)
        {
            reply.Ok(null);
        }
        else
        {
            reply.Fail(failure);
        }
    }

    /// <summary>
    /// Returns the exception, or null on success, so wipeCleanAsync can keep going after a failure.
    /// </summary>
    private async Task<Exception> wipeAndAnnounceAsync(FilePath key)
    {
        try
        {
            await wipeOnePackageAsync(key);
        }
        catch (Exception ex)
        {
            PackageWipeOutcome outcome = PackageWipeOutcome.OfException(ex);
            WorkspaceMetrics.PackageCache.RecordWipe(outcome);
            options.logger.Information(ex, "{agent:l} did not wipe package {path}: {outcome}.", agentDescriptor, key.Name, outcome);
            // Only a Failed outcome is announced as a failure carrying the exception; any other
            // outcome is a refusal announced with its message.
            PackageCacheAgentEvent failed = outcome is PackageWipeOutcome.Failed
                ? PackageCacheAgentEvent.NewWipeCleanPackageFailed(key, ex)
                : PackageCacheAgentEvent.NewWipeCleanPackageRejected(key, ex.Message);
            await run(onEvent.TriggerAsync(failed, null));
            return ex;
        }
        WorkspaceMetrics.PackageCache.RecordWipe(PackageWipeOutcome.Removed);
        options.logger.Information("{agent:l} wiped package {path}.", agentDescriptor, key.Name);
        await run(onEvent.TriggerAsync(PackageCacheAgentEvent.NewWipedCleanPackage(key), null));
        return null;
    }

    /// <summary>
    /// Wipes every package under the cache-wide lock; the caller is answered from the errors
    /// collected on the way, then WipedClean is announced.
    /// </summary>
    internal async Task wipeCleanAsync(Reply<Unit> reply)
    {
        var errors = new List<Exception>();
        // Waits up to five seconds. If the lock is not taken, no package is touched and the caller
        // gets that single error.
        FSharpOption<IDisposable> cacheLock = await run(PackageCacheLocks.tryAcquirePackageAsyncLogged(options.fileSystem, "cache", TimeSpan.FromSeconds(5.0), options.logger));
        if (cacheLock == null)
        {
            errors.Add(new IOException("The package cache is locked by another process."));
        }
        else
        {
            using (cacheLock.Value)
            {
                // The keys are copied first because each successful wipe replaces the map. Only
                // packages that have a module agent are visited.
                foreach (FilePath key in packageAgentsByFilePath.Keys.ToArray())
                {
                    Exception failure = await wipeAndAnnounceAsync(key);
                    if (failure != null)
                    {
                        errors.Add(failure);
                    }
                }
            }
        }
        await run(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.ReplyWithErrors { @this = this, reply = reply, errors = errors }));
    }
}
