/*
 * Scans each required module under a shared concurrency gate, then merges the per-module results
 * into one composite file provider. For each indexed (status, resolution) pair, ModuleGateAcquire
 * waits on the SemaphoreSlim with the cancellation token, and ScanGateBinder chains that wait into
 * ModuleScanState. ModuleScanState starts the delayed ModuleScanBody together with the gate.
 * ModuleScanBody picks a package, package-cache or workspace scan from the resolution kind, and
 * ScanResultBinder hands its result to ScanResultReporter, which fills the module's slot in a
 * shared array and bumps a locked shared counter for progress. CompositeProviderBuilder then walks
 * that array in index order, registers each provider and runs the final result computation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceModuleScanner
    {
        internal sealed partial class ModuleScanState : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Runs once the gate wait has finished; the constructor only copies into fields every
            /// value that the scan body and the gate hand-off need.
            /// </summary>
            internal ModuleScanState(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, ILogger logger, CancellationToken ct, int total, ModuleScanResult[] scanResults, SemaphoreSlim moduleScanGate, FSharpRef<int> completedCount, int moduleIndex, RequiredModuleStatus status, ResolvedModule resolution)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.progress = progress;
                this.logger = logger;
                this.Token = ct;
                this.total = total;
                // One slot per module; only this module's reporter writes the slot at moduleIndex.
                this.scanResults = scanResults;
                this.moduleScanGate = moduleScanGate;
                // A single FSharpRef shared by all modules, which is also the lock object for its
                // own increment.
                this.completedCount = completedCount;
                this.moduleIndex = moduleIndex;
                this.status = status;
                this.resolution = resolution;
            }

            /// <summary>
            /// Delay builds the scan lazily: ModuleScanBody, with its cancellation check and choice
            /// of scan, does not run until the returned async starts, and that happens only after
            /// the preceding bind has acquired the gate.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit _arg3)
            {
                FSharpAsync<Unit> scan = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ModuleScanBody(discovery, packageCache, parser, channelWriter, progress, logger, Token, total, scanResults, completedCount, moduleIndex, status, resolution));
                // The delayed scan and the semaphore are handed together to ModuleScanReleaseGate,
                // so the work and the gate it runs under stay paired in one async.
                return AsyncPrimitives.MakeAsync<Unit>(new ModuleScanReleaseGate(moduleScanGate, scan));
            }
        }

        /// <summary>
        /// The activation step created by ModuleGateAcquire, which binds the gate-wait async to a
        /// ModuleScanState continuation so the scan can begin only after WaitAsync completes.
        /// </summary>
        internal sealed class ScanGateBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public DiscoveryResult discovery;
            public IPackageCacheAgent packageCache;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public IProgress<LoadProgress> progress;
            public ILogger logger;
            public CancellationToken Token;
            public int total;
            public ModuleScanResult[] scanResults;
            public SemaphoreSlim moduleScanGate;
            public FSharpRef<int> completedCount;
            public int moduleIndex;
            public RequiredModuleStatus status;
            public ResolvedModule resolution;
            /// <summary>
            /// The async wrapping moduleScanGate.WaitAsync(Token); it completes when the gate
            /// grants a slot and ends with an OperationCanceledException if the token fires first.
            /// </summary>
            public FSharpAsync<Unit> computation;

            internal ScanGateBinder(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, ILogger logger, CancellationToken ct, int total, ModuleScanResult[] scanResults, SemaphoreSlim moduleScanGate, FSharpRef<int> completedCount, int moduleIndex, RequiredModuleStatus status, ResolvedModule resolution, FSharpAsync<Unit> computation)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.progress = progress;
                this.logger = logger;
                this.Token = ct;
                this.total = total;
                this.scanResults = scanResults;
                this.moduleScanGate = moduleScanGate;
                this.completedCount = completedCount;
                this.moduleIndex = moduleIndex;
                this.status = status;
                this.resolution = resolution;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Bind runs the wait in the current context and passes its unit result to a new
                // ModuleScanState; if the wait is cancelled or fails, the continuation is never
                // invoked and no scan starts.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ModuleScanState(discovery, packageCache, parser, channelWriter, progress, logger, Token, total, scanResults, moduleScanGate, completedCount, moduleIndex, status, resolution));
            }
        }

        /// <summary>
        /// Entry point for one module's gated scan: invoking it with unit returns an async that
        /// first waits on the semaphore and then scans.
        /// </summary>
        internal sealed class ModuleGateAcquire : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public DiscoveryResult discovery;
            public IPackageCacheAgent packageCache;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public IProgress<LoadProgress> progress;
            public ILogger logger;
            public CancellationToken Token;
            public int total;
            public ModuleScanResult[] scanResults;
            public SemaphoreSlim moduleScanGate;
            public FSharpRef<int> completedCount;
            public int moduleIndex;
            public RequiredModuleStatus status;
            public ResolvedModule resolution;

            internal ModuleGateAcquire(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, ILogger logger, CancellationToken ct, int total, ModuleScanResult[] scanResults, SemaphoreSlim moduleScanGate, FSharpRef<int> completedCount, int moduleIndex, RequiredModuleStatus status, ResolvedModule resolution)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.progress = progress;
                this.logger = logger;
                this.Token = ct;
                this.total = total;
                this.scanResults = scanResults;
                this.moduleScanGate = moduleScanGate;
                this.completedCount = completedCount;
                this.moduleIndex = moduleIndex;
                this.status = status;
                this.resolution = resolution;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // WaitAsync is called when Invoke runs, not when the returned async is started, so
                // the semaphore wait begins at once and AwaitTask only observes the task that
                // already exists.
                FSharpAsync<Unit> waitForGate = FSharpAsync.AwaitTask(moduleScanGate.WaitAsync(Token));
                // MakeAsync wraps the binder so that the wait and the scan that follows form one
                // async value.
                return AsyncPrimitives.MakeAsync<Unit>(new ScanGateBinder(discovery, packageCache, parser, channelWriter, progress, logger, Token, total, scanResults, moduleScanGate, completedCount, moduleIndex, status, resolution, waitForGate));
            }
        }

        /// <summary>
        /// The scan itself; it holds the same state as ModuleScanState except the gate, which it
        /// never touches.
        /// </summary>
        internal sealed class ModuleScanBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public DiscoveryResult discovery;
            public IPackageCacheAgent packageCache;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public IProgress<LoadProgress> progress;
            public ILogger logger;
            public CancellationToken Token;
            public int total;
            public ModuleScanResult[] scanResults;
            public FSharpRef<int> completedCount;
            public int moduleIndex;
            public RequiredModuleStatus status;
            public ResolvedModule resolution;

            internal ModuleScanBody(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, ILogger logger, CancellationToken ct, int total, ModuleScanResult[] scanResults, FSharpRef<int> completedCount, int moduleIndex, RequiredModuleStatus status, ResolvedModule resolution)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.progress = progress;
                this.logger = logger;
                this.Token = ct;
                this.total = total;
                this.scanResults = scanResults;
                this.completedCount = completedCount;
                this.moduleIndex = moduleIndex;
                this.status = status;
                this.resolution = resolution;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Checked before any scan work, so a cancellation requested during or right after
                // the gate wait stops this module before a scan is chosen or started.
                Token.ThrowIfCancellationRequested();
                FSharpAsync<ModuleScanResult> a;
                // Chooses by union case tag: 1 scans a package through the discovery file
                // provider, 2 scans from the package cache, and every other tag is treated as a
                // workspace module.
                switch (resolution.Kind.Tag)
                {
                    case 1:
                    {
                        // A logical location rather than the module's real path: "packages"
                        // followed by the last name of the resolved path, so a resolved path
                        // ending in X gives packages/X.
                        FilePath placeholderPath = FilePath.New(new string[]
                        {
                            "packages",
                            resolution.Path.LastName.ToString()
                        });
                        FilePath a2;
                        FSharpOption<PackageSignature> signature = resolution.Signature;
                        // FSharpOption represents None as null, so this null check is the test for
                        // a missing signature.
                        if (signature != null)
                        {
                            // When a signature is present it is appended to the placeholder's last
                            // name, so the location depends on the signature as well as the file
                            // name.
                            a2 = signature.Value.AppendToLastName(placeholderPath);
                        }
                        else
                        {
                            a2 = placeholderPath;
                        }
                        // Package modules are read through the unrestricted discovery provider,
                        // with a2 as the location assigned to their files.
                        a = WorkspaceModuleScanner.scanPackageModuleAsync(resolution, status, packageCache, discovery.fileProvider, a2, parser, channelWriter, logger, Token);
                        break;
                    }
                    case 2:
                    {
                        FilePath placeholderPath = FilePath.New(new string[]
                        {
                            "packages",
                            resolution.Path.LastName.ToString()
                        });
                        // Cache modules get the placeholder without any signature, and only the
                        // package cache agent is passed, not the discovery provider.
                        a = WorkspaceModuleScanner.scanPackageCacheModuleAsync(resolution, status, packageCache, placeholderPath, parser, channelWriter, logger, Token);
                        break;
                    }
                    default:
                    {
                        // The root for a workspace module is the parent of its resolved path; for
                        // example, a resolved path a/b/c gives the root a/b.
                        FilePath placeholderPath = resolution.Path.Parent;
                        // The discovery provider is wrapped in a PathRestrictedFileProvider built
                        // from that root, and the same root is passed as the module's location.
                        a = WorkspaceModuleScanner.scanWorkspaceModuleAsync(resolution, status, new PathRestrictedFileProvider(discovery.fileProvider, placeholderPath), placeholderPath, parser, channelWriter, logger, Token);
                        break;
                    }
                }
                FSharpAsync<ModuleScanResult> fsharpAsync = a;
                // The scan is not awaited here; ScanResultBinder binds it, so storing and
                // reporting happen only after the scan produces its ModuleScanResult.
                return AsyncPrimitives.MakeAsync<Unit>(new ScanResultBinder(progress, total, scanResults, completedCount, moduleIndex, fsharpAsync));
            }
        }

        /// <summary>
        /// The last step for one module: it records the scan result and reports progress.
        /// </summary>
        internal sealed class ScanResultReporter : FSharpFunc<ModuleScanResult, FSharpAsync<Unit>>
        {
            public IProgress<LoadProgress> progress;
            public int total;
            public ModuleScanResult[] scanResults;
            public FSharpRef<int> completedCount;
            public int moduleIndex;

            internal ScanResultReporter(IProgress<LoadProgress> progress, int total, ModuleScanResult[] scanResults, FSharpRef<int> completedCount, int moduleIndex)
            {
                this.progress = progress;
                this.total = total;
                this.scanResults = scanResults;
                this.completedCount = completedCount;
                this.moduleIndex = moduleIndex;
            }

            public override FSharpAsync<Unit> Invoke(ModuleScanResult result)
            {
                // Each module writes only the slot at its own moduleIndex; with distinct indexes,
                // concurrent scans never write the same element.
                scanResults[moduleIndex] = result;
                int num;
                // The lock makes the increment and the read one step, so each completion gets its
                // own count. With total 5, the third module to finish reports Scanning(3, 5),
                // whatever its index.
                lock (completedCount)
                {
                    completedCount.contents = completedCount.contents + 1;
                    num = completedCount.contents;
                }
                // Report runs after the lock is released, so reports from modules finishing close
                // together can reach the progress sink in either order, though each count is
                // exact.
                progress.Report(LoadProgress.Scanning(num, total));
                // Zero ends this continuation with unit; nothing more runs for this module here.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Chains a module's scan to its ScanResultReporter. If the scan throws or is cancelled,
        /// the reporter is skipped, so that module's slot stays unset and the counter is not
        /// bumped.
        /// </summary>
        internal sealed class ScanResultBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public IProgress<LoadProgress> progress;
            public int total;
            public ModuleScanResult[] scanResults;
            public FSharpRef<int> completedCount;
            public int moduleIndex;
            public FSharpAsync<ModuleScanResult> computation;

            internal ScanResultBinder(IProgress<LoadProgress> progress, int total, ModuleScanResult[] scanResults, FSharpRef<int> completedCount, int moduleIndex, FSharpAsync<ModuleScanResult> computation)
            {
                this.progress = progress;
                this.total = total;
                this.scanResults = scanResults;
                this.completedCount = completedCount;
                this.moduleIndex = moduleIndex;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, ModuleScanResult>(ctxt, computation, new ScanResultReporter(progress, total, scanResults, completedCount, moduleIndex));
            }
        }

        /// <summary>
        /// Returns one slot to the shared semaphore when invoked with unit.
        /// </summary>
        internal sealed class ScanGateRelease : FSharpFunc<Unit, Unit>
        {
            public SemaphoreSlim moduleScanGate;

            internal ScanGateRelease(SemaphoreSlim moduleScanGate)
            {
                this.moduleScanGate = moduleScanGate;
            }

            public override Unit Invoke(Unit unitVar)
            {
                // The previous count that Release returns is unused. Each call must match one
                // successful WaitAsync, because SemaphoreSlim throws SemaphoreFullException when
                // released past its maximum count.
                int num = moduleScanGate.Release();
                // null is how F# represents the unit value.
                return null;
            }
        }

        /// <summary>
        /// Adapts one element of an indexed module list, (index, (status, resolution)), to the
        /// per-module scan, supplying the shared state captured once for all modules.
        /// </summary>
        internal sealed class IndexedModuleScanStep : FSharpFunc<Tuple<int, Tuple<RequiredModuleStatus, ResolvedModule>>, FSharpAsync<Unit>>
        {
            public DiscoveryResult discovery;
            public IPackageCacheAgent packageCache;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public IProgress<LoadProgress> progress;
            public ILogger logger;
            public CancellationToken Token;
            public int total;
            public ModuleScanResult[] scanResults;
            public FSharpRef<int> completedCount;
            public SemaphoreSlim moduleScanGate;

            internal IndexedModuleScanStep(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, ILogger logger, CancellationToken ct, int total, ModuleScanResult[] scanResults, FSharpRef<int> completedCount, SemaphoreSlim moduleScanGate)
            {
                this.discovery = discovery;
                this.packageCache = packageCache;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.progress = progress;
                this.logger = logger;
                this.Token = ct;
                this.total = total;
                this.scanResults = scanResults;
                this.completedCount = completedCount;
                this.moduleScanGate = moduleScanGate;
            }

            public override FSharpAsync<Unit> Invoke(Tuple<int, Tuple<RequiredModuleStatus, ResolvedModule>> tupledArg)
            {
                // The index becomes the module's slot in scanResults and its identity for the
                // reporter.
                int item = tupledArg.Item1;
                Tuple<RequiredModuleStatus, ResolvedModule> tuple = tupledArg.Item2;
                // Every module gets the same scanResults, completedCount and moduleScanGate
                // instances, which is what lets one gate limit concurrency and one counter track
                // completions across all modules.
                return WorkspaceModuleScanner.ScanModuleWithProgress(discovery, packageCache, parser, channelWriter, progress, logger, Token, total, scanResults, moduleScanGate, completedCount, item, tuple.Item1, tuple.Item2);
            }
        }

        /// <summary>
        /// Runs after the bound computation and turns the collected module results into the final
        /// ScanResult.
        /// </summary>
        internal sealed class CompositeProviderBuilder : FSharpFunc<Unit, FSharpAsync<ScanResult>>
        {
            public CompositeFileProvider compositeFileProvider;
            public ModuleScanResult[] scanResults;

            internal CompositeProviderBuilder(CompositeFileProvider compositeFileProvider, ModuleScanResult[] scanResults)
            {
                this.compositeFileProvider = compositeFileProvider;
                this.scanResults = scanResults;
            }

            public override FSharpAsync<ScanResult> Invoke(Unit _arg5)
            {
                // The array is read as it stands when this runs, so every slot must already hold a
                // result; ProviderRegistrar dereferences each element, and an unset slot is null.
                FSharpList<ModuleScanResult> fsharpListA = ArrayModule.ToList<ModuleScanResult>(scanResults);
                FSharpAsync<Unit> computation;
                IEnumerable<ModuleScanResult> collection = fsharpListA;
                // For runs ProviderRegistrar once per element in array order, so providers are
                // added in module index order, not in the order the scans finished.
                computation = ExtraTopLevelOperators.DefaultAsyncBuilder.For<ModuleScanResult>(collection, new ProviderRegistrar(compositeFileProvider));
                // Delay keeps ScanResultComputation from running until the loop above has
                // registered every provider; it receives the same list the loop walks.
                FSharpAsync<ScanResult> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ScanResult>(new ScanResultComputation(compositeFileProvider, fsharpListA));
                FSharpFunc<Unit, FSharpAsync<ScanResult>> part2 = new ScanResultSource(computation2);
                // ScanSequenceBinder runs the registration loop first and only then the delayed
                // result computation.
                return AsyncPrimitives.MakeAsync<ScanResult>(new ScanSequenceBinder(computation, part2));
            }
        }

        /// <summary>
        /// Binds computation, then CompositeProviderBuilder; nothing is added to the composite
        /// until computation completes, and if it fails or is cancelled the builder never runs.
        /// </summary>
        internal sealed class CompositeProviderBinder : FSharpFunc<AsyncActivation<ScanResult>, AsyncReturn>
        {
            public CompositeFileProvider compositeFileProvider;
            public ModuleScanResult[] scanResults;
            public FSharpAsync<Unit> computation;

            internal CompositeProviderBinder(CompositeFileProvider compositeFileProvider, ModuleScanResult[] scanResults, FSharpAsync<Unit> computation)
            {
                this.compositeFileProvider = compositeFileProvider;
                this.scanResults = scanResults;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<ScanResult> ctxt)
            {
                return AsyncPrimitives.Bind<ScanResult, Unit>(ctxt, computation, new CompositeProviderBuilder(compositeFileProvider, scanResults));
            }
        }

        /// <summary>
        /// The loop body: each module result adds exactly one provider to the composite.
        /// </summary>
        internal sealed class ProviderRegistrar : FSharpFunc<ModuleScanResult, FSharpAsync<Unit>>
        {
            public CompositeFileProvider compositeFileProvider;

            internal ProviderRegistrar(CompositeFileProvider compositeFileProvider)
            {
                this.compositeFileProvider = compositeFileProvider;
            }

            public override FSharpAsync<Unit> Invoke(ModuleScanResult moduleScan)
            {
                // Every iteration captures the same CompositeFileProvider, so all module providers
                // accumulate in that one instance.
                compositeFileProvider.AddProvider(moduleScan.fileProvider);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Ignores its unit argument and returns the same prebuilt async each time, which lets an
        /// existing computation serve as the second half of a bind.
        /// </summary>
        internal sealed class ScanResultSource : FSharpFunc<Unit, FSharpAsync<ScanResult>>
        {
            public FSharpAsync<ScanResult> computation2;

            internal ScanResultSource(FSharpAsync<ScanResult> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<ScanResult> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Runs computation1 to completion, discards its unit result and continues with part2; this
        /// is the "register providers, then produce the result" sequencing step.
        /// </summary>
        internal sealed class ScanSequenceBinder : FSharpFunc<AsyncActivation<ScanResult>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<ScanResult>> part2;

            internal ScanSequenceBinder(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<ScanResult>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<ScanResult> ctxt)
            {
                // Bind carries ctxt through both parts, so a cancellation or exception in
                // computation1 keeps part2 from running.
                return AsyncPrimitives.Bind<ScanResult, Unit>(ctxt, computation1, part2);
            }
        }
    }
}
