using System;

namespace PackageCacheAsync
{
    internal static partial class PackageCacheAgentClosures
    {
        internal sealed partial class PinCheckedCommit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Builds the commit-delete step: refuses if other processes pin the package, otherwise
            /// returns an async that deletes the commit marker with retries.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                Microsoft.FSharp.Collections.FSharpList<Vallavan.Workspace.PackageCacheLocks.PinOwner> pinOwners;

                Microsoft.FSharp.Collections.FSharpList<Vallavan.Workspace.PackageCacheLocks.PinOwner> foreignPinOwners;

                // A failure while listing pin owners is treated as no owners at all, so an
                // unreadable pin directory never blocks the commit delete; the check only refuses
                // when owners were actually listed.
                try
                {
                    // The enumeration is forced into a list right away so the check sees one
                    // snapshot and any enumeration error is caught by this try rather than
                    // surfacing later.
                    pinOwners = Microsoft.FSharp.Collections.SeqModule.ToList<Vallavan.Workspace.PackageCacheLocks.PinOwner>(Vallavan.Workspace.PackageCacheLocks.enumerateForeignPinOwners(this.@this.options.fileSystem, leafName));
                }
                catch (System.Exception)
                {
                    pinOwners = Microsoft.FSharp.Collections.FSharpList<Vallavan.Workspace.PackageCacheLocks.PinOwner>.Empty;
                }

                foreignPinOwners = pinOwners;

