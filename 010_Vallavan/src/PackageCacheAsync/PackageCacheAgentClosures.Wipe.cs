/*
 * Closures for the package cache agent's wipe work. CleanAttemptStep makes one attempt to delete a
 * package's commit artifacts. If that attempt fails with an I/O or access error and attempts
 * remain, it logs the failure, pauses, and chains the next attempt built by DeleteCommitWithRetry
 * with the attempt number raised by one. WipePackageHandler and AcquireGlobalLockStep run inside a
 * trace span and hand all work, including replying, to the agent's task-based wipe methods.
 * PinCheckedCommit only carries the values one commit check needs.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
    internal static partial class PackageCacheAgentClosures
    {
        internal sealed partial class PinCheckedCommit
        {
            public PackageCacheAgent @this;
            public string leafName;
            public FilePath lockKey;
            public FilePath path;
            public FileName commitFileName;

            internal PinCheckedCommit(PackageCacheAgent @this, string leafName, FilePath lockKey, FilePath path, FileName commitFileName)
            {
                this.@this = @this;
                this.leafName = leafName;
                this.lockKey = lockKey;
                this.path = path;
                this.commitFileName = commitFileName;
            }
        }

        /// <summary>
        /// One attempt at deleting a package's commit marker and folder. A file still in use fails
        /// the attempt; the next one follows after a short pause, until the attempts run out.
        /// </summary>
        [Serializable]
        internal sealed class CleanAttemptStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public PackageCacheAgent @this;
            public FilePath path;
            public FileName commitFileName;
            /// <summary>
            /// Zero-based: the first attempt is 0. With maxAttempts 3, attempts 0, 1 and 2 run, and
            /// a failure on attempt 2 is no longer caught.
            /// </summary>
            public int attempt;
            public int maxAttempts;
            public PackageCacheAgent agent;

            internal CleanAttemptStep(PackageCacheAgent @this, FilePath path, FileName commitFileName, int attempt, int maxAttempts, PackageCacheAgent agent)
            {
                this.@this = @this;
                this.path = path;
                this.commitFileName = commitFileName;
                this.attempt = attempt;
                this.maxAttempts = maxAttempts;
                this.agent = agent;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Only I/O and access failures with attempts left are caught below. Other
                // exceptions, and those on the last attempt, pass out unchanged with their stack
                // intact.
                try
                {
                    App.PackageCacheMessages.PackageCacheMessageOps.DeleteCommitArtifacts(agent, path, commitFileName, null);
                    // A completed unit async: once the delete succeeds there is nothing further to
                    // wait for.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                catch (Exception ex) when ((ex is IOException || ex is UnauthorizedAccessException) && attempt + 1 < maxAttempts)
                {
                    // The logged attempt number is one-based, so the first failure logs 1.
                    @this.options.logger.Debug(ex, "{agent:l} could not delete package {path} (attempt {attempt}); retrying.", @this.agentDescriptor, path.Name, attempt + 1);
                    FSharpAsync<Unit> retry = App.PackageCacheMessages.PackageCacheMessageOps.DeleteCommitWithRetry(@this, path, commitFileName, attempt + 1, maxAttempts);
                    // Bind sleeps first and runs the next attempt only after the pause. The pause
                    // grows by 100 ms per attempt: 100 ms after attempt 0 fails, 200 ms after
                    // attempt 1.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.Sleep(100 * (attempt + 1)), FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => retry));
                }
            }
        }

        /// <summary>Handles WipeCleanPackage inside its trace span.</summary>
        [Serializable]
        internal sealed class WipePackageHandler : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            public PackageCacheAgent @this;
            public Reply<Unit> reply;
            public FilePath path;

            internal WipePackageHandler(PackageCacheAgent @this, Reply<Unit> reply, FilePath path)
            {
                this.@this = @this;
                this.reply = reply;
                this.path = path;
            }

            /// <summary>
            /// The span is not used here; the task from wipePackageAsync, which also gets the
            /// reply, becomes the async result.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Activity activity) => FSharpAsync.AwaitTask(@this.wipePackageAsync(path, reply));
        }

        /// <summary>Handles WipeClean inside its trace span: takes the cache-wide lock, then wipes every package.</summary>
        [Serializable]
        internal sealed class AcquireGlobalLockStep : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            public PackageCacheAgent @this;
            public Reply<Unit> reply;

            internal AcquireGlobalLockStep(PackageCacheAgent @this, Reply<Unit> reply)
            {
                this.@this = @this;
                this.reply = reply;
            }

            /// <summary>
            /// As above, the work and the reply are left to wipeCleanAsync, and a failure of its
            /// task surfaces through AwaitTask.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Activity activity) => FSharpAsync.AwaitTask(@this.wipeCleanAsync(reply));
        }
    }
}
