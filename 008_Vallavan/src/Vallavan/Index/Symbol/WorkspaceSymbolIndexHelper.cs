using System;
using App.NameResolution;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>Startup of a workspace over a package cache of its own in a temporary folder.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class WorkspaceSymbolIndexHelper
{
    /// <summary>
    /// Makes the temporary package cache (writable, started), the source's file provider and the
    /// startup context over them; the caller owns the cache helper returned with the context.
    /// None means Transitive depth, no module resolution through the cache, the zero module
    /// format and synchronous loading.
    /// </summary>
    public static FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> CreateDefaultAsync(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, FSharpOption<Synchronicity> loading, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AsyncWorkspaceHelpers.CreatePackageCacheStep(sourceRef, logger, packageResolutionDepth, onObjectEvent, declarationIndexer, loading, isResolvingModulesUsingPackageCache, acceptedModuleFormats));
}
