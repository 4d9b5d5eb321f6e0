/*
 * Builds the scan result for one resolved package module as a chain of F# async continuation
 * objects. Each object is an FSharpFunc whose Invoke either binds the next awaited async to the
 * following step or wraps a step with MakeAsync. PrepareModuleScan finds the package's cache
 * agent, describes its NavxManifest.xml as the module file and prepares the compilation unit
 * listing, and StartTranslationLoad starts translation loading as a child. Later steps wait first
 * for a unit computation and then for the translations. The captured values pass forward unchanged
 * through constructors until ModuleResultBuilder combines them into a ModuleScanResult, which
 * CompletedScanResult hands to the caller's continuation.
 */
namespace Vallavan.Workspace;

using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Channels;
using System.Collections.Frozen;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using IcedTasks;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax;

public static partial class WorkspaceModuleScanner
{
    /// <summary>
    /// The last waiting step suspends on translationsAsync and passes the resulting array to a
    /// ModuleResultBuilder. The builder gets every other captured value but not translationsAsync
    /// itself, which is no longer needed once it has been awaited.
    /// </summary>
    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed class AwaitTranslationsStep2(
        RequiredModuleStatus status,
        FilePath scopePath,
        Guid moduleId,
        IPackageCacheModuleAgent packageAgent,
        IFileProvider cacheFileProvider,
        WorkspaceFile moduleFile,
        FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
        FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync,
        ConcurrentBag<WorkspaceFile> compilationUnitFiles) : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            // Bind runs translationsAsync under ctxt's continuations, so a fault or cancellation
            // goes to ctxt and the builder is never invoked.
            return AsyncPrimitives.Bind(
                ctxt,
                translationsAsync,
                new ModuleResultBuilder(
                    status,
                    scopePath,
                    moduleId,
                    packageAgent,
                    cacheFileProvider,
                    moduleFile,
                    compilationUnitTypeUsage,
                    compilationUnitFiles));
        }
    }

    /// <summary>
    /// Awaits computation before the translations are awaited. Because of this order,
    /// compilationUnitFiles is enumerated by ModuleResultBuilder only after both computation and
    /// translationsAsync have completed.
    /// </summary>
    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed class AwaitComputationStep(
        RequiredModuleStatus status,
        FilePath scopePath,
        Guid moduleId,
        IPackageCacheModuleAgent packageAgent,
        IFileProvider cacheFileProvider,
        WorkspaceFile moduleFile,
        FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
        FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync,
        ConcurrentBag<WorkspaceFile> compilationUnitFiles,
        FSharpAsync<Unit> computation) : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            return AsyncPrimitives.Bind(
                ctxt,
                computation,
                new ModuleScanStarter2(
                    status,
                    scopePath,
                    moduleId,
                    packageAgent,
                    cacheFileProvider,
                    moduleFile,
                    compilationUnitTypeUsage,
                    translationsAsync,
                    compilationUnitFiles));
        }
    }

    /// <summary>
    /// Adapts a unit result into the next async. It ignores its argument and returns an async that,
    /// when run, executes AwaitTranslationsStep2 with the same captured values, which lets it serve
    /// as the Bind continuation after computation.
    /// </summary>
    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed class ModuleScanStarter2(
        RequiredModuleStatus status,
        FilePath scopePath,
        Guid moduleId,
        IPackageCacheModuleAgent packageAgent,
        IFileProvider cacheFileProvider,
        WorkspaceFile moduleFile,
        FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
        FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync,
        ConcurrentBag<WorkspaceFile> compilationUnitFiles) : FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>
    {
        public override FSharpAsync<ModuleScanResult> Invoke(Unit _)
        {
            return AsyncPrimitives.MakeAsync(
                new AwaitTranslationsStep2(
                    status,
                    scopePath,
                    moduleId,
                    packageAgent,
                    cacheFileProvider,
                    moduleFile,
                    compilationUnitTypeUsage,
                    translationsAsync,
                    compilationUnitFiles));
        }
    }

    /// <summary>
    /// Receives the awaited translations and assembles the final ModuleScanResult from them and the
    /// values captured at the start of the scan.
    /// </summary>
    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed class ModuleResultBuilder(
        RequiredModuleStatus status,
        Vallavan.FileSystem.FilePath scopePath,
        Guid moduleId,
        IPackageCacheModuleAgent packageAgent,
        Vallavan.FileSystem.IFileProvider cacheFileProvider,
        WorkspaceFile moduleFile,
        FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
        ConcurrentBag<WorkspaceFile> compilationUnitFiles) : FSharpFunc<ImmutableArray<TranslationFileMetadata>, FSharpAsync<ModuleScanResult>>
    {
        public override FSharpAsync<ModuleScanResult> Invoke(ImmutableArray<TranslationFileMetadata> translations)
        {
            // The manifest module file always comes first, followed by the bag's contents in
            // enumeration order, which ConcurrentBag does not guarantee. For example, a bag
            // holding two files yields a three-element list headed by moduleFile, and an empty bag
            // yields a one-element list.
            FSharpList<WorkspaceFile> sources = FSharpList<WorkspaceFile>.Cons(moduleFile, SeqModule.ToList(compilationUnitFiles));

            // packageAgent is wrapped in Some unconditionally, so results built on this path
            // always carry the agent they were scanned with.
            ModuleScanResult result =
                new(moduleId,
                    status,
                    sources,
                    cacheFileProvider,
                    scopePath,
                    translations,
                    compilationUnitTypeUsage,
                    FSharpOption<IPackageCacheModuleAgent>.Some(packageAgent));
            // The result is returned as an async, not a bare value, to fit the FSharpFunc
            // signature, and it completes without suspending.
            return AsyncPrimitives.MakeAsync(new CompletedScanResult(result));
        }
    }

    /// <summary>
    /// Awaits computation and then continues into ParallelUnitScanner. Unlike the later steps, it
    /// still carries resolution, the parser, channelWriter, ct and compilationUnitPaths, which that
    /// scanner needs in addition to the values for the final result.
    /// </summary>
    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed class ParseCompilationUnitsStep(
        ResolvedModule resolution,
        RequiredModuleStatus status,
        Vallavan.FileSystem.FilePath scopePath,
        FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
        CancellationToken ct,
        Guid moduleId,
        IPackageCacheModuleAgent packageAgent,
        IFileProvider cacheFileProvider,
        WorkspaceFile moduleFile,
        FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
        FSharpList<FilePath> compilationUnitPaths,
        FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsAsync,
        ConcurrentBag<WorkspaceFile> compilationUnitFiles,
        FSharpAsync<Unit> computation) : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            return AsyncPrimitives.Bind(
                ctxt,
                computation,
                new ParallelUnitScanner(
                    resolution,
                    status,
                    scopePath,
                    parser,
                    channelWriter,
                    ct,
                    moduleId,
                    packageAgent,
                    cacheFileProvider,
                    moduleFile,
                    compilationUnitTypeUsage,
                    compilationUnitPaths,
                    translationsAsync,
                    compilationUnitFiles));
        }
    }

    /// <summary>
    /// The terminal step reports value directly to ctxt's success continuation.
    /// </summary>
    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed class CompletedScanResult(ModuleScanResult value) : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
        {
            return AsyncActivation<ModuleScanResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// The entry step of the chain, invoked with unit. It does its lookups synchronously and then
    /// returns the async that processes the compilation unit listing.
    /// </summary>
    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed class PrepareModuleScan(
        ResolvedModule resolution,
        RequiredModuleStatus status,
        IPackageCacheAgent packageCache,
        FilePath scopePath,
        FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
        ILogger logger,
        CancellationToken ct) : FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>
    {
        public override FSharpAsync<ModuleScanResult> Invoke(Unit _)
        {
            // The module id comes from the already-resolved module definition, not from re-reading
            // the manifest.
            Guid moduleId = resolution.definedModule.moduleGuid;
            // The last segment of the module file path becomes a one-segment FilePath used as the
            // package key. For example, a module file at a/b/Pkg is looked up as Pkg.
            ReadOnlySpan<char> packageName = resolution.moduleFilePath.LastName;
            FSharpOption<IPackageCacheModuleAgent> foundAgent = packageCache.TryGetPackage(FilePath.New(new string[] { packageName.ToString() }));
            // F# represents None as null, so this branch handles a package missing from the cache.
            // The exception is raised from Invoke before any async step in the chain is created.
            if (foundAgent == null)
            {
                throw new Exception($"Could not find package cache module agent for package {resolution.moduleFilePath.Name}");
            }

            IPackageCacheModuleAgent packageAgent = foundAgent.Value;
            IFileProvider fileProvider = packageCache.FileProvider;
            // The manifest stamp, the compilation unit listing and the translation load all read
            // through this provider built over scopePath, not through the raw cache provider.
            IFileProvider cacheFileProvider = new PathRestrictedFileProvider(fileProvider, scopePath);
            FilePath localPath = packageAgent.LocalPath;
            // The manifest is expected directly under the package's local path, and its file stamp
            // identifies the module file.
            FilePath manifestPath = localPath.Combine(new string[] { "NavxManifest.xml" });
            // The module file embeds resolution.definedModule as an Ok result, so this path never
            // records a manifest parse error.
            WorkspaceFile moduleFile = WorkspaceFile.NewModuleFile(
                new ModuleFile(
                    Typex_IFileProvider.FileStampFor(cacheFileProvider, manifestPath),
                    ModuleFileType.NavxManifestXml,
                    FSharpResult<Module, Exception>.NewOk(resolution.definedModule),
                    null));
            // The listing async is only created here. It is handed on for CompilationUnitsBindStep
            // to bind, together with everything the later steps need.
            FSharpAsync<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>> compilationUnitListing =
                PackageCache.listCompilationUnitFilesAsync(cacheFileProvider, packageAgent.LocalPath, "WorkspaceModuleScanner", logger);
            return AsyncPrimitives.MakeAsync(
                new CompilationUnitsBindStep(
                    resolution,
                    status,
                    scopePath,
                    parser,
                    channelWriter,
                    logger,
                    ct,
                    moduleId,
                    packageAgent,
                    cacheFileProvider,
                    moduleFile,
                    compilationUnitListing));
        }
    }

    /// <summary>
    /// Receives the listing result, which is a tuple of compilation unit paths and optional type
    /// usage. It starts the translation load as a child and forwards both to ModuleScanBindStep.
    /// </summary>
    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed class StartTranslationLoad(
        ResolvedModule resolution,
        RequiredModuleStatus status,
        FilePath scopePath,
        FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
        ILogger logger,
        CancellationToken ct,
        Guid moduleId,
        IPackageCacheModuleAgent cacheModuleAgent,
        IFileProvider cacheFileProvider,
        WorkspaceFile moduleFile) : FSharpFunc<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>, FSharpAsync<ModuleScanResult>>
    {
        public override FSharpAsync<ModuleScanResult> Invoke(Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>> listing)
        {
            // The tuple is unpacked so the paths and the type usage travel as separate captured
            // values through every later step.
            FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage = listing.Item2;
            FSharpList<FilePath> compilationUnitPaths = listing.Item1;
            FSharpAsync<ImmutableArray<TranslationFileMetadata>> translationsLoad =
                loadTranslationsAsync(moduleId, cacheFileProvider, cacheModuleAgent.LocalPath, true, logger);
            // StartChild with a null timeout puts no time limit on the child. Running the outer
            // async starts loading in the background and yields a handle async that later waits
            // for the result, so loading can overlap the steps that follow.
            FSharpAsync<FSharpAsync<ImmutableArray<TranslationFileMetadata>>> translationsChild =
                FSharpAsync.StartChild(translationsLoad, null);
            // ModuleScanBindStep receives translationsChild still unstarted, so the translation
            // load begins only when that step binds it.
            return AsyncPrimitives.MakeAsync(
                new ModuleScanBindStep(
                    resolution,
                    status,
                    scopePath,
                    parser,
                    channelWriter,
                    ct,
                    moduleId,
                    cacheModuleAgent,
                    cacheFileProvider,
                    moduleFile,
                    compilationUnitTypeUsage,
                    compilationUnitPaths,
                    translationsChild));
        }
    }

    [Serializable]
    [method: DebuggerNonUserCode]
    internal sealed partial class ModuleFileWriteContinuation(
        ResolvedModule resolution,
        RequiredModuleStatus status,
        FilePath scopePath,
        FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter,
        CancellationToken ct,
        Guid moduleId,
        IPackageCacheModuleAgent cacheModuleAgent,
        IFileProvider cacheFileProvider,
        WorkspaceFile moduleFile,
        FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage,
        FSharpList<FilePath> compilationUnitPaths) : FSharpFunc<FSharpAsync<ImmutableArray<TranslationFileMetadata>>, FSharpAsync<ModuleScanResult>>
    {
    }
}
