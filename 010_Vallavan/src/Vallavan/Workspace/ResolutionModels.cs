using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using IcedTasks;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// Represents a module loaded from a package cache, encompassing its metadata, location, and commit history.
/// </summary>
/// <remarks>This class is used to encapsulate information about a software package that has been loaded into a
/// cache, including its physical and logical paths, commit details, and module descriptor.</remarks>
/// <param name="Module">The module represented by the package, including its descriptor information.</param>
/// <param name="LocalPath">The file path to the cached module contents.</param>
/// <param name="PhysicalPath">The file path to the original source for this module, if any.</param>
/// <param name="Commit">The commit metadata of the module.</param>
public sealed record PackageCacheEntry (
    Module owningModule,
    FilePath localFilePath,
    FSharpOption<FilePath> physicalFilePath,
    PackageCommit commitInfo);

/// <summary>
/// Everything one resolution run reads and never changes. KeyComparer must match the comparer
/// DiscoveryMap uses for its keys, since ResolutionState.Empty builds the usage map with it and a
/// mismatch would make the same path count as two entries. PackageCacheLookup returns every cached
/// entry for a module reference, which may be an empty list. Progress is optional, so reporting is
/// skipped when it is None. The cancellation token is carried here so every step of the run sees
/// the same one.
/// </summary>
public sealed record ResolutionInput (
    WorkspaceDiscoveryOptions workspaceOptions,
    FSharpList<WorkspaceDiscovery> discoveryList,
    IReadOnlyDictionary<FilePath, WorkspaceDiscovery> discoveryMap,
    IEqualityComparer<FilePath> keyComparer,
    FSharpFunc<ModuleRef, FSharpList<PackageCacheEntry>> packageCacheLookup,
    CancellationToken cancelToken,
    FSharpOption<IProgress<LoadProgress>> progressReporter);

/// <summary>
/// Represents the state of module resolution, including both the progress of resolving individual required modules and
/// the collection of errors that have occurred during the resolution process.
/// </summary>
/// <remarks>ResolutionState encapsulates both the current status of each required module and any errors
/// encountered, keeping non-critical module errors apart from critical ones.</remarks>
/// <see cref="ModuleError"/>
/// <see cref="CriticalModuleError"/>
public sealed record ResolutionState (
    FSharpMap<ModuleRef, RequiredModuleStatus> requiredModuleMap,

    FSharpList<ModuleError> moduleErrorList,
    FSharpList<CriticalModuleError> criticalErrorList,
    FSharpList<WorkspaceResolutionStep> causalChainSteps,
    ImmutableDictionary<FilePath, bool> discoveryUsage,
    int lastOrder)
{
    /// <summary>
    /// An empty initial resolution state
    /// </summary>
    public static ResolutionState Empty ( IEqualityComparer<FilePath> keyComparer ) =>
       new( requiredModuleMap: MapModule.Empty<ModuleRef, RequiredModuleStatus>(),
            moduleErrorList: FSharpList<ModuleError>.Empty,
            criticalErrorList: FSharpList<CriticalModuleError>.Empty,
            causalChainSteps: FSharpList<WorkspaceResolutionStep>.Empty,
            ImmutableDictionary<FilePath, bool>.Empty.WithComparers ( keyComparer ),
            lastOrder: 0 );
}
