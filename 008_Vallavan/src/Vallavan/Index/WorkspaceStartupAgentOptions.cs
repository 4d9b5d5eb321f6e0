/*
 * Exposes each startup setting field under a short internal name, one read-only property per
 * field. Each property returns its field as it is, with no defaulting or conversion.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index;

/// <summary>The short names the startup closures read the settings by, in the order of the fields.</summary>
public sealed partial class WorkspaceStartupAgentOptions
{
    /// <summary>
    /// Each property reads its field on every call and caches nothing.
    /// </summary>
    internal IFileProvider bkx => fileProvider;
    internal WorkspaceSourceRef bky => sourceRef;
    internal PackageResolutionDepth bkz => packageResolutionDepth;
    internal bool bla => isResolvingModulesUsingPackageCache;
    internal FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>> blb => packageCachePathResolver;
    internal FSharpOption<PackagePathSettingResolution> blc => packageCachePathResolution;
    internal IPackageCacheAgent bld => packageCache;
    internal ModuleFormats ble => acceptedModuleFormats;
    /// <summary>
    /// This event and the indexer on the next line are FSharpOption values and may be None, so
    /// callers must check them before use.
    /// </summary>
    internal FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> blf => onObject;
    internal FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> blg => declarationIndexer;
    internal Synchronicity blh => loading;
    internal FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> bli => parser;
    internal ILogger blj => logger;
}
