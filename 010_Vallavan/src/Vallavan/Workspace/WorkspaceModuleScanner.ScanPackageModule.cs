/*
 * Scans a required module that arrives as a package: the package file goes to a package cache, the
 * scan waits for the cache's module agent and its commit, then describes the extracted manifest,
 * lists compilation unit files through the cache and finally assembles a ModuleScanResult. Each
 * class is one step of an F# async workflow; it holds captured values as fields, and its Invoke
 * either binds an awaited async to the next step's class or builds the next async directly.
 * Control runs ScanPackageModuleStarter, ResolvePackageAgent, AwaitPackageAgent,
 * AwaitPackageCommit, BuildPackageManifest, then CompilationUnitsBindStep, while
 * ModuleFileWriteStep and AwaitComputation each await a unit computation before handing off, and
 * AwaitTranslations leads to BuildScanResult and ReturnScanResult. Values pass from step to step
 * through constructors, and one ConcurrentBag of compilation unit files is the shared mutable
 * collection carried through to the end.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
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
        /// <summary>
        /// Final building step: given the translation metadata, it packs every captured module
        /// value into a ModuleScanResult and returns it as an async that completes at once.
        /// </summary>
        [Serializable]
        internal sealed class BuildScanResult : FSharpFunc<ImmutableArray<TranslationFileMetadata>, FSharpAsync<ModuleScanResult>>
        {
            /// <summary>
            /// Status of the required module, copied unchanged into the result.
            /// </summary>
            public RequiredModuleStatus status;
            public IFileProvider fileProvider;
            public FilePath scopePath;
            public Guid moduleId;
            public WorkspaceFile moduleFile;
            public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
            /// <summary>
            /// Bag of compilation unit files, read once in Invoke; a file added after that read
            /// does not appear in the result.
            /// </summary>
            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

            /// <summary>
            /// Only stores the captured values; no work runs until Invoke.
            /// </summary>
            internal BuildScanResult(
                RequiredModuleStatus status,
                IFileProvider fileProvider,
                FilePath scopePath,
                Guid moduleId,
                WorkspaceFile moduleFile,
                FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
                ConcurrentBag<WorkspaceFile> compilationUnitFiles)
            {
                // The fields are public and are assigned only here; none of the Invoke methods
                // below reassigns them.
                this.status = status;
                this.fileProvider = fileProvider;
                this.scopePath = scopePath;
                this.moduleId = moduleId;
                this.moduleFile = moduleFile;
                this.compilationUnitTypeUsage = compilationUnitTypeUsage;
                this.compilationUnitFiles = compilationUnitFiles;
            }

            /// <summary>
            /// Runs when translationsAsync, awaited by AwaitTranslations, completes; the
            /// translations array passes into the result as given, empty arrays included.
            /// </summary>
            public override FSharpAsync<ModuleScanResult> Invoke(ImmutableArray<TranslationFileMetadata> translations)
            {
                // The module file is placed at the head, so it is always the first element; the
                // compilation unit files follow in the order the bag's snapshot enumerates them,
                // which ConcurrentBag does not define, so a bag holding files A and B can give
                // module, B, A or module, A, B.
                var workspaceFiles = FSharpList<WorkspaceFile>.Cons(moduleFile, SeqModule.ToList(compilationUnitFiles));
                var result = new ModuleScanResult(
                    moduleId,
                    status,
                    workspaceFiles,
                    fileProvider,
                    scopePath,
                    translations,
                    compilationUnitTypeUsage,
                    null);
                // Wrapping the finished value in ReturnScanResult keeps it within the async
                // protocol, so the caller's activation receives it through its success
                // continuation.
                return AsyncPrimitives.MakeAsync<ModuleScanResult>(new ReturnScanResult(result));
            }
        }

        /// <summary>
        /// Step that awaits the translation metadata and passes the array to BuildScanResult; it
        /// carries every value BuildScanResult needs except the translations themselves.
        /// </summary>
        [Serializable]
        internal sealed class AwaitTranslations : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
        {
            public RequiredModuleStatus status;
            public IFileProvider fileProvider;
            public FilePath scopePath;
            public Guid moduleId;
            public WorkspaceFile moduleFile;
            public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
            /// <summary>
            /// Awaited in Invoke; its result becomes BuildScanResult's only argument.
            /// </summary>
            public FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync;
            /// <summary>
            /// A reference to the one shared bag, so BuildScanResult reads the same instance that
            /// earlier steps held.
            /// </summary>
            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

            internal AwaitTranslations(
                RequiredModuleStatus status,
                IFileProvider fileProvider,
                FilePath scopePath,
                Guid moduleId,
                WorkspaceFile moduleFile,
                FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
                FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync,
                ConcurrentBag<WorkspaceFile> compilationUnitFiles)
            {
                this.status = status;
                this.fileProvider = fileProvider;
                this.scopePath = scopePath;
                this.moduleId = moduleId;
                this.moduleFile = moduleFile;
                this.compilationUnitTypeUsage = compilationUnitTypeUsage;
                this.translationsAsync = translationsAsync;
                this.compilationUnitFiles = compilationUnitFiles;
            }

            /// <summary>
            /// Bind runs translationsAsync under the same activation, so its cancellation and
            /// exception paths apply; on success the array flows into a new BuildScanResult built
            /// from this step's fields.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
            {
                return AsyncPrimitives.Bind<ModuleScanResult, ImmutableArray<TranslationFileMetadata>>(
                    ctxt,
                    translationsAsync,
                    new BuildScanResult(status, fileProvider, scopePath, moduleId, moduleFile, compilationUnitTypeUsage, compilationUnitFiles));
            }
        }

        /// <summary>
        /// Step that waits for a unit computation only for its completion, then continues with
        /// ModuleScanDeferred, which receives every captured value with translationsAsync still not
        /// awaited.
        /// </summary>
        [Serializable]
        internal sealed class AwaitComputation : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
        {
            public RequiredModuleStatus status;
            public IFileProvider fileProvider;
            public FilePath scopePath;
            public Guid moduleId;
            public WorkspaceFile moduleFile;
            public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
            public FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync;
            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;
            /// <summary>
            /// Awaited only for completion; its unit result carries no data.
            /// </summary>
            public FSharpAsync<Unit> computation;

            internal AwaitComputation(
                RequiredModuleStatus status,
                IFileProvider fileProvider,
                FilePath scopePath,
                Guid moduleId,
                WorkspaceFile moduleFile,
                FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
                FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync,
                ConcurrentBag<WorkspaceFile> compilationUnitFiles,
                FSharpAsync<Unit> computation)
            {
                this.status = status;
                this.fileProvider = fileProvider;
                this.scopePath = scopePath;
                this.moduleId = moduleId;
                this.moduleFile = moduleFile;
                this.compilationUnitTypeUsage = compilationUnitTypeUsage;
                this.translationsAsync = translationsAsync;
                this.compilationUnitFiles = compilationUnitFiles;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
            {
                // If computation fails or is canceled, Bind routes that through ctxt and
                // ModuleScanDeferred is never created.
                return AsyncPrimitives.Bind<ModuleScanResult, Unit>(
                    ctxt,
                    computation,
                    new ModuleScanDeferred(status, fileProvider, scopePath, moduleId, moduleFile, compilationUnitTypeUsage, translationsAsync, compilationUnitFiles));
            }
        }

        /// <summary>
        /// Step that awaits a unit computation and then continues with CompilationUnitParallelScan,
        /// passing on the parser, channel writer, token and compilation unit paths along with the
        /// module state.
        /// </summary>
        [Serializable]
        internal sealed class ModuleFileWriteStep : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
        {
            public ResolvedModule resolution;
            public RequiredModuleStatus status;
            public IFileProvider fileProvider;
            public FilePath scopePath;
            /// <summary>
            /// Parser that maps source file info, a set of preprocessor symbols and a list of
            /// compiler directives to a parsed compilation unit file; this step only carries it
            /// forward.
            /// </summary>
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            /// <summary>
            /// Channel for workspace files paired with their AL object lists; carried forward, not
            /// written here.
            /// </summary>
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public CancellationToken ct;
            public Guid moduleId;
            public WorkspaceFile moduleFile;
            /// <summary>
            /// Paths handed to CompilationUnitParallelScan; an empty list is passed on as is.
            /// </summary>
            public FSharpList<FilePath> compilationUnitPaths;
            public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
            public FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync;
            /// <summary>
            /// Passed by reference, so this step, the scan that follows it and BuildScanResult all
            /// share one bag instance.
            /// </summary>
            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;
            public FSharpAsync<Unit> computation;

            /// <summary>
            /// Stores the captured values only; ct is copied as a struct, but it still observes the
            /// same cancellation source.
            /// </summary>
            internal ModuleFileWriteStep(
                ResolvedModule resolution,
                RequiredModuleStatus status,
                IFileProvider fileProvider,
                FilePath scopePath,
                FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
                ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
                CancellationToken ct,
                Guid moduleId,
                WorkspaceFile moduleFile,
                FSharpList<FilePath> compilationUnitPaths,
                FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
                FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync,
                ConcurrentBag<WorkspaceFile> compilationUnitFiles,
                FSharpAsync<Unit> computation)
            {
                this.resolution = resolution;
                this.status = status;
                this.fileProvider = fileProvider;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.ct = ct;
                this.moduleId = moduleId;
                this.moduleFile = moduleFile;
                this.compilationUnitPaths = compilationUnitPaths;
                this.compilationUnitTypeUsage = compilationUnitTypeUsage;
                this.translationsAsync = translationsAsync;
                this.compilationUnitFiles = compilationUnitFiles;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
            {
                // CompilationUnitParallelScan is created only after computation has completed
                // successfully, so anything that scan relies on from computation is already done.
                return AsyncPrimitives.Bind<ModuleScanResult, Unit>(
                    ctxt,
                    computation,
                    new CompilationUnitParallelScan(resolution, status, fileProvider, scopePath, parser, channelWriter, ct, moduleId, moduleFile, compilationUnitPaths, compilationUnitTypeUsage, translationsAsync, compilationUnitFiles));
            }
        }

        /// <summary>
        /// Terminal step that completes the activation with an already built ModuleScanResult.
        /// </summary>
        [Serializable]
        internal sealed class ReturnScanResult : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
        {
            public ModuleScanResult value;

            internal ReturnScanResult(ModuleScanResult value)
            {
                this.value = value;
            }

            /// <summary>
            /// Invoked by the async machinery with the caller's activation; it performs no awaiting
            /// of its own.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
            {
                // Success passes value to the activation's success continuation, ending this
                // workflow.
                return AsyncActivation<ModuleScanResult>.Success(ctxt, value);
            }
        }

        [Serializable]
        internal sealed partial class ScanPackageModuleStarter : FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>
        {
            /// <summary>
            /// Entry step: a function from unit to the async that performs the package scan. Its
            /// fields are the inputs that later steps copy forward; the resolution supplies the
            /// module id, package path, defined module and signature.
            /// </summary>
            public ResolvedModule resolution;
            public RequiredModuleStatus status;
            /// <summary>
            /// Cache that maps the package to a module agent and later supplies the file provider
            /// used to read extracted files.
            /// </summary>
            public IPackageCacheAgent packageCache;
            /// <summary>
            /// Used only to read the package file itself; extracted contents are read through the
            /// cache's provider in BuildPackageManifest.
            /// </summary>
            public IFileProvider workspaceFileProvider;
            public FilePath scopePath;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            /// <summary>
            /// Passed forward until BuildPackageManifest hands it to the compilation unit listing.
            /// </summary>
            public ILogger logger;
            /// <summary>
            /// Carried to each step; AwaitPackageAgent uses it to bound the wait for the package
            /// commit.
            /// </summary>
            public CancellationToken ct;

            /// <summary>
            /// Stores the inputs; the cache is not contacted until Invoke.
            /// </summary>
            internal ScanPackageModuleStarter(
                ResolvedModule resolution,
                RequiredModuleStatus status,
                IPackageCacheAgent packageCache,
                IFileProvider workspaceFileProvider,
                FilePath scopePath,
                FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
                ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
                ILogger logger,
                CancellationToken ct)
            {
                this.resolution = resolution;
                this.status = status;
                this.packageCache = packageCache;
                this.workspaceFileProvider = workspaceFileProvider;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.logger = logger;
                this.ct = ct;
            }

            /// <summary>
            /// Each call builds a new chain of step objects, so one starter can produce independent
            /// scan workflows.
            /// </summary>
            public override FSharpAsync<ModuleScanResult> Invoke(Unit _)
            {
                // The package file is read from the workspace and handed to the cache, which
                // returns (or starts) the agent that extracts and commits it.
                Guid moduleId = resolution.definedModule.moduleGuid;
                // The package path comes from the resolution and is read through the workspace
                // provider, not the cache.
                IFileAccessor package = new FileProviderFileAccessor(workspaceFileProvider, resolution.moduleFilePath);
                // The defined module is passed wrapped in Some together with the resolution's
                // signature.
                FSharpAsync<IPackageCacheModuleAgent> agentAsync = packageCache.GetOrAddAsync(package, FSharpOption<Module>.Some(resolution.definedModule), resolution.Signature);
                // agentAsync is handed to ResolvePackageAgent without being awaited here; moduleId
                // is read once and carried forward.
                return AsyncPrimitives.MakeAsync<ModuleScanResult>(
                    new ResolvePackageAgent(resolution, status, packageCache, scopePath, parser, channelWriter, logger, ct, moduleId, agentAsync));
            }
        }

        /// <summary>
        /// Continuation that receives the resolved module agent, turns its completion task into an
        /// async, and hands that to AwaitPackageCommit.
        /// </summary>
        [Serializable]
        internal sealed class AwaitPackageAgent : FSharpFunc<IPackageCacheModuleAgent, FSharpAsync<ModuleScanResult>>
        {
            public ResolvedModule resolution;
            public RequiredModuleStatus status;
            public IPackageCacheAgent packageCache;
            public FilePath scopePath;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public ILogger logger;
            public CancellationToken ct;
            public Guid moduleId;

            internal AwaitPackageAgent(
                ResolvedModule resolution,
                RequiredModuleStatus status,
                IPackageCacheAgent packageCache,
                FilePath scopePath,
                FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
                ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
                ILogger logger,
                CancellationToken ct,
                Guid moduleId)
            {
                this.resolution = resolution;
                this.status = status;
                this.packageCache = packageCache;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.logger = logger;
                this.ct = ct;
                this.moduleId = moduleId;
            }

            /// <summary>
            /// Runs once the agent is available; the agent object is kept because
            /// BuildPackageManifest later needs its LocalPath.
            /// </summary>
            public override FSharpAsync<ModuleScanResult> Invoke(IPackageCacheModuleAgent packageAgent)
            {
                // WaitAsync(ct) lets cancellation end this wait early without canceling the
                // agent's own Completion task; AwaitTask turns a faulted or canceled wait into an
                // exception on the async path.
                var commitAsync = FSharpAsync.AwaitTask(packageAgent.Completion.WaitAsync(ct));
                // AwaitPackageCommit binds commitAsync, so the manifest is built only after the
                // agent has completed.
                return AsyncPrimitives.MakeAsync<ModuleScanResult>(
                    new AwaitPackageCommit(resolution, status, packageCache, scopePath, parser, channelWriter, logger, ct, moduleId, packageAgent, commitAsync));
            }
        }

        /// <summary>
        /// Continuation run after the package commit: it builds the manifest module file from the
        /// cached package and starts listing its compilation unit files.
        /// </summary>
        [Serializable]
        internal sealed class BuildPackageManifest : FSharpFunc<PackageCommit, FSharpAsync<ModuleScanResult>>
        {
            public ResolvedModule resolution;
            public RequiredModuleStatus status;
            public IPackageCacheAgent packageCache;
            public FilePath scopePath;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public ILogger logger;
            public CancellationToken ct;
            public Guid moduleId;
            public IPackageCacheModuleAgent packageAgent;

            internal BuildPackageManifest(
                ResolvedModule resolution,
                RequiredModuleStatus status,
                IPackageCacheAgent packageCache,
                FilePath scopePath,
                FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
                ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
                ILogger logger,
                CancellationToken ct,
                Guid moduleId,
                IPackageCacheModuleAgent packageAgent)
            {
                this.resolution = resolution;
                this.status = status;
                this.packageCache = packageCache;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.logger = logger;
                this.ct = ct;
                this.moduleId = moduleId;
                this.packageAgent = packageAgent;
            }

            /// <summary>
            /// The commit value itself is not read here; reaching this method means the agent's
            /// completion succeeded.
            /// </summary>
            public override FSharpAsync<ModuleScanResult> Invoke(PackageCommit commit)
            {
                // Reads from here on go through the cache's provider wrapped with scopePath, not
                // through the workspace provider.
                IFileProvider cacheFileProvider = new PathRestrictedFileProvider(packageCache.FileProvider, scopePath);
                // The manifest sits at a fixed file name directly under the agent's local path,
                // that is LocalPath/NavxManifest.xml.
                var manifestPath = packageAgent.LocalPath.Combine(new[] { "NavxManifest.xml" });
                // The stamp is taken through the restricted cache provider, so it identifies the
                // cached copy of the manifest.
                var moduleFileUri = Typex_IFileProvider.FileStampFor(cacheFileProvider, manifestPath);
                // The module is recorded as Ok with the already resolved definedModule rather than
                // read back from the manifest, and the last argument is left null.
                var moduleFile = WorkspaceFile.NewModuleFile(new ModuleFile(moduleFileUri, ModuleFileType.NavxManifestXml, FSharpResult<Module, Exception>.NewOk(resolution.definedModule), null));
                // Listing begins here and is awaited by CompilationUnitsBindStep; the scanner's
                // name is passed along with the logger.
                var listTask = PackageCache.listCompilationUnitFilesAsync(cacheFileProvider, packageAgent.LocalPath, nameof(WorkspaceModuleScanner), logger);
                return AsyncPrimitives.MakeAsync<ModuleScanResult>(
                    new CompilationUnitsBindStep(resolution, status, scopePath, parser, channelWriter, logger, ct, moduleId, packageAgent, cacheFileProvider, moduleFile, listTask));
            }
        }

        /// <summary>
        /// Step that awaits the package commit async and continues with BuildPackageManifest.
        /// </summary>
        [Serializable]
        internal sealed class AwaitPackageCommit : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
        {
            public ResolvedModule resolution;
            public RequiredModuleStatus status;
            public IPackageCacheAgent packageCache;
            public FilePath scopePath;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public ILogger logger;
            public CancellationToken ct;
            public Guid moduleId;
            public IPackageCacheModuleAgent packageAgent;
            /// <summary>
            /// The async made from the agent's completion task with a cancellable wait.
            /// </summary>
            public FSharpAsync<PackageCommit> computation;

            internal AwaitPackageCommit(
                ResolvedModule resolution,
                RequiredModuleStatus status,
                IPackageCacheAgent packageCache,
                FilePath scopePath,
                FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
                ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
                ILogger logger,
                CancellationToken ct,
                Guid moduleId,
                IPackageCacheModuleAgent packageAgent,
                FSharpAsync<PackageCommit> computation)
            {
                this.resolution = resolution;
                this.status = status;
                this.packageCache = packageCache;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.logger = logger;
                this.ct = ct;
                this.moduleId = moduleId;
                this.packageAgent = packageAgent;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
            {
                // A failed or canceled wait surfaces through ctxt, and BuildPackageManifest never
                // runs.
                return AsyncPrimitives.Bind<ModuleScanResult, PackageCommit>(
                    ctxt,
                    computation,
                    new BuildPackageManifest(resolution, status, packageCache, scopePath, parser, channelWriter, logger, ct, moduleId, packageAgent));
            }
        }

        /// <summary>
        /// First awaited step of the chain: binds the async that yields the module agent and
        /// continues with AwaitPackageAgent.
        /// </summary>
        [Serializable]
        internal sealed class ResolvePackageAgent : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
        {
            public ResolvedModule resolution;
            public RequiredModuleStatus status;
            public IPackageCacheAgent packageCache;
            public FilePath scopePath;
            public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
            public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
            public ILogger logger;
            public CancellationToken ct;
            public Guid moduleId;
            /// <summary>
            /// The agentAsync from ScanPackageModuleStarter; it is first awaited here.
            /// </summary>
            public FSharpAsync<IPackageCacheModuleAgent> computation;

            internal ResolvePackageAgent(
                ResolvedModule resolution,
                RequiredModuleStatus status,
                IPackageCacheAgent packageCache,
                FilePath scopePath,
                FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
                ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
                ILogger logger,
                CancellationToken ct,
                Guid moduleId,
                FSharpAsync<IPackageCacheModuleAgent> computation)
            {
                this.resolution = resolution;
                this.status = status;
                this.packageCache = packageCache;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.logger = logger;
                this.ct = ct;
                this.moduleId = moduleId;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
            {
                // Bind runs computation under ctxt and then invokes AwaitPackageAgent with the
                // agent; an exception from the cache skips every later step.
                return AsyncPrimitives.Bind<ModuleScanResult, IPackageCacheModuleAgent>(
                    ctxt,
                    computation,
                    new AwaitPackageAgent(resolution, status, packageCache, scopePath, parser, channelWriter, logger, ct, moduleId));
            }
        }
    }
}
