/*
 * Counts compilation units across the discovered resolved modules and builds a scan result from
 * per-module scans, using F# async closures. On the counting path, CountAsyncWithToken reads the
 * ambient cancellation token and CountWithCancellationToken binds it into
 * CountResolvedModulesAsync. That closure keeps only resolved modules and runs
 * ResolvedModuleScanner over them one at a time, sharing one total cell that is read only after
 * the loop ends. Workspace modules are counted by enumerating matching files under the module's
 * folder, and package modules are looked up in the package cache. Package listing is wrapped so
 * that an IOException yields 0 while other exceptions propagate.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceModuleScanner
    {
        /// <summary>
        /// Deferred body that assembles a ScanResult from module scans that are already complete,
        /// so running it does no I/O and completes at once.
        /// </summary>
        internal sealed class ScanResultComputation : FSharpFunc<Unit, FSharpAsync<ScanResult>>
        {
            public CompositeFileProvider compositeFileProvider;
            public FSharpList<ModuleScanResult> moduleScans;

            internal ScanResultComputation(CompositeFileProvider compositeFileProvider, FSharpList<ModuleScanResult> moduleScans)
            {
                this.compositeFileProvider = compositeFileProvider;
                this.moduleScans = moduleScans;
            }

            public override FSharpAsync<ScanResult> Invoke(Unit unitVar)
            {
                // Concatenates every module's file list in module order, so files from the first
                // scan come before those of the second. An empty moduleScans list gives an empty
                // file list.
                var files = ListModule.Collect(WorkspaceModuleScanner.ModuleFilesSelector.ModuleFilesInstance, moduleScans);
                var result = new ScanResult(moduleScans, compositeFileProvider, files);
                // Completes the async with the prebuilt result on the caller's activation instead
                // of scheduling further work.
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<ScanResult>, AsyncReturn>)new ScanResultReturn(result));
            }
        }

        /// <summary>
        /// Projection used by List.collect above; it has no state, so the single shared instance
        /// serves every call.
        /// </summary>
        internal sealed class ModuleFilesSelector : FSharpFunc<ModuleScanResult, FSharpList<WorkspaceFile>>
        {
            internal ModuleFilesSelector()
            {
            }

            public override FSharpList<WorkspaceFile> Invoke(ModuleScanResult m)
            {
                return m.files;
            }

            internal static readonly ModuleFilesSelector ModuleFilesInstance = new ModuleFilesSelector();
        }

        /// <summary>
        /// Async body that completes with a value fixed at construction.
        /// </summary>
        internal sealed class ScanResultReturn : FSharpFunc<AsyncActivation<ScanResult>, AsyncReturn>
        {
            public ScanResult value;

            internal ScanResultReturn(ScanResult value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<ScanResult> ctxt)
            {
                return AsyncActivation<ScanResult>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Given the run's cancellation token, builds the async that sums compilation-unit counts
        /// over all resolved non-application modules.
        /// </summary>
        internal sealed class CountResolvedModulesAsync : FSharpFunc<CancellationToken, FSharpAsync<int>>
        {
            public DiscoveryResult discovery;
            public IPackageCacheAgent packageCache;
            public ILogger logger;

            internal CountResolvedModulesAsync(DiscoveryResult discovery, IPackageCacheAgent packageCache, ILogger logger)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.logger = logger;
            }

            public override FSharpAsync<int> Invoke(CancellationToken ct)
            {
                // Removes the Application entry before listing, so the application module itself
                // is never counted. Map.toList yields pairs in key order, and Choose keeps only
                // modules whose resolution is present, so unresolved modules add nothing.
                var modules = ListModule.Choose(WorkspaceModuleScanner.ResolvedModuleSelector.ResolvedModuleSelectorInstance, MapModule.ToList(discovery.day.requiredModuleStatuses.Remove(ModuleRef.Application)));
                // Mutable cell shared by every per-module scanner and by the final snapshot. It
                // starts at 0, so an empty module list yields 0.
                var total = new FSharpRef<int>(0);
                // The For loop runs the per-module asyncs sequentially rather than in parallel, so
                // the shared cell is written by one module at a time.
                var loop = ExtraTopLevelOperators.DefaultAsyncBuilder.For(modules, (FSharpFunc<ResolvedModule, FSharpAsync<Unit>>)new ResolvedModuleScanner(discovery, packageCache, logger, ct, total));
                // Delayed so the cell is read only when this step runs, which is after the loop
                // has finished, and not while the pipeline is being built.
                var snapshot = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SnapshotTotalAsync(total));
                FSharpFunc<Unit, FSharpAsync<int>> continuation = new WorkspaceModuleScanner.DeferredCountComputation(snapshot);
                // Runs the loop first and then the snapshot, so the resulting int is the total
                // after every module has been visited.
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<int>, AsyncReturn>)new WorkspaceModuleScanner.SequencedCountComputation(loop, continuation));
            }
        }

        /// <summary>
        /// Async body that obtains the cancellation token from the running async context before
        /// starting the count.
        /// </summary>
        internal sealed class CountWithCancellationToken : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            public DiscoveryResult discovery;
            public IPackageCacheAgent packageCache;
            public ILogger logger;
            public FSharpAsync<CancellationToken> computation;

            internal CountWithCancellationToken(DiscoveryResult discovery, IPackageCacheAgent packageCache, ILogger logger, FSharpAsync<CancellationToken> computation)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.logger = logger;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                // The token passed on is the one the whole async is run with, so cancelling that
                // run also stops the per-module loop.
                return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<CancellationToken, FSharpAsync<int>>)new WorkspaceModuleScanner.CountResolvedModulesAsync(discovery, packageCache, logger));
            }
        }

        /// <summary>
        /// Entry closure for counting; calling Invoke only builds the async, and no work happens
        /// until it is run.
        /// </summary>
        internal sealed class CountAsyncWithToken : FSharpFunc<Unit, FSharpAsync<int>>
        {
            public DiscoveryResult discovery;
            public IPackageCacheAgent packageCache;
            public ILogger logger;

            internal CountAsyncWithToken(DiscoveryResult discovery, IPackageCacheAgent packageCache, ILogger logger)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.logger = logger;
            }

            public override FSharpAsync<int> Invoke(Unit unitVar)
            {
                // This is an async that yields the current token when it runs, not the token at
                // construction time.
                var cancellationToken = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<int>, AsyncReturn>)new WorkspaceModuleScanner.CountWithCancellationToken(discovery, packageCache, logger, cancellationToken));
            }
        }

        /// <summary>
        /// Filter for List.choose that turns each (module, status) pair into an optional resolved
        /// module.
        /// </summary>
        internal sealed class ResolvedModuleSelector : FSharpFunc<Tuple<ModuleRef, RequiredModuleStatus>, FSharpOption<ResolvedModule>>
        {
            internal ResolvedModuleSelector()
            {
            }

            public override FSharpOption<ResolvedModule> Invoke(Tuple<ModuleRef, RequiredModuleStatus> tupledArg)
            {
                var moduleRef = tupledArg.Item1;
                var status = tupledArg.Item2;
                var resolved = status.moduleResolution;

                if (resolved.Tag == FSharpValueOption<ResolvedModule>.Tags.ValueSome)
                {
                }
                else
                {
                    // A null FSharpOption is F#'s None, so modules without a resolution are
                    // dropped by Choose.
                    return null;
                }

                return FSharpOption<ResolvedModule>.Some(resolved.Item);
            }

            internal static readonly ResolvedModuleSelector ResolvedModuleSelectorInstance = new ResolvedModuleSelector();
        }

        /// <summary>
        /// Exception filter for the package-count try/with. Returning an async handles the
        /// exception, and rethrowing lets it propagate.
        /// </summary>
        internal sealed class PackageEnumerationErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<int>>>
        {
            public ILogger logger;
            public IPackageCacheModuleAgent agent;

            internal PackageEnumerationErrorHandler(ILogger logger, IPackageCacheModuleAgent agent)
            {
                this.logger = logger;
                this.agent = agent;
            }

            public override FSharpOption<FSharpAsync<int>> Invoke(Exception x)
            {
                // An IOException while enumerating is taken to mean that the package is still
                // being published, so it counts as 0 files instead of failing the whole count.
                if (x is IOException)
                {
                    logger.Debug("WorkspaceModuleScanner.count could not enumerate {package} while it was being published; counting it as not yet extracted.", agent.LocalPath.Name);
                    return FSharpOption<FSharpAsync<int>>.Some(AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<int>, AsyncReturn>)WorkspaceModuleScanner.MissingPackageFallback.MissingPackageInstance));
                }

                // Rethrows through ExceptionDispatchInfo so the original stack trace is kept for
                // exceptions that are not I/O failures.
                ExceptionDispatchInfo.Capture(x).Throw();
                return FSharpOption<FSharpAsync<int>>.Some(null);
            }
        }

        /// <summary>
        /// Async body that runs a package count under try/with with the I/O fallback above.
        /// </summary>
        internal sealed class CountWithErrorHandling : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            public ILogger logger;
            public IPackageCacheModuleAgent agent;
            public FSharpAsync<int> computation;

            internal CountWithErrorHandling(ILogger logger, IPackageCacheModuleAgent agent, FSharpAsync<int> computation)
            {
                this.logger = logger;
                this.agent = agent;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                return AsyncPrimitives.TryWith(ctxt, computation, (FSharpFunc<Exception, FSharpOption<FSharpAsync<int>>>)new WorkspaceModuleScanner.PackageEnumerationErrorHandler(logger, agent));
            }
        }

        /// <summary>
        /// Builds the protected count of compilation-unit files for one package-cache module.
        /// </summary>
        internal sealed class CountModuleFilesAsync : FSharpFunc<Unit, FSharpAsync<int>>
        {
            public ILogger logger;
            public IPackageCacheModuleAgent agent;

            internal CountModuleFilesAsync(ILogger logger, IPackageCacheModuleAgent agent)
            {
                this.logger = logger;
                this.agent = agent;
            }

            public override FSharpAsync<int> Invoke(Unit unitVar)
            {
                // Delay defers calling the listing function until the async runs. Because of that,
                // an exception thrown while starting the listing happens inside the try/with and
                // is handled too.
                var listing = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new WorkspaceModuleScanner.ListCompilationUnitFilesComputation(logger, agent));
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<int>, AsyncReturn>)new WorkspaceModuleScanner.CountWithErrorHandling(logger, agent, listing));
            }
        }

        /// <summary>
        /// Continuation that reduces a listing result to the number of paths it holds; the
        /// type-usage part of the tuple is ignored.
        /// </summary>
        internal sealed class FileListLengthCounter : FSharpFunc<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>, FSharpAsync<int>>
        {
            internal FileListLengthCounter()
            {
            }

            public override FSharpAsync<int> Invoke(Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>> _arg2)
            {
                var paths = _arg2.Item1;
                // FSharpList.Length walks the list, so this is linear in the number of files
                // listed.
                var count = paths.Length;
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<int>, AsyncReturn>)new WorkspaceModuleScanner.FileCountReturn(count));
            }

            internal static readonly FileListLengthCounter FileListLengthInstance = new FileListLengthCounter();
        }

        /// <summary>
        /// Async body that completes with a fixed int count.
        /// </summary>
        internal sealed class FileCountReturn : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            public int value;

            internal FileCountReturn(int value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                return AsyncActivation<int>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Async body that runs the listing and then feeds its result to the shared length counter.
        /// </summary>
        internal sealed class CompilationUnitCountBinder : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            public FSharpAsync<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>> computation;

            internal CompilationUnitCountBinder(FSharpAsync<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>, FSharpAsync<int>>)WorkspaceModuleScanner.FileListLengthCounter.FileListLengthInstance);
            }
        }

        /// <summary>
        /// Deferred body that starts the compilation-unit listing for a package's local path.
        /// </summary>
        internal sealed class ListCompilationUnitFilesComputation : FSharpFunc<Unit, FSharpAsync<int>>
        {
            public ILogger logger;
            public IPackageCacheModuleAgent agent;

            internal ListCompilationUnitFilesComputation(ILogger logger, IPackageCacheModuleAgent agent)
            {
                this.logger = logger;
                this.agent = agent;
            }

            public override FSharpAsync<int> Invoke(Unit unitVar)
            {
                // The string argument is a fixed label naming this caller, passed along with the
                // logger used for diagnostics.
                var listing = PackageCache.listCompilationUnitFilesAsync(agent.FileProvider, agent.LocalPath, "WorkspaceModuleScanner.count", logger);
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<int>, AsyncReturn>)new WorkspaceModuleScanner.CompilationUnitCountBinder(listing));
            }
        }

        /// <summary>
        /// Fallback used when enumeration fails with an IOException; it reports the package as
        /// having 0 files.
        /// </summary>
        internal sealed class MissingPackageFallback : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            internal MissingPackageFallback()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                return AsyncActivation<int>.Success(ctxt, 0);
            }

            internal static readonly MissingPackageFallback MissingPackageInstance = new MissingPackageFallback();
        }

        /// <summary>
        /// Per-module loop body that picks how to count one resolved module and hands that count to
        /// the shared total.
        /// </summary>
        internal sealed class ResolvedModuleScanner : FSharpFunc<ResolvedModule, FSharpAsync<Unit>>
        {
            public DiscoveryResult discovery;
            public IPackageCacheAgent packageCache;
            public ILogger logger;
            public CancellationToken ct;
            /// <summary>
            /// The same cell instance that CountResolvedModulesAsync reads after the loop. Every
            /// scanner built for one count run shares it.
            /// </summary>
            public FSharpRef<int> total;

            internal ResolvedModuleScanner(DiscoveryResult discovery, IPackageCacheAgent packageCache, ILogger logger, CancellationToken ct, FSharpRef<int> total)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.logger = logger;
                this.ct = ct;
                this.total = total;
            }

            public override FSharpAsync<Unit> Invoke(ResolvedModule resolution)
            {
                // Checked before each module is started, so cancellation takes effect between
                // modules and surfaces as OperationCanceledException.
                ct.ThrowIfCancellationRequested();

                FSharpAsync<int> count;

                // Only Workspace and PackageModule are matched by name. Every other source kind
                // goes to the PackageLookupAsync path.
                switch (resolution.sourceKind.Tag)
                {
                    case ModuleSource.Tags.Workspace:
                        // Workspace modules are counted directly from the discovery's file
                        // provider, with no package-cache lookup.
                        count = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CountModuleCompilationUnits(discovery, resolution));
                        break;

                    case ModuleSource.Tags.PackageModule:
                        // Package modules are looked up in the package cache by the last segment
                        // of their module file path.
                        count = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCountResolver(packageCache, logger, resolution));
                        break;

                    default:
                        count = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageLookupAsync(packageCache, logger, resolution));
                        break;
                }

                var moduleCount = count;
                // Passes this module's pending count together with the shared cell to
                // AccumulateTotalAsync, which becomes the loop iteration's async.
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new WorkspaceModuleScanner.AccumulateTotalAsync(total, moduleCount));
            }
        }

        /// <summary>
        /// Continuation for Bind that ignores the unit result of the first step and returns a
        /// stored async.
        /// </summary>
        internal sealed class DeferredCountComputation : FSharpFunc<Unit, FSharpAsync<int>>
        {
            public FSharpAsync<int> computation2;

            internal DeferredCountComputation(FSharpAsync<int> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<int> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Async body that runs computation1 to completion and then runs the async produced by
        /// part2.
        /// </summary>
        internal sealed class SequencedCountComputation : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<int>> part2;

            internal SequencedCountComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<int>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Counts compilation-unit files under a workspace module's folder, including nested
        /// folders as the recursion depth allows.
        /// </summary>
        internal sealed class CountModuleCompilationUnits : FSharpFunc<Unit, FSharpAsync<int>>
        {
            public DiscoveryResult discovery;
            public ResolvedModule resolution;

            internal CountModuleCompilationUnits(DiscoveryResult discovery, ResolvedModule resolution)
            {
                this.discovery = discovery;
                this.resolution = resolution;
            }

            public override FSharpAsync<int> Invoke(Unit unitVar)
            {
                // The folder that contains the module file is the search root. For example, a
                // module file at src/Lib/module gives src/Lib as the root.
                var moduleFolder = resolution.moduleFilePath.Parent;
                // Wrapping the discovery provider limits enumeration to paths under the module
                // folder.
                var restrictedProvider = (IFileProvider)new PathRestrictedFileProvider(discovery.fileProvider, moduleFolder);
                // Enumeration and counting run synchronously when this body is invoked, and only
                // paths that match the compilation-unit pattern are counted. A folder with no
                // matches yields 0.
                var count = SeqModule.Length(Typex_IFileProvider.EnumerateFilePaths(restrictedProvider, moduleFolder, PathRecursionDepth.Bottom, WorkspaceFilePatterns.CompilationUnitFilePathPattern));

                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<int>, AsyncReturn>)new WorkspaceModuleScanner.CompilationUnitCountReturn(count));
            }
        }

        /// <summary>
        /// Async body that completes with the file count computed for a workspace module.
        /// </summary>
        internal sealed class CompilationUnitCountReturn : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            public int value;

            internal CompilationUnitCountReturn(int value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                return AsyncActivation<int>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Resolves a package module against the package cache and counts its files, or yields 0
        /// when the package is not cached.
        /// </summary>
        internal sealed class PackageCountResolver : FSharpFunc<Unit, FSharpAsync<int>>
        {
            public IPackageCacheAgent packageCache;
            public ILogger logger;
            public ResolvedModule resolution;

            internal PackageCountResolver(IPackageCacheAgent packageCache, ILogger logger, ResolvedModule resolution)
            {
                this.packageCache = packageCache;
                this.logger = logger;
                this.resolution = resolution;
            }

            public override FSharpAsync<int> Invoke(Unit unitVar)
            {
                var lastName = resolution.moduleFilePath.LastName;
                // The last path segment is rebuilt as a single-segment FilePath and used as the
                // cache key.
                var package = packageCache.TryGetPackage(FilePath.New(lastName.ToString()));

                // A null FSharpOption means the cache has no such package.
                if (package != null)
                {
                    var found = package;
                    return WorkspaceModuleScanner.CountPackageCacheModules(logger, found.Value);
                }

                // A package missing from the cache contributes 0 rather than raising an error.
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<int>, AsyncReturn>)WorkspaceModuleScanner.EmptyCountResult.EmptyCountInstance);
            }
        }

        /// <summary>
        /// Shared async body that completes with 0; it has no state, so one instance is reused.
        /// </summary>
        internal sealed class EmptyCountResult : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            internal EmptyCountResult()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                return AsyncActivation<int>.Success(ctxt, 0);
            }

            internal static readonly EmptyCountResult EmptyCountInstance = new EmptyCountResult();
        }
    }
}
