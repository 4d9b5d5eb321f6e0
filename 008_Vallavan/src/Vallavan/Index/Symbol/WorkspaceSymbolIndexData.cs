/*
 * Holds one snapshot of a workspace symbol index as get-only properties: lookup maps keyed by file
 * path, by integer object symbol and by module Guid, a module dependency graph and an object
 * dependency graph, translation data, and the outcome of module discovery and package resolution.
 * The constructor stores each argument as given, with no checks and no copying, so agreement
 * between related maps rests on the code that builds the instance. Equality and hashing follow F#
 * structural conventions: the comparer-taking pair compares seven maps inline and leaves every
 * other field to WorkspaceSymbolIndexOperations, while the plain Equals checks two maps inline
 * before delegating.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;

using App.Comparison;

using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>
/// IStructuralEquatable lets F# structural equality and hashing call GetHashCode(IEqualityComparer)
/// and Equals(object, IEqualityComparer) with its own comparer, instead of the plain overrides,
/// when an instance sits inside F# collections or records.
/// </summary>
[Serializable]
[Resource(ResourceOptions.Cache)]
public sealed class WorkspaceSymbolIndexData : IEquatable<WorkspaceSymbolIndexData>, IStructuralEquatable
{
    /// <summary>
    /// The FilePath key is the same kind of key used by CompilationUnitModuleRelationship,
    /// CompilationUnitFilesByFilePath and IndexFileErrorByFilePath, so one path can be looked up
    /// across all four.
    /// </summary>
    public FrozenDictionary<FilePath, CompilationUnitInfo> CompilationUnitsByFilePath { get; }
    /// <summary>
    /// Keyed by an integer object symbol, the same key type used by ObjectNodes, ObjectInfoBySymbol
    /// and CompilationUnitFilesByObject.
    /// </summary>
    public FrozenDictionary<int, CompilationUnitInfo> CompilationUnitsByObject { get; }
    /// <summary>
    /// Links a file path to a module Guid; that Guid is then the key into ModuleScopes,
    /// ModulesByGuid, ModuleSourceByModule and the other Guid-keyed maps.
    /// </summary>
    public FrozenDictionary<FilePath, Guid> CompilationUnitModuleRelationship { get; }
    public FrozenDictionary<Guid, ModuleSymbolIndex> ModuleScopes { get; }
    public FrozenDictionary<Guid, Module> ModulesByGuid { get; }
    public FrozenDictionary<Guid, ModuleSource> ModuleSourceByModule { get; }
    /// <summary>
    /// Maps each module Guid to an integer; nothing in this type reads or checks these values.
    /// </summary>
    public FrozenDictionary<Guid, int> ModuleTopologyMap { get; }

    /// <summary>
    /// The get-only property fixes only the reference; the graph object it points to can still be
    /// changed through its own members after construction.
    /// </summary>
    public MutableDirectedLabeledGraph<Guid, DependsOn> ModuleDependencyGraph { get; }

    public NamespaceSymbolIndex Namespaces { get; }
    public FrozenDictionary<int, ObjectSymbolIndexNode> ObjectNodes { get; }
    public FrozenDictionary<int, AlObjectInfo> ObjectInfoBySymbol { get; }
    /// <summary>
    /// A multi-map, so one reference can yield several object symbols; callers must be ready for
    /// zero, one or many results.
    /// </summary>
    public IReadOnlyMultiMap<QualifiableObjectReference, int> ObjectSymbolsByQualifiableRef { get; }
    /// <summary>
    /// Same shape as ObjectSymbolsByQualifiableRef, but keyed by QualifiedObjectReference instead.
    /// </summary>
    public IReadOnlyMultiMap<QualifiedObjectReference, int> ObjectSymbolsByQualifiedRef { get; }
    public ObjectDependencyGraph ObjectGraph { get; }

    /// <summary>
    /// Integer-to-integer map keyed by object symbol, the object-level counterpart of
    /// ModuleTopologyMap.
    /// </summary>
    public FrozenDictionary<int, int> ObjectTopologyMap { get; }

    public IReadOnlyMultiMap<string, DotNetTypeSymbolNode<SymbolContext>> DotNetTypesByName { get; }

    public FrozenDictionary<int, FSharpList<FieldDependency>> DatabaseFieldTriggerEvents { get; }
    public FrozenDictionary<int, FSharpList<FieldDependency>> PageFieldTriggerEvents { get; }
    /// <summary>
    /// Each object symbol maps to a frozen set of other object symbols, so repeated entries for a
    /// symbol collapse into one.
    /// </summary>
    public FrozenDictionary<int, FrozenSet<int>> IncomingPotentialTwoStepUsages { get; }
    public FrozenDictionary<int, FrozenSet<int>> LookupPageIdUsage { get; }
    public FrozenSet<int> ObjectsUsingPageRun0 { get; }
    public FrozenDictionary<string, FrozenSet<int>> ObjectsWithPotentialEnumReferences { get; }

    public FrozenDictionary<FilePath, CompilationUnitFile> CompilationUnitFilesByFilePath { get; }
    public FrozenDictionary<int, CompilationUnitFile> CompilationUnitFilesByObject { get; }
    public FrozenDictionary<Guid, ModuleFile> ModuleFilesByGuid { get; }

    /// <summary>
    /// Exceptions are stored per file path as ordinary data, so a file that failed is recorded in
    /// the snapshot rather than thrown when the snapshot is read.
    /// </summary>
    public FrozenDictionary<FilePath, Exception> IndexFileErrorByFilePath { get; }

    public FrozenDictionary<string, string> ObjectNameByTranslationHash { get; }
    public ImmutableArray<TranslationFileMetadata> TranslationFileMetadata { get; }

    /// <summary>
    /// FSharpMap is a persistent map ordered by F# comparison of its keys; FSharpList is an
    /// immutable linked list.
    /// </summary>
    public FSharpMap<ModuleRef, RequiredModuleStatus> DiscoveryModules { get; }
    public FSharpList<WorkspaceDiscovery> Discoveries { get; }
    public FrozenDictionary<Guid, IFileProvider> ModuleFileProviders { get; }

    public FSharpMap<int, WorkspaceResolutionStep> CausalChain { get; }
    /// <summary>
    /// As with F# options in general, None is represented as null, so test it with
    /// FSharpOption&lt;T&gt;.get_IsSome rather than by calling members on the value.
    /// </summary>
    public FSharpOption<PackagePathSettingResolution> PackageCachePathResolution { get; }
    public PackageResolutionDepth PackageResolutionDepth { get; }
    public bool IsResolvingModulesUsingPackageCache { get; }

    public FrozenDictionary<Guid, ResolvedModule> ResolvedModules { get; }
    public FrozenDictionary<Guid, ResolvableVersionConstraints> ModuleVersionConstraints { get; }
    public FrozenDictionary<Guid, IFileProvider> PackageCacheFileProviders { get; }
    public FrozenSet<FilePath> UsedDiscoveryPaths { get; }

    /// <summary>
    /// Tells the IL trimmer to keep every public and non-public field and property of this type
    /// whenever this constructor is kept, so code that reaches them by reflection still finds them.
    /// </summary>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(WorkspaceSymbolIndexData))]
    public WorkspaceSymbolIndexData(
        FrozenDictionary<FilePath, CompilationUnitInfo> compilationUnitsByFilePath,
        FrozenDictionary<int, CompilationUnitInfo> compilationUnitsByObject,
        FrozenDictionary<FilePath, Guid> compilationUnitModuleRelationship,
        FrozenDictionary<Guid, ModuleSymbolIndex> moduleScopes,
        FrozenDictionary<Guid, Module> modulesByGuid,
        FrozenDictionary<Guid, ModuleSource> moduleSourceByModule,
        FrozenDictionary<Guid, int> moduleTopologyMap,
        MutableDirectedLabeledGraph<Guid, DependsOn> moduleDependencyGraph,
        NamespaceSymbolIndex namespaces,
        FrozenDictionary<int, ObjectSymbolIndexNode> objectNodes,
        FrozenDictionary<int, AlObjectInfo> objectInfoBySymbol,
        IReadOnlyMultiMap<QualifiableObjectReference, int> objectSymbolsByQualifiableRef,
        IReadOnlyMultiMap<QualifiedObjectReference, int> objectSymbolsByQualifiedRef,
        ObjectDependencyGraph objectGraph,
        FrozenDictionary<int, int> objectTopologyMap,
        IReadOnlyMultiMap<string, DotNetTypeSymbolNode<SymbolContext>> dotNetTypesByName,
        FrozenDictionary<int, FSharpList<FieldDependency>> databaseFieldTriggerEvents,
        FrozenDictionary<int, FSharpList<FieldDependency>> pageFieldTriggerEvents,
        FrozenDictionary<int, FrozenSet<int>> incomingPotentialTwoStepUsages,
        FrozenDictionary<int, FrozenSet<int>> lookupPageIdUsage,
        FrozenSet<int> objectsUsingPageRun0,
        FrozenDictionary<string, FrozenSet<int>> objectsWithPotentialEnumReferences,
        FrozenDictionary<FilePath, CompilationUnitFile> compilationUnitFilesByFilePath,
        FrozenDictionary<int, CompilationUnitFile> compilationUnitFilesByObject,
        FrozenDictionary<Guid, ModuleFile> moduleFilesByGuid,
        FrozenDictionary<FilePath, Exception> indexFileErrorByFilePath,
        FrozenDictionary<string, string> objectNameByTranslationHash,
        ImmutableArray<TranslationFileMetadata> translationFileMetadata,
        FSharpMap<ModuleRef, RequiredModuleStatus> discoveryModules,
        FSharpList<WorkspaceDiscovery> discoveries,
        FrozenDictionary<Guid, IFileProvider> moduleFileProviders,
        FSharpMap<int, WorkspaceResolutionStep> causalChain,
        FSharpOption<PackagePathSettingResolution> packageCachePathResolution,
        PackageResolutionDepth packageResolutionDepth,
        bool isResolvingModulesUsingPackageCache,
        FrozenDictionary<Guid, ResolvedModule> resolvedModules,
        FrozenDictionary<Guid, ResolvableVersionConstraints> moduleVersionConstraints,
        FrozenDictionary<Guid, IFileProvider> packageCacheFileProviders,
        FrozenSet<FilePath> usedDiscoveryPaths)
    {
        // Each argument is stored by reference with no null check; frozen and F# collections
        // cannot change afterwards, but the mutable graph and the multi-maps are shared with the
        // caller.
        this.CompilationUnitsByFilePath = compilationUnitsByFilePath;
        this.CompilationUnitsByObject = compilationUnitsByObject;
        this.CompilationUnitModuleRelationship = compilationUnitModuleRelationship;
        this.ModuleScopes = moduleScopes;
        this.ModulesByGuid = modulesByGuid;
        this.ModuleSourceByModule = moduleSourceByModule;
        this.ModuleTopologyMap = moduleTopologyMap;
        this.ModuleDependencyGraph = moduleDependencyGraph;
        this.Namespaces = namespaces;
        this.ObjectNodes = objectNodes;
        this.ObjectInfoBySymbol = objectInfoBySymbol;
        this.ObjectSymbolsByQualifiableRef = objectSymbolsByQualifiableRef;
        this.ObjectSymbolsByQualifiedRef = objectSymbolsByQualifiedRef;
        this.ObjectGraph = objectGraph;
        this.ObjectTopologyMap = objectTopologyMap;
        this.DotNetTypesByName = dotNetTypesByName;
        this.DatabaseFieldTriggerEvents = databaseFieldTriggerEvents;
        this.PageFieldTriggerEvents = pageFieldTriggerEvents;
        this.IncomingPotentialTwoStepUsages = incomingPotentialTwoStepUsages;
        this.LookupPageIdUsage = lookupPageIdUsage;
        this.ObjectsUsingPageRun0 = objectsUsingPageRun0;
        this.ObjectsWithPotentialEnumReferences = objectsWithPotentialEnumReferences;
        this.CompilationUnitFilesByFilePath = compilationUnitFilesByFilePath;
        this.CompilationUnitFilesByObject = compilationUnitFilesByObject;
        this.ModuleFilesByGuid = moduleFilesByGuid;
        this.IndexFileErrorByFilePath = indexFileErrorByFilePath;
        this.ObjectNameByTranslationHash = objectNameByTranslationHash;
        this.TranslationFileMetadata = translationFileMetadata;
        this.DiscoveryModules = discoveryModules;
        this.Discoveries = discoveries;
        this.ModuleFileProviders = moduleFileProviders;
        this.CausalChain = causalChain;
        this.PackageCachePathResolution = packageCachePathResolution;
        this.PackageResolutionDepth = packageResolutionDepth;
        this.IsResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.ResolvedModules = resolvedModules;
        this.ModuleVersionConstraints = moduleVersionConstraints;
        this.PackageCacheFileProviders = packageCacheFileProviders;
        this.UsedDiscoveryPaths = usedDiscoveryPaths;
    }

    public override string ToString()
    {
        // Lists all properties on one line in declaration order; each value contributes its own
        // ToString, and the doubled braces produce literal braces in the interpolated string.
        return $"WorkspaceSymbolIndexData {{ CompilationUnitsByFilePath = {this.CompilationUnitsByFilePath}, CompilationUnitsByObject = {this.CompilationUnitsByObject}, CompilationUnitModuleRelationship = {this.CompilationUnitModuleRelationship}, ModuleScopes = {this.ModuleScopes}, ModulesByGuid = {this.ModulesByGuid}, ModuleSourceByModule = {this.ModuleSourceByModule}, ModuleTopologyMap = {this.ModuleTopologyMap}, ModuleDependencyGraph = {this.ModuleDependencyGraph}, Namespaces = {this.Namespaces}, ObjectNodes = {this.ObjectNodes}, ObjectInfoBySymbol = {this.ObjectInfoBySymbol}, ObjectSymbolsByQualifiableRef = {this.ObjectSymbolsByQualifiableRef}, ObjectSymbolsByQualifiedRef = {this.ObjectSymbolsByQualifiedRef}, ObjectGraph = {this.ObjectGraph}, ObjectTopologyMap = {this.ObjectTopologyMap}, DotNetTypesByName = {this.DotNetTypesByName}, DatabaseFieldTriggerEvents = {this.DatabaseFieldTriggerEvents}, PageFieldTriggerEvents = {this.PageFieldTriggerEvents}, IncomingPotentialTwoStepUsages = {this.IncomingPotentialTwoStepUsages}, LookupPageIdUsage = {this.LookupPageIdUsage}, ObjectsUsingPageRun0 = {this.ObjectsUsingPageRun0}, ObjectsWithPotentialEnumReferences = {this.ObjectsWithPotentialEnumReferences}, CompilationUnitFilesByFilePath = {this.CompilationUnitFilesByFilePath}, CompilationUnitFilesByObject = {this.CompilationUnitFilesByObject}, ModuleFilesByGuid = {this.ModuleFilesByGuid}, IndexFileErrorByFilePath = {this.IndexFileErrorByFilePath}, ObjectNameByTranslationHash = {this.ObjectNameByTranslationHash}, TranslationFileMetadata = {this.TranslationFileMetadata}, DiscoveryModules = {this.DiscoveryModules}, Discoveries = {this.Discoveries}, ModuleFileProviders = {this.ModuleFileProviders}, CausalChain = {this.CausalChain}, PackageCachePathResolution = {this.PackageCachePathResolution}, PackageResolutionDepth = {this.PackageResolutionDepth}, IsResolvingModulesUsingPackageCache = {this.IsResolvingModulesUsingPackageCache}, ResolvedModules = {this.ResolvedModules}, ModuleVersionConstraints = {this.ModuleVersionConstraints}, PackageCacheFileProviders = {this.PackageCacheFileProviders}, UsedDiscoveryPaths = {this.UsedDiscoveryPaths} }}";
    }

    /// <summary>
    /// The hash is computed entirely by WorkspaceSymbolIndexOperations.ComputeIndexDataHash from
    /// the given comparer and this instance, with null passed as the third argument.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        return WorkspaceSymbolIndexOperations.ComputeIndexDataHash(comp, this, null);
    }

    public override int GetHashCode()
    {
        // Routes the default hash through F#'s GenericEqualityComparer, so it uses the same code
        // path as structural hashing.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Comparer-based equality: a null argument gives false, then each &amp;&amp; stops at the
    /// first map that differs, so IsSymbolTableEqual runs only when all seven maps match.
    /// </summary>
    public bool Equals(WorkspaceSymbolIndexData obj, IEqualityComparer comp)
    {
        if (obj is null)
        {
            return false;
        }

        // GenericEqualityWithComparerIntrinsic is F#'s structural equality; it passes comp on to
        // values that implement IStructuralEquatable.
        return HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.CompilationUnitsByFilePath, obj.CompilationUnitsByFilePath)
            && HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.CompilationUnitsByObject, obj.CompilationUnitsByObject)
            && HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.CompilationUnitModuleRelationship, obj.CompilationUnitModuleRelationship)
            && HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ModuleScopes, obj.ModuleScopes)
            && HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ModulesByGuid, obj.ModulesByGuid)
            && HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ModuleSourceByModule, obj.ModuleSourceByModule)
            && HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ModuleTopologyMap, obj.ModuleTopologyMap)
            && WorkspaceSymbolIndexOperations.IsSymbolTableEqual(this, obj, comp, null);
    }

    /// <summary>
    /// The type pattern makes null or any other type give false rather than throw, then forwards to
    /// the typed comparer overload.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is WorkspaceSymbolIndexData other && this.Equals(other, comp);
    }

    /// <summary>
    /// IEquatable equality uses F#'s ER semantics, where NaN equals NaN. A null argument gives
    /// false; only the two compilation unit maps are compared here, and IsSymbolTableEqualDefault
    /// covers the rest.
    /// </summary>
    public bool Equals(WorkspaceSymbolIndexData obj)
    {
        if (obj is null)
        {
            return false;
        }

        return HashCompare.GenericEqualityERIntrinsic(this.CompilationUnitsByFilePath, obj.CompilationUnitsByFilePath)
            && HashCompare.GenericEqualityERIntrinsic(this.CompilationUnitsByObject, obj.CompilationUnitsByObject)
            && WorkspaceSymbolIndexOperations.IsSymbolTableEqualDefault(this, obj, null);
    }

    /// <summary>
    /// Forwards to the typed Equals, so object.Equals and
    /// IEquatable&lt;WorkspaceSymbolIndexData&gt;.Equals give the same answer for the same pair.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is WorkspaceSymbolIndexData other && this.Equals(other);
    }
}
