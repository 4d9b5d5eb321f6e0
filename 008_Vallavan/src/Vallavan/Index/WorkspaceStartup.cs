using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;
using App.NameResolution;
using ObjectEvent = Microsoft.FSharp.Control.FSharpEvent<System.Tuple<Vallavan.Syntax.AlObject, Vallavan.Workspace.AlObjectInfo, System.Guid>>;

namespace Vallavan.Index;

/// <summary>
/// Makes the startup context of a workspace (file provider, package cache settings, package
/// augmentation, startup options); the context is not started. Each entry is a cold async whose
/// steps are the closures in App.NameResolution.WorkspaceStartupBuilders.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class WorkspaceStartup
{
    /// <summary>Set by WorkspaceStartupBuilders' static initializer, before StartupState becomes 1.</summary>
    internal static ATrace trace;

    internal static int StartupState;

    static WorkspaceStartup()
    {
        // Touching the builders runs their static initializer, which sets the trace and the state.
        WorkspaceStartupBuilders.StartupFlags = 0;
    }

    /// <summary>The regular startup: the workspace's own modules and package cache settings.</summary>
    public static FSharpAsync<WorkspaceStartupContext> CreateAsync(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<bool> memoryCacheFiles, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, FSharpOption<ModuleFormats> acceptedModuleFormats) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new WorkspaceStartupBuilders.CreateAsyncStart(sourceRef, packageCache, logger, memoryCacheFiles, loading, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, settingResolver, acceptedModuleFormats));

    /// <summary>
    /// The startup of files without a module manifest: an in-memory app.json depending on the
    /// packages found is laid over the files.
    /// </summary>
    public static FSharpAsync<WorkspaceStartupContext> CreateArtificialAsync(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, IFileProvider fileProvider, ILogger logger, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new WorkspaceStartupBuilders.CreateArtificialStart(sourceRef, packageCache, fileProvider, logger, loading, onObject, isResolvingModulesUsingPackageCache, acceptedModuleFormats));

    /// <summary>The regular startup when the source has a module manifest, else the artificial one.</summary>
    public static FSharpAsync<WorkspaceStartupContext> CreateAdaptiveAsync(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<bool> memoryCacheFiles, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, FSharpOption<ModuleFormats> acceptedModuleFormats) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new WorkspaceStartupBuilders.CreateAdaptiveStart(sourceRef, packageCache, logger, memoryCacheFiles, loading, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, settingResolver, acceptedModuleFormats));
}