                // An empty list has a null tail, so this holds exactly when at least one foreign
                // pin owner exists; a single owner is enough to refuse the delete.
                if (foreignPinOwners.TailOrNull != null)
                {
                    // Throwing here, before any async step is built, means the retrying delete
                    // never starts while another process pins the package; callers see the key,
                    // the owner count and the owners themselves.
                    throw new Vallavan.Workspace.PackageBusyAcrossProcessesException(lockKey, foreignPinOwners.Length, foreignPinOwners);
                }

                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                // The delete is wrapped in Delay so nothing touches the file system until the
                // returned computation runs, which happens after the pin check has passed.
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.DelayedCommitAsync(this.@this, path, commitFileName)));

                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new PackageCacheAgentClosures.ConstantAsync(computation2);

                // Binds an empty first step to the delayed delete, so the whole result is one
                // async that runs the delete only when started.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)(new PackageCacheAgentClosures.BindAsync(computation1, part2)));
            }
        }

        [Serializable]
        internal sealed class ConstantAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConstantAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                return this.computation2;
            }
        }

        [Serializable]
        internal sealed class BindAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BindAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
            }
        }

        [Serializable]
        internal sealed partial class LogDestroyFailure : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(System.Exception ex)
            {
                // The failure is logged and then rethrown with its original stack, so a failed
                // destroy still fails the caller instead of being swallowed.
                Vallavan.Basis.Typex_ILogger.LogError(this.@this.options.logger, ex, "{agent:l} failed destroying module agent.", new object[] { this.@this.agentDescriptor });

                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();

                // Never reached, since the line above always throws; it only satisfies the return
                // type.
                throw new System.Exception("Unreachable code detected.");
            }
        }

        [Serializable]
        internal sealed partial class TryWithDestroyHandler : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Any exception from the delete computation goes through LogDestroyFailure, which
                // logs and rethrows it.
                return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>)(new PackageCacheAgentClosures.LogDestroyFailure(this.@this)));
            }
        }

        [Serializable]
        internal sealed partial class DelayedCommitAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.FileSystem.FilePath path;

            public Vallavan.FileSystem.FileName commitFileName;

            /// <summary>
            /// Wraps the retrying delete in a try-with so destroy failures are always logged before
            /// they propagate.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.RetryCommit(this.@this, path, commitFileName)));

                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)(new PackageCacheAgentClosures.TryWithDestroyHandler(this.@this, computation)));
            }
        }

        [Serializable]
        internal sealed class SuccessUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SuccessUnit()
            {
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Completes with unit; F# represents the unit value as null.
                return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)null);
            }

            /// <summary>
            /// One shared stateless instance, reused for every call instead of allocating each
            /// time.
            /// </summary>
            internal static readonly SuccessUnit SuccessInstance = new PackageCacheAgentClosures.SuccessUnit();
        }

        [Serializable]
        internal sealed class ReturnUnitAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ReturnUnitAsync()
            {
            }

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)PackageCacheAgentClosures.SuccessUnit.SuccessInstance);
            }

            internal static readonly ReturnUnitAsync ReturnUnitInstance = new PackageCacheAgentClosures.ReturnUnitAsync();
        }

        [Serializable]
        internal sealed class BindReturnUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BindReturnUnit(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
            {
                this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Runs the computation and then returns unit, discarding nothing since both sides
                // are unit.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)PackageCacheAgentClosures.ReturnUnitAsync.ReturnUnitInstance);
            }
        }

        [Serializable]
        internal sealed partial class RetryCommit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.FileSystem.FilePath path;

            public Vallavan.FileSystem.FileName commitFileName;

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // The retry helper is started with 0 and 3; a worked case is one initial attempt
                // counted from 0 with at most 3 in total before the failure reaches the destroy
                // handler.
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = App.PackageCacheMessages.PackageCacheMessageOps.DeleteCommitWithRetry(this.@this, path, commitFileName, 0, 3);

                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)(new PackageCacheAgentClosures.BindReturnUnit(computation)));
            }
        }

        [Serializable]
        internal sealed class ScanPackageCache : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<int>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            /// <summary>
            /// Walks the whole package cache, adopting valid packages and deleting broken ones, and
            /// returns how many were adopted.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<int> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Scans the cache directory as an async stream, one result per package directory.
                System.Collections.Generic.IAsyncEnumerable<Vallavan.Workspace.PackageCacheScanResult> results = Vallavan.Workspace.PackageCache.scanPackageCacheAsync(this.@this.options.fileSystem, this.@this.options.logger);

                // Shared mutable counter; each handler adds to it and the final value is read only
                // after the whole stream has been iterated.
                Microsoft.FSharp.Core.FSharpRef<int> adoptedCount = new Microsoft.FSharp.Core.FSharpRef<int>(0);

                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = FSharp.Control.AsyncSeq.iterAsync<Vallavan.Workspace.PackageCacheScanResult>((Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.PackageCacheScanResult, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.ScanResultHandler(this.@this, adoptedCount)), results);

                // The returned count is read after iteration ends, so it covers every adopted
                // package; an empty cache yields 0.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<int>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<int>, Microsoft.FSharp.Control.AsyncReturn>)(new PackageCacheAgentClosures.CountAdoptedAfter(adoptedCount, computation)));
            }
        }

        [Serializable]
        internal sealed partial class ScanResultHandler : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.PackageCacheScanResult, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Microsoft.FSharp.Core.FSharpRef<int> adoptedCount;

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Vallavan.Workspace.PackageCacheScanResult result)
            {
                // Delayed so the handler's checks and side effects run when the stream reaches
                // this item, not when the handler is built.
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.ProcessScanResult(this.@this, adoptedCount, result)));
            }
        }

        [Serializable]
        internal sealed partial class ProcessScanResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Microsoft.FSharp.Core.FSharpRef<int> adoptedCount;

            public Vallavan.Workspace.PackageCacheScanResult result;

            /// <summary>
            /// Handles one scan result: skip if tracked, delete if its commit is broken and
            /// unlocked, else adopt it.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Packages already tracked by this agent are skipped entirely: they are neither
                // counted nor deleted.
                bool alreadyTracked = this.@this.packageAgentsByFilePath.ContainsKey(result.directory.LastNameAsPath);

                Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception> commitResult = result.commit;

                if (alreadyTracked)
                {
                    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                // A failed commit read marks the package as broken; it is removed only if its lock
                // can be taken.
                if (commitResult.IsError)
                {
                    System.Exception cex = commitResult.ErrorValue;

                    string lockName = result.directory.LastNameAsPath.Name;

                    // Waits at most one second for the package lock; if another process holds it
                    // longer the package is left alone.
                    Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.IDisposable>> lockComputation = Vallavan.Workspace.PackageCacheLocks.tryAcquirePackageAsyncLogged(this.@this.options.fileSystem, lockName, System.TimeSpan.FromSeconds(1d), this.@this.options.logger);

                    return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)(new PackageCacheAgentClosures.AcquireInvalidPackage(this.@this, result, cex, lockComputation)));
                }

                // Counted as adopted before the stale-pin and start steps run, so a package whose
                // later steps fail is still counted.
                adoptedCount.contents = adoptedCount.contents + 1;

                // The stale-pin step is created and wrapped in its handler first; the variable is
                // then reused for the start step.
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.CollectStalePins(this.@this, result)));

                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)(new PackageCacheAgentClosures.TryStalePinGc(this.@this, result, computation2)));

                computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.StartPackageModule(this.@this, result)));

                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new PackageCacheAgentClosures.ReturnComputation(computation2);

                // Runs stale-pin collection first and the package module start after it, in that
                // order.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)(new PackageCacheAgentClosures.SequenceComputations(computation, part2)));
            }
        }

        [Serializable]
        internal sealed partial class LockedInvalidPackageHandler : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<System.IDisposable>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Workspace.PackageCacheScanResult result;

            public System.Exception cex;

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.FSharpOption<System.IDisposable> acquiredLock)
            {
                // No lock means a peer process holds it; the directory is kept, since that process
                // may still be writing it.
                if (acquiredLock == null)
                {
                    this.@this.options.logger.Information<string, string>(cex, "{agent:l} package {path} appears invalid but is locked by a peer process; leaving it for that process to finish.", this.@this.agentDescriptor, result.directory.Name);

                    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    System.IDisposable lockGuard = acquiredLock.Value;

                    // The lock is held for the whole delete and released by Using even if the
                    // delete throws.
                    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<System.IDisposable, Microsoft.FSharp.Core.Unit>(lockGuard, (Microsoft.FSharp.Core.FSharpFunc<System.IDisposable, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.UsingLockedPackage(this.@this, result, cex)));
                }
            }
        }

        [Serializable]
        internal sealed partial class AcquireInvalidPackage : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Workspace.PackageCacheScanResult result;

            public System.Exception cex;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.IDisposable>> computation;

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.FSharpOption<System.IDisposable>>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<System.IDisposable>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.LockedInvalidPackageHandler(this.@this, result, cex)));
            }
        }

        [Serializable]
        internal sealed partial class LogDeleteFailure : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Workspace.PackageCacheScanResult result;

            public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(System.Exception dex)
            {
                // A failed delete is only logged as a warning and the scan goes on with the next
                // package.
                this.@this.options.logger.Warning<string, string>(dex, "{agent:l} could not delete invalid package cache directory {path}.", this.@this.agentDescriptor, result.directory.Name);

                // Returning Some of an empty async marks the exception as handled, so it does not
                // end the scan.
                return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        [Serializable]
        internal sealed partial class TryWithDeleteFailure : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Workspace.PackageCacheScanResult result;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>)(new PackageCacheAgentClosures.LogDeleteFailure(this.@this, result)));
            }
        }

        [Serializable]
        internal sealed partial class UsingLockedPackage : Microsoft.FSharp.Core.FSharpFunc<System.IDisposable, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Workspace.PackageCacheScanResult result;

            public System.Exception cex;

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.IDisposable lockGuard)
            {
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>)(new PackageCacheAgentClosures.DeleteInvalidPackage(this.@this, result, cex)));

                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)(new PackageCacheAgentClosures.TryWithDeleteFailure(this.@this, result, computation)));
            }
        }

        [Serializable]
        internal sealed partial class DeleteInvalidPackage : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Workspace.PackageCacheScanResult result;

            public System.Exception cex;

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // The original commit error is attached to the log entry so the reason for the
                // deletion is kept.
                this.@this.options.logger.Information<string, string>(cex, "{agent:l} detected package with commit error; deleting package cache directory {path}.", this.@this.agentDescriptor, result.directory.Name);

                // Deletes the whole package directory recursively; this runs only while the
                // package lock is held.
                this.@this.options.fileSystem.Delete(Vallavan.FileSystem.FileName.NewDirectory(result.directory), Vallavan.FileSystem.PathRecursionDepth.Bottom);

                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [Serializable]
        internal sealed partial class PackageScanState : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Workspace.PackageCacheScanResult result;
        }
    }
}
