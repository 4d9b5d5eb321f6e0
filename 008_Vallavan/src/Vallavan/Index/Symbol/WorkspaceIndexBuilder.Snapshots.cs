/*
 * Builds read-only snapshots of a finished workspace load that implement the workspace, discovery,
 * module and parser interfaces without running any live agents. Each snapshot forwards its members
 * to the discovery or scan results it was built from. Its events are backed by agents that are
 * created on first read and never raised, and its parser refuses to parse again.
 * StreamingWorkspaceSnapshot is the one that changes: it starts from discovery alone with empty
 * tables, and Complete fills those tables in when the scan arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class WorkspaceIndexBuilder
{
    /// <summary>An event agent for a snapshot, which never raises it; created on first use.</summary>
    private static Lazy<IEventAgent<T>> SilentEvent<T>(string name) =>
        new(() => new EventAgent<T>(new EventAgentOptions(name, Serilog.Log.Logger)));

    /// <summary>The finished discovery of a load, seen through the discovery interface.</summary>
    internal sealed partial class DiscoverySnapshot
    {
        /// <summary>
        /// Kept lazy so that a snapshot whose OnDiscovery is never read creates no agent at all.
        /// </summary>
        private readonly Lazy<IEventAgent<WorkspaceDiscovery>> onDiscovery;

        internal DiscoverySnapshot(DiscoveryResult discovery)
        {
            this.discovery = discovery;
            onDiscovery = SilentEvent<WorkspaceDiscovery>("DiscoverySnapshot.OnDiscovery");
        }

        /// <summary>
        /// Prefers the source ref's short name. When the source ref or its short name is None, it
        /// falls back to the file provider's address as text.
        /// </summary>
        string IWorkspaceDiscovery.Descriptor =>
            discovery.SourceRef is { Value.ShortName: { Value: var name } } ? name : discovery.FileProvider.Address.ToString();
        FSharpOption<WorkspaceSourceRef> IWorkspaceDiscovery.SourceRef => discovery.SourceRef;
        PackageResolutionDepth IWorkspaceDiscovery.PackageResolutionDepth => discovery.PackageResolutionDepth;
        bool IWorkspaceDiscovery.IsResolvingModulesUsingPackageCache => discovery.IsResolvingModulesUsingPackageCache;
        /// <summary>
        /// A snapshot has no package cache agent behind it, so this is null.
        /// </summary>
        IPackageCacheAgent IWorkspaceDiscovery.PackageCache => null;
        IFileProvider IWorkspaceDiscovery.FileProvider => discovery.FileProvider;
        FSharpList<WorkspaceDiscovery> IWorkspaceDiscovery.Discoveries => discovery.Discoveries;
        /// <summary>
        /// Modules, causal chain and both error lists all come from discovery.Resolution, not from
        /// the discovery result itself.
        /// </summary>
        FSharpMap<ModuleRef, RequiredModuleStatus> IWorkspaceDiscovery.Modules => discovery.Resolution.RequiredModules;
        FSharpMap<int, WorkspaceResolutionStep> IWorkspaceDiscovery.CausalChain => discovery.Resolution.CausalChain;
        FSharpList<ModuleError> IWorkspaceDiscovery.ModuleErrors => discovery.Resolution.ModuleErrors;
        FSharpList<CriticalModuleError> IWorkspaceDiscovery.CriticalModuleErrors => discovery.Resolution.CriticalModuleErrors;
        FSharpList<NestedProjectAdvisory> IWorkspaceDiscovery.NestedProjectAdvisories => discovery.NestedProjectAdvisories;
        FSharpList<MissingPackageDirectory> IWorkspaceDiscovery.MissingPackageDirectories => discovery.MissingPackageDirectories;
        IEventAgent<WorkspaceDiscovery> IWorkspaceDiscovery.OnDiscovery => onDiscovery.Value;
    }

    /// <summary>One scanned module, seen through the module interface; it is complete when built.</summary>
    internal sealed partial class ModuleSnapshot
    {
        private readonly Lazy<IEventAgent<WorkspaceFile>> fileUpdated;

        internal ModuleSnapshot(ModuleScanResult scan)
        {
            this.scan = scan;
            // RunContinuationsAsynchronously keeps awaiting continuations off the thread that sets
            // the result. The signal is completed at once with null, which is the F# unit value,
            // so awaiting Completion never waits.
            CompletionSignal = new TaskCompletionSource<Unit>(TaskCreationOptions.RunContinuationsAsynchronously);
            CompletionSignal.SetResult(null);
            fileUpdated = SilentEvent<WorkspaceFile>("ModuleSnapshot.FileUpdated");
        }

        IFileProvider IWorkspaceFileScope.FileProvider => scan.FileProvider;
        FilePath IWorkspaceFileScope.Path => scan.ScopePath;
        FSharpList<WorkspaceFile> IWorkspaceFileScope.Files => scan.Files;
        IEventAgent<WorkspaceFile> IWorkspaceFileScope.FileUpdated => fileUpdated.Value;
        /// <summary>
        /// Counts the scanned files directly, so the task is already complete.
        /// </summary>
        Task<uint> IWorkspaceFileScope.FileTally => Task.FromResult((uint)scan.Files.Length);
        Task<Unit> IWorkspaceModule.Completion => CompletionSignal.Task;
        ProgressIndex IWorkspaceModule.Progress => ProgressIndex.New(1u, FSharpOption<uint>.Some(1u));
        Guid IWorkspaceModule.Id => scan.ModuleId;
        RequiredModuleStatus IWorkspaceModule.Module => scan.Status;
        FSharpOption<IPackageCacheModuleAgent> IWorkspaceModule.Cache => scan.CacheAgent;
        ImmutableArray<TranslationFileMetadata> IWorkspaceModule.TranslationFileMetadata => scan.TranslationMetadata;
        FSharpOption<CompilationUnitTypeUsage> IWorkspaceModule.CompilationUnitTypeUsage => scan.CompilationUnitTypeUsage;
    }

    /// <summary>The parse function of a load, seen through the parser agent interface.</summary>
    internal sealed class ParserSnapshot : ICompilationUnitParserAgent
    {
        private readonly FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

        /// <summary>
        /// Parser still hands out the captured parse function, even though Parse below refuses
        /// requests.
        /// </summary>
        internal ParserSnapshot(FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser) =>
            this.parser = parser;

        public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> Parser => parser;
        /// <summary>
        /// The queue and count figures are fixed at zero because nothing is ever queued.
        /// </summary>
        public QueueInfo Throughput => new(0, 0);
        public int BufferCount => 0;
        public QueueInfo LoadQueue => new(0, 0);
        public QueueInfo ParseQueue => new(0, 0);
        public int UpdateCount => 0;
        /// <summary>
        /// Throws for every request, without looking at it.
        /// </summary>
        public void Parse(CompilationUnitParseRequest request) =>
            throw new NotSupportedException("A loaded workspace snapshot does not parse files again.");
        /// <summary>
        /// There is nothing to release, so this returns a task that is already completed.
        /// </summary>
        public ValueTask DisposeAsync() => ValueTask.CompletedTask;
    }

    /// <summary>
    /// The workspace while it streams in: discovery is known from the start, the modules and their
    /// files once the scan completes (Complete). Until then the module tables are empty.
    /// </summary>
    internal sealed partial class StreamingWorkspaceSnapshot
    {
        private readonly Lazy<IEventAgent<WorkspaceFile>> fileUpdated;
        private readonly Lazy<IEventAgent<IWorkspaceModule>> onNewModule;
        /// <summary>
        /// Each of these three tables starts empty and is replaced whole by Complete rather than
        /// changed in place.
        /// </summary>
        private IImmutableDictionary<FilePath, WorkspaceFile> workspaceFileMap;
        private IImmutableDictionary<Guid, ModuleFile> moduleDefinitionMap;
        private IImmutableDictionary<QualifiedObjectReference, CompilationUnitFile> objectCompilationUnitMap;

        /// <summary>
        /// Everything that depends on the scan starts empty: no scan, no modules and an unknown
        /// file count. The file map uses the provider's path comparison, so path lookups compare
        /// paths the way that provider does.
        /// </summary>
        internal StreamingWorkspaceSnapshot(DiscoveryResult discovery, CompositeFileProvider compositeFileProvider,
            FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
            IPackageCachePinScope pinScope)
        {
            this.discovery = discovery;
            this.compositeFileProvider = compositeFileProvider;
            this.pinScope = pinScope;
            discoverySnapshot = new DiscoverySnapshot(discovery);
            parserSnapshot = new ParserSnapshot(parser);
            filePathComparer = FilePathEqualityComparer.New(((IFileProvider)compositeFileProvider).Comparison);
            // Object references use their default equality; the same comparer keys the
            // object-to-unit builder in Complete.
            objectRefComparer = EqualityComparer<QualifiedObjectReference>.Default;
            finalScan = null;
            finalModuleSnapshots = FSharpList<IWorkspaceModule>.Empty;
            finalModuleMap = ImmutableDictionary<Guid, IWorkspaceModule>.Empty;
            knownFileTotal = FSharpValueOption<int>.ValueNone;
            workspaceFileMap = ImmutableDictionary.Create<FilePath, WorkspaceFile>(filePathComparer);
            moduleDefinitionMap = ImmutableDictionary<Guid, ModuleFile>.Empty;
            objectCompilationUnitMap = ImmutableDictionary<QualifiedObjectReference, CompilationUnitFile>.Empty;
            fileUpdated = SilentEvent<WorkspaceFile>("StreamingWorkspaceSnapshot.FileUpdated");
            onNewModule = SilentEvent<IWorkspaceModule>("StreamingWorkspaceSnapshot.OnNewModule");
        }

        /// <summary>The number of files to index, once it is known.</summary>
        internal FSharpValueOption<int> FileCount => knownFileTotal;

        /// <summary>Takes in the finished scan: its modules, and the tables over their files.</summary>
        internal void Complete(ScanResult scan, FSharpList<IWorkspaceModule> modules, IImmutableDictionary<Guid, IWorkspaceModule> moduleMap)
        {
            // Flattens the files of every module scan, in scan order. This one list feeds the file
            // map, the object table and the file count.
            FSharpList<WorkspaceFile> files = ListModule.Collect(
                FSharpFunc<ModuleScanResult, FSharpList<WorkspaceFile>>.FromConverter(static s => s.Files), scan.ModuleScans);
            workspaceFileMap = buildWorkspaceFileMap(filePathComparer, files);
            moduleDefinitionMap = buildModuleDefinitionMap(scan.ModuleScans);
            var objectUnits = ImmutableDictionary.CreateBuilder<QualifiedObjectReference, CompilationUnitFile>(objectRefComparer);
            foreach (WorkspaceFile file in files)
            {
                // Skips files that are not compilation units, and units whose CompilationUnit
                // result is an error; the objects of those files get no entry.
                if (file is not WorkspaceFile.CompilationUnitFile { Item: var unitFile } || !unitFile.CompilationUnit.IsOk) continue;
                foreach (AlObjectInfo objectInfo in unitFile.CompilationUnit.ResultValue.AlObjects)
                    objectUnits[new QualifiedObjectReference(unitFile.ModuleId, objectInfo.NameReference)] = unitFile;
            }
            objectCompilationUnitMap = objectUnits.ToImmutable();
            finalModuleSnapshots = modules;
            finalModuleMap = moduleMap;
            // Assigned after the tables, so ScanCompleted becomes true only once they are in
            // place.
            finalScan = FSharpOption<ScanResult>.Some(scan);
            // Only the first count is kept: a later Complete replaces the tables but leaves
            // FileCount unchanged. For example, a scan of two modules with 3 and 4 files sets the
            // count to 7.
            if (knownFileTotal.IsValueNone)
                knownFileTotal = FSharpValueOption<int>.NewValueSome(files.Length);
        }

        IFileProvider IWorkspaceFileScope.FileProvider => compositeFileProvider;
        /// <summary>
        /// Falls back to a default FilePath when discovery has no source ref or no source path.
        /// </summary>
        FilePath IWorkspaceFileScope.Path => discovery.SourceRef is { Value.SourcePath: { Value: var path } } ? path : default;
        /// <summary>
        /// Rebuilt from the map's values on every read, so the order follows the dictionary rather
        /// than the scan.
        /// </summary>
        FSharpList<WorkspaceFile> IWorkspaceFileScope.Files => ListModule.OfSeq(workspaceFileMap.Values);
        IEventAgent<WorkspaceFile> IWorkspaceFileScope.FileUpdated => fileUpdated.Value;
        /// <summary>
        /// Counts the entries in the current map, which is 0 before Complete.
        /// </summary>
        Task<uint> IWorkspaceFileScope.FileTally => Task.FromResult((uint)workspaceFileMap.Count);
        IEqualityComparer<QualifiedObjectReference> IIndexedWorkspaceFileScope.ObjectReferenceEqualityComparer => objectRefComparer;
        IImmutableDictionary<FilePath, WorkspaceFile> IIndexedWorkspaceFileScope.WorkspaceFileMap => workspaceFileMap;
        IImmutableDictionary<Guid, ModuleFile> IIndexedWorkspaceFileScope.ModuleDefinitionMap => moduleDefinitionMap;
        IImmutableDictionary<QualifiedObjectReference, CompilationUnitFile> IIndexedWorkspaceFileScope.ObjectCompilationUnitMap => objectCompilationUnitMap;
        IWorkspaceDiscovery IWorkspaceSnapshot.Discovery => discoverySnapshot;
        ICompilationUnitParserAgent IWorkspaceSnapshot.Parser => parserSnapshot;
        FSharpList<IWorkspaceModule> IWorkspaceSnapshot.Modules => finalModuleSnapshots;
        IImmutableDictionary<Guid, IWorkspaceModule> IWorkspaceSnapshot.ModuleMap => finalModuleMap;
        FSharpOption<PackagePathSettingResolution> IWorkspaceSnapshot.PackageCachePathResolution => discovery.PackageCachePathResolution;
        IPackageCachePinScope IWorkspaceSnapshot.PinScope => pinScope;
        /// <summary>
        /// finalScan stays null, which is None, until Complete runs, so this is false until then.
        /// </summary>
        bool IWorkspaceSnapshot.ScanCompleted => finalScan is not null;
        ILogger IWorkspace.Logger => Serilog.Log.Logger;
        IPackageCacheAgent IWorkspace.PackageCache => null;
        IEventAgent<IWorkspaceModule> IWorkspace.OnNewModule => onNewModule.Value;
    }

    internal sealed partial class ProgressPhaseReporter
    {
        internal ProgressPhaseReporter(IProgress<LoadProgress> progress) => this.progress = progress;
    }
}
