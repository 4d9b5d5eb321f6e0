using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

#nullable disable
/// <summary>
/// Represents the options for loading a workspace.
/// </summary>
public sealed class WorkspaceLoadOptions
{
    /// <summary>
    /// Every value is stored once by the constructor and exposed only through read-only properties,
    /// so the options cannot change after construction.
    /// </summary>
    internal WorkspaceDiscoveryOptions DiscoveryOptionsValue;
    internal IPackageCacheAgent PackageCacheValue;
    /// <summary>
    /// The parser receives a source file, the active preprocessor symbols and the compiler
    /// directives, and returns one parsed compilation unit.
    /// </summary>
    internal FSharpFunc<
        Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>,
        ParsedCompilationUnitFile> ParserValue;
    internal IPackageCachePinScope PinScopeValue;
    /// <summary>
    /// Optional hooks are F# options; None means the hook is absent, and a null option reference is
    /// not the same as None.
    /// </summary>
    internal FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> OnObjectValue;
    /// <summary>
    /// When present, this indexer replaces whichever declaration indexing the loader would
    /// otherwise use.
    /// </summary>
    internal FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> DeclarationIndexerValue;
    internal FSharpOption<PackagePathSettingResolution> PackageCachePathResolutionValue;
    internal ILogger LoggerValue;
    internal FSharpOption<FSharpFunc<DiscoveryResult, Unit>> OnDiscoveryCompletedValue;
    /// <summary>
    /// The scan callback is curried: it first takes the workspace and then the scan result, so it
    /// must be invoked in two steps, for example f.Invoke(ws).Invoke(scan).
    /// </summary>
    internal FSharpOption<FSharpFunc<IWorkspace, FSharpFunc<ScanResult, Unit>>> OnScanCompletedValue;

    /// <summary>
    /// Gets the discovery options used to discover application and package files.
    /// </summary>
    public WorkspaceDiscoveryOptions DiscoveryOptions => DiscoveryOptionsValue;

    /// <summary>
    /// Gets the package cache agent.
    /// </summary>
    public IPackageCacheAgent PackageCache => PackageCacheValue;

    /// <summary>
    /// Gets the source file parser.
    /// </summary>
    public FSharpFunc<
        Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>,
        ParsedCompilationUnitFile> Parser => ParserValue;

    /// <summary>
    /// Gets the package cache pin scope.
    /// </summary>
    public IPackageCachePinScope PinScope => PinScopeValue;

    /// <summary>
    /// Gets the optional object event.
    /// </summary>
    public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> OnObject => OnObjectValue;

    /// <summary>
    /// Gets the optional declaration symbol indexer.
    /// </summary>
    public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> DeclarationIndexer => DeclarationIndexerValue;

    /// <summary>
    /// Gets the optional package cache path resolution.
    /// </summary>
    public FSharpOption<PackagePathSettingResolution> PackageCachePathResolution => PackageCachePathResolutionValue;

    /// <summary>
    /// Gets the logger used for runtime diagnostics.
    /// </summary>
    public ILogger Logger => LoggerValue;

    /// <summary>
    /// Gets the optional callback invoked after file discovery completes.
    /// </summary>
    public FSharpOption<FSharpFunc<DiscoveryResult, Unit>> OnDiscoveryCompleted => OnDiscoveryCompletedValue;

    /// <summary>
    /// Gets the optional callback invoked after scan completes with the current workspace and scan result.
    /// </summary>
    public FSharpOption<FSharpFunc<IWorkspace, FSharpFunc<ScanResult, Unit>>> OnScanCompleted => OnScanCompletedValue;

    /// <summary>
    /// Creates one workspace-load configuration object from all required runtime hooks and optional callbacks.
    /// </summary>
    public WorkspaceLoadOptions(
        WorkspaceDiscoveryOptions discoveryOptions,
        IPackageCacheAgent packageCache,
        FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>,
            ParsedCompilationUnitFile> parser,
        IPackageCachePinScope pinScope,
        FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject,
        FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer,
        FSharpOption<PackagePathSettingResolution> packageCachePathResolution,
        ILogger logger,
        FSharpOption<FSharpFunc<DiscoveryResult, Unit>> onDiscoveryCompleted,
        FSharpOption<FSharpFunc<IWorkspace, FSharpFunc<ScanResult, Unit>>> onScanCompleted)
    {
        // The constructor stores every argument unchanged and does not check any of them,
        // including the required hooks, for null.
        DiscoveryOptionsValue = discoveryOptions;
        PackageCacheValue = packageCache;
        ParserValue = parser;
        PinScopeValue = pinScope;
        OnObjectValue = onObject;
        DeclarationIndexerValue = declarationIndexer;
        PackageCachePathResolutionValue = packageCachePathResolution;
        LoggerValue = logger;
        OnDiscoveryCompletedValue = onDiscoveryCompleted;
        OnScanCompletedValue = onScanCompleted;
    }

    public override string ToString()
    {
        return $"WorkspaceLoadOptions {{ DiscoveryOptions = {this.DiscoveryOptions}, PackageCache = {this.PackageCache}, Parser = {this.Parser}, PinScope = {this.PinScope}, OnObject = {this.OnObject}, DeclarationIndexer = {this.DeclarationIndexer}, PackageCachePathResolution = {this.PackageCachePathResolution}, Logger = {this.Logger}, OnDiscoveryCompleted = {this.OnDiscoveryCompleted}, OnScanCompleted = {this.OnScanCompleted} }}";
    }
}

/// <summary>
/// Represents the complete result of loading a workspace and building the final workspace symbol index.
/// </summary>
public sealed class WorkspaceLoadResult
{
    /// <summary>
    /// The index, discovery and scan values are set once in the constructor and can only be read
    /// through properties after that.
    /// </summary>
    internal WorkspaceSymbolIndex IndexValue;
    internal DiscoveryResult DiscoveryValue;
    internal ScanResult ScanValue;

    /// <summary>
    /// Gets the built symbol index.
    /// </summary>
    public WorkspaceSymbolIndex Index => IndexValue;

    /// <summary>
    /// Gets the discovery portion of the load result.
    /// </summary>
    public DiscoveryResult Discovery => DiscoveryValue;

    /// <summary>
    /// Gets the scan/parse portion of the load result.
    /// </summary>
    public ScanResult Scan => ScanValue;

    /// <summary>
    /// Creates one final workspace-load result from the built symbol index, discovery result, and scan result.
    /// </summary>
    public WorkspaceLoadResult(
        WorkspaceSymbolIndex index,
        DiscoveryResult discovery,
        ScanResult scan)
    {
        // The three values are stored without any check that they describe the same load.
        IndexValue = index;
        DiscoveryValue = discovery;
        ScanValue = scan;
    }

    public override string ToString()
    {
        return $"WorkspaceLoadResult {{ Index = {this.Index}, Discovery = {this.Discovery}, Scan = {this.Scan} }}";
    }
}
#nullable restore
