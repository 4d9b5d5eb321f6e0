using System;
using System.IO;
using System.Threading;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

using Serilog;

using PackageCacheAsync;

using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public sealed partial class PackageCacheModuleAgent
{
    /// <summary>
    /// Extract <see cref="packageArchive"/> and commit it to its
    /// destination directory under a freshly-acquired cross-process lock,
    /// or consult the on-disk commit marker and return without extracting
    /// if another process commits first.
    /// </summary>
    public FSharpAsync<Unit> extractCommitOrSkipLockedAsync(
            CancellationToken ct,
            IFileAccessor packageAccessor,
            Basis.Agent.ChannelAgent<PackageCacheModuleAgentMessage> agent,
            PackageSignature signature,
            PackageArchive packageArchive,
            string leafName,
            string parentPhysicalDir,
            string commitFileAbs,
            TimeSpan lockTimeout)
    {
        // The lock is taken before the commit marker is checked, so two processes cannot both see
        // no marker and both extract into the same directory.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            PackageCacheLocks.tryAcquirePackageAsyncLogged(options.FileProvider, leafName, lockTimeout, options.Logger),
            FSharpFunc<FSharpOption<IDisposable>, FSharpAsync<Unit>>.FromConverter(
                (FSharpOption<IDisposable> commitLock) =>
                    commitUnderLockAsync(commitLock, packageAccessor, agent, signature, packageArchive, leafName, parentPhysicalDir, commitFileAbs, lockTimeout)));
    }

    /// <summary>
    /// With the cross-process lock taken (None: it timed out), extracts and commits the package
    /// unless another process has committed it meanwhile.
    /// </summary>
    internal FSharpAsync<Unit> commitUnderLockAsync(
            FSharpOption<IDisposable> commitLock,
            IFileAccessor packageAccessor,
            Basis.Agent.ChannelAgent<PackageCacheModuleAgentMessage> agent,
            PackageSignature signature,
            PackageArchive packageArchive,
            string leafName,
            string parentPhysicalDir,
            string commitFileAbs,
            TimeSpan lockTimeout)
    {
        return
                    commitLock is null
                        ? updateWorkStateAsync(
                            PackageCacheModuleAgentState.NewFailed(
                                PackageCacheModuleAgentFailure.NewPackageCommitError(
                                    new Exception(
                                        string.Format(
                                            "Timed out waiting {0} for cross-process package lock on {1}.",
                                            lockTimeout,
                                            leafName
                                        )
                                    )
                                )
                            )
                        )
                        : ExtraTopLevelOperators.DefaultAsyncBuilder.Using(
                            commitLock.Value,
                            FSharpFunc<IDisposable, FSharpAsync<Unit>>.FromConverter(
                                (IDisposable _) =>
                                    File.Exists(commitFileAbs)
                                        ? extract_skip_already_committed(agent, leafName)
                                        : extract_and_commit(
                                            packageAccessor,
                                            agent,
                                            signature,
                                            packageArchive,
                                            leafName,
                                            parentPhysicalDir,
                                            commitFileAbs
                                        )
                            )
                        );
    }


    /// <summary>
    /// Construct the body called after a cross-process commit lock has
    /// been acquired.  Performs the commit and returns.  Assumes the
    /// caller disposes of the lock upon completion.
    /// </summary>
    /// <param name="packageAccessor">Accessor for the package.</param>
    /// <param name="agent">Agent of the caller.</param>
    /// <param name="signature">The signature for the archive.</param>
    /// <param name="packageArchive">Archive for extracting the contentent.</param>
    /// <param name="leafName">The leaf portion of the file name for the archive.</param>
    /// <param name="parentPhysicalDir">Directory to house the extracted contents.</param>
    /// <param name="commitFileAbs">Absolute path to the committing file.</param>
    protected FSharpAsync<Unit> extract_and_commit(
            IFileAccessor packageAccessor,
            Basis.Agent.ChannelAgent<PackageCacheModuleAgentMessage> agent,
            PackageSignature signature,
            PackageArchive packageArchive,
            string leafName,
            string parentPhysicalDir,
            string commitFileAbs)
    {
        // This only builds the work; extraction does not start until the returned async is run
        // under the caller's lock.
        options.Logger.Debug(
            "{agent:l} extracting package contents for package file {package}.",
            agentDescriptor, packageAccessor.Path.Name
        );

        var entries = packageArchive.archive.Entries;

        // When the accessor has no file info, a fixed last-write time is recorded so the options
        // always carry a timestamp, and every such package records the same value.
        var staged_options = new PackageCache.StagedCommitOptions(
            typeof(PrismEnv).Assembly.GetName().Version,
            parentPhysicalDir, leafName, packageAccessor.Length,
            (packageAccessor.Info == null)
                ? new DateTimeOffset(new DateTime(2000, 1, 1))
                : packageAccessor.Info.Value.LastWriteTime,
            signature, entries.Count, options.Module,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>>.FromConverter(
                (PackageCacheProcessingStatus status) => handlePackageProgressAsync(status)),
            options.Logger
        );

        var computation = PackageCache.extractAndCommitStagedAsync(
            staged_options, packageArchive.archive
        );

        // The staged commit's boolean outcome is handed to the commit result handler, which
        // decides the agent's next state.
        return AsyncPrimitives.MakeAsync<Unit>(
            new AsyncClosures.BindCommitResult(this, packageAccessor, agent, computation));
    }


    /// <summary>
    /// Construct the continuation trail for the commit-lock acquisition
    /// where another process completed while this process waited.  Skips
    /// the extraction phase as the package is already present and
    /// committed to on-disk storage, and asks the agent to process the
    /// directory.
    /// </summary>
    /// <param name="agent">Agent of the caller.</param>
    /// <param name="leafName">The leaf portion of the file name for the archive.</param>
    public FSharpAsync<Unit> extract_skip_already_committed(
            Basis.Agent.ChannelAgent<PackageCacheModuleAgentMessage> agent,
            string leafName)
    {
        // Logs the leaf name, because no accessor is passed on this path.
        options.Logger.Debug(
            "{agent:l} package {package} already committed by another process; skipping extract.",
            agentDescriptor, leafName
        );

        // Posting ProcessDirectory lets the agent use the directory committed by the other process
        // as if this one had extracted it.
        agent.Post(PackageCacheModuleAgentMessage.ProcessDirectory, FSharpOption<CancellationToken>.None);

        // The async itself does nothing; the log and the post above happen when this method is
        // called, not when the result is run.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
}
