/*
 * Lists the packages held in a shared package cache and builds the per-package wipe steps used
 * when clearing it. For listing, a resumable task state machine starts readCacheAsync and awaits a
 * tuple of cache handle, a flag and the packages. It then filters the packages, counts pinned
 * ones, sums their sizes and either prints JSON, writes it to a file or renders a table, stopping
 * the handle's agent in a finally block. The async continuation classes chain the steps: loaded
 * package arrays are ordered and packed into that tuple. Each clear wraps the agent's wipe so
 * success yields Removed and any exception becomes an outcome rather than a failure.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog;
using Serilog.Events;
using Spectre.Console;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Vallavan.PrismCmd;

public static partial class PackageCache
{
    internal sealed partial class LoadResultContinuation : FSharpFunc<PackageCache.PackageJson[], FSharpAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>>>
    {
        /// <summary>
        /// Orders the loaded array as an F# list and pairs it with the handle and flag this
        /// continuation was built with, so the cache read finishes with one tuple that also carries
        /// its handle.
        /// </summary>
        public override FSharpAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>> Invoke(PackageCache.PackageJson[] projected)
        {
            FSharpList<PackageCache.PackageJson> item4 = PackageCache.ordered(ListModule.OfArray<PackageCache.PackageJson>(projected));
            Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>> value = new Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>(this.handle, this.isDefault, item4);
            return AsyncPrimitives.MakeAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>>(new PackageCache.ResultContinuation(value));
        }
    }

    /// <summary>
    /// Finishes an async at once with a value fixed at construction; the ordered tuple from
    /// LoadResultContinuation reaches the awaiting caller this way.
    /// </summary>
    [Serializable]
    internal sealed class ResultContinuation : FSharpFunc<AsyncActivation<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>> value;

        [DebuggerNonUserCode]
        internal ResultContinuation(Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>> ctxt)
        {
            return AsyncActivation<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Runs the package-array computation and passes its result to LoadResultContinuation, so the
    /// whole chain yields (handle, flag, ordered packages).
    /// </summary>
    [Serializable]
    internal sealed class BindPackagesContinuation : FSharpFunc<AsyncActivation<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>>, AsyncReturn>
    {
        public bool isDefault;

        public SharedPackageCacheHandle handle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<PackageCache.PackageJson[]> computation;

        [DebuggerNonUserCode]
        internal BindPackagesContinuation(bool isDefault, SharedPackageCacheHandle handle, FSharpAsync<PackageCache.PackageJson[]> computation)
        {
            this.isDefault = isDefault;
            this.handle = handle;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>, PackageCache.PackageJson[]>(ctxt, this.computation, new PackageCache.LoadResultContinuation(this.isDefault, this.handle));
        }
    }

    /// <summary>
    /// Drives the list command as a task returning an exit code: 0 after output is written, -1
    /// after an error has been printed. ResumptionPoint 1 means the machine is waiting on the cache
    /// read; any other value means a fresh start.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct ListPackagesStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<int>>
    {
        public TaskStateMachineData<int> Data;

        public int ResumptionPoint;

        public FSharpOption<FilePath> cachePathOverride;

        public PackageCache.Filters filters;

        public string format;

        public bool verbose;

        public string outputFile;

        public ILogger logger;

        public TaskAwaiter<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>> awaiter;

        public void MoveNext()
        {
            Exception failure = null;
            int resumptionPoint = this.ResumptionPoint;
            try
            {
                bool completed = false;
                bool faulted = false;
                Exception error = null;
                // handle stays null until the awaited result is read, so on the pass that
                // suspends, the finally block below leaves the agent running and stops it only on
                // the pass that holds a handle.
                SharedPackageCacheHandle handle = null;
                // The logger is created only on the first entry; on resumption after the await,
                // the field already holds it.
                if (resumptionPoint != 1)
                {
                    this.logger = Common.createLogger("", LogEventLevel.Warning);
                }
                try
                {
                    bool ready = true;
                    if (resumptionPoint != 1)
                    {
                        // StartImmediateAsTask begins the read on the current thread, so a read
                        // that completes synchronously leaves IsCompleted true and the result is
                        // used on this same pass without suspending.
                        Task<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>> task = FSharpAsync.StartImmediateAsTask<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>>>(PackageCache.readCacheAsync(this.cachePathOverride, this.logger), null);
                        this.awaiter = task.GetAwaiter();
                        if (!this.awaiter.IsCompleted)
                        {
                            // Recording point 1 makes the next MoveNext skip starting another read
                            // and go straight to GetResult on the stored awaiter.
                            this.ResumptionPoint = 1;
                            ready = false;
                        }
                    }
                    if (ready)
                    {
                        Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageCache.PackageJson>> result = this.awaiter.GetResult();
                        handle = result.Item1;
                        // Counts, size and output below all come from this filtered list, not the
                        // whole cache.
                        FSharpList<PackageCache.PackageJson> selected = PackageCache.select(this.filters, result.Item3);
                        // The reported root is the override path's name when one was given;
                        // otherwise it is the name of the resolved default root.
                        string root = this.cachePathOverride != null
                            ? this.cachePathOverride.Value.Name
                            : SharedPackageCache.resolveDefaultRoot(this.logger).Item1.Name;
                        // pinnedCount is the number of selected packages whose IsPinnedValue is
                        // true; an empty selection gives 0.
                        int pinnedCount = ListModule.Filter<PackageCache.PackageJson>(PackageCache.PackageSelector.Instance, selected).Length;
                        long totalBytes = 0L;
                        foreach (PackageCache.PackageJson package in selected)
                        {
                            // The checked sum turns an overflow into an OverflowException, which
                            // the catch below reports with exit code -1. Example: sizes 100 and
                            // 250 give totalBytes 350.
                            totalBytes = checked(totalBytes + package.SizeInBytesValue);
                        }
                        // Without verbose, each package passes through compact. The count, pinned
                        // count and byte total were taken from the full entries beforehand, so
                        // they are unaffected.
                        FSharpList<PackageCache.PackageJson> packages = this.verbose
                            ? selected
                            : ListModule.Map<PackageCache.PackageJson, PackageCache.PackageJson>(PackageCache.PackageCompactor.Instance, selected);
                        PackageCache.ListResultJson listResultJson = new PackageCache.ListResultJson(1, root, result.Item2, selected.Length, pinnedCount, totalBytes, packages);
                        // The format match ignores case; any value other than the JSON format,
                        // including null, falls through to the table rendering.
                        if (string.Equals(this.format, FormatJson, StringComparison.OrdinalIgnoreCase))
                        {
                            string json = PackageCache.serialize(listResultJson);
                            // With no output file, the JSON goes to stdout. Otherwise it goes only
                            // to the file and the confirmation goes to stderr, so stdout receives
                            // no text in that case.
                            if (string.IsNullOrWhiteSpace(this.outputFile))
                            {
                                Console.Out.WriteLine(json);
                            }
                            else
                            {
                                File.WriteAllText(this.outputFile, json);
                                Console.Error.WriteLine("Wrote " + this.outputFile);
                            }
                        }
                        else
                        {
                            // Table mode still writes the JSON form when an output file is named,
                            // so the file content does not depend on the chosen format.
                            PackageCache.renderList(listResultJson, this.verbose);
                            if (!string.IsNullOrWhiteSpace(this.outputFile))
                            {
                                File.WriteAllText(this.outputFile, PackageCache.serialize(listResultJson));
                                Console.Error.WriteLine("Wrote " + this.outputFile);
                            }
                        }
                        // Clearing the awaiter drops its reference to the finished task once the
                        // result has been used.
                        this.Data.Result = 0;
                        this.awaiter = default;
                        completed = true;
                    }
                    else
                    {
                        // Suspends here; the builder calls MoveNext again when the read completes,
                        // with ResumptionPoint already set to 1.
                        this.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref this.awaiter, ref this);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in reading, filtering, serializing or writing is captured here
                    // so the finally block can stop the agent before the error is reported.
                    faulted = true;
                    error = ex;
                }
                finally
                {
                    // Stopping the cache releases the pins this run took on the packages it read,
                    // whichever way the run ends.
                    if (handle != null)
                        FSharpAsync.RunSynchronously(handle.Agent.StopAsync(), null, null);
                }
                if (faulted)
                {
                    // Failures are printed and turned into exit code -1 instead of faulting the
                    // task, so callers only ever see a result code from this path.
                    AnsiConsole.WriteException(error, ExceptionFormats.ShortenEverything | ExceptionFormats.ShowLinks);
                    this.Data.Result = -1;
                    completed = true;
                }
                if (completed)
                {
                    // The logger field is cleared once the machine finishes, on success or error.
                    this.logger = null;
                    this.Data.MethodBuilder.SetResult(this.Data.Result);
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the inner try, such as creating the logger or printing the
                // exception, reach here; they fault the returned task.
                failure = ex;
            }
            if (failure == null)
                return;
            this.Data.MethodBuilder.SetException(failure);
        }

        public void SetStateMachine(IAsyncStateMachine state)
        {
            // Passes the boxed state machine to the builder so later resumptions run on that copy
            // rather than on this struct.
            this.Data.MethodBuilder.SetStateMachine(state);
        }

        int IResumableStateMachine<TaskStateMachineData<int>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<int> IResumableStateMachine<TaskStateMachineData<int>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    /// <summary>
    /// Pinned-package predicate used to compute pinnedCount; a single shared instance serves every
    /// call.
    /// </summary>
    [Serializable]
    internal sealed class PackageSelector : FSharpFunc<PackageCache.PackageJson, bool>
    {
        internal static readonly PackageCache.PackageSelector Instance;
        static PackageSelector()
        {
            PackageCache.PackageSelector.Instance = new PackageCache.PackageSelector();
        }

        [DebuggerNonUserCode]
        internal PackageSelector()
        {
        }

        public override bool Invoke(PackageCache.PackageJson package)
        {
            return package.IsPinnedValue;
        }
    }

    /// <summary>
    /// Shared mapping that applies compact to each package when the listing is not verbose.
    /// </summary>
    [Serializable]
    internal sealed class PackageCompactor : FSharpFunc<PackageCache.PackageJson, PackageCache.PackageJson>
    {
        internal static readonly PackageCache.PackageCompactor Instance;
        static PackageCompactor()
        {
            PackageCache.PackageCompactor.Instance = new PackageCache.PackageCompactor();
        }

        [DebuggerNonUserCode]
        internal PackageCompactor()
        {
        }

        public override PackageCache.PackageJson Invoke(PackageCache.PackageJson package)
        {
            return PackageCache.compact(package);
        }
    }

    /// <summary>
    /// Sets up clearing one package: it derives the cache path from its key, records whether the
    /// agent knew the package, and passes a delayed, exception-safe wipe to ClearPackageBindStep.
    /// </summary>
    [Serializable]
    internal sealed class ClearPackageComputation : FSharpFunc<Unit, FSharpAsync<PackageCache.ClearedPackageJson>>
    {
        public SharedPackageCacheHandle handle;
        public PackageCache.PackageJson package;

        [DebuggerNonUserCode]
        internal ClearPackageComputation(SharedPackageCacheHandle handle, PackageCache.PackageJson package)
        {
            this.handle = handle;
            this.package = package;
        }

        public override FSharpAsync<PackageCache.ClearedPackageJson> Invoke(Unit unitVar)
        {
            // The cache key becomes a single-segment FilePath, and that path is used for both the
            // lookup and the wipe.
            FilePath localPath = FilePath.New(new string[] { this.package.CacheKeyValue });
            // isKnown is taken before any wipe runs, so it reflects the cache state before this
            // package was cleared.
            bool isKnown = this.handle.Agent.TryGetPackage(localPath) != null;
            // Delay keeps the wipe from starting here; it runs only when ClearPackageBindStep
            // binds it.
            FSharpAsync<PackageWipeOutcome> wipeCleanFile = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<PackageWipeOutcome>(new PackageCache.DelayedWipeComputation(this.handle, localPath));
            return AsyncPrimitives.MakeAsync<PackageCache.ClearedPackageJson>(new PackageCache.ClearPackageBindStep(this.package, isKnown, wipeCleanFile));
        }
    }

    /// <summary>
    /// Always returns Some, so every exception thrown by the wipe is handled and turned into a
    /// PackageWipeOutcome instead of failing the clear.
    /// </summary>
    [Serializable]
    internal sealed class WipeExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<PackageWipeOutcome>>>
    {
        internal static readonly PackageCache.WipeExceptionHandler Instance;
        static WipeExceptionHandler()
        {
            PackageCache.WipeExceptionHandler.Instance = new PackageCache.WipeExceptionHandler();
        }

        [DebuggerNonUserCode]
        internal WipeExceptionHandler()
        {
        }

        public override FSharpOption<FSharpAsync<PackageWipeOutcome>> Invoke(Exception ex)
        {
            // OfException builds the outcome from the caught exception, so a failed wipe still
            // yields a value for the clear step.
            PackageWipeOutcome packageWipeOutcome = PackageWipeOutcome.OfException(ex);
            return FSharpOption<FSharpAsync<PackageWipeOutcome>>.Some(AsyncPrimitives.MakeAsync<PackageWipeOutcome>(new PackageCache.OutcomeReturnContinuation(packageWipeOutcome)));
        }
    }

    /// <summary>
    /// Runs the delayed wipe under TryWith so that WipeExceptionHandler catches exceptions from
    /// both the agent call and its continuation.
    /// </summary>
    [Serializable]
    internal sealed class WipeTryWithContinuation : FSharpFunc<AsyncActivation<PackageWipeOutcome>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<PackageWipeOutcome> computation;

        [DebuggerNonUserCode]
        internal WipeTryWithContinuation(FSharpAsync<PackageWipeOutcome> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<PackageWipeOutcome> ctxt)
        {
            return AsyncPrimitives.TryWith<PackageWipeOutcome>(ctxt, this.computation, PackageCache.WipeExceptionHandler.Instance);
        }
    }

    /// <summary>
    /// Builds the guarded wipe on demand: the agent call is wrapped in a further Delay and then in
    /// WipeTryWithContinuation, so even errors thrown while starting the call are caught.
    /// </summary>
    [Serializable]
    internal sealed class DelayedWipeComputation : FSharpFunc<Unit, FSharpAsync<PackageWipeOutcome>>
    {
        public SharedPackageCacheHandle handle;

        public FilePath localPath;

        [DebuggerNonUserCode]
        internal DelayedWipeComputation(SharedPackageCacheHandle handle, FilePath localPath)
        {
            this.handle = handle;
            this.localPath = localPath;
        }

        public override FSharpAsync<PackageWipeOutcome> Invoke(Unit unitVar)
        {
            FSharpAsync<PackageWipeOutcome> wipeCleanFile = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<PackageWipeOutcome>(new PackageCache.WipeCleanComputation(this.handle, this.localPath));
            return AsyncPrimitives.MakeAsync<PackageWipeOutcome>(new PackageCache.WipeTryWithContinuation(wipeCleanFile));
        }
    }

    /// <summary>
    /// Runs after WipeCleanPackageAsync completes without error and turns its unit result into the
    /// Removed outcome.
    /// </summary>
    [Serializable]
    internal sealed class RemovedOutcomeFactory : FSharpFunc<Unit, FSharpAsync<PackageWipeOutcome>>
    {
        internal static readonly PackageCache.RemovedOutcomeFactory Instance;
        static RemovedOutcomeFactory()
        {
            PackageCache.RemovedOutcomeFactory.Instance = new PackageCache.RemovedOutcomeFactory();
        }

        [DebuggerNonUserCode]
        internal RemovedOutcomeFactory()
        {
        }

        public override FSharpAsync<PackageWipeOutcome> Invoke(Unit unitVar)
        {
            PackageWipeOutcome packageWipeOutcome = PackageWipeOutcome.Removed;
            return AsyncPrimitives.MakeAsync<PackageWipeOutcome>(new PackageCache.ValueReturnContinuation(packageWipeOutcome));
        }
    }

    /// <summary>
    /// Succeeds at once with the stored outcome; here it carries Removed to the awaiting clear
    /// step.
    /// </summary>
    [Serializable]
    internal sealed class ValueReturnContinuation : FSharpFunc<AsyncActivation<PackageWipeOutcome>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PackageWipeOutcome value;

        [DebuggerNonUserCode]
        internal ValueReturnContinuation(PackageWipeOutcome value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<PackageWipeOutcome> ctxt)
        {
            return AsyncActivation<PackageWipeOutcome>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Binds the agent's wipe so that Removed is produced only after the wipe has finished.
    /// </summary>
    [Serializable]
    internal sealed class WipeBindContinuation : FSharpFunc<AsyncActivation<PackageWipeOutcome>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal WipeBindContinuation(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<PackageWipeOutcome> ctxt)
        {
            return AsyncPrimitives.Bind<PackageWipeOutcome, Unit>(ctxt, this.computation, PackageCache.RemovedOutcomeFactory.Instance);
        }
    }

    /// <summary>
    /// Starts the agent's wipe for the stored path and chains it to the Removed result through
    /// WipeBindContinuation.
    /// </summary>
    [Serializable]
    internal sealed class WipeCleanComputation : FSharpFunc<Unit, FSharpAsync<PackageWipeOutcome>>
    {
        public SharedPackageCacheHandle handle;

        public FilePath localPath;

        [DebuggerNonUserCode]
        internal WipeCleanComputation(SharedPackageCacheHandle handle, FilePath localPath)
        {
            this.handle = handle;
            this.localPath = localPath;
        }

        public override FSharpAsync<PackageWipeOutcome> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> fsharpAsync = this.handle.Agent.WipeCleanPackageAsync(this.localPath);
            return AsyncPrimitives.MakeAsync<PackageWipeOutcome>(new PackageCache.WipeBindContinuation(fsharpAsync));
        }
    }

    /// <summary>
    /// Succeeds at once with the outcome built from a caught exception, so the clear step receives
    /// a failed wipe as an ordinary value.
    /// </summary>
    [Serializable]
    internal sealed class OutcomeReturnContinuation : FSharpFunc<AsyncActivation<PackageWipeOutcome>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PackageWipeOutcome value;

        [DebuggerNonUserCode]
        internal OutcomeReturnContinuation(PackageWipeOutcome value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<PackageWipeOutcome> ctxt)
        {
            return AsyncActivation<PackageWipeOutcome>.Success(ctxt, this.value);
        }
    }

    [Serializable]
    internal sealed partial class ClearedPackageMapper : FSharpFunc<PackageWipeOutcome, FSharpAsync<PackageCache.ClearedPackageJson>>
    {
        /// <summary>
        /// The package and the isKnown flag captured before the wipe travel with this mapper, so
        /// each wipe outcome can be turned into a ClearedPackageJson for that package.
        /// </summary>
        public PackageCache.PackageJson package;
        public bool isKnown;
    }
}
