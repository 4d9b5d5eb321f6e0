/*
 * Scans one resolved module as a chain of F# async continuation objects, each holding the values
 * it captured and building the next step in its Invoke. ModuleScanStarter decides the manifest
 * type, lists the compilation-unit paths under the scope and starts translation loading as a child
 * computation. TranslationsAwaiter waits for that start and passes the child's result handle to
 * ModuleFileWriter, which sends the module file to the channel. CompilationUnitParallelScan parses
 * up to four compilation units at a time; each parsed file goes into a shared ConcurrentBag and
 * onto the same channel. ModuleScanDeferred hands the collected values to a translations-awaiting
 * step.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using IcedTasks;
namespace Vallavan.Workspace;
public static partial class WorkspaceModuleScanner
{
    internal sealed partial class ToListComputationFunc : FSharpFunc<AsyncActivation<ImmutableArray<TranslationFileMetadata>>, AsyncReturn>
    {
        /// <summary>
        /// Runs `computation`, which yields an F# list of translation metadata, and continues with
        /// the shared ListToArrayFunc instance, whose signature turns that list into an async of
        /// ImmutableArray.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<TranslationFileMetadata>> ctxt)
        {
            // Bind passes the activation's continuation through, so cancellation and exceptions
            // from `computation` reach the caller without being handled here.
            return AsyncPrimitives.Bind<ImmutableArray<TranslationFileMetadata>, FSharpList<TranslationFileMetadata>>(
                ctxt,
                computation,
                (FSharpFunc<FSharpList<TranslationFileMetadata>, FSharpAsync<ImmutableArray<TranslationFileMetadata>>>)ListToArrayFunc.Instance);
        }
    }

    /// <summary>
    /// First step of the scan: it takes Unit, so its work runs only when the returned function is
    /// invoked, not when the object is constructed.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanStarter : FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>
    {
        public ResolvedModule resolution;
        public RequiredModuleStatus status;
        public IFileProvider fileProvider;
        public FilePath scopePath;
        /// <summary>
        /// Parses one compilation unit from its source info, the active preprocessor symbols and
        /// the compiler directives; it is passed unchanged to every later step.
        /// </summary>
        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        /// <summary>
        /// Shared by the module-file write and every compilation-unit write, so one reader sees all
        /// files of this module on a single channel.
        /// </summary>
        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
        public ILogger logger;
        public CancellationToken ct;

        internal ModuleScanStarter(
            ResolvedModule resolution,
            RequiredModuleStatus status,
            IFileProvider fileProvider,
            FilePath scopePath,
            FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
            ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
            ILogger logger,
            CancellationToken ct)
        {
            this.resolution = resolution;
            this.status = status;
            this.fileProvider = fileProvider;
            this.scopePath = scopePath;
            this.parser = parser;
            this.channelWriter = channelWriter;
            this.logger = logger;
            this.ct = ct;
        }

        /// <summary>
        /// Does the synchronous setup first (manifest type, file list, child start), then returns
        /// an async whose first action is to start the translation child.
        /// </summary>
        public override FSharpAsync<ModuleScanResult> Invoke(Unit unitVar)
        {
            Guid moduleId = resolution.definedModule.moduleId;
            // A module path matching the "json" extension pattern gives AppJson; any other path,
            // for example one ending in .xml, gives NavxManifestXml.
            ModuleFileType moduleFileType = resolution.moduleFilePath.Matches(FilePathPattern.HasExtension("json"))
                ? ModuleFileType.AppJson
                : ModuleFileType.NavxManifestXml;
            WorkspaceFile moduleFile = createModuleFile(resolution, moduleFileType, fileProvider);
            // Enumerates recursively down to the bottom of the tree and materialises the result
            // into a list, so the scan later works on a fixed set of paths.
            FSharpList<FilePath> compilationUnitPaths = SeqModule.ToList(
                Typex_IFileProvider.EnumerateFilePaths(fileProvider, scopePath, PathRecursionDepth.Bottom, WorkspaceFilePatterns.CompilationUnitFilePathPattern));
            // A null option is F# None. No matching paths gives None, while even one path, or
            // three, gives Some Source.
            FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage = compilationUnitPaths.Length == 0
                ? null
                : FSharpOption<CompilationUnitTypeUsage>.Some(CompilationUnitTypeUsage.Source);
            // The final false argument and the logger are passed only here; later steps do not
            // receive the logger.
            FSharpAsync<ImmutableArray<TranslationFileMetadata>> loadTranslations = loadTranslationsAsync(moduleId, fileProvider, scopePath, false, logger);
            // StartChild with a null (None) timeout does not start anything yet. Binding the outer
            // async starts translation loading in the background, and the inner async it yields
            // waits for that load. This lets translations load while the files are written and
            // parsed.
            FSharpAsync<FSharpAsync<ImmutableArray<TranslationFileMetadata>>> translationsChild =
                FSharpAsync.StartChild<ImmutableArray<TranslationFileMetadata>>(loadTranslations, (FSharpOption<int>)null);
            // MakeAsync wraps TranslationsAwaiter so that binding the child start happens inside
            // the async run rather than now.
            return AsyncPrimitives.MakeAsync<ModuleScanResult>(
                new TranslationsAwaiter(resolution, status, fileProvider, scopePath, parser, channelWriter, ct, moduleId, moduleFile, compilationUnitPaths, compilationUnitTypeUsage, translationsChild));
        }
    }

    /// <summary>
    /// Continuation that receives the started translation child and begins the module-file write.
    /// </summary>
    [Serializable]
    internal sealed class ModuleFileWriter : FSharpFunc<FSharpAsync<ImmutableArray<TranslationFileMetadata>>, FSharpAsync<ModuleScanResult>>
    {
        public ResolvedModule resolution;
        public RequiredModuleStatus status;
        public IFileProvider fileProvider;
        public FilePath scopePath;
        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
        public CancellationToken ct;
        public Guid moduleId;
        public WorkspaceFile moduleFile;
        public FSharpList<FilePath> compilationUnitPaths;
        public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;

        internal ModuleFileWriter(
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
            FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage)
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
        }

        /// <summary>
        /// translationsAsync is the handle that waits for the background translation load; it is
        /// only carried forward here, not awaited.
        /// </summary>
        public override FSharpAsync<ModuleScanResult> Invoke(FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync)
        {
            // Created once per module scan and shared by reference with later steps. The parallel
            // handlers add to it concurrently, so its order is not the path order.
            ConcurrentBag<WorkspaceFile> compilationUnitFiles = new ConcurrentBag<WorkspaceFile>();
            // WriteAsync is called eagerly, so the module file is handed to the channel when this
            // Invoke runs, before any later step built from ModuleFileWriteStep. It carries an
            // empty object list because a manifest defines no objects. If the channel is bounded
            // and full, the write waits for space.
            ValueTask write = channelWriter.WriteAsync(new Tuple<WorkspaceFile, FSharpList<AlObject>>(moduleFile, FSharpList<AlObject>.Empty), ct);
            // A ValueTask may be consumed only once, so it is turned into a Task before AwaitTask.
            // An exception or cancellation from the write surfaces when this async is awaited.
            FSharpAsync<Unit> writeModuleFile = FSharpAsync.AwaitTask(write.AsTask());
            return AsyncPrimitives.MakeAsync<ModuleScanResult>(
                new ModuleFileWriteStep(resolution, status, fileProvider, scopePath, parser, channelWriter, ct, moduleId, moduleFile, compilationUnitPaths, compilationUnitTypeUsage, translationsAsync, compilationUnitFiles, writeModuleFile));
        }
    }

    /// <summary>
    /// Binds the StartChild computation, which starts translation loading, and feeds its result
    /// handle to a new ModuleFileWriter.
    /// </summary>
    [Serializable]
    internal sealed class TranslationsAwaiter : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        public ResolvedModule resolution;
        public RequiredModuleStatus status;
        public IFileProvider fileProvider;
        public FilePath scopePath;
        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
        public CancellationToken ct;
        public Guid moduleId;
        public WorkspaceFile moduleFile;
        public FSharpList<FilePath> compilationUnitPaths;
        public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
        /// <summary>
        /// The StartChild wrapper from ModuleScanStarter; binding it is what actually starts the
        /// translation child.
        /// </summary>
        public FSharpAsync<FSharpAsync<ImmutableArray<TranslationFileMetadata>>> computation;

        internal TranslationsAwaiter(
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
            FSharpAsync<FSharpAsync<ImmutableArray<TranslationFileMetadata>>> computation)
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
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            // The ModuleFileWriter is built with everything captured so far, so no state is lost
            // between steps.
            return AsyncPrimitives.Bind<ModuleScanResult, FSharpAsync<ImmutableArray<TranslationFileMetadata>>>(
                ctxt,
                computation,
                new ModuleFileWriter(resolution, status, fileProvider, scopePath, parser, channelWriter, ct, moduleId, moduleFile, compilationUnitPaths, compilationUnitTypeUsage));
        }
    }

    /// <summary>
    /// Parses every compilation-unit path in parallel, then hands the collected results to
    /// AwaitComputation.
    /// </summary>
    [Serializable]
    internal sealed class CompilationUnitParallelScan : FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>
    {
        public ResolvedModule resolution;
        public RequiredModuleStatus status;
        public IFileProvider fileProvider;
        public FilePath scopePath;
        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
        public CancellationToken ct;
        public Guid moduleId;
        public WorkspaceFile moduleFile;
        public FSharpList<FilePath> compilationUnitPaths;
        public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
        public FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync;
        /// <summary>
        /// The same bag that ModuleFileWriter created, so files added by the handlers are visible
        /// to the steps that follow.
        /// </summary>
        public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

        internal CompilationUnitParallelScan(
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
            ConcurrentBag<WorkspaceFile> compilationUnitFiles)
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
        }

        public override FSharpAsync<ModuleScanResult> Invoke(Unit unitVar)
        {
            // Parallel.ForEachAsync uses this token, and each handler also gets a token that is
            // cancelled with it. Cancellation stops new paths from starting and ends the loop with
            // an OperationCanceledException.
            ParallelOptions options = new ParallelOptions();
            // At most four files are parsed and written at once. With 10 paths, six wait until a
            // slot frees.
            options.MaxDegreeOfParallelism = 4;
            options.CancellationToken = ct;
            // One handler instance serves all paths, so its fields are read concurrently and must
            // not be changed per file.
            CompilationUnitFileHandler handler = new CompilationUnitFileHandler(resolution, fileProvider, parser, channelWriter, moduleId, compilationUnitFiles);
            // ForEachAsync starts when called, not when `scan` is awaited. If any handler throws,
            // the loop stops starting new paths and the exception surfaces through the awaited
            // task.
            FSharpAsync<Unit> scan = FSharpAsync.AwaitTask(
                Parallel.ForEachAsync<FilePath>(compilationUnitPaths, options, new Func<FilePath, CancellationToken, ValueTask>(handler.Invoke)));
            // AwaitComputation receives `scan` together with the bag and the translation handle.
            // It does not receive the parser, channel or resolution.
            return AsyncPrimitives.MakeAsync<ModuleScanResult>(
                new AwaitComputation(status, fileProvider, scopePath, moduleId, moduleFile, compilationUnitTypeUsage, translationsAsync, compilationUnitFiles, scan));
        }
    }

    /// <summary>
    /// Per-file worker for Parallel.ForEachAsync. It runs concurrently on up to four paths, so its
    /// only mutable target is the thread-safe bag.
    /// </summary>
    [Serializable]
    internal sealed class CompilationUnitFileHandler
    {
        public ResolvedModule resolution;
        public IFileProvider fileProvider;
        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        public ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter;
        public Guid moduleId;
        /// <summary>
        /// The shared result bag. ConcurrentBag.Add is safe to call from the parallel handlers.
        /// </summary>
        public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

        public CompilationUnitFileHandler(
            ResolvedModule resolution,
            IFileProvider fileProvider,
            FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
            ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
            Guid moduleId,
            ConcurrentBag<WorkspaceFile> compilationUnitFiles)
        {
            this.resolution = resolution;
            this.fileProvider = fileProvider;
            this.parser = parser;
            this.channelWriter = channelWriter;
            this.moduleId = moduleId;
            this.compilationUnitFiles = compilationUnitFiles;
        }

        /// <summary>
        /// Gets its result by parsing the file, recording it in the bag and sending it to the
        /// channel, in that order. If the parse fails, nothing is recorded or sent for that path.
        /// </summary>
        internal async ValueTask Invoke(FilePath path, CancellationToken ct)
        {
            // The module's preprocessor defines are passed for every file, so all compilation
            // units of one module are parsed with the same symbols.
            Tuple<WorkspaceFile, FSharpList<AlObject>> parsed =
                await parseCompilationUnitAsync(parser, fileProvider, moduleId, resolution.definedModule.preprocessorDefines, path).Invoke(ct);
            WorkspaceFile file = parsed.Item1;
            FSharpList<AlObject> objects = parsed.Item2;
            // The file is added to the bag before the channel write. If the write is cancelled,
            // the bag still lists the file even though no reader received it.
            compilationUnitFiles.Add(file);
            // Uses the loop's token, so a bounded, full channel slows parsing down, and
            // cancellation ends the wait.
            await channelWriter.WriteAsync(new Tuple<WorkspaceFile, FSharpList<AlObject>>(file, objects), ct);
        }
    }

    /// <summary>
    /// Step taken after the compilation units are handled. It needs no parser or channel, only the
    /// values needed to assemble the result.
    /// </summary>
    [Serializable]
    internal sealed class ModuleScanDeferred : FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>
    {
        public RequiredModuleStatus status;
        public IFileProvider fileProvider;
        public FilePath scopePath;
        public Guid moduleId;
        public WorkspaceFile moduleFile;
        public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
        public FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync;
        public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

        internal ModuleScanDeferred(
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
        /// Defers the work into AwaitTranslations so the translation handle is awaited only when
        /// the returned async runs.
        /// </summary>
        public override FSharpAsync<ModuleScanResult> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<ModuleScanResult>(
                new AwaitTranslations(status, fileProvider, scopePath, moduleId, moduleFile, compilationUnitTypeUsage, translationsAsync, compilationUnitFiles));
        }
    }
}
