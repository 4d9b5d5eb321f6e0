/*
 * Discovers a workspace's module and package files and resolves their dependencies as one F# async
 * computation, built from small function objects chained with AsyncPrimitives.Bind. When started,
 * it reads its cancellation token, walks the workspace synchronously, scans each module's parent
 * directory for further module files, and then runs the rest of discovery against the same
 * concurrent map, bag and work lists. Each file handled through RecordModuleAsync or
 * DiscoverPackageAsync yields once, probes its length, loads or processes the file under an error
 * guard, and then counts toward a throttled progress report that shares a locked counter and a
 * stopwatch. After any still-running package cache agents finish, the collected discoveries go to
 * WorkspaceModuleResolver.resolve; critical errors are logged and thrown, otherwise a
 * DiscoveryResult is returned. A separate set of helpers runs a computation followed by a
 * compensation, like try-finally, and merges both outcomes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    /// <summary>
    /// Walks the workspace, records every module file and package file it
    /// finds as a <see cref="WorkspaceDiscovery"/>, and resolves the module
    /// dependencies of the result.
    /// </summary>
    public static partial class WorkspaceDiscoverer
    {
        /// <summary>
        /// Walks the workspace, discovers module and package files, and returns
        /// the resulting discoveries together with the resolution result.
        /// </summary>
        /// <param name="options">
        /// File source, package cache and logger.
        /// </param>
        /// <param name="packageCachePathResolution">
        /// Optional resolution of the package cache path setting; it is passed
        /// on to the <see cref="DiscoveryResult"/>.
        /// </param>
        /// <param name="progress">
        /// Progress reporter for <see cref="LoadProgress"/> notifications.
        /// </param>
        public static FSharpAsync<DiscoveryResult> discoverAsync(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, IProgress<LoadProgress> progress)
        {
            // Delay defers all work, including the first progress report and the workspace walk,
            // until the returned computation is started. CancellationTokenReader then reads the
            // token the computation runs under and hands it to DiscoveryRunner, so the ct used
            // throughout the pipeline is that ambient token, not a separate argument.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<DiscoveryResult>(new CancellationTokenReader(options, packageCachePathResolution, progress));
        }

        /// <summary>
        /// Decides usability only from the union case tag: tags 0 and 4 give false and every other
        /// tag gives true. The tag follows the order in which the cases of
        /// PackagePathSettingResolution are declared, so adding, removing or reordering cases
        /// changes which ones this switch rejects and needs this method checked at the same time.
        /// </summary>
        internal static bool IsSettingUsable(PackagePathSettingResolution setting)
        {
            switch (setting.Tag)
            {
                case 0:
                case 4:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns the one cached IgnoreArgumentAsync instance for T. That function discards its
        /// argument and gives an async that completes with unit, so callers that need a do-nothing
        /// step share a single object per closed type T instead of allocating one per use.
        /// </summary>
        internal static FSharpFunc<T, FSharpAsync<Unit>> GetIgnoreArgumentFunc<T>()
        {
            return IgnoreArgumentAsync<T>.SharedIgnoreArgument;
        }

        /// <summary>
        /// Counts one more discovered item and reports DiscoveringModules progress at most once per
        /// 50 ms of stopwatch time, except that reaching totalToDiscover always reports. Example
        /// with totalToDiscover 200 and lastReportMs 120: an item finishing at 150 ms is counted
        /// but not reported, since 30 is below 50; one finishing at 171 ms is reported and moves
        /// lastReportMs to 171; item 200 is reported whatever the time. The unit parameter is not
        /// read.
        /// </summary>
        internal static void ReportDiscoveryProgress(IProgress<LoadProgress> progress, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, Unit unitVar0)
        {
            int currentDiscovered;
            // The ref cell itself is the lock object, so every caller holding the same
            // discoveredCount serializes its increment and read. Without the lock, two files
            // finishing together could read the same count and one increment would be lost,
            // leaving the final report short of the total.
            lock (discoveredCount)
            {
                discoveredCount.contents = discoveredCount.contents + 1;
                // The count is copied while still under the lock, so the value reported below is
                // the one this call produced even if another file increments the cell right after
                // the lock is released.
                currentDiscovered = discoveredCount.contents;
            }
            long currentElapsed = sw.ElapsedMilliseconds;
            // The count check comes first, so the last item forces a report even within 50 ms of
            // the previous one. The elapsed time comes from the shared stopwatch, so lastReportMs
            // must hold milliseconds from that same stopwatch for the difference to mean anything.
            if (currentDiscovered >= totalToDiscover || currentElapsed - lastReportMs.contents >= 50L)
            {
                // Moving lastReportMs to the current time starts the next 50 ms window from this
                // report.
                lastReportMs.contents = currentElapsed;
                progress.Report(LoadProgress.DiscoveringModules(currentDiscovered, totalToDiscover));
            }
        }

        /// <summary>
        /// Builds, without starting, the async for one module file. Delay defers everything;
        /// YieldThenRecord yields once; ModuleRecordAsync then probes the file length, loads and
        /// parses the file into discoveryMap and discoveries, and finally counts the file toward
        /// progress. Files report against one shared count only when callers pass the same counter,
        /// lastReportMs cell and stopwatch for every file of a run, and totalToDiscover should
        /// match the number of items counted for the final report to fire.
        /// </summary>
        internal static FSharpAsync<Unit> RecordModuleAsync(WorkspaceDiscoveryOptions options, IProgress<LoadProgress> progress, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new YieldThenRecord(options, progress, discoveryMap, discoveries, totalToDiscover, discoveredCount, lastReportMs, sw, path, settingResolutions));
        }

        /// <summary>
        /// Picks the continuation to fire once a computation and its compensation have both
        /// finished. Choice1Of3 means success, Choice2Of3 an error and Choice3Of3 a cancellation. A
        /// failed or cancelled compensation overrides a successful or cancelled computation, and an
        /// error in both becomes one AggregateException with the computation error first. Only when
        /// the compensation succeeded does the computation's own outcome go unchanged to onNext,
        /// onError or onCancel. Example: computation cancelled and compensation succeeded calls
        /// onCancel; computation succeeded and compensation cancelled calls onError.
        /// </summary>
        internal static void RunChoiceContinuation<TResult, TError, TCancel, TCompError, TCompCancel>(FSharpChoice<TResult, TError, TCancel> compResult, FSharpChoice<Unit, TCompError, TCompCancel> compensationResult, FSharpFunc<TResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompError : Exception
            where TCompCancel : Exception
        {
            // The computation failed: its error is what reaches onError unless the compensation
            // also failed or was itself cancelled.
            if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 errorCase)
            {
                if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationError)
                {
                    // Example: a computation throwing IOException whose compensation throws
                    // InvalidOperationException reaches onError as one AggregateException whose
                    // inner exceptions are the IOException and then the InvalidOperationException,
                    // so neither failure is lost.
                    onError.Invoke(new AggregateException(new Exception[] { errorCase.Item, compensationError.Item }));
                }
                else if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancel)
                {
                    // A cancelled compensation is never passed to onCancel; it becomes an error
                    // that wraps the cancellation, and here the computation's own error is
                    // dropped.
                    onError.Invoke(new Exception("Unexpected cancellation.", compensationCancel.Item));
                }
                else
                {
                    onError.Invoke(errorCase.Item);
                }
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelCase)
            {
                // The computation was cancelled: a compensation error replaces the cancellation, a
                // cancelled compensation becomes an unexpected-cancellation error, and only a
                // compensation that finished normally lets onCancel run.
                if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationError)
                {
                    onError.Invoke(compensationError.Item);
                }
                else if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancel)
                {
                    onError.Invoke(new Exception("Unexpected cancellation.", compensationCancel.Item));
                }
                else
                {
                    onCancel.Invoke(cancelCase.Item);
                }
            }
            else
            {
                // Neither the error nor the cancellation case matched, so the computation
                // succeeded; for the three cases of this choice type the cast cannot fail.
                FSharpChoice<TResult, TError, TCancel>.Choice1Of3 nextCase = (FSharpChoice<TResult, TError, TCancel>.Choice1Of3)compResult;
                if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationError)
                {
                    onError.Invoke(compensationError.Item);
                }
                else if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancel)
                {
                    onError.Invoke(new Exception("Unexpected cancellation.", compensationCancel.Item));
                }
                else
                {
                    // Only when both the computation and the compensation succeeded does the
                    // computation's value reach onNext.
                    onNext.Invoke(nextCase.Item);
                }
            }
        }

        /// <summary>
        /// Runs the compensation now that the computation's outcome is known, then hands both
        /// outcomes to RunChoiceContinuation through whichever of the three continuation objects
        /// the compensation finishes with. No cancellation token is passed, so the compensation is
        /// not bound to the run's ct and still starts after the computation was cancelled.
        /// </summary>
        internal static void StartCompensatedContinuations<TResult, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations<Unit>(compensation, new ChoiceContinuationRunner<TResult, TError, TCancel>(compResult, onNext, onError, onCancel), new ExceptionContinuation<TResult, TError, TCancel>(compResult, onNext, onError, onCancel), new CancellationContinuation<TResult, TError, TCancel>(compResult, onNext, onError, onCancel), null);
        }

        /// <summary>
        /// Wraps computation and compensation into the function that FSharpAsync.FromContinuations
        /// expects; when called with the success, error and cancel continuations it starts the
        /// computation under ct and routes every outcome of it through the compensation first.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedRunner(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return new CompensationStarter(computation, compensation, ct);
        }

        /// <summary>
        /// Builds, without starting, the async for one package file. PackageStatYield yields once;
        /// PackageFileStatReader then reads the file length and last-write time, runs the package
        /// processing under PackageTryWith and counts the file toward progress. Unlike a module
        /// file, a package whose processing fails with anything other than cancellation is still
        /// recorded, as a discovery whose module result is that error.
        /// </summary>
        internal static FSharpAsync<Unit> DiscoverPackageAsync(WorkspaceDiscoveryOptions options, IProgress<LoadProgress> progress, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, FilePath path, PackagePathSettingResolution settingResolution)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PackageStatYield(options, progress, discoveryMap, discoveries, totalToDiscover, discoveredCount, lastReportMs, sw, path, settingResolution));
        }

        /// <summary>
        /// Turns the first critical resolution error into a thrown exception. Every path throws, so
        /// the async return type only lets callers place the call where an async is expected. The
        /// message is always the error printed with PrettyPrint(false). Only entry 0 of
        /// CriticalErrorList is read, so an empty list fails on the index; CriticalErrorGuard calls
        /// this only when the list holds exactly one error. The unit parameter is not read.
        /// </summary>
        internal static FSharpAsync<Unit> ThrowResolutionErrors(ResolutionResult result, Unit unitVar)
        {
            CriticalModuleError error = result.CriticalErrorList[0];
            string message = error.PrettyPrint(false);
            // An unusable workspace carries its own exceptions, which become the inner exception
            // so their details survive beside the printed message.
            if (error is CriticalModuleError.UnusableWorkspace unusable)
            {
                FSharpList<Exception> errors = unusable.Item;
                // Exactly one exception is attached directly as the inner exception; zero or
                // several are wrapped in an AggregateException, so an empty list still yields an
                // AggregateException, with no inner exceptions.
                if (!errors.IsEmpty && errors.Tail.IsEmpty)
                {
                    throw new Exception(message, errors.Head);
                }
                throw new Exception(message, new AggregateException(errors));
            }
            // Only a version conflict of the exact-version-below-top-minimum kind gets a
            // ModuleResolutionException; other conflict kinds and other error kinds fall through
            // to a plain exception carrying the message.
            if (error is CriticalModuleError.DependencyVersionConflict versionConflict
                && versionConflict.conflict is VersionConstraintsConflict.ExactVersionBelowTopMinimumVersion belowMinimum)
            {
                ModuleRef moduleId = versionConflict.dependencyModuleId;
                TraceableVersionConstraint minimum = belowMinimum.min;
                // TryFind gives null for None, so a module absent from RequiredModuleMap gets the
                // plain exception below instead of the detailed one.
                FSharpOption<RequiredModuleStatus> statusOpt = result.RequiredModuleMap.TryFind(moduleId);
                if (statusOpt != null)
                {
                    RequiredModuleStatus status = statusOpt.Value;
                    // Difference is applied to the module's recorded constraints with a set made
                    // by adding the offending minimum to Unconstrained, and the outcome is paired
                    // with the module's existing resolution in a fresh RequiredModuleStatus for
                    // the exception.
                    ResolvableVersionConstraints remaining = status.Constraints.Difference(ResolvableVersionConstraints.Unconstrained.Add(FSharpOption<TraceableVersionConstraint>.Some(minimum)));
                    // The printed message travels as the inner exception, and the whole
                    // RequiredModuleMap goes along with the module id and the minimum, so a
                    // catcher has the other modules' status as well.
                    throw new ModuleResolutionException(moduleId, new RequiredModuleStatus(remaining, status.resolution), minimum, result.RequiredModuleMap, new Exception(message));
                }
                throw new Exception(message);
            }
            throw new Exception(message);
        }

        /// <summary>
        /// Body of a discovery run once the cancellation token is known: it performs the
        /// synchronous walk and returns the async chain that scans nested module files, then runs
        /// the rest of discovery and resolution. Its three fields are the arguments of
        /// discoverAsync, carried unchanged.
        /// </summary>
        [System.Serializable]
        internal sealed class DiscoveryRunner : FSharpFunc<CancellationToken, FSharpAsync<DiscoveryResult>>
        {
            public WorkspaceDiscoveryOptions options;
            public FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
            public IProgress<LoadProgress> progress;

            [DebuggerNonUserCode]
            internal DiscoveryRunner(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, IProgress<LoadProgress> progress)
            {
                this.options = options;
                this.packageCachePathResolution = packageCachePathResolution;
                this.progress = progress;
            }

            /// <summary>
            /// Called with the token the computation runs under. Everything before the final return
            /// runs synchronously when the computation starts, including the whole walkModuleDirs
            /// call; only the nested directory scan and the rest of discovery run as async steps,
            /// one after the other. Each call builds new collections, so starting the returned
            /// computation twice gives two independent runs.
            /// </summary>
            public override FSharpAsync<DiscoveryResult> Invoke(CancellationToken ct)
            {
                // The Discovering stage at 0 is reported first, so progress listeners see the
                // stage change before the walk begins.
                progress.Report(new LoadProgress(LoadStage.Discovering, 0d, null));
                // The key comparer follows the file source's path comparison and is used for the
                // discovery map and the visited-directory set, and it is carried in
                // DiscoveryClosure for later steps. Two paths that differ only in a way that
                // comparison ignores therefore share one map entry and count as one visited
                // directory.
                IEqualityComparer<FilePath> keyComparer = FilePathEqualityComparer.New(options.fileSource.Comparison);
                // discoveryMap holds one discovery per path, a later write for an equal key
                // replacing the earlier one, while the bag keeps every discovery added. Both are
                // concurrent collections because per-file steps add to them from whichever thread
                // their async continuation runs on.
                ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap = new ConcurrentDictionary<FilePath, WorkspaceDiscovery>(keyComparer);
                ConcurrentBag<WorkspaceDiscovery> discoveries = new ConcurrentBag<WorkspaceDiscovery>();
                // Module files are recognised by the name app.json and package manifests by
                // NavxManifest.xml. Both names are handed to the walk, and the module name is also
                // used by the nested scan to leave out each directory's own module file.
                FileName moduleFileName = FileName.NewFile(FilePath.New(new string[] { "app.json" }));
                FileName navxFileName = FileName.NewFile(FilePath.New(new string[] { "NavxManifest.xml" }));
                // Built with keyComparer, so a directory reached twice under the file source's
                // comparison counts as already visited.
                HashSet<FilePath> visitedModuleDirs = new HashSet<FilePath>(keyComparer);
                // Work lists for later steps: each module entry pairs a path with the package path
                // setting resolutions that apply to it, each package entry pairs a path with a
                // single resolution.
                ConcurrentBag<Tuple<FilePath, FSharpList<PackagePathSettingResolution>>> moduleWork = new ConcurrentBag<Tuple<FilePath, FSharpList<PackagePathSettingResolution>>>();
                ConcurrentBag<Tuple<FilePath, PackagePathSettingResolution>> packageWork = new ConcurrentBag<Tuple<FilePath, PackagePathSettingResolution>>();
                List<MissingPackageDirectory> missingPackageDirectories = new List<MissingPackageDirectory>();
                // The walk starts at FilePath.Empty and runs to completion before any of these
                // collections are read below.
                walkModuleDirs(options, ct, moduleFileName, navxFileName, visitedModuleDirs, moduleWork, packageWork, missingPackageDirectories, FilePath.Empty);
                // Advisories about nested module files go into this ref cell, which is shared with
                // every ModuleDirectoryScanner and with DiscoveryClosure, so additions from the
                // scan are still visible when the result is built.
                FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories = new FSharpRef<FSharpList<NestedProjectAdvisory>>(FSharpList<NestedProjectAdvisory>.Empty);
                // Takes the parent of each module work path into an F# set, which drops duplicates
                // by F# structural comparison, so a directory behind several work entries is
                // scanned once. Example: entries x/m1/app.json and x/m2/app.json give two
                // directories, x/m1 and x/m2, while two entries both under x/m1 give one.
                FSharpSet<FilePath> directories = new FSharpSet<FilePath>(SeqModule.Map<Tuple<FilePath, FSharpList<PackagePathSettingResolution>>, FilePath>(ParentDirectorySelector.SharedParentSelector, moduleWork));
                // The async For visits the directories one at a time in set order, so the nested
                // scan is sequential and has finished before the rest of discovery starts; an
                // exception from any directory stops it.
                FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<FilePath>(directories, new ModuleDirectoryScanner(options, ct, moduleFileName, nestedAdvisories));
                // The rest of discovery is wrapped in Delay, so DiscoveryClosure does not run
                // until the scan has completed; it is given every collection and setting built
                // above.
                FSharpAsync<DiscoveryResult> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<DiscoveryResult>(new DiscoveryClosure(options, packageCachePathResolution, progress, ct, keyComparer, discoveryMap, discoveries, moduleWork, packageWork, missingPackageDirectories, nestedAdvisories));
                FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> part2 = new ReturnDiscoveryAsync(rest);
                // Binds the scan to the rest, producing the run's DiscoveryResult; an exception
                // from the scan skips the rest entirely.
                return AsyncPrimitives.MakeAsync<DiscoveryResult>(new SequentialDiscovery(computation3, part2));
            }
        }

        /// <summary>
        /// Async step binding the token-reading computation to a DiscoveryRunner built from the
        /// captured arguments, so the runner is invoked with the current cancellation token.
        /// </summary>
        [System.Serializable]
        internal sealed class CancellationTokenBinder : FSharpFunc<AsyncActivation<DiscoveryResult>, AsyncReturn>
        {
            public WorkspaceDiscoveryOptions options;
            public FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
            public IProgress<LoadProgress> progress;
            public FSharpAsync<CancellationToken> computation;

            [DebuggerNonUserCode]
            internal CancellationTokenBinder(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, IProgress<LoadProgress> progress, FSharpAsync<CancellationToken> computation)
            {
                this.options = options;
                this.packageCachePathResolution = packageCachePathResolution;
                this.progress = progress;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<DiscoveryResult> ctxt)
            {
                return AsyncPrimitives.Bind<DiscoveryResult, CancellationToken>(ctxt, computation, new DiscoveryRunner(options, packageCachePathResolution, progress));
            }
        }

        /// <summary>
        /// Delayed entry of discoverAsync. Each start of the returned async reads the cancellation
        /// token afresh and then builds a new DiscoveryRunner chain through
        /// CancellationTokenBinder.
        /// </summary>
        [System.Serializable]
        internal sealed class CancellationTokenReader : FSharpFunc<Unit, FSharpAsync<DiscoveryResult>>
        {
            public WorkspaceDiscoveryOptions options;
            public FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
            public IProgress<LoadProgress> progress;

            [DebuggerNonUserCode]
            internal CancellationTokenReader(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, IProgress<LoadProgress> progress)
            {
                this.options = options;
                this.packageCachePathResolution = packageCachePathResolution;
                this.progress = progress;
            }

            public override FSharpAsync<DiscoveryResult> Invoke(Unit unitVar)
            {
                FSharpAsync<CancellationToken> computation = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync<DiscoveryResult>(new CancellationTokenBinder(options, packageCachePathResolution, progress, computation));
            }
        }

        /// <summary>
        /// Projects a package cache path resolution to its resolved setting; the single shared
        /// instance serves every use.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageSettingSelector : FSharpFunc<PackageCachePathResolution, PackagePathSettingResolution>
        {
            [DebuggerNonUserCode]
            internal PackageSettingSelector()
            {
            }

            public override PackagePathSettingResolution Invoke(PackageCachePathResolution x)
            {
                return x.ResolvedSetting;
            }

            internal static readonly PackageSettingSelector SharedSettingSelector = new PackageSettingSelector();
        }

        /// <summary>
        /// Maps a module work entry to the parent directory of its path, the directory the nested
        /// scan will walk; the entry's setting resolutions are ignored.
        /// </summary>
        [System.Serializable]
        internal sealed class ParentDirectorySelector : FSharpFunc<Tuple<FilePath, FSharpList<PackagePathSettingResolution>>, FilePath>
        {
            [DebuggerNonUserCode]
            internal ParentDirectorySelector()
            {
            }

            public override FilePath Invoke(Tuple<FilePath, FSharpList<PackagePathSettingResolution>> t)
            {
                FilePath moduleDir = t.Item1;
                return moduleDir.Parent;
            }

            internal static readonly ParentDirectorySelector SharedParentSelector = new ParentDirectorySelector();
        }

        /// <summary>
        /// Per-directory step of the nested scan: finds module files below a directory, leaves out
        /// the directory's own module file and hands each remaining one to ModuleFileProcessor,
        /// which shares the run's advisory cell.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleDirectoryScanner : FSharpFunc<FilePath, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public CancellationToken ct;
            public FileName moduleFileName;
            public FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories;

            [DebuggerNonUserCode]
            internal ModuleDirectoryScanner(WorkspaceDiscoveryOptions options, CancellationToken ct, FileName moduleFileName, FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories)
            {
                this.options = options;
                this.ct = ct;
                this.moduleFileName = moduleFileName;
                this.nestedAdvisories = nestedAdvisories;
            }

            /// <summary>
            /// Cancellation is checked before each directory, so a cancelled run stops between
            /// directories with an OperationCanceledException instead of finishing the scan.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(FilePath moduleDir)
            {
                ct.ThrowIfCancellationRequested();
                FileName dir = FileName.NewDirectory(moduleDir);
                // A directory that does not exist in the file source is skipped with an empty
                // async instead of failing the scan.
                if (options.fileSource.Exists(dir))
                {
                    // Enumerates every path matching the module file pattern below moduleDir with
                    // PathRecursionDepth.Bottom, drops moduleDir's own module file and copies the
                    // rest into an F# list, so enumeration is complete before any candidate is
                    // processed.
                    FSharpList<FilePath> candidatesResult = SeqModule.ToList<FilePath>(SeqModule.Filter<FilePath>(new ModuleFileExcluder(moduleFileName, moduleDir), Typex_IFileProvider.EnumerateFilePaths(options.fileSource, moduleDir, PathRecursionDepth.Bottom, WorkspaceFilePatterns.ModuleFilePathPattern)));
                    IEnumerable<FilePath> candidatesSeq = candidatesResult;
                    // Candidates are processed one after another by the async For; an exception
                    // from one candidate ends the scan of this directory and propagates to the
                    // run.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.For<FilePath>(candidatesSeq, new ModuleFileProcessor(options, ct, nestedAdvisories, moduleDir));
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Second half of the scan-then-rest bind: ignores the unit produced by the scan and
        /// returns the prepared rest computation, which only now starts running.
        /// </summary>
        [System.Serializable]
        internal sealed class ReturnDiscoveryAsync : FSharpFunc<Unit, FSharpAsync<DiscoveryResult>>
        {
            public FSharpAsync<DiscoveryResult> computation2;

            [DebuggerNonUserCode]
            internal ReturnDiscoveryAsync(FSharpAsync<DiscoveryResult> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<DiscoveryResult> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Sequences the unit-returning scan before the DiscoveryResult computation through
        /// AsyncPrimitives.Bind, which is what makes the scan finish before the rest runs.
        /// </summary>
        [System.Serializable]
        internal sealed class SequentialDiscovery : FSharpFunc<AsyncActivation<DiscoveryResult>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> part2;

            [DebuggerNonUserCode]
            internal SequentialDiscovery(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<DiscoveryResult> ctxt)
            {
                return AsyncPrimitives.Bind<DiscoveryResult, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Filter that keeps every candidate path except the module file lying directly in
        /// moduleDir.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleFileExcluder : FSharpFunc<FilePath, bool>
        {
            public FileName moduleFileName;
            public FilePath moduleDir;

            [DebuggerNonUserCode]
            internal ModuleFileExcluder(FileName moduleFileName, FilePath moduleDir)
            {
                this.moduleFileName = moduleFileName;
                this.moduleDir = moduleDir;
            }

            /// <summary>
            /// Combines moduleDir with the module file name on every call and compares with F#
            /// generic equality rather than keyComparer. Example: for moduleDir src/app, the path
            /// src/app/app.json is dropped and src/app/sub/app.json is kept.
            /// </summary>
            public override bool Invoke(FilePath p)
            {
                FilePath moduleFilePath = moduleDir.Combine(moduleFileName.Path);
                return !p.Equals(moduleFilePath, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [System.Serializable]
        internal sealed partial class ModuleFileProcessor : FSharpFunc<FilePath, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Options and the run's cancellation token, used when each candidate module file below
            /// moduleDir is processed.
            /// </summary>
            public WorkspaceDiscoveryOptions options;
            public CancellationToken ct;
            /// <summary>
            /// Shared with DiscoveryRunner and the later steps of the run, so advisories recorded
            /// here are read when the DiscoveryResult is built.
            /// </summary>
            public FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories;
            /// <summary>
            /// Directory whose nested module files this processor handles; every candidate it
            /// receives comes from below it.
            /// </summary>
            public FilePath moduleDir;

            [DebuggerNonUserCode]
            internal ModuleFileProcessor(WorkspaceDiscoveryOptions options, CancellationToken ct, FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories, FilePath moduleDir)
            {
                this.options = options;
                this.ct = ct;
                this.nestedAdvisories = nestedAdvisories;
                this.moduleDir = moduleDir;
            }
        }

        /// <summary>
        /// Innermost of four wrappers around a curried function taking a string, two flags and a
        /// string; it forwards the last string to the wrapped function and returns that result.
        /// </summary>
        [System.Serializable]
        internal sealed class StringFuncWrapper : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> innerFunction;

            [DebuggerNonUserCode]
            internal StringFuncWrapper(FSharpFunc<string, string> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override string Invoke(string arg40)
            {
                return innerFunction.Invoke(arg40);
            }
        }

        /// <summary>
        /// Applies the wrapped function to one flag and wraps the partially applied result in
        /// StringFuncWrapper, keeping one wrapper layer per remaining argument.
        /// </summary>
        [System.Serializable]
        internal sealed class FlagStringFuncWrapper : FSharpFunc<bool, FSharpFunc<string, string>>
        {
            public FSharpFunc<bool, FSharpFunc<string, string>> innerFunction;

            [DebuggerNonUserCode]
            internal FlagStringFuncWrapper(FSharpFunc<bool, FSharpFunc<string, string>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override FSharpFunc<string, string> Invoke(bool arg30)
            {
                FSharpFunc<string, string> next = innerFunction.Invoke(arg30);
                return new StringFuncWrapper(next);
            }
        }

        /// <summary>
        /// Second layer: applies the first flag and wraps what comes back in FlagStringFuncWrapper.
        /// </summary>
        [System.Serializable]
        internal sealed class FlagPairStringFuncWrapper : FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<string, string>>>
        {
            public FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<string, string>>> innerFunction;

            [DebuggerNonUserCode]
            internal FlagPairStringFuncWrapper(FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<string, string>>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override FSharpFunc<bool, FSharpFunc<string, string>> Invoke(bool arg20)
            {
                FSharpFunc<bool, FSharpFunc<string, string>> next = innerFunction.Invoke(arg20);
                return new FlagStringFuncWrapper(next);
            }
        }

        /// <summary>
        /// Outermost layer. Applying a string, a flag, another flag and a final string through
        /// these wrappers calls the inner function with the same arguments in the same order.
        /// Example: invoking this wrapper with a, then true, then false, then b returns what the
        /// inner function gives for a, true, false and b applied in that order.
        /// </summary>
        [System.Serializable]
        internal sealed class StringFlagPairStringFuncWrapper : FSharpFunc<string, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<string, string>>>>
        {
            public FSharpFunc<string, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<string, string>>>> innerFunction;

            [DebuggerNonUserCode]
            internal StringFlagPairStringFuncWrapper(FSharpFunc<string, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<string, string>>>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<string, string>>> Invoke(string arg10)
            {
                FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<string, string>>> next = innerFunction.Invoke(arg10);
                return new FlagPairStringFuncWrapper(next);
            }
        }

        [System.Serializable]
        internal sealed partial class DiscoveryClosure : FSharpFunc<Unit, FSharpAsync<DiscoveryResult>>
        {
            /// <summary>
            /// Holds every piece of per-run state DiscoveryRunner built, so the discovery work that
            /// follows the nested scan records into the same map and bag and reads the same module
            /// and package work lists filled by the walk.
            /// </summary>
            public WorkspaceDiscoveryOptions options;
            public FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
            public IProgress<LoadProgress> progress;
            public CancellationToken ct;
            public IEqualityComparer<FilePath> keyComparer;
            /// <summary>
            /// The same map and bag instances as in DiscoveryRunner; entries added by per-file
            /// steps of this run land here and are read at resolution.
            /// </summary>
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public ConcurrentBag<Tuple<FilePath, FSharpList<PackagePathSettingResolution>>> moduleWork;
            public ConcurrentBag<Tuple<FilePath, PackagePathSettingResolution>> packageWork;
            /// <summary>
            /// Missing package directories noted by the walk; DiscoveryResultBuilder later copies
            /// them into the DiscoveryResult.
            /// </summary>
            public List<MissingPackageDirectory> missingPackageDirectories;
            public FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories;

            [DebuggerNonUserCode]
            internal DiscoveryClosure(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, IProgress<LoadProgress> progress, CancellationToken ct, IEqualityComparer<FilePath> keyComparer, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, ConcurrentBag<Tuple<FilePath, FSharpList<PackagePathSettingResolution>>> moduleWork, ConcurrentBag<Tuple<FilePath, PackagePathSettingResolution>> packageWork, List<MissingPackageDirectory> missingPackageDirectories, FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories)
            {
                this.options = options;
                this.packageCachePathResolution = packageCachePathResolution;
                this.progress = progress;
                this.ct = ct;
                this.keyComparer = keyComparer;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.moduleWork = moduleWork;
                this.packageWork = packageWork;
                this.missingPackageDirectories = missingPackageDirectories;
                this.nestedAdvisories = nestedAdvisories;
            }
        }

        /// <summary>
        /// Function object that ignores its argument and returns a delayed empty async; its shared
        /// static instance is one per closed type T.
        /// </summary>
        [System.Serializable]
        internal sealed class IgnoreArgumentAsync<T> : FSharpFunc<T, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal IgnoreArgumentAsync()
            {
            }

            /// <summary>
            /// Each call returns a fresh Delay wrapper around the shared EmptyAsync, so nothing
            /// runs until the result is started, and then it completes immediately with unit.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(T _arg5)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyAsync.SharedEmptyAsync);
            }

            internal static readonly IgnoreArgumentAsync<T> SharedIgnoreArgument = new IgnoreArgumentAsync<T>();
        }

        /// <summary>
        /// Delayed body returning Zero, the async that completes at once with unit.
        /// </summary>
        [System.Serializable]
        internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal EmptyAsync()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            internal static readonly EmptyAsync SharedEmptyAsync = new EmptyAsync();
        }

        /// <summary>
        /// Main body of one module file's work, run after the yield: it probes the file length,
        /// then loads and parses the file under an error guard, then counts the file toward
        /// progress, strictly in that order.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleRecordAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public IProgress<LoadProgress> progress;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            /// <summary>
            /// Number of items the progress counter is measured against; reaching it forces a
            /// report.
            /// </summary>
            public int totalToDiscover;
            /// <summary>
            /// Counter and last-report time shared by every file of the run and mutated by
            /// ReportDiscoveryProgress; the counter cell also serves as the lock object.
            /// </summary>
            public FSharpRef<int> discoveredCount;
            public FSharpRef<long> lastReportMs;
            /// <summary>
            /// Stopwatch shared by all files of the run; its elapsed milliseconds throttle the
            /// progress reports.
            /// </summary>
            public Stopwatch sw;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;

            [DebuggerNonUserCode]
            internal ModuleRecordAsync(WorkspaceDiscoveryOptions options, IProgress<LoadProgress> progress, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions)
            {
                this.options = options;
                this.progress = progress;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.totalToDiscover = totalToDiscover;
                this.discoveredCount = discoveredCount;
                this.lastReportMs = lastReportMs;
                this.sw = sw;
                this.path = path;
                this.settingResolutions = settingResolutions;
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg6)
            {
                long currentLen;
                try
                {
                    FSharpOption<long> lenOpt = Vallavan.FileSystem.Typex_IFileProvider.GetFileLength(options.fileSource, path);
                    // The length goes into the discovery with three meanings: a real non-negative
                    // length, -1 when the probe returns None, and -2 when the probe throws.
                    // Example: GetFileLength returning Some 2048 stores 2048, None stores -1, and
                    // a thrown IOException is logged below and stores -2.
                    currentLen = (lenOpt == null) ? (-1L) : lenOpt.Value;
                }
                catch (Exception ex)
                {
                    // A failed length probe does not stop the file: the error is logged with the
                    // file name and the load below still runs.
                    Vallavan.Basis.Typex_ILogger.ErrorSafely(options.diagnosticLog, ex, "Could not get file length for {path}.", new object[] { path.Name });
                    currentLen = -2L;
                }
                long len2 = currentLen;
                FSharpAsync<Unit> loadModule = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SourceFileLoader(options, discoveryMap, discoveries, path, settingResolutions, len2));
                // ModuleParseTryWith wraps the whole load and parse, so a failure there other than
                // cancellation is logged and replaced by an empty async, and the progress step
                // after it still runs.
                FSharpAsync<Unit> guardedLoad = AsyncPrimitives.MakeAsync<Unit>(new ModuleParseTryWith(options, path, loadModule));
                // Progress is counted after the load, whether the load succeeded or its error was
                // absorbed; only an exception escaping the guard, such as a cancellation, skips
                // the count.
                FSharpAsync<Unit> reportProgress = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DiscoveryProgressReporter(progress, totalToDiscover, discoveredCount, lastReportMs, sw));
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ConstantUnitAsync(reportProgress);
                // Runs the guarded load, then the progress report, in that order.
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequence(guardedLoad, part2));
            }
        }

        /// <summary>
        /// Binds the yield computation to ModuleRecordAsync, so the file work begins only after the
        /// yield completes.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleRecordBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceDiscoveryOptions options;
            public IProgress<LoadProgress> progress;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public int totalToDiscover;
            public FSharpRef<int> discoveredCount;
            public FSharpRef<long> lastReportMs;
            public Stopwatch sw;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal ModuleRecordBinder(WorkspaceDiscoveryOptions options, IProgress<LoadProgress> progress, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions, FSharpAsync<Unit> computation)
            {
                this.options = options;
                this.progress = progress;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.totalToDiscover = totalToDiscover;
                this.discoveredCount = discoveredCount;
                this.lastReportMs = lastReportMs;
                this.sw = sw;
                this.path = path;
                this.settingResolutions = settingResolutions;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ModuleRecordAsync(options, progress, discoveryMap, discoveries, totalToDiscover, discoveredCount, lastReportMs, sw, path, settingResolutions));
            }
        }

        /// <summary>
        /// Delayed start of one module file's work: yields first, then continues into
        /// ModuleRecordBinder with all the captured state.
        /// </summary>
        [System.Serializable]
        internal sealed class YieldThenRecord : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public IProgress<LoadProgress> progress;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public int totalToDiscover;
            public FSharpRef<int> discoveredCount;
            public FSharpRef<long> lastReportMs;
            public Stopwatch sw;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;

            [DebuggerNonUserCode]
            internal YieldThenRecord(WorkspaceDiscoveryOptions options, IProgress<LoadProgress> progress, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions)
            {
                this.options = options;
                this.progress = progress;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.totalToDiscover = totalToDiscover;
                this.discoveredCount = discoveredCount;
                this.lastReportMs = lastReportMs;
                this.sw = sw;
                this.path = path;
                this.settingResolutions = settingResolutions;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // A zero-length asynchronous sleep placed before the file work, so the file is
                // touched only after this yield point instead of inline when the computation is
                // started.
                FSharpAsync<Unit> yieldOnce = FSharpAsync.Sleep(0);
                return AsyncPrimitives.MakeAsync<Unit>(new ModuleRecordBinder(options, progress, discoveryMap, discoveries, totalToDiscover, discoveredCount, lastReportMs, sw, path, settingResolutions, yieldOnce));
            }
        }

        /// <summary>
        /// Error handler for a module file's load and parse. Cancellation is rethrown; any other
        /// exception goes through RethrowIfFatal and, if that returns, is logged with the file name
        /// and answered with an empty async, so no discovery is recorded for that file.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleParseErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public WorkspaceDiscoveryOptions options;
            public FilePath path;

            [DebuggerNonUserCode]
            internal ModuleParseErrorHandler(WorkspaceDiscoveryOptions options, FilePath path)
            {
                this.options = options;
                this.path = path;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
            {
                // Rethrowing the cancellation lets it escape TryWith, so the run stops instead of
                // moving on to progress and the next file.
                if (x is OperationCanceledException canceled)
                {
                    throw canceled;
                }
                RethrowIfFatal(x);
                Vallavan.Basis.Typex_ILogger.ErrorSafely(options.diagnosticLog, x, "Failed to parse module file: {path}.", new object[] { path.Name });
                // Returning Some marks the exception as handled; the empty async then completes
                // the guarded step normally with unit.
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Async step running the load-and-parse computation under AsyncPrimitives.TryWith, with
        /// ModuleParseErrorHandler deciding which exceptions are absorbed.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleParseTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceDiscoveryOptions options;
            public FilePath path;
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal ModuleParseTryWith(WorkspaceDiscoveryOptions options, FilePath path, FSharpAsync<Unit> computation)
            {
                this.options = options;
                this.path = path;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new ModuleParseErrorHandler(options, path));
            }
        }

        /// <summary>
        /// Continuation that ignores the unit result of the guarded load and returns the progress
        /// computation.
        /// </summary>
        [System.Serializable]
        internal sealed class ConstantUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ConstantUnitAsync(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Runs computation1 and then the computation part2 returns; the module pipeline relies on
        /// this order to count a file only after its load.
        /// </summary>
        [System.Serializable]
        internal sealed class AsyncSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [DebuggerNonUserCode]
            internal AsyncSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Receives the loaded source file information, starts ModuleParser.parseAsync on it and
        /// binds the parsed ModuleFile to ModuleFileResultHandler through ParseResultBinder.
        /// </summary>
        [System.Serializable]
        internal sealed class SourceFileParser : FSharpFunc<SourceFileInfo, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;
            public long len;

            [DebuggerNonUserCode]
            internal SourceFileParser(WorkspaceDiscoveryOptions options, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions, long len)
            {
                this.options = options;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolutions = settingResolutions;
                this.len = len;
            }

            public override FSharpAsync<Unit> Invoke(SourceFileInfo src)
            {
                FSharpAsync<ModuleFile> parse = ModuleParser.parseAsync(src);
                return AsyncPrimitives.MakeAsync<Unit>(new ParseResultBinder(options, discoveryMap, discoveries, path, settingResolutions, len, parse));
            }
        }

        /// <summary>
        /// Continuation after the parse-error log step: ignores its unit and returns the recording
        /// computation.
        /// </summary>
        [System.Serializable]
        internal sealed class ReturnParsedContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ReturnParsedContinuation(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Binds the log step before the recording step for a parsed module file.
        /// </summary>
        [System.Serializable]
        internal sealed class SequentialUnitBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [DebuggerNonUserCode]
            internal SequentialUnitBinder(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Receives the parsed ModuleFile and records it. A module result that is an error is
        /// logged first, but the file is still recorded, carrying that error result, so a file that
        /// parses badly still appears in the map and bag.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleFileResultHandler : FSharpFunc<ModuleFile, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;
            public long len;

            [DebuggerNonUserCode]
            internal ModuleFileResultHandler(WorkspaceDiscoveryOptions options, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions, long len)
            {
                this.options = options;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolutions = settingResolutions;
                this.len = len;
            }

            public override FSharpAsync<Unit> Invoke(ModuleFile moduleFile)
            {
                FSharpResult<Module, Exception> parseResult = moduleFile.Module;
                FSharpAsync<Unit> logParseError;
                // Both branches produce Zero; the error branch only adds the log entry, which is
                // written immediately while this handler runs rather than inside the async.
                if (parseResult.IsError)
                {
                    Vallavan.Basis.Typex_ILogger.ErrorSafely(options.diagnosticLog, parseResult.ErrorValue, "Failed to parse module file: {path}.", new object[] { path.Name });
                    logParseError = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    logParseError = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // Recording is wrapped in Delay, so it happens only when the sequenced async
                // reaches this step, after the log step.
                FSharpAsync<Unit> record = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WorkspaceModuleRecorder(discoveryMap, discoveries, path, settingResolutions, len, moduleFile));
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnParsedContinuation(record);
                return AsyncPrimitives.MakeAsync<Unit>(new SequentialUnitBinder(logParseError, part2));
            }
        }

        /// <summary>
        /// Binds the parse computation to ModuleFileResultHandler, passing along path, setting
        /// resolutions and the probed length.
        /// </summary>
        [System.Serializable]
        internal sealed class ParseResultBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceDiscoveryOptions options;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;
            public long len;
            public FSharpAsync<ModuleFile> computation;

            [DebuggerNonUserCode]
            internal ParseResultBinder(WorkspaceDiscoveryOptions options, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions, long len, FSharpAsync<ModuleFile> computation)
            {
                this.options = options;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolutions = settingResolutions;
                this.len = len;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, ModuleFile>(ctxt, computation, new ModuleFileResultHandler(options, discoveryMap, discoveries, path, settingResolutions, len));
            }
        }

        /// <summary>
        /// Binds the source-loading computation to SourceFileParser.
        /// </summary>
        [System.Serializable]
        internal sealed class SourceFileBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceDiscoveryOptions options;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;
            public long len;
            public FSharpAsync<SourceFileInfo> computation;

            [DebuggerNonUserCode]
            internal SourceFileBinder(WorkspaceDiscoveryOptions options, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions, long len, FSharpAsync<SourceFileInfo> computation)
            {
                this.options = options;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolutions = settingResolutions;
                this.len = len;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, SourceFileInfo>(ctxt, computation, new SourceFileParser(options, discoveryMap, discoveries, path, settingResolutions, len));
            }
        }

        /// <summary>
        /// First step of the guarded load: asks the file source for the file's source information
        /// and passes it on to parsing.
        /// </summary>
        [System.Serializable]
        internal sealed class SourceFileLoader : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;
            public long len;

            [DebuggerNonUserCode]
            internal SourceFileLoader(WorkspaceDiscoveryOptions options, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions, long len)
            {
                this.options = options;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolutions = settingResolutions;
                this.len = len;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // This runs inside the Delay guarded by ModuleParseTryWith, so an exception from
                // loading or parsing is logged there and leaves the file unrecorded instead of
                // failing the run.
                FSharpAsync<SourceFileInfo> load = Typex_IFileProvider.CreateSourceFileInfoAsync(options.fileSource, path, Guid.Empty, FSharpOption<bool>.Some(true));
                return AsyncPrimitives.MakeAsync<Unit>(new SourceFileBinder(options, discoveryMap, discoveries, path, settingResolutions, len, load));
            }
        }

        /// <summary>
        /// Final step for a module file: creates the WorkspaceModule discovery from the path, the
        /// probed length, the parsed file's timestamp, the setting resolutions, the module result
        /// and the provenance, and stores it.
        /// </summary>
        [System.Serializable]
        internal sealed class WorkspaceModuleRecorder : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public FSharpList<PackagePathSettingResolution> settingResolutions;
            public long len;
            public ModuleFile parsed;

            [DebuggerNonUserCode]
            internal WorkspaceModuleRecorder(ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, FSharpList<PackagePathSettingResolution> settingResolutions, long len, ModuleFile parsed)
            {
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolutions = settingResolutions;
                this.len = len;
                this.parsed = parsed;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                WorkspaceDiscovery discovery = WorkspaceDiscovery.NewWorkspaceModule(path, len, parsed.Filestamp.Timestamp, settingResolutions, parsed.Module, parsed.Provenance);
                // The indexer overwrites any earlier discovery for a path equal under keyComparer,
                // while Add below always appends, so a path recorded twice appears once in the map
                // but twice in the bag.
                discoveryMap[path] = discovery;
                discoveries.Add(discovery);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Async body that succeeds at once with unit; one shared instance serves every use.
        /// </summary>
        [System.Serializable]
        internal sealed class CompletedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal CompletedUnitAsync()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }

            internal static readonly CompletedUnitAsync SharedCompletedUnit = new CompletedUnitAsync();
        }

        /// <summary>
        /// Delayed progress step for module files; calls ReportDiscoveryProgress with the run's
        /// shared counter, time cell and stopwatch, then returns Zero.
        /// </summary>
        [System.Serializable]
        internal sealed class DiscoveryProgressReporter : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public IProgress<LoadProgress> progress;
            public int totalToDiscover;
            public FSharpRef<int> discoveredCount;
            public FSharpRef<long> lastReportMs;
            public Stopwatch sw;

            [DebuggerNonUserCode]
            internal DiscoveryProgressReporter(IProgress<LoadProgress> progress, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw)
            {
                this.progress = progress;
                this.totalToDiscover = totalToDiscover;
                this.discoveredCount = discoveredCount;
                this.lastReportMs = lastReportMs;
                this.sw = sw;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Runs synchronously when this step is reached, so the count goes up exactly once
                // for each module file that reaches it.
                ReportDiscoveryProgress(progress, totalToDiscover, discoveredCount, lastReportMs, sw, null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Main body of one package file's work after the yield: probes length and last-write time,
        /// runs the package processing under PackageTryWith, then counts the file toward progress.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageFileStatReader : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public IProgress<LoadProgress> progress;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public int totalToDiscover;
            public FSharpRef<int> discoveredCount;
            public FSharpRef<long> lastReportMs;
            public Stopwatch sw;
            public FilePath path;
            public PackagePathSettingResolution settingResolution;

            [DebuggerNonUserCode]
            internal PackageFileStatReader(WorkspaceDiscoveryOptions options, IProgress<LoadProgress> progress, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, FilePath path, PackagePathSettingResolution settingResolution)
            {
                this.options = options;
                this.progress = progress;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.totalToDiscover = totalToDiscover;
                this.discoveredCount = discoveredCount;
                this.lastReportMs = lastReportMs;
                this.sw = sw;
                this.path = path;
                this.settingResolution = settingResolution;
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg10)
            {
                long currentLen;
                try
                {
                    FSharpOption<long> lenOpt = Vallavan.FileSystem.Typex_IFileProvider.GetFileLength(options.fileSource, path);
                    // Same length encoding as for module files: the real length, -1 when the probe
                    // returns None, and -2 after a logged probe failure.
                    currentLen = (lenOpt == null) ? (-1L) : lenOpt.Value;
                }
                catch (Exception ex)
                {
                    Vallavan.Basis.Typex_ILogger.ErrorSafely(options.diagnosticLog, ex, "Could not get package file length: {path}.", new object[] { path.Name });
                    currentLen = -2L;
                }
                long len = currentLen;
                DateTimeOffset currentTimestamp;
                try
                {
                    FSharpOption<DateTimeOffset> timestampOpt = Vallavan.FileSystem.Typex_IFileProvider.TryGetLastWriteTime(options.fileSource, path);
                    // When no last-write time is available, or the probe throws, the timestamp
                    // falls back to midnight of the current local date from DateTime.Today, so
                    // such a package never lacks a timestamp.
                    DateTimeOffset fallback = new DateTimeOffset(DateTime.Today);
                    currentTimestamp = (timestampOpt == null) ? fallback : timestampOpt.Value;
                }
                catch (Exception ex)
                {
                    Vallavan.Basis.Typex_ILogger.ErrorSafely(options.diagnosticLog, ex, "Could not get file last write for: {path}.", new object[] { path.Name });
                    currentTimestamp = new DateTimeOffset(DateTime.Today);
                }
                DateTimeOffset timestamp = currentTimestamp;
                // The probed length and timestamp are captured both by the processing step and by
                // its error handler, so a package that fails is still recorded with them.
                FSharpAsync<Unit> processPackage = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PackageDiscoveryClosure(options, discoveryMap, discoveries, path, settingResolution, len, timestamp));
                FSharpAsync<Unit> guardedProcess = AsyncPrimitives.MakeAsync<Unit>(new PackageTryWith(options, discoveryMap, discoveries, path, settingResolution, len, timestamp, processPackage));
                // ProgressReportAsync does the same counting as DiscoveryProgressReporter, against
                // the same counter as module files whenever callers pass the same cell.
                FSharpAsync<Unit> reportProgress = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ProgressReportAsync(progress, totalToDiscover, discoveredCount, lastReportMs, sw));
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnPackageUnit(reportProgress);
                // Runs the guarded processing, then the progress report.
                return AsyncPrimitives.MakeAsync<Unit>(new PackageSequence(guardedProcess, part2));
            }
        }

        /// <summary>
        /// Binds the yield computation to PackageFileStatReader.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageStatBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceDiscoveryOptions options;
            public IProgress<LoadProgress> progress;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public int totalToDiscover;
            public FSharpRef<int> discoveredCount;
            public FSharpRef<long> lastReportMs;
            public Stopwatch sw;
            public FilePath path;
            public PackagePathSettingResolution settingResolution;
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal PackageStatBinder(WorkspaceDiscoveryOptions options, IProgress<LoadProgress> progress, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, FilePath path, PackagePathSettingResolution settingResolution, FSharpAsync<Unit> computation)
            {
                this.options = options;
                this.progress = progress;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.totalToDiscover = totalToDiscover;
                this.discoveredCount = discoveredCount;
                this.lastReportMs = lastReportMs;
                this.sw = sw;
                this.path = path;
                this.settingResolution = settingResolution;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new PackageFileStatReader(options, progress, discoveryMap, discoveries, totalToDiscover, discoveredCount, lastReportMs, sw, path, settingResolution));
            }
        }

        /// <summary>
        /// Delayed start of one package file's work; like YieldThenRecord it performs a zero-length
        /// sleep before the file is touched.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageStatYield : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public IProgress<LoadProgress> progress;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public int totalToDiscover;
            public FSharpRef<int> discoveredCount;
            public FSharpRef<long> lastReportMs;
            public Stopwatch sw;
            public FilePath path;
            public PackagePathSettingResolution settingResolution;

            [DebuggerNonUserCode]
            internal PackageStatYield(WorkspaceDiscoveryOptions options, IProgress<LoadProgress> progress, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw, FilePath path, PackagePathSettingResolution settingResolution)
            {
                this.options = options;
                this.progress = progress;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.totalToDiscover = totalToDiscover;
                this.discoveredCount = discoveredCount;
                this.lastReportMs = lastReportMs;
                this.sw = sw;
                this.path = path;
                this.settingResolution = settingResolution;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> yieldOnce = FSharpAsync.Sleep(0);
                return AsyncPrimitives.MakeAsync<Unit>(new PackageStatBinder(options, progress, discoveryMap, discoveries, totalToDiscover, discoveredCount, lastReportMs, sw, path, settingResolution, yieldOnce));
            }
        }

        /// <summary>
        /// Handles a package processing failure. Cancellation is rethrown; otherwise, once
        /// RethrowIfFatal returns, the error is logged and the package is recorded with no manifest
        /// source, no signature and the exception as its module result.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public WorkspaceDiscoveryOptions options;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public PackagePathSettingResolution settingResolution;
            public long len;
            public DateTimeOffset timestamp;

            [DebuggerNonUserCode]
            internal PackageErrorHandler(WorkspaceDiscoveryOptions options, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, PackagePathSettingResolution settingResolution, long len, DateTimeOffset timestamp)
            {
                this.options = options;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolution = settingResolution;
                this.len = len;
                this.timestamp = timestamp;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
            {
                if (x is OperationCanceledException canceled)
                {
                    throw canceled;
                }
                RethrowIfFatal(x);
                Vallavan.Basis.Typex_ILogger.ErrorSafely(options.diagnosticLog, x, "Failed to process package file: {path}.", new object[] { path.Name });
                // The two null arguments are the None values of the manifest source and signature
                // options. Example: a package whose processing throws InvalidDataException appears
                // in both map and bag with an Error result holding that exception, together with
                // its probed length and timestamp.
                WorkspaceDiscovery discovery = WorkspaceDiscovery.NewPackageModule(path, len, timestamp, null, null, settingResolution, FSharpResult<Module, Exception>.NewError(x));
                discoveryMap[path] = discovery;
                discoveries.Add(discovery);
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Runs package processing under AsyncPrimitives.TryWith, with PackageErrorHandler deciding
        /// which exceptions are absorbed.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceDiscoveryOptions options;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public PackagePathSettingResolution settingResolution;
            public long len;
            public DateTimeOffset timestamp;
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal PackageTryWith(WorkspaceDiscoveryOptions options, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, PackagePathSettingResolution settingResolution, long len, DateTimeOffset timestamp, FSharpAsync<Unit> computation)
            {
                this.options = options;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolution = settingResolution;
                this.len = len;
                this.timestamp = timestamp;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new PackageErrorHandler(options, discoveryMap, discoveries, path, settingResolution, len, timestamp));
            }
        }

        /// <summary>
        /// Continuation returning the progress step once package processing has finished.
        /// </summary>
        [System.Serializable]
        internal sealed class ReturnPackageUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ReturnPackageUnit(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Binds package processing before its progress report.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [DebuggerNonUserCode]
            internal PackageSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        [System.Serializable]
        internal sealed partial class PackageDiscoveryClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public PackagePathSettingResolution settingResolution;
            /// <summary>
            /// Length and timestamp probed by PackageFileStatReader, reused for whatever discovery
            /// the processing records for this package.
            /// </summary>
            public long len;
            public DateTimeOffset timestamp;

            [DebuggerNonUserCode]
            internal PackageDiscoveryClosure(WorkspaceDiscoveryOptions options, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, PackagePathSettingResolution settingResolution, long len, DateTimeOffset timestamp)
            {
                this.options = options;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolution = settingResolution;
                this.len = len;
                this.timestamp = timestamp;
            }
        }

        /// <summary>
        /// Another shared async body that succeeds immediately with unit.
        /// </summary>
        [System.Serializable]
        internal sealed class CompletedPackageAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal CompletedPackageAsync()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }

            internal static readonly CompletedPackageAsync SharedCompletedPackage = new CompletedPackageAsync();
        }

        [System.Serializable]
        internal sealed partial class PackageStreamHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Stream captured by this function object for the package work it performs when
            /// invoked.
            /// </summary>
            public System.IO.Stream packageStream;

            [DebuggerNonUserCode]
            internal PackageStreamHolder(System.IO.Stream packageStream)
            {
                this.packageStream = packageStream;
            }
        }

        /// <summary>
        /// Success continuation of the compensation: pairs the stored computation outcome with a
        /// successful compensation in RunChoiceContinuation.
        /// </summary>
        [System.Serializable]
        internal sealed class ChoiceContinuationRunner<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
        {
            public FSharpChoice<TResult, TError, TCancel> compResult;
            public FSharpFunc<TResult, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            [DebuggerNonUserCode]
            internal ChoiceContinuationRunner(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Choice1Of3 holding null stands for the compensation's unit success.
                RunChoiceContinuation<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3((Unit)null), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error continuation of the compensation: pairs the stored computation outcome with the
        /// exception the compensation raised.
        /// </summary>
        [System.Serializable]
        internal sealed class ExceptionContinuation<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            public FSharpChoice<TResult, TError, TCancel> compResult;
            public FSharpFunc<TResult, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            [DebuggerNonUserCode]
            internal ExceptionContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                RunChoiceContinuation<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancel continuation of the compensation; RunChoiceContinuation reports such a
        /// cancellation through onError as an unexpected cancellation, never through onCancel.
        /// </summary>
        [System.Serializable]
        internal sealed class CancellationContinuation<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            public FSharpChoice<TResult, TError, TCancel> compResult;
            public FSharpFunc<TResult, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            [DebuggerNonUserCode]
            internal CancellationContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                RunChoiceContinuation<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Success continuation of the computation: runs the compensation before anything is
        /// reported, then settles both outcomes.
        /// </summary>
        [System.Serializable]
        internal sealed class CompensatedNextContinuation : FSharpFunc<Unit, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal CompensatedNextContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit x)
            {
                StartCompensatedContinuations<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error continuation of the computation: the compensation still runs before onError sees
        /// anything.
        /// </summary>
        [System.Serializable]
        internal sealed class CompensatedErrorContinuation : FSharpFunc<Exception, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal CompensatedErrorContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                StartCompensatedContinuations<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancel continuation of the computation: the compensation runs even though the
        /// computation was cancelled.
        /// </summary>
        [System.Serializable]
        internal sealed class CompensatedCancelContinuation : FSharpFunc<OperationCanceledException, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal CompensatedCancelContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                StartCompensatedContinuations<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Function handed to FromContinuations; it starts the computation with continuations that
        /// each run the compensation first.
        /// </summary>
        [System.Serializable]
        internal sealed class CompensationStarter : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal CompensationStarter(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
            {
                FSharpFunc<Unit, Unit> onNext = continuations.Item1;
                FSharpFunc<Exception, Unit> onError = continuations.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
                // The computation runs under ct, the token read when CompensatedRun was started;
                // the compensation, started later in StartCompensatedContinuations, is not given
                // it.
                FSharpAsync.StartWithContinuations<Unit>(computation, new CompensatedNextContinuation(compensation, onNext, onError, onCancel), new CompensatedErrorContinuation(compensation, onNext, onError, onCancel), new CompensatedCancelContinuation(compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(ct));
                return null;
            }
        }

        /// <summary>
        /// Given the current token, builds the FromContinuations async that runs the computation
        /// and then the compensation.
        /// </summary>
        [System.Serializable]
        internal sealed class CompensatedAsync : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            [DebuggerNonUserCode]
            internal CompensatedAsync(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                return FSharpAsync.FromContinuations<Unit>(CreateCompensatedRunner(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Binds the token-reading computation to CompensatedAsync.
        /// </summary>
        [System.Serializable]
        internal sealed class CompensatedBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<CancellationToken> computation;
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            [DebuggerNonUserCode]
            internal CompensatedBinder(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Delayed entry of a compensated run. Reading the token at start ties the computation to
        /// the caller's cancellation, while the compensation is not tied to it. The whole behaves
        /// like try-finally: the compensation runs after success, error or cancellation, and
        /// RunChoiceContinuation merges the two outcomes.
        /// </summary>
        [System.Serializable]
        internal sealed class CompensatedRun : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            [DebuggerNonUserCode]
            internal CompensatedRun(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<CancellationToken> tokenComputation = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CompensatedAsync(computation, compensation);
                return AsyncPrimitives.MakeAsync<Unit>(new CompensatedBinder(tokenComputation, binder));
            }
        }

        /// <summary>
        /// Records a package from the result of reading its manifest. An error result becomes a
        /// discovery holding that error; a success becomes one carrying the manifest XML as a
        /// NavxManifestSource, the signature and the module.
        /// </summary>
        [System.Serializable]
        internal sealed class ManifestResultHandler : FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, FSharpAsync<Unit>>
        {
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public PackagePathSettingResolution settingResolution;
            public long len;
            public DateTimeOffset timestamp;
            public FSharpOption<PackageSignature> signature;

            [DebuggerNonUserCode]
            internal ManifestResultHandler(ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, PackagePathSettingResolution settingResolution, long len, DateTimeOffset timestamp, FSharpOption<PackageSignature> signature)
            {
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolution = settingResolution;
                this.len = len;
                this.timestamp = timestamp;
                this.signature = signature;
            }

            public override FSharpAsync<Unit> Invoke(FSharpResult<Tuple<Module, string>, Exception> manifestResult)
            {
                if (manifestResult.IsError)
                {
                    Exception manifestError = manifestResult.ErrorValue;
                    // The error result goes through RethrowIfFatal before being recorded, so
                    // recording depends on that call returning.
                    RethrowIfFatal(manifestError);
                    // A failed read is recorded with no manifest source and no signature, whatever
                    // signature holds.
                    WorkspaceDiscovery discovery = WorkspaceDiscovery.NewPackageModule(path, len, timestamp, null, null, settingResolution, FSharpResult<Module, Exception>.NewError(manifestError));
                    discoveryMap[path] = discovery;
                    discoveries.Add(discovery);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                string xml = manifestResult.ResultValue.Item2;
                Module stub = manifestResult.ResultValue.Item1;
                // Item2 of the result is the XML text kept as the manifest source and Item1 the
                // module stored as the Ok result; the captured signature is attached only on this
                // path.
                WorkspaceDiscovery discovery2 = WorkspaceDiscovery.NewPackageModule(path, len, timestamp, FSharpOption<NavxManifestSource>.Some(NavxManifestSource.NewXmlString(xml)), signature, settingResolution, FSharpResult<Module, Exception>.NewOk(stub));
                discoveryMap[path] = discovery2;
                discoveries.Add(discovery2);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Binds the manifest-reading computation to ManifestResultHandler.
        /// </summary>
        [System.Serializable]
        internal sealed class ManifestResultBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public FilePath path;
            public PackagePathSettingResolution settingResolution;
            public long len;
            public DateTimeOffset timestamp;
            public FSharpOption<PackageSignature> signature;
            public FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation;

            [DebuggerNonUserCode]
            internal ManifestResultBinder(ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, FilePath path, PackagePathSettingResolution settingResolution, long len, DateTimeOffset timestamp, FSharpOption<PackageSignature> signature, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation)
            {
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.path = path;
                this.settingResolution = settingResolution;
                this.len = len;
                this.timestamp = timestamp;
                this.signature = signature;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, FSharpResult<Tuple<Module, string>, Exception>>(ctxt, computation, new ManifestResultHandler(discoveryMap, discoveries, path, settingResolution, len, timestamp, signature));
            }
        }

        /// <summary>
        /// Shared async body that succeeds at once with unit.
        /// </summary>
        [System.Serializable]
        internal sealed class CompletedNoOpAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal CompletedNoOpAsync()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }

            internal static readonly CompletedNoOpAsync SharedNoOpAsync = new CompletedNoOpAsync();
        }

        /// <summary>
        /// Delayed progress step for package files, doing the same as DiscoveryProgressReporter.
        /// </summary>
        [System.Serializable]
        internal sealed class ProgressReportAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public IProgress<LoadProgress> progress;
            public int totalToDiscover;
            public FSharpRef<int> discoveredCount;
            public FSharpRef<long> lastReportMs;
            public Stopwatch sw;

            [DebuggerNonUserCode]
            internal ProgressReportAsync(IProgress<LoadProgress> progress, int totalToDiscover, FSharpRef<int> discoveredCount, FSharpRef<long> lastReportMs, Stopwatch sw)
            {
                this.progress = progress;
                this.totalToDiscover = totalToDiscover;
                this.discoveredCount = discoveredCount;
                this.lastReportMs = lastReportMs;
                this.sw = sw;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                ReportDiscoveryProgress(progress, totalToDiscover, discoveredCount, lastReportMs, sw, null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Waits for package cache agents that are still running, then continues with
        /// ModuleResolutionRunner, so resolution sees the packages those agents produce.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageCacheFilterRunner : FSharpFunc<Unit, FSharpAsync<DiscoveryResult>>
        {
            public WorkspaceDiscoveryOptions options;
            public FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
            public IProgress<LoadProgress> progress;
            public CancellationToken ct;
            public IEqualityComparer<FilePath> keyComparer;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public List<MissingPackageDirectory> missingPackageDirectories;
            public FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories;

            [DebuggerNonUserCode]
            internal PackageCacheFilterRunner(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, IProgress<LoadProgress> progress, CancellationToken ct, IEqualityComparer<FilePath> keyComparer, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, List<MissingPackageDirectory> missingPackageDirectories, FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories)
            {
                this.options = options;
                this.packageCachePathResolution = packageCachePathResolution;
                this.progress = progress;
                this.ct = ct;
                this.keyComparer = keyComparer;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.missingPackageDirectories = missingPackageDirectories;
                this.nestedAdvisories = nestedAdvisories;
            }

            public override FSharpAsync<DiscoveryResult> Invoke(Unit _arg14)
            {
                // Cancellation is checked once, before any waiting starts.
                ct.ThrowIfCancellationRequested();
                FSharpAsync<Unit> rest;
                // Without the package cache there is nothing to wait for and resolution follows at
                // once.
                if (options.usesPackageCache)
                {
                    // Keeps only agents whose Completion task has not completed. Task.IsCompleted
                    // is also true for faulted or cancelled tasks, so agents that already failed
                    // are skipped and their failure is not raised here. The list is a snapshot
                    // taken at this moment.
                    FSharpList<IPackageCacheModuleAgent> pending = ListModule.Filter<IPackageCacheModuleAgent>(IncompleteAgentFilter.SharedIncompleteFilter, options.packageCacheAgent.Packages);
                    IEnumerable<IPackageCacheModuleAgent> seq = pending;
                    // Agents are awaited one at a time; a wait cancelled through ct, or an agent
                    // task that faults while being awaited, ends the run with that exception.
                    rest = ExtraTopLevelOperators.DefaultAsyncBuilder.For<IPackageCacheModuleAgent>(seq, new AgentCompletionWaiter(ct));
                }
                else
                {
                    rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // Resolution is deferred, so it starts only after every pending agent has
                // completed.
                FSharpAsync<DiscoveryResult> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<DiscoveryResult>(new ModuleResolutionRunner(options, packageCachePathResolution, progress, ct, keyComparer, discoveryMap, discoveries, missingPackageDirectories, nestedAdvisories));
                FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> binder7 = new ReturnDiscoveryAsyncFunc(computation2);
                return AsyncPrimitives.MakeAsync<DiscoveryResult>(new ResultDiscoverySequence(rest, binder7));
            }
        }

        /// <summary>
        /// Binds a preceding unit computation to PackageCacheFilterRunner, so the agent wait and
        /// resolution come after it.
        /// </summary>
        [System.Serializable]
        internal sealed class PackageCacheBinder : FSharpFunc<AsyncActivation<DiscoveryResult>, AsyncReturn>
        {
            public WorkspaceDiscoveryOptions options;
            public FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
            public IProgress<LoadProgress> progress;
            public CancellationToken ct;
            public IEqualityComparer<FilePath> keyComparer;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public List<MissingPackageDirectory> missingPackageDirectories;
            public FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories;
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal PackageCacheBinder(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, IProgress<LoadProgress> progress, CancellationToken ct, IEqualityComparer<FilePath> keyComparer, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, List<MissingPackageDirectory> missingPackageDirectories, FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories, FSharpAsync<Unit> computation)
            {
                this.options = options;
                this.packageCachePathResolution = packageCachePathResolution;
                this.progress = progress;
                this.ct = ct;
                this.keyComparer = keyComparer;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.missingPackageDirectories = missingPackageDirectories;
                this.nestedAdvisories = nestedAdvisories;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<DiscoveryResult> ctxt)
            {
                return AsyncPrimitives.Bind<DiscoveryResult, Unit>(ctxt, computation, new PackageCacheFilterRunner(options, packageCachePathResolution, progress, ct, keyComparer, discoveryMap, discoveries, missingPackageDirectories, nestedAdvisories));
            }
        }

        /// <summary>
        /// Continuation returning the resolution computation once the agent wait is over.
        /// </summary>
        [System.Serializable]
        internal sealed class ReturnDiscoveryAsyncFunc : FSharpFunc<Unit, FSharpAsync<DiscoveryResult>>
        {
            public FSharpAsync<DiscoveryResult> computation2;

            [DebuggerNonUserCode]
            internal ReturnDiscoveryAsyncFunc(FSharpAsync<DiscoveryResult> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<DiscoveryResult> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Binds the agent wait before resolution.
        /// </summary>
        [System.Serializable]
        internal sealed class ResultDiscoverySequence : FSharpFunc<AsyncActivation<DiscoveryResult>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> part2;

            [DebuggerNonUserCode]
            internal ResultDiscoverySequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<DiscoveryResult> ctxt)
            {
                return AsyncPrimitives.Bind<DiscoveryResult, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Predicate keeping agents whose completion task has not completed; each agent is cast to
        /// IProcessAgent of PackageCommit to reach that task.
        /// </summary>
        [System.Serializable]
        internal sealed class IncompleteAgentFilter : FSharpFunc<IPackageCacheModuleAgent, bool>
        {
            [DebuggerNonUserCode]
            internal IncompleteAgentFilter()
            {
            }

            public override bool Invoke(IPackageCacheModuleAgent agent)
            {
                return !((Task)((IProcessAgent<PackageCommit>)agent).Completion).IsCompleted;
            }

            internal static readonly IncompleteAgentFilter SharedIncompleteFilter = new IncompleteAgentFilter();
        }

        /// <summary>
        /// Waits for one agent's completion task, bounded by ct through WaitAsync, and discards the
        /// PackageCommit it produces.
        /// </summary>
        [System.Serializable]
        internal sealed class AgentCompletionWaiter : FSharpFunc<IPackageCacheModuleAgent, FSharpAsync<Unit>>
        {
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal AgentCompletionWaiter(CancellationToken ct)
            {
                this.ct = ct;
            }

            public override FSharpAsync<Unit> Invoke(IPackageCacheModuleAgent agent)
            {
                FSharpAsync<Unit> waitForCompletion = FSharpAsync.Ignore<PackageCommit>(FSharpAsync.AwaitTask<PackageCommit>(((IProcessAgent<PackageCommit>)agent).Completion.WaitAsync(ct)));
                return AsyncPrimitives.MakeAsync<Unit>(new AgentCompletionBinder(waitForCompletion));
            }
        }

        /// <summary>
        /// Shared async body that succeeds at once with unit.
        /// </summary>
        [System.Serializable]
        internal sealed class CompletedAgentAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal CompletedAgentAsync()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }

            internal static readonly CompletedAgentAsync SharedCompletedAgent = new CompletedAgentAsync();
        }

        /// <summary>
        /// Continuation after an agent wait: ignores its unit and returns an already completed
        /// async.
        /// </summary>
        [System.Serializable]
        internal sealed class NoOpAgentAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal NoOpAgentAsync()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg16)
            {
                return AsyncPrimitives.MakeAsync<Unit>(CompletedAgentAsync.SharedCompletedAgent);
            }

            internal static readonly NoOpAgentAsync SharedNoOpAgent = new NoOpAgentAsync();
        }

        /// <summary>
        /// Binds the agent wait to NoOpAgentAsync, so each loop body of the wait produces unit.
        /// </summary>
        [System.Serializable]
        internal sealed class AgentCompletionBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal AgentCompletionBinder(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, NoOpAgentAsync.SharedNoOpAgent);
            }
        }

        /// <summary>
        /// Hands the collected discoveries to WorkspaceModuleResolver.resolve, then either throws
        /// on critical errors or builds the DiscoveryResult.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleResolutionRunner : FSharpFunc<Unit, FSharpAsync<DiscoveryResult>>
        {
            public WorkspaceDiscoveryOptions options;
            public FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
            public IProgress<LoadProgress> progress;
            public CancellationToken ct;
            public IEqualityComparer<FilePath> keyComparer;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public ConcurrentBag<WorkspaceDiscovery> discoveries;
            public List<MissingPackageDirectory> missingPackageDirectories;
            public FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories;

            [DebuggerNonUserCode]
            internal ModuleResolutionRunner(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, IProgress<LoadProgress> progress, CancellationToken ct, IEqualityComparer<FilePath> keyComparer, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ConcurrentBag<WorkspaceDiscovery> discoveries, List<MissingPackageDirectory> missingPackageDirectories, FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories)
            {
                this.options = options;
                this.packageCachePathResolution = packageCachePathResolution;
                this.progress = progress;
                this.ct = ct;
                this.keyComparer = keyComparer;
                this.discoveryMap = discoveryMap;
                this.discoveries = discoveries;
                this.missingPackageDirectories = missingPackageDirectories;
                this.nestedAdvisories = nestedAdvisories;
            }

            public override FSharpAsync<DiscoveryResult> Invoke(Unit unitVar)
            {
                FSharpFunc<ModuleRef, FSharpList<PackageCacheEntry>> getPackages = new PackageCacheEntryLookup(options);
                // The bag is copied into an F# list once; that same list goes to the resolver and
                // into the result, so both see the same discoveries in the same order even if the
                // bag changes afterwards.
                FSharpList<WorkspaceDiscovery> discoveryList = SeqModule.ToList<WorkspaceDiscovery>(discoveries);
                ResolutionInput input = new ResolutionInput(options, discoveryList, discoveryMap, keyComparer, getPackages, ct, FSharpOption<IProgress<LoadProgress>>.Some(progress));
                // Reports the Resolving stage with the value 0.03 just before resolve runs.
                progress.Report(new LoadProgress(LoadStage.Resolving, 0.03, null));
                // resolve runs synchronously on the thread executing this step; the token and the
                // progress reporter reach it inside input.
                ResolutionResult result = WorkspaceModuleResolver.resolve(input);
                FSharpAsync<Unit> handleErrors;
                // With any critical error the run fails: each error is logged, then
                // CriticalErrorGuard throws, so DiscoveryResultBuilder never runs. Example: two
                // critical errors log the count 2, log both pretty-printed errors, then throw a
                // generic exception; a single error is thrown through ThrowResolutionErrors with
                // its own details.
                if (result.CriticalErrorList.Length > 0)
                {
                    options.diagnosticLog.Error<int>("Detected {Count} critical discovery errors.", result.CriticalErrorList.Length);
                    IEnumerable<CriticalModuleError> criticalErrors = result.CriticalErrorList;
                    // Errors are logged in list order with PrettyPrint(true), while a thrown
                    // message uses PrettyPrint(false).
                    FSharpAsync<Unit> logErrors = ExtraTopLevelOperators.DefaultAsyncBuilder.For<CriticalModuleError>(criticalErrors, new CriticalErrorReporter(options));
                    FSharpAsync<Unit> guard = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CriticalErrorGuard(result));
                    FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnCriticalUnit(guard);
                    handleErrors = AsyncPrimitives.MakeAsync<Unit>(new CriticalErrorSequence(logErrors, part2));
                }
                else
                {
                    handleErrors = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // Built only as a deferred step, so when there are critical errors it is never
                // run.
                FSharpAsync<DiscoveryResult> computation6 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<DiscoveryResult>(new DiscoveryResultBuilder(options, packageCachePathResolution, discoveryMap, missingPackageDirectories, nestedAdvisories, discoveryList, result));
                FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> binder6 = new ReturnResolvedDiscovery(computation6);
                return AsyncPrimitives.MakeAsync<DiscoveryResult>(new ResolvedDiscoverySequence(handleErrors, binder6));
            }
        }

        [System.Serializable]
        internal sealed partial class PackageCacheEntryLookup : FSharpFunc<ModuleRef, FSharpList<PackageCacheEntry>>
        {
            /// <summary>
            /// Options captured by the function object the resolver calls to get package cache
            /// entries for a ModuleRef.
            /// </summary>
            public WorkspaceDiscoveryOptions options;

            [DebuggerNonUserCode]
            internal PackageCacheEntryLookup(WorkspaceDiscoveryOptions options)
            {
                this.options = options;
            }
        }

        /// <summary>
        /// Continuation returning the result-building step after error handling has completed.
        /// </summary>
        [System.Serializable]
        internal sealed class ReturnResolvedDiscovery : FSharpFunc<Unit, FSharpAsync<DiscoveryResult>>
        {
            public FSharpAsync<DiscoveryResult> computation2;

            [DebuggerNonUserCode]
            internal ReturnResolvedDiscovery(FSharpAsync<DiscoveryResult> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<DiscoveryResult> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Binds error handling before building the result.
        /// </summary>
        [System.Serializable]
        internal sealed class ResolvedDiscoverySequence : FSharpFunc<AsyncActivation<DiscoveryResult>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> part2;

            [DebuggerNonUserCode]
            internal ResolvedDiscoverySequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<DiscoveryResult>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<DiscoveryResult> ctxt)
            {
                return AsyncPrimitives.Bind<DiscoveryResult, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Logs one critical error in its PrettyPrint(true) form and completes with unit.
        /// </summary>
        [System.Serializable]
        internal sealed class CriticalErrorReporter : FSharpFunc<CriticalModuleError, FSharpAsync<Unit>>
        {
            public WorkspaceDiscoveryOptions options;

            [DebuggerNonUserCode]
            internal CriticalErrorReporter(WorkspaceDiscoveryOptions options)
            {
                this.options = options;
            }

            public override FSharpAsync<Unit> Invoke(CriticalModuleError err)
            {
                options.diagnosticLog.Error(err.PrettyPrint(true));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Continuation returning the throwing guard after all errors have been logged.
        /// </summary>
        [System.Serializable]
        internal sealed class ReturnCriticalUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ReturnCriticalUnit(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Binds logging before the guard, so every error is in the log before the exception is
        /// raised.
        /// </summary>
        [System.Serializable]
        internal sealed class CriticalErrorSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [DebuggerNonUserCode]
            internal CriticalErrorSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Always throws: exactly one critical error goes through ThrowResolutionErrors for a
        /// detailed exception, while more than one gives a generic exception, leaving the
        /// individual details only in the log.
        /// </summary>
        [System.Serializable]
        internal sealed class CriticalErrorGuard : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ResolutionResult result;

            [DebuggerNonUserCode]
            internal CriticalErrorGuard(ResolutionResult result)
            {
                this.result = result;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // An empty list never reaches here, because the guard is built only when the list
                // has at least one entry.
                if (result.CriticalErrorList.Length == 1)
                {
                    return ThrowResolutionErrors(result, null);
                }
                throw new Exception("Critical errors detected.");
            }
        }

        /// <summary>
        /// Assembles the DiscoveryResult from the discovery list, the map, the resolution result,
        /// several option values, the package cache path resolution, the accumulated advisories and
        /// the missing directories.
        /// </summary>
        [System.Serializable]
        internal sealed class DiscoveryResultBuilder : FSharpFunc<Unit, FSharpAsync<DiscoveryResult>>
        {
            public WorkspaceDiscoveryOptions options;
            public FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
            public ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap;
            public List<MissingPackageDirectory> missingPackageDirectories;
            public FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories;
            public FSharpList<WorkspaceDiscovery> discoveryList;
            public ResolutionResult result;

            [DebuggerNonUserCode]
            internal DiscoveryResultBuilder(WorkspaceDiscoveryOptions options, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, ConcurrentDictionary<FilePath, WorkspaceDiscovery> discoveryMap, List<MissingPackageDirectory> missingPackageDirectories, FSharpRef<FSharpList<NestedProjectAdvisory>> nestedAdvisories, FSharpList<WorkspaceDiscovery> discoveryList, ResolutionResult result)
            {
                this.options = options;
                this.packageCachePathResolution = packageCachePathResolution;
                this.discoveryMap = discoveryMap;
                this.missingPackageDirectories = missingPackageDirectories;
                this.nestedAdvisories = nestedAdvisories;
                this.discoveryList = discoveryList;
                this.result = result;
            }

            public override FSharpAsync<DiscoveryResult> Invoke(Unit unitVar)
            {
                // The advisory list is reversed before it is stored, and the missing-directory
                // List is copied into an F# list, so the result does not share the mutable List
                // with the run.
                DiscoveryResult result2 = new DiscoveryResult(discoveryList, discoveryMap, result, options.sourceReference, options.resolutionDepth, options.usesPackageCache, options.fileSource, packageCachePathResolution, ListModule.Reverse<NestedProjectAdvisory>(nestedAdvisories.contents), SeqModule.ToList<MissingPackageDirectory>(missingPackageDirectories));
                return AsyncPrimitives.MakeAsync<DiscoveryResult>(new CompletedDiscoveryAsync(result2));
            }
        }

        /// <summary>
        /// Async body that succeeds at once with the stored DiscoveryResult.
        /// </summary>
        [System.Serializable]
        internal sealed class CompletedDiscoveryAsync : FSharpFunc<AsyncActivation<DiscoveryResult>, AsyncReturn>
        {
            public DiscoveryResult value;

            [DebuggerNonUserCode]
            internal CompletedDiscoveryAsync(DiscoveryResult value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<DiscoveryResult> ctxt)
            {
                return AsyncActivation<DiscoveryResult>.Success(ctxt, value);
            }
        }
    }
}
