/*
 * Builds the asynchronous scan of every resolved required module as a chain of F# async
 * continuation objects. ScanAllModulesStarter reads the ambient cancellation token, and
 * ScanAwaitCancellationToken binds it into ModuleScanCoordinator. The coordinator filters the
 * discovered module statuses and creates a result array, a completion counter and a SemaphoreSlim
 * for the run. It passes them to ModuleScanGated inside a Using block, which disposes the
 * semaphore when that body ends. ModuleScanGated starts one IndexedModuleScanStep per module
 * through Async.Parallel and gives the same result array to CompositeProviderBinder. The
 * per-module classes each await one computation and pass their captured state on to the next
 * continuation, ModuleScanSuccess completes with a ready value, and ModuleScanReleaseGate wraps
 * work in try/finally.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan;
using Vallavan.FileSystem;
using Vallavan.Syntax;

namespace Vallavan.Workspace;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class WorkspaceModuleScanner
{
    /// <summary>
    /// Continuation that waits for translationsAsync and hands its
    /// ImmutableArray&lt;TranslationFileMetadata&gt; result, together with the captured module
    /// state, to ModuleScanResultBuilder. The builder gets no translationsAsync field because the
    /// awaited array is the value Bind feeds into it.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanAwaitTranslations : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        public RequiredModuleStatus status;

        public FilePath scopePath;

        public Guid moduleId;

        public IPackageCacheModuleAgent cacheModuleAgent;

        public IFileProvider cacheFileProvider;

        public WorkspaceFile moduleFile;

        public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;

        /// <summary>
        /// F# asyncs are cold, so this translation lookup only starts when Invoke binds it, not
        /// when this object is constructed.
        /// </summary>
        public FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync;

        /// <summary>
        /// The same bag instance, not a copy, is handed to ModuleScanResultBuilder, so it sees
        /// whatever the bag holds when the builder reads it.
        /// </summary>
        public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

        [DebuggerNonUserCode]
        internal ModuleScanAwaitTranslations(RequiredModuleStatus status, FilePath scopePath, Guid moduleId, IPackageCacheModuleAgent cacheModuleAgent, IFileProvider cacheFileProvider, WorkspaceFile moduleFile, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage, FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync, ConcurrentBag<WorkspaceFile> compilationUnitFiles)
        {
            this.status = status;
            this.scopePath = scopePath;
            this.moduleId = moduleId;
            this.cacheModuleAgent = cacheModuleAgent;
            this.cacheFileProvider = cacheFileProvider;
            this.moduleFile = moduleFile;
            this.compilationUnitTypeUsage = compilationUnitTypeUsage;
            this.translationsAsync = translationsAsync;
            this.compilationUnitFiles = compilationUnitFiles;
        }

        /// <summary>
        /// Bind runs translationsAsync with ctxt's cancellation and continuations; if it throws or
        /// is cancelled, the builder is never invoked and the failure goes straight to ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, translationsAsync, new ModuleScanResultBuilder(status, scopePath, moduleId, cacheModuleAgent, cacheFileProvider, moduleFile, compilationUnitTypeUsage, compilationUnitFiles));
        }
    }

    /// <summary>
    /// Continuation that awaits a unit-returning computation and then gives control to
    /// ModuleResultDeferral, carrying translationsAsync along as a still unstarted async.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanAwaitComputation : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        public RequiredModuleStatus status;

        public FilePath scopePath;

        public Guid moduleId;

        public IPackageCacheModuleAgent cacheModuleAgent;

        public IFileProvider cacheFileProvider;

        public WorkspaceFile moduleFile;

        public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;

        /// <summary>
        /// Not awaited here; it is passed on unstarted to ModuleResultDeferral.
        /// </summary>
        public FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync;

        public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

        /// <summary>
        /// The step Invoke awaits first; its unit result is discarded, so only its completion or
        /// failure matters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal ModuleScanAwaitComputation(RequiredModuleStatus status, FilePath scopePath, Guid moduleId, IPackageCacheModuleAgent cacheModuleAgent, IFileProvider cacheFileProvider, WorkspaceFile moduleFile, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage, FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync, ConcurrentBag<WorkspaceFile> compilationUnitFiles, FSharpAsync<Unit> computation)
        {
            this.status = status;
            this.scopePath = scopePath;
            this.moduleId = moduleId;
            this.cacheModuleAgent = cacheModuleAgent;
            this.cacheFileProvider = cacheFileProvider;
            this.moduleFile = moduleFile;
            this.compilationUnitTypeUsage = compilationUnitTypeUsage;
            this.translationsAsync = translationsAsync;
            this.compilationUnitFiles = compilationUnitFiles;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            // ModuleResultDeferral is only built and invoked after computation completes; an
            // exception or cancellation in computation skips it and reaches ctxt.
            return AsyncPrimitives.Bind(ctxt, computation, new ModuleResultDeferral(status, scopePath, moduleId, cacheModuleAgent, cacheFileProvider, moduleFile, compilationUnitTypeUsage, translationsAsync, compilationUnitFiles));
        }
    }

    /// <summary>
    /// Continuation that awaits computation and then builds ParallelUnitScanner. It is the only
    /// step here that receives parser, channelWriter, ct and compilationUnitPaths, in addition to
    /// the module state shared with the later steps.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanWithParsing : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        public ResolvedModule resolution;

        public RequiredModuleStatus status;

        public FilePath scopePath;

        /// <summary>
        /// Function from source file info, the active preprocessor symbols and the compiler
        /// directives to a parsed compilation unit file.
        /// </summary>
        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

        /// <summary>
        /// Writer of pairs of a workspace file and its AlObject list, passed unchanged to
        /// ParallelUnitScanner.
        /// </summary>
        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;

        public CancellationToken ct;

        public Guid moduleId;

        public IPackageCacheModuleAgent cacheModuleAgent;

        public IFileProvider cacheFileProvider;

        public WorkspaceFile moduleFile;

        public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;

        public FSharpList<FilePath> compilationUnitPaths;

        public FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync;

        public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal ModuleScanWithParsing(ResolvedModule resolution, RequiredModuleStatus status, FilePath scopePath, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, CancellationToken ct, Guid moduleId, IPackageCacheModuleAgent cacheModuleAgent, IFileProvider cacheFileProvider, WorkspaceFile moduleFile, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage, FSharpList<FilePath> compilationUnitPaths, FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync, ConcurrentBag<WorkspaceFile> compilationUnitFiles, FSharpAsync<Unit> computation)
        {
            this.resolution = resolution;
            this.status = status;
            this.scopePath = scopePath;
            this.parser = parser;
            this.channelWriter = channelWriter;
            this.ct = ct;
            this.moduleId = moduleId;
            this.cacheModuleAgent = cacheModuleAgent;
            this.cacheFileProvider = cacheFileProvider;
            this.moduleFile = moduleFile;
            this.compilationUnitTypeUsage = compilationUnitTypeUsage;
            this.compilationUnitPaths = compilationUnitPaths;
            this.translationsAsync = translationsAsync;
            this.compilationUnitFiles = compilationUnitFiles;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            // ParallelUnitScanner receives every captured field; reordering these constructor
            // arguments must follow its constructor exactly, since several share types.
            return AsyncPrimitives.Bind(ctxt, computation, new ParallelUnitScanner(resolution, status, scopePath, parser, channelWriter, ct, moduleId, cacheModuleAgent, cacheFileProvider, moduleFile, compilationUnitTypeUsage, compilationUnitPaths, translationsAsync, compilationUnitFiles));
        }
    }

    /// <summary>
    /// Final continuation that completes ctxt with a precomputed ModuleScanResult without awaiting
    /// anything.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanSuccess : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ModuleScanResult value;

        [DebuggerNonUserCode]
        internal ModuleScanSuccess(ModuleScanResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            return AsyncActivation<ModuleScanResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Runs once the cancellation token is known. Because Invoke builds the results array, counter
    /// and semaphore on each call, every run of the returned async gets its own fresh state rather
    /// than sharing it with earlier runs.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanCoordinator : FSharpFunc<CancellationToken, FSharpAsync<ScanResult>>
    {
        /// <summary>
        /// Source of the required module statuses; its day map is read once per run in Invoke.
        /// </summary>
        public DiscoveryResult discovery;

        public IPackageCacheAgent packageCache;

        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

        public CompositeFileProvider compositeFileProvider;

        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;

        public IProgress<LoadProgress> progress;

        public Serilog.ILogger logger;

        [DebuggerNonUserCode]
        internal ModuleScanCoordinator(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, CompositeFileProvider compositeFileProvider, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, Serilog.ILogger logger)
        {
            this.discovery = discovery;
            this.packageCache = packageCache;
            this.parser = parser;
            this.compositeFileProvider = compositeFileProvider;
            this.channelWriter = channelWriter;
            this.progress = progress;
            this.logger = logger;
        }

        public override FSharpAsync<ScanResult> Invoke(CancellationToken ct)
        {
            // Removes the Application entry, turns the map into a key-ordered list of (ModuleRef,
            // status) pairs and keeps only statuses that carry a resolution. Example: a map
            // holding Application, A with a resolution and B without one yields just (statusA,
            // resolutionA), so total is 1. Removing a key that is absent leaves the map unchanged.
            FSharpList<Tuple<RequiredModuleStatus, ResolvedModule>> resolvedModules = ListModule.Choose(ResolvedModuleFilter.Default, MapModule.ToList(discovery.day.requiredModuleStatuses.Remove(ModuleRef.Application)));
            int total = resolvedModules.Length;
            // One slot per resolved module, in the same order as resolvedModules; every slot
            // starts as the type's default value until a step fills it. With no resolved modules
            // the array is empty.
            ModuleScanResult[] scanResults = ArrayModule.ZeroCreate<ModuleScanResult>(total);
            // A single mutable cell passed by reference to every module step, so all of them read
            // and update the same count.
            FSharpRef<int> completedCount = new FSharpRef<int>(0);
            // Initial count of 4: up to four holders can acquire it at once before the next one
            // has to wait.
            SemaphoreSlim moduleScanGate = new SemaphoreSlim(4);
            // Using disposes the semaphore when the ModuleScanGated body ends, whether it
            // succeeds, fails or is cancelled, so every acquire and release of the gate has to
            // happen inside that body.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(moduleScanGate, new ModuleScanGated(discovery, packageCache, parser, compositeFileProvider, channelWriter, progress, logger, ct, resolvedModules, total, scanResults, completedCount));
        }
    }

    /// <summary>
    /// Continuation that first awaits the async yielding the current cancellation token, then
    /// invokes ModuleScanCoordinator with it. The coordinator therefore sees the token of whichever
    /// caller starts the outer async.
    /// </summary>
    [Serializable]
    internal sealed class ScanAwaitCancellationToken : FSharpFunc<AsyncActivation<ScanResult>, AsyncReturn>
    {
        public DiscoveryResult discovery;

        public IPackageCacheAgent packageCache;

        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

        public CompositeFileProvider compositeFileProvider;

        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;

        public IProgress<LoadProgress> progress;

        public Serilog.ILogger logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<CancellationToken> computation;

        [DebuggerNonUserCode]
        internal ScanAwaitCancellationToken(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, CompositeFileProvider compositeFileProvider, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, Serilog.ILogger logger, FSharpAsync<CancellationToken> computation)
        {
            this.discovery = discovery;
            this.packageCache = packageCache;
            this.parser = parser;
            this.compositeFileProvider = compositeFileProvider;
            this.channelWriter = channelWriter;
            this.progress = progress;
            this.logger = logger;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<ScanResult> ctxt)
        {
            // The token from computation is the argument Bind passes to
            // ModuleScanCoordinator.Invoke.
            return AsyncPrimitives.Bind(ctxt, computation, new ModuleScanCoordinator(discovery, packageCache, parser, compositeFileProvider, channelWriter, progress, logger));
        }
    }

    /// <summary>
    /// Maps unit to the whole scan. Calling Invoke only builds the async; no module is touched
    /// until that async is started.
    /// </summary>
    [Serializable]
    internal sealed class ScanAllModulesStarter : FSharpFunc<Unit, FSharpAsync<ScanResult>>
    {
        public DiscoveryResult discovery;

        public IPackageCacheAgent packageCache;

        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

        public CompositeFileProvider compositeFileProvider;

        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;

        public IProgress<LoadProgress> progress;

        public Serilog.ILogger logger;

        [DebuggerNonUserCode]
        internal ScanAllModulesStarter(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, CompositeFileProvider compositeFileProvider, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, Serilog.ILogger logger)
        {
            this.discovery = discovery;
            this.packageCache = packageCache;
            this.parser = parser;
            this.compositeFileProvider = compositeFileProvider;
            this.channelWriter = channelWriter;
            this.progress = progress;
            this.logger = logger;
        }

        public override FSharpAsync<ScanResult> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken is itself an async, so the token is only read when it
            // is bound later, not at this point.
            FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync(new ScanAwaitCancellationToken(discovery, packageCache, parser, compositeFileProvider, channelWriter, progress, logger, cancellationToken));
        }
    }

    /// <summary>
    /// Chooser for List.choose. It keeps a (ModuleRef, status) pair only when the status has a
    /// resolution, returning (status, resolution) and dropping the ModuleRef.
    /// </summary>
    [Serializable]
    internal sealed class ResolvedModuleFilter : FSharpFunc<Tuple<ModuleRef, RequiredModuleStatus>, FSharpOption<Tuple<RequiredModuleStatus, ResolvedModule>>>
    {
        /// <summary>
        /// The filter holds no state, so this one shared instance serves every call.
        /// </summary>
        internal static readonly ResolvedModuleFilter Default = new ResolvedModuleFilter();

        [DebuggerNonUserCode]
        internal ResolvedModuleFilter()
        {
        }

        public override FSharpOption<Tuple<RequiredModuleStatus, ResolvedModule>> Invoke(Tuple<ModuleRef, RequiredModuleStatus> tupledArg)
        {
            RequiredModuleStatus item2 = tupledArg.Item2;
            FSharpValueOption<ResolvedModule> resolved = item2.moduleResolution;
            if (resolved.IsSome)
            {
                return FSharpOption<Tuple<RequiredModuleStatus, ResolvedModule>>.Some(new Tuple<RequiredModuleStatus, ResolvedModule>(item2, resolved.Value));
            }
            // For FSharpOption, null is how None is represented, so List.choose drops this module
            // and it is left out of total.
            return null;
        }
    }

    /// <summary>
    /// Body of the Using block. It receives the run's semaphore and launches the scans of all
    /// resolved modules together.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanGated : FSharpFunc<SemaphoreSlim, FSharpAsync<ScanResult>>
    {
        public DiscoveryResult discovery;

        public IPackageCacheAgent packageCache;

        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

        public CompositeFileProvider compositeFileProvider;

        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;

        public IProgress<LoadProgress> progress;

        public Serilog.ILogger logger;

        public CancellationToken ct;

        public FSharpList<Tuple<RequiredModuleStatus, ResolvedModule>> resolvedModules;

        public int total;

        public ModuleScanResult[] scanResults;

        public FSharpRef<int> completedCount;

        [DebuggerNonUserCode]
        internal ModuleScanGated(DiscoveryResult discovery, IPackageCacheAgent packageCache, FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, CompositeFileProvider compositeFileProvider, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, Serilog.ILogger logger, CancellationToken ct, FSharpList<Tuple<RequiredModuleStatus, ResolvedModule>> resolvedModules, int total, ModuleScanResult[] scanResults, FSharpRef<int> completedCount)
        {
            this.discovery = discovery;
            this.packageCache = packageCache;
            this.parser = parser;
            this.compositeFileProvider = compositeFileProvider;
            this.channelWriter = channelWriter;
            this.progress = progress;
            this.logger = logger;
            this.ct = ct;
            this.resolvedModules = resolvedModules;
            this.total = total;
            this.scanResults = scanResults;
            this.completedCount = completedCount;
        }

        public override FSharpAsync<ScanResult> Invoke(SemaphoreSlim moduleScanGate)
        {
            // ListModule.Indexed pairs each module with its position, e.g. [A; B; C] becomes
            // (0,A), (1,B), (2,C), which lines each step up with a slot of scanResults. Parallel
            // is given null as its degree limit, so it sets no limit of its own, and if any step
            // throws it cancels the others and the failure propagates. Ignore discards the array
            // of unit results.
            FSharpAsync<Unit> fSharpAsync = FSharpAsync.Ignore(FSharpAsync.Parallel(ListModule.Map(new IndexedModuleScanStep(discovery, packageCache, parser, channelWriter, progress, logger, ct, total, scanResults, completedCount, moduleScanGate), ListModule.Indexed(resolvedModules)), null));
            // CompositeProviderBinder receives fSharpAsync together with the same scanResults
            // array, not a copy of it.
            return AsyncPrimitives.MakeAsync(new CompositeProviderBinder(compositeFileProvider, scanResults, fSharpAsync));
        }
    }

    /// <summary>
    /// Wraps computation so that ScanGateRelease, built from the gate, runs as the finally step
    /// whether computation completes, throws or is cancelled.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanReleaseGate : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public SemaphoreSlim moduleScanGate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal ModuleScanReleaseGate(SemaphoreSlim moduleScanGate, FSharpAsync<Unit> computation)
        {
            this.moduleScanGate = moduleScanGate;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryFinally(ctxt, computation, new ScanGateRelease(moduleScanGate));
        }
    }

    [Serializable]
    internal sealed partial class ModuleScanState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// moduleIndex, status and resolution describe a single module, while the other fields hold
        /// the run-wide values that every module step shares: the same writer, progress sink,
        /// logger, results array, gate and counter.
        /// </summary>
        public DiscoveryResult discovery;

        public IPackageCacheAgent packageCache;

        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;

        public IProgress<LoadProgress> progress;

        public Serilog.ILogger logger;

        public CancellationToken Token;

        public int total;

        public ModuleScanResult[] scanResults;

        public SemaphoreSlim moduleScanGate;

        public FSharpRef<int> completedCount;

        public int moduleIndex;

        public RequiredModuleStatus status;

        public ResolvedModule resolution;
    }
}
