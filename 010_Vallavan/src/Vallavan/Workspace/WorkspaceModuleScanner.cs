/*
 * Scans the modules found by discovery, turning each module and its source files into workspace
 * file records and loading its translation metadata. Every async entry point wraps a starter
 * object in Delay, so no work begins until the returned async is run, and each run gets a fresh
 * starter. The parser, the channel writer and the logger are handed unchanged to those starters.
 * Single files are parsed with cancellation checks, paired with the AL object bodies the parser
 * collects. Translation metadata comes back from an async sequence as a list and is finished as an
 * immutable array by the small FSharpFunc classes below.
 */
using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Workspace;

using ParsedFile = FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile>;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class WorkspaceModuleScanner
{
    internal const int MaxParseParallelism = 4;

    internal const int MaxModuleScanParallelism = 4;

    /// <summary>Creates a ModuleFile from a resolved module.</summary>
    /// <param name="resolution">The resolved module.</param>
    /// <param name="fileType">The module file type.</param>
    /// <param name="fileProvider">File provider for computing stamps.</param>
    internal static WorkspaceFile createModuleFile(ResolvedModule resolution, ModuleFileType fileType, IFileProvider fileProvider)
    {
        // The stamp is computed from the resolved module's file through the given provider, not
        // from the module data itself.
        var stamp = Typex_IFileProvider.ComputeStamp(fileProvider, resolution.File);
        var fileDef = fileType;
        // The module arrives already parsed inside the resolution, so it is wrapped as a
        // successful result and this path never records an error.
        var parsed = FSharpResult<Module, Exception>.NewOk(resolution.Module);
        var discoveryOpt = resolution.Discovery;
        // Provenance is only available when discovery information exists; otherwise the F# None
        // (null) is stored.
        FSharpOption<ModuleProvenance> provenance = discoveryOpt != null ? discoveryOpt.Value.Provenance : null;
        return WorkspaceFile.NewModuleFile(new ModuleFile(stamp, fileDef, parsed, provenance));
    }

    /// <summary>
    /// Parses a single compilation unit file, checking for cancellation before the file is read and before it is parsed.
    /// </summary>
    internal static FSharpFunc<CancellationToken, Task<Tuple<WorkspaceFile, FSharpList<AlObject>>>> parseCompilationUnitAsync(
        ParsedFile parser,
        IFileProvider fileProvider,
        Guid moduleId,
        FSharpSet<PreprocessorSymbol> preprocessorSymbols,
        FilePath filePath) =>
        FuncConvert.FromFunc<CancellationToken, Task<Tuple<WorkspaceFile, FSharpList<AlObject>>>>(async ct =>
        {
            // Stops before any file access if cancellation was requested before the function ran.
            ct.ThrowIfCancellationRequested();
            var sourceFile = Typex_IFileProvider.CreateSourceFileInfoAsync(fileProvider, filePath, moduleId, FSharpOption<bool>.Some(true));
            // The source-file async is cold, so this second check runs before it is actually
            // started.
            ct.ThrowIfCancellationRequested();
            // The token is passed into the started task as well, so reading the file can itself
            // observe cancellation.
            var src = await FSharpAsync.StartImmediateAsTask(sourceFile, FSharpOption<CancellationToken>.Some(ct));
            return ParseSourceAndCollect(parser, preprocessorSymbols, ct, src);
        });

    /// <summary>Loads translation file metadata from the module's Translations folder.</summary>
    internal static FSharpAsync<ImmutableArray<TranslationFileMetadata>> loadTranslationsAsync(
        Guid moduleId,
        IFileProvider fileProvider,
        FilePath scopePath,
        bool isPackageCache,
        ILogger logger) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<ImmutableArray<TranslationFileMetadata>>>(_ =>
    {
        // Picks the location kind from whether the scope is the package cache or the workspace.
        var location = isPackageCache
            ? WorkspaceTranslationScanner.LocationKind.PackageCache
            : WorkspaceTranslationScanner.LocationKind.Workspace;
        // Translations are looked for only in the Translations folder directly under the scope
        // path.
        var translationsDir = scopePath.Combine(new[] { "Translations" });

        // Loads only metadata, uses the index file and accepts all languages in both language
        // filters; the sequence is collected into an F# list asynchronously.
        var translations = AsyncSeq.toListAsync(
            WorkspaceTranslationScanner.loadTranslationFilesAsync(
                moduleId,
                fileProvider,
                translationsDir,
                WorkspaceTranslationScanner.LoadKind.Metadata,
                location,
                WorkspaceTranslationScanner.IndexFileMode.Use,
                AcceptedLanguages.All,
                AcceptedLanguages.All,
                null,
                logger));

        // The collected list computation is held by ToListComputationFunc, and the async built
        // from it is what the caller receives.
        return AsyncPrimitives.MakeAsync(new ToListComputationFunc(translations));
    }));

    /// <summary>
    /// The starter captures every argument, so the token given here is fixed at creation, not taken
    /// from the async run.
    /// </summary>
    internal static FSharpAsync<ModuleScanResult> scanWorkspaceModuleAsync(
        ResolvedModule resolution,
        RequiredModuleStatus status,
        IFileProvider fileProvider,
        FilePath scopePath,
        ParsedFile parser,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
        ILogger logger,
        CancellationToken ct) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ModuleScanResult>(
            new ModuleScanStarter(resolution, status, fileProvider, scopePath, parser, channelWriter, logger, ct));

    /// <summary>
    /// Takes both the package cache agent and the workspace file provider, unlike the
    /// package-cache-only scan below.
    /// </summary>
    internal static FSharpAsync<ModuleScanResult> scanPackageModuleAsync(
        ResolvedModule resolution,
        RequiredModuleStatus status,
        IPackageCacheAgent packageCache,
        IFileProvider workspaceFileProvider,
        FilePath scopePath,
        ParsedFile parser,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
        ILogger logger,
        CancellationToken ct) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ModuleScanResult>(
            new ScanPackageModuleStarter(resolution, status, packageCache, workspaceFileProvider, scopePath, parser, channelWriter, logger, ct));

    /// <summary>
    /// No file provider is taken here; file access for this path goes through the package cache
    /// agent.
    /// </summary>
    internal static FSharpAsync<ModuleScanResult> scanPackageCacheModuleAsync(
        ResolvedModule resolution,
        RequiredModuleStatus status,
        IPackageCacheAgent packageCache,
        FilePath scopePath,
        ParsedFile parser,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
        ILogger logger,
        CancellationToken ct) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ModuleScanResult>(
            new PrepareModuleScan(resolution, status, packageCache, scopePath, parser, channelWriter, logger, ct));

    /// <summary>
    /// The progress reporter and the composite file provider are captured for the whole scan of
    /// every discovered module.
    /// </summary>
    public static FSharpAsync<ScanResult> scanAllModulesAsync(
        DiscoveryResult discovery,
        IPackageCacheAgent packageCache,
        ParsedFile parser,
        CompositeFileProvider compositeFileProvider,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
        IProgress<LoadProgress> progress,
        ILogger logger) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ScanResult>(
            new ScanAllModulesStarter(discovery, packageCache, parser, compositeFileProvider, channelWriter, progress, logger));

    /// <summary>
    /// Returns a count of module files as an int, using the same discovery result and package cache
    /// as the scan.
    /// </summary>
    public static FSharpAsync<int> countAllModuleFilesAsync(
        DiscoveryResult discovery,
        IPackageCacheAgent packageCache,
        ILogger logger) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>(new CountAsyncWithToken(discovery, packageCache, logger));

    /// <summary>
    /// Parses a file that has already been read and pairs the compilation-unit record with the
    /// parsed bodies.
    /// </summary>
    internal static Tuple<WorkspaceFile, FSharpList<AlObject>> ParseSourceAndCollect(ParsedFile parser, FSharpSet<PreprocessorSymbol> preprocessorSymbols, CancellationToken ct, SourceFileInfo src)
    {
        // Checked again because the read may have finished after cancellation was requested.
        ct.ThrowIfCancellationRequested();
        // Parsing always starts with an empty compiler directive list; only the preprocessor
        // symbols vary.
        var parsed = parser.Invoke(Tuple.Create(src, preprocessorSymbols, FSharpList<CompilerDirective>.Empty));
        return Tuple.Create(WorkspaceFile.NewCompilationUnitFile(parsed.compilationUnit), parsed.bodies);
    }

    /// <summary>
    /// The results array, the semaphore gate, the shared completion counter and total are common to
    /// all module scans of one run, while moduleIndex, status and resolution identify this one
    /// module.
    /// </summary>
    internal static FSharpAsync<Unit> ScanModuleWithProgress(DiscoveryResult discovery, IPackageCacheAgent packageCache, ParsedFile parser, ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter, IProgress<LoadProgress> progress, ILogger logger, CancellationToken ct, int total, ModuleScanResult[] scanResults, SemaphoreSlim moduleScanGate, FSharpRef<int> completedCount, int moduleIndex, RequiredModuleStatus status, ResolvedModule resolution) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new ModuleGateAcquire(discovery, packageCache, parser, channelWriter, progress, logger, ct, total, scanResults, moduleScanGate, completedCount, moduleIndex, status, resolution));

    /// <summary>
    /// Counts files for a single package cache module through its agent.
    /// </summary>
    internal static FSharpAsync<int> CountPackageCacheModules(ILogger logger, IPackageCacheModuleAgent agent) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>(new CountModuleFilesAsync(logger, agent));

    [Serializable]
    internal sealed class ListToArrayFunc : FSharpFunc<FSharpList<TranslationFileMetadata>, FSharpAsync<ImmutableArray<TranslationFileMetadata>>>
    {
        /// <summary>
        /// The function holds no state, so one shared instance is enough.
        /// </summary>
        internal static readonly ListToArrayFunc Instance = new ListToArrayFunc();

        internal ListToArrayFunc()
        {
        }

        public override FSharpAsync<ImmutableArray<TranslationFileMetadata>> Invoke(FSharpList<TranslationFileMetadata> list)
        {
            // Copies the list into an array in the same order; an empty list gives an empty array.
            var translations = ImmutableArray.CreateRange<TranslationFileMetadata>(list);
            return AsyncPrimitives.MakeAsync(new ArrayReturnFunc(translations));
        }
    }

    [Serializable]
    internal sealed class ArrayReturnFunc : FSharpFunc<AsyncActivation<ImmutableArray<TranslationFileMetadata>>, AsyncReturn>
    {
        /// <summary>
        /// The array to hand back when the activation is invoked.
        /// </summary>
        public ImmutableArray<TranslationFileMetadata> value;

        internal ArrayReturnFunc(ImmutableArray<TranslationFileMetadata> value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the activation immediately with the stored array, without any further
        /// asynchronous work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<TranslationFileMetadata>> ctxt) =>
            AsyncActivation<ImmutableArray<TranslationFileMetadata>>.Success(ctxt, value);
    }

    [Serializable]
    internal sealed partial class ToListComputationFunc : FSharpFunc<AsyncActivation<ImmutableArray<TranslationFileMetadata>>, AsyncReturn>
    {
        /// <summary>
        /// The pending list-producing computation built in loadTranslationsAsync.
        /// </summary>
        public FSharpAsync<FSharpList<TranslationFileMetadata>> computation;

        internal ToListComputationFunc(FSharpAsync<FSharpList<TranslationFileMetadata>> computation)
        {
            this.computation = computation;
        }
    }
}
