/*
 * Declares the package cache's metric instruments, the workspace and package-cache agent
 * interfaces, three enums, and a static holder of pin-related state. PackageCacheMetrics builds
 * its counters and histogram from one shared Meter. The interfaces link together as follows.
 * IWorkspace extends IWorkspaceSnapshot, which exposes the discovery, parser and pin scope.
 * IPackageCacheAgent hands out IPackageCachePackageHandle values through TryAcquirePackageAsync,
 * and IPackageCachePinScope collects those handles. Most agents and handles are IAsyncDisposable,
 * so their lifetimes end with an awaited DisposeAsync. PinState only declares its fields, none of
 * them with an initializer.
 */
#pragma warning disable 1591
#nullable disable
#pragma warning disable 0436

namespace PackageCacheAsync
{
    /// <summary>
    /// The static constructor runs once, before the first access to any member of this class. Each
    /// instrument is therefore created lazily on first use, and every caller in the process shares
    /// the same instance.
    /// </summary>
    internal static class PackageCacheMetrics
    {
        /// <summary>
        /// The DebuggerBrowsable Never attribute on each field hides it from debugger variable
        /// windows. It has no effect at runtime.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Diagnostics.Metrics.Counter<long> PinAcquiredCounter;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Diagnostics.Metrics.Counter<long> PinReleasedCounter;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Diagnostics.Metrics.Counter<long> WipeRejectedCounter;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Diagnostics.Metrics.Counter<long> WipeSucceededCounter;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Diagnostics.Metrics.Counter<long> StalePinsCollectedCounter;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Diagnostics.Metrics.Histogram<double> LockWaitHistogram;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Diagnostics.Metrics.Counter<long> LockContendedCounter;
        /// <summary>
        /// Unlike the instruments, this field is writable and is not set by the static constructor.
        /// It therefore starts at the default value of 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int InitializationCount;
        /// <summary>
        /// Readonly static fields can only be assigned here or in an initializer, so every
        /// instrument must be created in this constructor. Listeners and exporters identify the
        /// instruments by the dotted names given here, so renaming one changes what they see.
        /// </summary>
        static PackageCacheMetrics()
        {
            PinAcquiredCounter = global::Vallavan.Basis.PrismMetrics.Workspace.Meter.CreateCounter<long>(
               "package_cache.pin.acquired");
            PinReleasedCounter = global::Vallavan.Basis.PrismMetrics.Workspace.Meter.CreateCounter<long>(
               "package_cache.pin.released");
            WipeRejectedCounter = global::Vallavan.Basis.PrismMetrics.Workspace.Meter.CreateCounter<long>(
               "package_cache.wipe.rejected");
            WipeSucceededCounter = global::Vallavan.Basis.PrismMetrics.Workspace.Meter.CreateCounter<long>(
               "package_cache.wipe.succeeded");
            StalePinsCollectedCounter = global::Vallavan.Basis.PrismMetrics.Workspace.Meter.CreateCounter<long>(
               "package_cache.stale_pins.collected");
            // The histogram's unit is "ms", so recorded values are read as milliseconds. The three
            // trailing nulls leave the optional description and other settings unset.
            LockWaitHistogram = global::Vallavan.Basis.PrismMetrics.Workspace.Meter.CreateHistogram<double>(
               "package_cache.lock.wait",
               "ms",
               null,
               null,
               null);
            LockContendedCounter = global::Vallavan.Basis.PrismMetrics.Workspace.Meter.CreateCounter<long>(
               "package_cache.lock.contended");
        }
    }
}
namespace Vallavan.Workspace
{
    /// <summary>
    /// The InterfaceAttribute and CompilationMapping attributes mark this as an F# interface type
    /// for F# consumers. From C# it behaves as an ordinary interface whose disposal is awaited
    /// through DisposeAsync.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface ICompilationUnitParserAgent : global::System.IAsyncDisposable
    {
        /// <summary>
        /// Parser is an F# function value, not a method. From C# it is called with Invoke on a
        /// single Tuple of the source file info, a set of preprocessor symbols and a list of
        /// compiler directives. That call returns the parsed file.
        /// </summary>
        global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<SourceFileInfo, global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Syntax.PreprocessorSymbol>, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.CompilerDirective>>, ParsedCompilationUnitFile> Parser
        {
            get;
        }
        /// <summary>
        /// Throughput, LoadQueue and ParseQueue each report a QueueInfo, while BufferCount and
        /// UpdateCount are plain integer readings.
        /// </summary>
        global::Vallavan.Workspace.QueueInfo Throughput
        {
            get;
        }
        int BufferCount
        {
            get;
        }
        global::Vallavan.Workspace.QueueInfo LoadQueue
        {
            get;
        }
        global::Vallavan.Workspace.QueueInfo ParseQueue
        {
            get;
        }
        int UpdateCount
        {
            get;
        }
        /// <summary>
        /// Parse returns void, so the signature gives the caller no result to wait on.
        /// </summary>
        void Parse(global::Vallavan.Workspace.CompilationUnitParseRequest p0);
    }
    /// <summary>
    /// Value is an FSharpAsync, which is a cold computation. Reading the property does not start
    /// anything; from C# it has to be run, for example with FSharpAsync.StartAsTask.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IEventAccumulator<TAcc> : global::System.IAsyncDisposable
    {
        global::Microsoft.FSharp.Control.FSharpAsync<TAcc> Value
        {
            get;
        }
    }
    /// <summary>
    /// Subscribers can attach either through IObservable.Subscribe or through one of the two
    /// SubscribeAsync overloads. The first overload takes a handler that returns Unit
    /// synchronously, and the second takes a handler that returns its own async computation.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IEventAgent<T> : global::System.IObservable<T>, global::System.IAsyncDisposable
    {
        global::Serilog.ILogger Logger
        {
            get;
        }
        /// <summary>
        /// Both overloads give back the subscription handle wrapped in an async computation, so
        /// that computation has to be run before the handle exists.
        /// </summary>
        global::Microsoft.FSharp.Control.FSharpAsync<global::System.IDisposable> SubscribeAsync(global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> p0);
        global::Microsoft.FSharp.Control.FSharpAsync<global::System.IDisposable> SubscribeAsync(global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> p0);
        /// <summary>
        /// FlushAsync is a property whose value is an async computation. Reading it only yields
        /// that computation, and nothing is flushed until it is run.
        /// </summary>
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> FlushAsync
        {
            get;
        }
    }
    /// <summary>
    /// Adds three immutable lookup maps to the base file scope, keyed by file path, module Guid and
    /// qualified object reference. Because the maps are immutable, a reader holding one sees a
    /// fixed set of entries.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IIndexedWorkspaceFileScope : global::Vallavan.Workspace.IWorkspaceFileScope
    {
        /// <summary>
        /// Exposes an IEqualityComparer for QualifiedObjectReference values, separate from the maps
        /// below.
        /// </summary>
        global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Workspace.QualifiedObjectReference> ObjectReferenceEqualityComparer
        {
            get;
        }
        global::System.Collections.Immutable.IImmutableDictionary<global::Vallavan.FileSystem.FilePath, WorkspaceFile> WorkspaceFileMap
        {
            get;
        }
        global::System.Collections.Immutable.IImmutableDictionary<global::System.Guid, ModuleFile> ModuleDefinitionMap
        {
            get;
        }
        global::System.Collections.Immutable.IImmutableDictionary<global::Vallavan.Workspace.QualifiedObjectReference, global::Vallavan.Workspace.CompilationUnitFile> ObjectCompilationUnitMap
        {
            get;
        }
    }
    /// <summary>
    /// Package cache contract. It covers lookup by module or path, lifecycle through start, stop
    /// and rescan, pinning through acquired handles, pin inspection, and wiping.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IPackageCacheAgent : global::System.IAsyncDisposable
    {
        global::Vallavan.FileSystem.IFileProvider FileProvider
        {
            get;
        }
        global::Vallavan.Workspace.IEventAgent<global::Vallavan.Workspace.PackageCacheAgentEvent> OnEvent
        {
            get;
        }
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.IPackageCacheModuleAgent> Packages
        {
            get;
        }
        /// <summary>
        /// Lookup by ModuleRef returns an F# list, so no match is an empty list rather than null.
        /// Lookup by path returns an option, which is None when nothing is found.
        /// </summary>
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.IPackageCacheModuleAgent> TryFindPackages(ModuleRef p0);
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent> TryGetPackage(global::Vallavan.FileSystem.FilePath p0);
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> StartAsync();
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> StopAsync();
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> RescanAsync();
        /// <summary>
        /// The module definition and signature are both FSharpOption parameters. From C# an absent
        /// value is passed as FSharpOption.None, which is represented as null.
        /// </summary>
        global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.IPackageCacheModuleAgent> GetOrAddAsync(global::Vallavan.FileSystem.IFileAccessor p0, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module> moduleDefinition, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature> signature);
        /// <summary>
        /// Both overloads return an optional handle, so acquiring can yield None. The second
        /// overload also takes a holder string.
        /// </summary>
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCachePackageHandle>> TryAcquirePackageAsync(global::Vallavan.FileSystem.FilePath p0);
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCachePackageHandle>> TryAcquirePackageAsync(global::Vallavan.FileSystem.FilePath p0, string holder);
        /// <summary>
        /// The pin inspection methods return plain values: a count, a list of holder strings, and a
        /// read-only dictionary from string to int.
        /// </summary>
        int TryGetPinCount(global::Vallavan.FileSystem.FilePath p0);
        global::Microsoft.FSharp.Collections.FSharpList<string> TryGetPinHolders(global::Vallavan.FileSystem.FilePath p0);
        global::System.Collections.Generic.IReadOnlyDictionary<string, int> SnapshotForeignPinCounts();
        /// <summary>
        /// Wipes are offered in two forms: one takes a single package path and the other takes no
        /// argument.
        /// </summary>
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> WipeCleanPackageAsync(global::Vallavan.FileSystem.FilePath p0);
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> WipeCleanAsync();
    }
    /// <summary>
    /// Because this interface extends IProcessAgent of PackageCommit, its inherited Completion task
    /// yields a PackageCommit. Commit separately exposes an optional PackageCommit.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IPackageCacheModuleAgent : global::Vallavan.Workspace.IProcessAgent<global::Vallavan.Workspace.PackageCommit>
    {
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageCommit> Commit
        {
            get;
        }
        global::Vallavan.FileSystem.FileName FileName
        {
            get;
        }
        global::Vallavan.FileSystem.FilePath LocalPath
        {
            get;
        }
        global::Vallavan.FileSystem.IFileProvider FileProvider
        {
            get;
        }
        global::Vallavan.Workspace.Module Module
        {
            get;
        }
        /// <summary>
        /// WorkStateChanged publishes PackageCacheModuleAgentState values through an event agent,
        /// while WorkState gives the current value directly.
        /// </summary>
        global::Vallavan.Workspace.IEventAgent<global::Vallavan.Workspace.PackageCacheModuleAgentState> WorkStateChanged
        {
            get;
        }
        global::Vallavan.Workspace.PackageCacheModuleAgentState WorkState
        {
            get;
        }
        global::Vallavan.Basis.ProgressIndex PackageExtractionProgress
        {
            get;
        }
        /// <summary>
        /// SymbolPartitionProgress is an F# value option, a struct, so the absence of progress is
        /// ValueNone rather than null.
        /// </summary>
        global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.ProgressIndex> SymbolPartitionProgress
        {
            get;
        }
    }
    /// <summary>
    /// The handle exposes only the package's local path and DisposeAsync, which ends its lifetime.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IPackageCachePackageHandle : global::System.IAsyncDisposable
    {
        global::Vallavan.FileSystem.FilePath LocalPath
        {
            get;
        }
    }
    /// <summary>
    /// Resolves the package path setting in two ways: ResolveSetting works from a given file path,
    /// and ResolveWorkspaceLevelSetting takes no path.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IPackageCachePathSettingResolver
    {
        global::Vallavan.Workspace.PackagePathSettingResolution ResolveSetting(global::Vallavan.FileSystem.FilePath p0);
        global::Vallavan.Workspace.PackagePathSettingResolution ResolveWorkspaceLevelSetting();
    }
    /// <summary>
    /// Collects package handles through Add and reports how many it holds through Count. The scope
    /// is itself IAsyncDisposable.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IPackageCachePinScope : global::System.IAsyncDisposable
    {
        void Add(global::Vallavan.Workspace.IPackageCachePackageHandle p0);
        int Count
        {
            get;
        }
    }
    /// <summary>
    /// Generic agent contract: Completion is a Task of Result, while StartAsync and CompleteAsync
    /// are async computations that do nothing until they are run.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IProcessAgent<Result> : global::System.IAsyncDisposable
    {
        string Descriptor
        {
            get;
        }
        global::System.Threading.Tasks.Task<Result> Completion
        {
            get;
        }
        global::Vallavan.Basis.ProgressIndex Progress
        {
            get;
        }
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> StartAsync();
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> CompleteAsync();
    }
    /// <summary>
    /// Extends the snapshot with a logger, the package cache agent, and an event agent that
    /// publishes each new workspace module.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IWorkspace : global::Vallavan.Workspace.IWorkspaceSnapshot
    {
        global::Serilog.ILogger Logger
        {
            get;
        }
        global::Vallavan.Workspace.IPackageCacheAgent PackageCache
        {
            get;
        }
        global::Vallavan.Workspace.IEventAgent<global::Vallavan.Workspace.IWorkspaceModule> OnNewModule
        {
            get;
        }
    }
    /// <summary>
    /// Describes discovery results: modules keyed by ModuleRef, several error and advisory lists,
    /// package cache settings, and an event agent for discoveries.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IWorkspaceDiscovery
    {
        string Descriptor
        {
            get;
        }
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.WorkspaceSourceRef> SourceRef
        {
            get;
        }
        global::Vallavan.Workspace.PackageResolutionDepth PackageResolutionDepth
        {
            get;
        }
        bool IsResolvingModulesUsingPackageCache
        {
            get;
        }
        global::Vallavan.Workspace.IPackageCacheAgent PackageCache
        {
            get;
        }
        global::Vallavan.FileSystem.IFileProvider FileProvider
        {
            get;
        }
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.WorkspaceDiscovery> Discoveries
        {
            get;
        }
        bool IsDiscoveryUsed(global::Vallavan.FileSystem.FilePath p0);
        global::Microsoft.FSharp.Collections.FSharpMap<global::Vallavan.Workspace.ModuleRef, RequiredModuleStatus> Modules
        {
            get;
        }
        /// <summary>
        /// CausalChain is an FSharpMap, which keeps its keys sorted. Iterating it yields the steps
        /// in ascending key order, for example 1, 2, 5 even if they were added as 5, 1, 2.
        /// </summary>
        global::Microsoft.FSharp.Collections.FSharpMap<int, WorkspaceResolutionStep> CausalChain
        {
            get;
        }
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ModuleError> ModuleErrors
        {
            get;
        }
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.CriticalModuleError> CriticalModuleErrors
        {
            get;
        }
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.NestedProjectAdvisory> NestedProjectAdvisories
        {
            get;
        }
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.MissingPackageDirectory> MissingPackageDirectories
        {
            get;
        }
        global::Vallavan.Workspace.IEventAgent<global::Vallavan.Workspace.WorkspaceDiscovery> OnDiscovery
        {
            get;
        }
    }
    /// <summary>
    /// Base file scope, with a provider, a root path, the file list and a file update event agent.
    /// FileTally is a Task of uint, so reading the count means awaiting it.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IWorkspaceFileScope
    {
        global::Vallavan.FileSystem.IFileProvider FileProvider
        {
            get;
        }
        global::Vallavan.FileSystem.FilePath Path
        {
            get;
        }
        global::Microsoft.FSharp.Collections.FSharpList<WorkspaceFile> Files
        {
            get;
        }
        global::Vallavan.Workspace.IEventAgent<WorkspaceFile> FileUpdated
        {
            get;
        }
        global::System.Threading.Tasks.Task<uint> FileTally
        {
            get;
        }
    }
    /// <summary>
    /// Adds to the file scope a Completion of Unit, progress, a Guid Id, the required module status
    /// and an optional package cache module agent.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IWorkspaceModule : global::Vallavan.Workspace.IWorkspaceFileScope
    {
        global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit> Completion
        {
            get;
        }
        global::Vallavan.Basis.ProgressIndex Progress
        {
            get;
        }
        global::System.Guid Id
        {
            get;
        }
        global::Vallavan.Workspace.RequiredModuleStatus Module
        {
            get;
        }
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent> Cache
        {
            get;
        }
        global::System.Collections.Immutable.ImmutableArray<TranslationFileMetadata> TranslationFileMetadata
        {
            get;
        }
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.CompilationUnitTypeUsage> CompilationUnitTypeUsage
        {
            get;
        }
    }
    /// <summary>
    /// Lists IWorkspaceFileScope again even though IIndexedWorkspaceFileScope already extends it.
    /// C# treats the repeated base as one, so its members are implemented once.
    /// </summary>
    [global::Microsoft.FSharp.Core.InterfaceAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public interface IWorkspaceSnapshot : global::Vallavan.Workspace.IIndexedWorkspaceFileScope, global::Vallavan.Workspace.IWorkspaceFileScope
    {
        global::Vallavan.Workspace.IWorkspaceDiscovery Discovery
        {
            get;
        }
        global::Vallavan.Workspace.ICompilationUnitParserAgent Parser
        {
            get;
        }
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.IWorkspaceModule> Modules
        {
            get;
        }
        global::System.Collections.Immutable.IImmutableDictionary<global::System.Guid, global::Vallavan.Workspace.IWorkspaceModule> ModuleMap
        {
            get;
        }
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackagePathSettingResolution> PackageCachePathResolution
        {
            get;
        }
        global::Vallavan.Workspace.IPackageCachePinScope PinScope
        {
            get;
        }
        bool ScanCompleted
        {
            get;
        }
    }
    /// <summary>
    /// This is a Flags byte enum, so values combine bitwise. All is 3, which equals Index (1) OR
    /// NavxManifestXml (2). AppJson is 0, so a bit test cannot detect it: (x &amp; AppJson) is
    /// always 0, and x.HasFlag(AppJson) is true for every x.
    /// </summary>
    [global::System.Serializable]
    [global::System.FlagsAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public enum ModuleFormats : byte
    {
        AppJson = 0,
        Index = 1,
        NavxManifestXml = 2,
        All = 3
    }
    /// <summary>
    /// The values run from 0 to 4. Default is 4, not 0, so
    /// default(PackagePathSettingResolutionKind), which is also the value of an unassigned field,
    /// is PrismSpecial.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public enum PackagePathSettingResolutionKind : int
    {
        PrismSpecial = 0,
        ModuleVSCodeSettings = 1,
        WorkspaceFile = 2,
        VSCodeUserSettings = 3,
        Default = 4
    }
    /// <summary>
    /// This enum is backed by a byte with values 0 to 5, so an unassigned field of this type reads
    /// as Directory.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public enum WorkspaceSourceType : byte
    {
        Directory = 0,
        CodeWorkspaceFile = 1,
        PackageFile = 2,
        CompilationUnitFile = 3,
        FileProvider = 4,
        Service = 5
    }
}
namespace PackageCacheAsync
{
    internal static partial class PinState
    {
        /// <summary>
        /// LockName, PinScopeId, LockOwnerId, PinExpiry, CurrentPinOwner and PinFields are
        /// readonly. Only a static initializer or static constructor of this partial class can
        /// assign them.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly string LockName;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Guid PinScopeId;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Guid LockOwnerId;
        /// <summary>
        /// PinExpiry is an FSharpOption, and its None value is null. A null check and a None check
        /// on it therefore mean the same thing.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTimeOffset> PinExpiry;
        /// <summary>
        /// PinHost is not readonly, so any code in the assembly can replace it at any time.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageCacheLocks.PinHostDescription> PinHost;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::Vallavan.Workspace.PackageCacheLocks.PinOwner CurrentPinOwner;
        /// <summary>
        /// PinFields is an immutable F# list. Changing it would mean assigning a new list, and this
        /// readonly field can only be assigned during static initialization.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.PackageCacheLocks.PinField> PinFields;
        /// <summary>
        /// PinRevision is a writable static int, so it starts at 0 until something assigns it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int PinRevision;
    }
}
#pragma warning restore 1591
