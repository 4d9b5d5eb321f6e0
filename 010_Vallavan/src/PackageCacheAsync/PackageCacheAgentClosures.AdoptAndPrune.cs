/*
 * Closure classes that build the package cache agent's F# async workflows out of small steps. The
 * steps cover stale-pin collection with errors logged and swallowed, starting and then registering
 * a per-package module agent, dropping agents whose package directory has disappeared, and opening
 * a trace span around a rescan. Each class is one step: it either returns an FSharpAsync, or, as
 * an FSharpFunc over AsyncActivation, calls AsyncPrimitives.Bind or TryWith to chain a first
 * computation into a continuation closure. Steps share state through the captured
 * PackageCacheAgent, whose packageAgentsByFilePath map is replaced by a new map on each change.
 * They also share FSharpRef<int> counters that a later closure reads only after the loop that
 * bumps them has run.
 */
namespace PackageCacheAsync;

using System;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using Vallavan.FileSystem;
using Vallavan.Workspace;

internal static partial class PackageCacheAgentClosures
{
    internal sealed partial class PackageScanState : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        /// <summary>
        /// Exception handler for stale-pin collection. It logs a warning naming the package path
        /// and returns Some of an empty async, so TryWith treats the error as handled and the
        /// enclosing workflow carries on. Returning None here would make TryWith rethrow and fail
        /// the surrounding scan.
        /// </summary>
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
        {
            this.@this.options.Logger.Warning<string, string>(ex, "{agent:l} stale-pin GC failed for {path}; continuing.", this.@this.agentDescriptor, result.PackagePath.Name);
            return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
        }
    }

    [Serializable]
    internal sealed partial class TryStalePinGc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public PackageCacheAgent @this;
        public PackageCacheScanResult result;
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Runs the stored computation under TryWith, with a PackageScanState built from the same
        /// agent and scan result, so the warning can name the package that failed.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new PackageScanState(this.@this, result));
        }
    }

    /// <summary>
    /// Continuation that ignores the unit from a previous step and hands back a computation built
    /// in advance. It serves as the second half of a Bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then calls part2 with its unit result and runs the async part2 returns.
    /// If computation1 throws, part2 is never called.
    /// </summary>
    [Serializable]
    internal sealed class SequenceComputations : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class CollectStalePins : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public PackageCacheAgent @this;
        public PackageCacheScanResult result;

        /// <summary>
        /// The pin collection runs synchronously when this continuation is invoked, and the
        /// returned async is already complete. Pins are looked up by the last segment of the
        /// package path.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FilePath lastName = result.PackagePath.LastNameAsPath;
            string packageName = lastName.Name;
            int collected = PackageCacheLocks.tryGcStalePins(this.@this.options.FileSystem, packageName);
            // Only a positive count is sent to metrics and logged, so a pass that finds nothing
            // stale produces no output. For example, 3 collected gives one metric record of 3 and
            // one information line.
            if (collected > 0)
            {
                WorkspaceMetrics.PackageCache.RecordStalePinsCollected(collected);
                this.@this.options.Logger.Information<string, int, string>("{agent:l} cleaned {count} stale pin file(s) for package {path}.", this.@this.agentDescriptor, collected, result.PackagePath.Name);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed partial class StartPackageModule : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public PackageCacheAgent @this;
        public PackageCacheScanResult result;

        /// <summary>
        /// Builds a directory-based initial state from the scanned path and package info, creates a
        /// module agent through the configured factory, and takes its StartAsync workflow.
        /// Registration is chained after that workflow through ContinueRegistration, so an agent
        /// whose start throws is never put in the map or announced.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            InitialPackageCacheModuleState initialState = InitialPackageCacheModuleState.NewDirectory(new InitialPackageDirectoryOptions(this.@this.options.FileSystem, result.PackagePath, result.PackageInfo, this.@this.options.Logger));
            IPackageCacheModuleAgent newInstance = this.@this.options.AgentFactory.Invoke(initialState);
            FSharpAsync<Unit> start = ((IProcessAgent<PackageCommit>)newInstance).StartAsync();
            return AsyncPrimitives.MakeAsync<Unit>(new ContinueRegistration(this.@this, result, newInstance, start));
        }
    }

    [Serializable]
    internal sealed partial class RegisterPackageAgent : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public PackageCacheAgent @this;
        public PackageCacheScanResult result;
        public IPackageCacheModuleAgent newInstance;

        /// <summary>
        /// The map's Add returns a new map that replaces any entry with the same key, and it is
        /// assigned back to the field. The map changes before the FoundPackage event is triggered,
        /// and the event trigger is awaited as the tail of this step.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            this.@this.packageAgentsByFilePath = this.@this.packageAgentsByFilePath.Add(result.PackagePath.LastNameAsPath, newInstance);
            FSharpAsync<Unit> notify = this.@this.onEvent.TriggerAsync(PackageCacheAgentEvent.NewFoundPackage(newInstance), null);
            return AsyncPrimitives.MakeAsync<Unit>(new RunThenEmpty(notify));
        }
    }

    [Serializable]
    internal sealed partial class ContinueRegistration : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public PackageCacheAgent @this;
        public PackageCacheScanResult result;
        public IPackageCacheModuleAgent newInstance;
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Binds the start workflow to RegisterPackageAgent, so registration runs only after the
        /// start has completed successfully.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new RegisterPackageAgent(this.@this, result, newInstance));
        }
    }

    /// <summary>
    /// Stateless shared activation that succeeds at once. The null passed to Success is how F#
    /// represents the unit value.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly CompletedUnit Instance = new CompletedUnit();

        internal CompletedUnit()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Shared continuation that discards its input and yields an async that completes immediately
    /// with unit.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyAsync Instance = new EmptyAsync();

        internal EmptyAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnit.Instance);
        }
    }

    /// <summary>
    /// Awaits the stored computation, then finishes through EmptyAsync. Here it is used to wait for
    /// an event trigger at the end of registration.
    /// </summary>
    [Serializable]
    internal sealed class RunThenEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal RunThenEmpty(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, EmptyAsync.Instance);
        }
    }

    /// <summary>
    /// Reads the counter when invoked, not when constructed. Placed after a Bind, it therefore sees
    /// every increment the earlier computation made.
    /// </summary>
    [Serializable]
    internal sealed class ReadAdoptedCount : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public FSharpRef<int> adoptedCount;

        internal ReadAdoptedCount(FSharpRef<int> adoptedCount)
        {
            this.adoptedCount = adoptedCount;
        }

        public override FSharpAsync<int> Invoke(Unit unitVar)
        {
            int count = adoptedCount.contents;
            return AsyncPrimitives.MakeAsync<int>(new ReturnCount(count));
        }
    }

    /// <summary>
    /// Completes the activation with a count captured earlier.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCount : FSharpFunc<AsyncActivation<int>, AsyncReturn>
    {
        public int value;

        internal ReturnCount(int value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
        {
            return AsyncActivation<int>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Runs the computation, then returns the adopted counter's value as it stands afterwards.
    /// </summary>
    [Serializable]
    internal sealed class CountAdoptedAfter : FSharpFunc<AsyncActivation<int>, AsyncReturn>
    {
        public FSharpRef<int> adoptedCount;
        public FSharpAsync<Unit> computation;

        internal CountAdoptedAfter(FSharpRef<int> adoptedCount, FSharpAsync<Unit> computation)
        {
            this.adoptedCount = adoptedCount;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
        {
            return AsyncPrimitives.Bind<int, Unit>(ctxt, computation, new ReadAdoptedCount(adoptedCount));
        }
    }

    /// <summary>
    /// One pruning pass over every registered agent. It checks each agent's directory, drops agents
    /// whose directory is missing, and yields how many were dropped.
    /// </summary>
    [Serializable]
    internal sealed class PruneMissingAgents : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public PackageCacheAgent @this;

        public override FSharpAsync<int> Invoke(Unit unitVar)
        {
            // A fresh counter starting at 0 for each pass, shared by the per-key step and the
            // final read.
            FSharpRef<int> droppedCount = new FSharpRef<int>(0);
            // The keys are copied into an array before the loop. The loop reassigns
            // packageAgentsByFilePath as it removes entries, and the array keeps the visit list
            // fixed to the keys present at the start.
            System.Collections.Generic.IEnumerable<FilePath> keys = SeqModule.ToArray<FilePath>(this.@this.packageAgentsByFilePath.Keys);
            // For runs one PruneAgentIfMissing per key, awaiting each before the next, so only one
            // agent is removed or completed at a time.
            FSharpAsync<Unit> pruneAll = ExtraTopLevelOperators.DefaultAsyncBuilder.For<FilePath>(keys, new PruneAgentIfMissing(this.@this, droppedCount));
            // Delay defers the counter read until after the loop. Read now, it would always be 0.
            // With 3 agents of which 2 directories are gone, the result is 2.
            FSharpAsync<int> readCount = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>(new ReadDroppedCount(droppedCount));
            FSharpFunc<Unit, FSharpAsync<int>> thenReadCount = new ReturnIntComputation(readCount);
            return AsyncPrimitives.MakeAsync<int>(new BindCount(pruneAll, thenReadCount));
        }
    }

    [Serializable]
    internal sealed partial class PruneAgentIfMissing : FSharpFunc<FilePath, FSharpAsync<Unit>>
    {
        public PackageCacheAgent @this;
        public FSharpRef<int> droppedCount;

        /// <summary>
        /// Keeps the agent if its LocalPath still exists as a directory. Otherwise it logs, removes
        /// the entry, completes the agent, and counts the drop.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FilePath agentKey)
        {
            IPackageCacheModuleAgent agent = this.@this.packageAgentsByFilePath[agentKey];
            if (!this.@this.options.FileSystem.Exists(FileName.NewDirectory(agent.LocalPath)))
            {
                FilePath localPath = agent.LocalPath;
                this.@this.options.Logger.Information<string, string>("{agent:l} package directory {path} is gone; dropping its agent.", this.@this.agentDescriptor, localPath.Name);
                // The entry is removed before CompleteAsync runs, so it stays removed even if
                // completing the agent throws. The counter is incremented only after CompleteAsync
                // succeeds, so a failed completion is not counted.
                this.@this.packageAgentsByFilePath = this.@this.packageAgentsByFilePath.Remove(agentKey);
                FSharpAsync<Unit> complete = ((IProcessAgent<PackageCommit>)agent).CompleteAsync();
                return AsyncPrimitives.MakeAsync<Unit>(new IncrementDroppedAfter(droppedCount, complete));
            }
            // The directory exists, so the map and the counter are left unchanged.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Integer-result counterpart of ReturnComputation: it ignores unit and returns a prebuilt
    /// count computation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnIntComputation : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public FSharpAsync<int> computation2;

        internal ReturnIntComputation(FSharpAsync<int> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<int> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs a unit computation, then continues with part2, and completes with the int that part2
    /// produces.
    /// </summary>
    [Serializable]
    internal sealed class BindCount : FSharpFunc<AsyncActivation<int>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<int>> part2;

        internal BindCount(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<int>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
        {
            return AsyncPrimitives.Bind<int, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Adds one to the shared counter, then completes. The increment happens when this continuation
    /// is invoked.
    /// </summary>
    [Serializable]
    internal sealed class IncrementDropped : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<int> droppedCount;

        internal IncrementDropped(FSharpRef<int> droppedCount)
        {
            this.droppedCount = droppedCount;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            droppedCount.contents = droppedCount.contents + 1;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Awaits the computation and then bumps the drop counter, which ties each increment to a
    /// completed agent.
    /// </summary>
    [Serializable]
    internal sealed class IncrementDroppedAfter : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpRef<int> droppedCount;
        public FSharpAsync<Unit> computation;

        internal IncrementDroppedAfter(FSharpRef<int> droppedCount, FSharpAsync<Unit> computation)
        {
            this.droppedCount = droppedCount;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new IncrementDropped(droppedCount));
        }
    }

    /// <summary>
    /// Reads the drop counter at invocation time, which is after the loop when reached through
    /// Delay, and returns the value as a completed async.
    /// </summary>
    [Serializable]
    internal sealed class ReadDroppedCount : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public FSharpRef<int> droppedCount;

        internal ReadDroppedCount(FSharpRef<int> droppedCount)
        {
            this.droppedCount = droppedCount;
        }

        public override FSharpAsync<int> Invoke(Unit unitVar)
        {
            int count = droppedCount.contents;
            return AsyncPrimitives.MakeAsync<int>(new ReturnDroppedValue(count));
        }
    }

    /// <summary>
    /// Completes the activation with a drop count captured earlier.
    /// </summary>
    [Serializable]
    internal sealed class ReturnDroppedValue : FSharpFunc<AsyncActivation<int>, AsyncReturn>
    {
        public int value;

        internal ReturnDroppedValue(int value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
        {
            return AsyncActivation<int>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Handles a rescan message inside a debug trace activity.
    /// </summary>
    [Serializable]
    internal sealed class HandleRescanMessage : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public PackageCacheAgent @this;
        public Vallavan.Basis.Agent.Reply<Unit> reply;

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            System.Diagnostics.Activity activity = PackageCacheAgent.trace.Debug("HandleMessage.Rescan");
            // Using disposes the activity when the body finishes or throws, so the span covers the
            // whole handling of the message.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<System.Diagnostics.Activity, Unit>(activity, new HandleSpanBody(this.@this, reply));
        }
    }
}
