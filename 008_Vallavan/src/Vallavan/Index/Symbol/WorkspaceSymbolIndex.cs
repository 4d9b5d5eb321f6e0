/*
 * Serves lookups over a snapshot of an AL workspace that is built once. The snapshot holds
 * objects, compilation units, modules, namespaces, .NET types and their dependency graphs, all
 * kept as frozen tables and handed over in WorkspaceSymbolIndexData. The constructor copies every
 * table from that data. It then derives per-type candidate tables, per-runtime module sets, the
 * implicit-with module set and a namespace graph built on first use. Object references become int
 * symbols in two ways. Context-free references go through tryExactlyOneObjectSymbol.
 * Context-dependent references go through ObjectSymbolizer, which calls back into the index
 * through IObjectSymbolizerContext for candidates, scope, namespaces and usings. Member searches
 * build a cached block holding the base object and then its in-scope extensions in topological
 * order, and they return the first node that yields a hit. Each instance takes a new generation
 * number from a static counter shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using App.Comparison;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Ambiguity = Vallavan.Basis.Ambiguity<int>;

namespace Vallavan.Index.Symbol;

[Resource(ResourceOptions.Telemetry)]
public sealed partial class WorkspaceSymbolIndex : IObjectSymbolizerContext
{
    /// <summary>
    /// Kept whole because SourceRef and Data read from it after construction, and
    /// modulesWithRuntimeAtLeast reads the module table through options.indexData rather than
    /// through modulesByGuid.
    /// </summary>
    internal WorkspaceSymbolIndexOptions options;

    internal static readonly Basis.Trace<WorkspaceSymbolIndex> trace = new();

    internal static int ownNameNotLookedUp;
    internal static int ownNameResolvesToNothing;

    /// <summary>
    /// Shared by every instance. The constructor bumps it with Interlocked.Increment, so instances
    /// built on different threads still get distinct generations that grow in order of
    /// construction: the first index gets 1, the next 2, and so on.
    /// </summary>
    internal static long lastGeneration;

    internal ILogger logger;

    /// <summary>
    /// Set once to DateTime.UtcNow in the constructor, so it records when this snapshot was made,
    /// in UTC.
    /// </summary>
    internal DateTime timestamp;

    /// <summary>
    /// This instance's value of lastGeneration after its increment. A larger generation means a
    /// later snapshot.
    /// </summary>
    internal long generation;

    internal IFileProvider fileProvider;

    public IFileProvider FileProvider
    {
        get
        {
            return fileProvider;
        }
    }

    /// <summary>
    /// The parser the workspace supplied. It takes a source file, the active preprocessor symbols
    /// and the compiler directives, and returns a parsed compilation unit file. It is copied from
    /// options and exposed as is.
    /// </summary>
    internal FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
    public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> Parser
    {
        get
        {
            return parser;
        }
    }

    public ILogger Logger => logger;
    public DateTime Timestamp => timestamp;
    public long Generation => generation;
    /// <summary>
    /// Read through options each time, not copied into a field like the other values.
    /// </summary>
    public FSharpOption<WorkspaceSourceRef> SourceRef => options.sourceRef;
    public ImmutableArray<TranslationFileMetadata> TranslationFileMetadata => translationFileMetadata;
    public WorkspaceSymbolIndexData Data => options.indexData;

    /// <summary>
    /// Fixed to ObjectReferenceFormat.Default. It is used to render object symbols inside exception
    /// messages, as ExactlyOneBaseObject does.
    /// </summary>
    internal ObjectReferenceFormat errObjectFmt;

    /// <summary>
    /// Compilation unit metadata keyed by file path. The lazy namespace graph walks these values to
    /// collect each namespace's usings.
    /// </summary>
    internal FrozenDictionary<FilePath, CompilationUnitInfo> compilationUnitsByFilePath;
    /// <summary>
    /// Compilation unit of each object symbol. CompilationUnit indexes it directly, so a symbol
    /// missing from it throws KeyNotFoundException, as do TryNamespace, TryNamespaceName and
    /// Usings, which go through it.
    /// </summary>
    internal FrozenDictionary<int, CompilationUnitInfo> compilationUnitsByObject;
    /// <summary>
    /// Maps each compilation unit path to the module Guid that owns it. TryGetCompilationUnitModule
    /// reads it.
    /// </summary>
    internal FrozenDictionary<FilePath, Guid> compilationUnitModuleRelationship;

    internal NamespaceSymbolIndex namespaces;
    internal FrozenDictionary<Guid, ModuleSymbolIndex> moduleScopes;
    internal FrozenDictionary<Guid, Module> modulesByGuid;
    internal FrozenDictionary<Guid, ModuleSource> moduleSourceByModule;
    /// <summary>
    /// Topological position of each module. Here it only feeds the statistics log.
    /// </summary>
    internal FrozenDictionary<Guid, int> moduleTopologyMap;
    /// <summary>
    /// Module-to-module edges labelled DependsOn. ModuleDependencies reads edges leaving a module
    /// and ModuleDependents reads edges entering it.
    /// </summary>
    internal MutableDirectedLabeledGraph<Guid, DependsOn> moduleDependencyGraph;

    internal FSharpMap<ModuleRef, RequiredModuleStatus> discoveryModules;
    internal FSharpList<WorkspaceDiscovery> discoveries;

    internal FrozenDictionary<Guid, IFileProvider> moduleFileProviders;
    internal FSharpMap<int, WorkspaceResolutionStep> causalChain;
    internal FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
    internal PackageResolutionDepth packageResolutionDepth;
    internal bool isResolvingModulesUsingPackageCache;
    internal FrozenDictionary<Guid, ResolvedModule> resolvedModules;
    internal FrozenDictionary<Guid, ResolvableVersionConstraints> moduleVersionConstraints;
    internal FrozenDictionary<Guid, IFileProvider> packageCacheFileProviders;

    internal FrozenSet<FilePath> usedDiscoveryPaths;
    /// <summary>
    /// Holds the modules whose runtime meets 4.0 (SystemId field). The three sets below cover 6.0
    /// (audit fields), 10.0 (SystemRowVersion) and 14.0 (this keyword). All four are filled once by
    /// modulesWithRuntimeAtLeast.
    /// </summary>
    internal FrozenSet<Guid> modulesWithRuntimeAtLeast4;
    internal FrozenSet<Guid> modulesWithRuntimeAtLeast6;
    internal FrozenSet<Guid> modulesWithRuntimeAtLeast10;
    internal FrozenSet<Guid> modulesWithRuntimeAtLeast14;
    /// <summary>
    /// Modules that keep implicit-with resolution, fixed at construction from each module's feature
    /// list.
    /// </summary>
    internal FrozenSet<Guid> implicitWithResolutionModules;

    /// <summary>
    /// Every object node keyed by its int symbol. Object indexes it directly, so asking for an
    /// unknown symbol throws KeyNotFoundException.
    /// </summary>
    internal FrozenDictionary<int, ObjectSymbolIndexNode> objectNodes;
    internal FrozenDictionary<int, AlObjectInfo> objectInfoBySymbol;
    internal IReadOnlyMultiMap<QualifiableObjectReference, int> objectSymbolsByQualifiableRef;
    internal IReadOnlyMultiMap<QualifiedObjectReference, int> objectSymbolsByQualifiedRef;
    /// <summary>
    /// Checked before objectSymbolsByQualifiedRef. An entry holding ValueNone makes
    /// tryExactlyOneObjectSymbol report no symbol without consulting the multimap. The constructor
    /// sets it to the empty frozen dictionary.
    /// </summary>
    internal FrozenDictionary<QualifiedObjectReference, FSharpValueOption<int>> objectSymbolsByNodeReference;
    /// <summary>
    /// One dictionary per ObjectType, indexed by the enum's int value and keyed by the last
    /// identifier of the object name, compared case-insensitively. Each value is the array of all
    /// same-type symbols sharing that short name.
    /// </summary>
    internal FrozenDictionary<string, int[]>[] candidatesByName;
    /// <summary>
    /// Like candidatesByName, but keyed by numeric object id. Objects without an id do not appear
    /// here.
    /// </summary>
    internal FrozenDictionary<int, int[]>[] candidatesById;
    /// <summary>
    /// A single empty list returned for every candidate miss, so a failed lookup allocates nothing.
    /// </summary>
    internal IReadOnlyList<int> noCandidates;

    internal ObjectDependencyGraph objectGraph;
    internal FrozenDictionary<int, int> objectTopologyMap;
    /// <summary>
    /// Starts empty in the constructor.
    /// </summary>
    internal int[] ownNameSymbols;
    /// <summary>
    /// Cache of search blocks keyed by (searching module, base symbol). It is a
    /// ConcurrentDictionary so that SearchNodeBlock can fill it from several threads.
    /// </summary>
    internal ConcurrentDictionary<(Guid, int), ImmutableArray<int>> searchNodeBlocks;
    /// <summary>
    /// Built on first read of NamespaceDependencyGraph. Lazy&lt;T&gt; built from a delegate
    /// defaults to thread-safe execution and publication, so concurrent first reads build it once.
    /// </summary>
    internal Lazy<NamespaceDependencyGraph> namespaceDependencyGraph;

    internal IReadOnlyMultiMap<string, DotNetTypeSymbolNode<SymbolContext>> dotNetTypesByName;
    internal FrozenDictionary<int, FSharpList<FieldDependency>> databaseFieldTriggerEvents;
    internal FrozenDictionary<int, FSharpList<FieldDependency>> pageFieldTriggerEvents;
    internal FrozenDictionary<int, FrozenSet<int>> incomingPotentialTwoStepUsages;
    internal FrozenDictionary<int, FrozenSet<int>> lookupPageIdUsage;
    internal FrozenSet<int> objectsUsingPageRun0;
    internal FrozenDictionary<string, FrozenSet<int>> objectsWithPotentialEnumReferences;
    internal FrozenDictionary<FilePath, Exception> indexFileErrorByFilePath;
    internal FrozenDictionary<FilePath, CompilationUnitFile> compilationUnitFilesByFilePath;
    internal FrozenDictionary<int, CompilationUnitFile> compilationUnitFilesByObject;
    internal FrozenDictionary<Guid, ModuleFile> moduleFilesByGuid;
    internal FrozenDictionary<string, string> objectNameByTranslationHash;
    internal ImmutableArray<TranslationFileMetadata> translationFileMetadata;

    /// <summary>
    /// Counts constructed instances across the process. It is bumped atomically next to
    /// lastGeneration.
    /// </summary>
    internal static int instanceSequence;

    /// <summary>
    /// Takes the built data and the workspace's file provider, parser and source. Every lookup
    /// table is read from the data; the candidate tables, the runtime switches and the namespace
    /// graph are derived from it here, once.
    /// </summary>
    public WorkspaceSymbolIndex(WorkspaceSymbolIndexOptions options)
    {
        // Captured before options is stored so the long run of table assignments below can read it
        // briefly.
        WorkspaceSymbolIndexData data = options.indexData;
        // Must come before the modulesWithRuntimeAtLeast calls further down, because that method
        // reads options.indexData.
        this.options = options;
        logger = options.logger;
        fileProvider = options.fileProvider;
        parser = options.parser;
        timestamp = DateTime.UtcNow;
        // Interlocked.Increment returns the new value, so this instance's generation is exactly
        // the counter value it produced, even under concurrent construction.
        generation = Interlocked.Increment(ref lastGeneration);
        Interlocked.Increment(ref instanceSequence);
        // Default is used for error messages so exceptions show objects in one consistent form.
        errObjectFmt = ObjectReferenceFormat.Default;
        compilationUnitsByFilePath = data.CompilationUnitsByFilePath;
        compilationUnitsByObject = data.CompilationUnitsByObject;
        compilationUnitModuleRelationship = data.CompilationUnitModuleRelationship;
        namespaces = data.Namespaces;
        moduleScopes = data.ModuleScopes;
        modulesByGuid = data.ModulesByGuid;
        moduleSourceByModule = data.ModuleSourceByModule;
        moduleTopologyMap = data.ModuleTopologyMap;
        moduleDependencyGraph = data.ModuleDependencyGraph;
        discoveryModules = data.DiscoveryModules;
        discoveries = data.Discoveries;
        moduleFileProviders = data.ModuleFileProviders;
        causalChain = data.CausalChain;
        packageCachePathResolution = data.PackageCachePathResolution;
        packageResolutionDepth = data.PackageResolutionDepth;
        isResolvingModulesUsingPackageCache = data.IsResolvingModulesUsingPackageCache;
        resolvedModules = data.ResolvedModules;
        moduleVersionConstraints = data.ModuleVersionConstraints;
        packageCacheFileProviders = data.PackageCacheFileProviders;
        usedDiscoveryPaths = data.UsedDiscoveryPaths;
        objectNodes = data.ObjectNodes;
        objectInfoBySymbol = data.ObjectInfoBySymbol;
        objectSymbolsByQualifiableRef = data.ObjectSymbolsByQualifiableRef;
        objectSymbolsByQualifiedRef = data.ObjectSymbolsByQualifiedRef;
        objectGraph = data.ObjectGraph;
        objectTopologyMap = data.ObjectTopologyMap;
        dotNetTypesByName = data.DotNetTypesByName;
        databaseFieldTriggerEvents = data.DatabaseFieldTriggerEvents;
        pageFieldTriggerEvents = data.PageFieldTriggerEvents;
        incomingPotentialTwoStepUsages = data.IncomingPotentialTwoStepUsages;
        lookupPageIdUsage = data.LookupPageIdUsage;
        objectsUsingPageRun0 = data.ObjectsUsingPageRun0;
        objectsWithPotentialEnumReferences = data.ObjectsWithPotentialEnumReferences;
        indexFileErrorByFilePath = data.IndexFileErrorByFilePath;
        compilationUnitFilesByFilePath = data.CompilationUnitFilesByFilePath;
        compilationUnitFilesByObject = data.CompilationUnitFilesByObject;
        moduleFilesByGuid = data.ModuleFilesByGuid;
        objectNameByTranslationHash = data.ObjectNameByTranslationHash;
        translationFileMetadata = data.TranslationFileMetadata;
        // With no node-reference entries, every tryExactlyOneObjectSymbol call falls through to
        // the qualified-reference multimap.
        objectSymbolsByNodeReference = FrozenDictionary<QualifiedObjectReference, FSharpValueOption<int>>.Empty;
        // Starts empty and fills lazily as SearchNodeBlock is asked for new (module, base) pairs.
        searchNodeBlocks = new ConcurrentDictionary<(Guid, int), ImmutableArray<int>>();
        // Shared empty result for CandidateSymbols misses.
        noCandidates = System.Array.Empty<int>();
        ownNameSymbols = System.Array.Empty<int>();

        // One candidate table per object type, indexed by the type's int value: by the last
        // identifier of the name (AL names compare without case) and by numeric id.
        int typeCount = Enum.GetValues<ObjectType>().Max(static t => (int)t) + 1;
        // typeCount is the largest ObjectType value plus one, so every enum value is a valid index
        // even if the values have gaps. For example, if the largest value were 20, each array
        // would have 21 slots and unused values would get empty tables.
        var byName = new Dictionary<string, List<int>>[typeCount];
        var byId = new Dictionary<int, List<int>>[typeCount];
        for (int i = 0; i < typeCount; i++)
        {
            // The name tables use OrdinalIgnoreCase, so "Customer" and "CUSTOMER" share one
            // bucket.
            byName[i] = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
            byId[i] = new Dictionary<int, List<int>>();
        }
        // Every node goes into the name table of its own type. Only nodes with an id also go into
        // the id table.
        foreach (ObjectSymbolIndexNode node in objectNodes.Values)
        {
            int type = (int)node.ObjectType;
            // Only the last identifier is the key, so objects with the same short name in
            // different namespaces share a bucket. Telling them apart is left to whoever consumes
            // the candidates.
            string name = node.QualifiedName.Identifiers[^1].Name;
            // Reuses the existing list when the name already has one, otherwise creates and
            // registers a new one; both paths end with named pointing at the bucket.
            if (!byName[type].TryGetValue(name, out List<int> named)) byName[type][name] = named = new List<int>();
            named.Add(node.symbol);
            // A ValueSome id is unpacked into id; objects declared without an id are skipped here.
            if (node.options.id is { IsValueSome: true, Item: var id })
            {
                if (!byId[type].TryGetValue(id, out List<int> numbered)) byId[type][id] = numbered = new List<int>();
                numbered.Add(node.symbol);
            }
        }
        // The comparer is passed again because ToFrozenDictionary otherwise uses the default,
        // case-sensitive string comparer and would undo the case-insensitive keys.
        candidatesByName = byName.Select(static d => d.ToFrozenDictionary(static kv => kv.Key, static kv => kv.Value.ToArray(), StringComparer.OrdinalIgnoreCase)).ToArray();
        // Integer ids need no special comparer; each bucket becomes an array so lookups return it
        // without copying.
        candidatesById = byId.Select(static d => d.ToFrozenDictionary(static kv => kv.Key, static kv => kv.Value.ToArray())).ToArray();

        // Each threshold is computed once, here, and the runtime-switch methods only test
        // membership afterwards.
        modulesWithRuntimeAtLeast4 = modulesWithRuntimeAtLeast(new Version(4, 0));
        modulesWithRuntimeAtLeast6 = modulesWithRuntimeAtLeast(new Version(6, 0));
        modulesWithRuntimeAtLeast10 = modulesWithRuntimeAtLeast(new Version(10, 0));
        modulesWithRuntimeAtLeast14 = modulesWithRuntimeAtLeast(new Version(14, 0));
        // Implicit with stays on unless the module's app.json lists the NoImplicitWith feature.
        implicitWithResolutionModules = modulesByGuid.Values
            .Where(static m => !m.Features.Contains("NoImplicitWith", StringComparer.OrdinalIgnoreCase))
            .Select(static m => m.Id)
            .ToFrozenSet();

        // Each namespace depends on the namespaces its compilation units name in usings.
        namespaceDependencyGraph = new Lazy<NamespaceDependencyGraph>(() =>
        {
            // Maps each namespace to the set of namespaces its units name in usings. A HashSet
            // keeps a namespace listed by several units only once.
            var dependencies = new Dictionary<NamespaceName, HashSet<NamespaceName>>();
            // Walks units by file path, so every indexed file contributes, including files that
            // hold no object.
            foreach (CompilationUnitInfo unit in compilationUnitsByFilePath.Values)
            {
                // A unit without a namespace is skipped, so its usings add no edges at all.
                if (unit.NamespaceName is not { Value: var user }) continue;
                // The first unit seen for a namespace creates its set; later units in the same
                // namespace add to that set.
                if (!dependencies.TryGetValue(user, out HashSet<NamespaceName> used))
                    dependencies[user] = used = new HashSet<NamespaceName>();
                // Each using is converted with NamespaceName.Of so that edges use the same key
                // type as the namespaces themselves.
                foreach (QualifiedName ns in unit.Usings) used.Add(NamespaceName.Of(ns));
            }
            // Returned once and cached by the Lazy for the life of this index.
            return new NamespaceDependencyGraph(dependencies);
        });
    }

    /// <summary>The object node of a symbol; a symbol that is not in the index throws.</summary>
    public ObjectSymbolIndexNode Object(int symbol) => objectNodes[symbol];

    /// <summary>The compilation unit that declares the object.</summary>
    public CompilationUnitInfo CompilationUnit(int symbol) => compilationUnitsByObject[symbol];

    /// <summary>
    /// A name reference looks up its last identifier in the name table of the referred type, and an
    /// id reference looks up its id in the id table. Either miss yields noCandidates. For example,
    /// an id reference to codeunit 50100 reads candidatesById[(int)ObjectType.Codeunit][50100]. The
    /// result is only the pool of same-type, same-name or same-id symbols; module, namespace and
    /// scope are not applied here.
    /// </summary>
    IReadOnlyList<int> IObjectSymbolizerContext.CandidateSymbols(ObjectReference referredObject) =>
        referredObject.Reference is { IsIdReference: false } reference
            ? candidatesByName[(int)referredObject.Type].TryGetValue(
                reference.qname.Identifiers[^1].Name,
                out int[]? nameCandidates)
                    ? nameCandidates
                    : noCandidates
            : candidatesById[(int)referredObject.Type]
                .TryGetValue(referredObject.Reference.id, out int[]? idCandidates)
                    ? idCandidates
                    : noCandidates;

    /// <summary>
    /// These explicit interface members let ObjectSymbolizer query the index; each forwards to the
    /// matching public method.
    /// </summary>
    bool IObjectSymbolizerContext.IsObjectInKnownScope(Guid referrerModuleId, int candidateObject) =>
        IsObjectInKnownScope(referrerModuleId, candidateObject);

    Guid IObjectSymbolizerContext.ModuleId(int symbol) => ModuleId(symbol);
    FSharpOption<QualifiedName> IObjectSymbolizerContext.Namespace(int symbol) => TryNamespace(symbol);
    FSharpList<QualifiedName> IObjectSymbolizerContext.Usings(int symbol) => Usings(symbol);
    FSharpOption<ObsoleteState> IObjectSymbolizerContext.TryObsoleteState(int symbol) => TryObsoleteState(symbol);
    FSharpOption<CodeunitSubtype> IObjectSymbolizerContext.TryCodeunitSubtype(int symbol) =>
        TryCodeunitSubtype(symbol);
    /// <summary>
    /// Reads the type from the node's nameRef rather than from node.ObjectType, which the public
    /// Type method uses.
    /// </summary>
    ObjectType IObjectSymbolizerContext.ObjectType(int symbol) => Object(symbol).options.nameRef.Type;
    QualifiedObjectReference IObjectSymbolizerContext.ObjectReference(int symbol) =>
        Object(symbol).options.qualifiedNameRef;

    /// <summary>
    /// A module with no runtime goes into no set. A runtime string that Version.TryParse rejects
    /// puts the module into every set, since the else branch adds it without comparing. For
    /// example, "11.0" passes 4.0, 6.0 and 10.0 but not 14.0, while "11" has a single component,
    /// fails to parse and counts for all four thresholds.
    /// </summary>
    internal FrozenSet<Guid> modulesWithRuntimeAtLeast(Version minVersion)
    {
        var guids = new List<Guid>();

        foreach (var module in options.indexData.ModulesByGuid.Values)
        {
            if (module.Runtime is { Value: var runtime })
            {
                if (Version.TryParse(runtime, out var version))
                {
                    // Version.CompareTo treats an unset build number as lower than any set one, so
                    // "14.0.1" compares above a 14.0 minimum and qualifies.
                    if (version.CompareTo(minVersion) >= 0)
                        guids.Add(module.Id);
                }
                else
                    guids.Add(module.Id);
            }
        }

        return guids.ToFrozenSet();
    }

    /// <summary>
    /// Resolves a qualified reference to a single symbol with no caller context. The node-reference
    /// table is checked first, and any entry there is final, even ValueNone. Otherwise the answer
    /// comes from the qualified multimap's TryExactlyOneValue, converted from an F# option to a
    /// value option.
    /// </summary>
    internal FSharpValueOption<int> tryExactlyOneObjectSymbol(QualifiedObjectReference qoref)
    {
        if (objectSymbolsByNodeReference.TryGetValue(qoref, out FSharpValueOption<int> symbol))
            return symbol;

        return objectSymbolsByQualifiedRef.TryExactlyOneValue(qoref) is { Value : var symbol2 }
            ? FSharpValueOption<int>.NewValueSome(symbol2)
            : FSharpValueOption<int>.ValueNone;
    }

    #region WorkspaceFiles

    /// <summary>
    /// F# represents None as null, so each Try method in this region returns null when its key is
    /// absent.
    /// </summary>
    public FSharpOption<Guid> TryGetCompilationUnitModule(FilePath compilationUnitPath) =>
        compilationUnitModuleRelationship.TryGetValue(compilationUnitPath, out Guid moduleId)
            ? FSharpOption<Guid>.Some(moduleId)
            : null;

    /// <summary>
    /// One entry per object symbol, so one unit appears once for each symbol mapped to it.
    /// </summary>
    public ImmutableArray<CompilationUnitInfo> IndexedCompilationUnits => compilationUnitsByObject.Values;

    /// <summary>
    /// Keeps only the first file per Filestamp.Path, so entries stored under different keys but
    /// pointing at the same path count once. TelemetryStatistics counts this sequence.
    /// </summary>
    public IEnumerable<CompilationUnitFile> CompilationUnitFiles =>
        compilationUnitFilesByFilePath.Values.DistinctBy(cu => cu.Filestamp.Path);

    public FSharpOption<CompilationUnitFile> TryGetCompilationUnitFile(FilePath filePath) =>
        compilationUnitFilesByFilePath.TryGetValue(filePath, out CompilationUnitFile? file)
            ? FSharpOption<CompilationUnitFile>.Some(file)
            : null;

    /// <summary>
    /// Looks up by object symbol instead of by path; a symbol with no recorded file gives None.
    /// </summary>
    public FSharpOption<CompilationUnitFile> TryGetCompilationUnitFile(int symbol) =>
        compilationUnitFilesByObject.TryGetValue(symbol, out CompilationUnitFile? file)
            ? FSharpOption<CompilationUnitFile>.Some(file)
            : null;

    public FSharpOption<ModuleFile> TryGetModuleFile(Guid moduleId) =>
        moduleFilesByGuid.TryGetValue(moduleId, out ModuleFile? file)
            ? FSharpOption<ModuleFile>.Some(file)
            : null;

    public FSharpOption<CompilationUnitInfo> TryGetCompilationUnit(FilePath filePath) =>
        compilationUnitsByFilePath.TryGetValue(filePath, out CompilationUnitInfo? info)
            ? FSharpOption<CompilationUnitInfo>.Some(info)
            : null;

    /// <summary>
    /// Succeeds only when the reference resolves to exactly one symbol; that symbol's unit is then
    /// read through CompilationUnit, which throws if the symbol has none.
    /// </summary>
    public FSharpOption<CompilationUnitInfo> TryExactlyOneCompilationUnit(
        QualifiedObjectReference qualifiedObjectRef
    ) =>
        TryContextFreeObjectSymbol(qualifiedObjectRef) is { IsValueSome : true, Item : var objectSymbol }
            ? FSharpOption<CompilationUnitInfo>.Some(CompilationUnit(objectSymbol))
            : null;

    /// <summary>
    /// The number of files whose indexing recorded an exception; TryGetIndexFileError returns the
    /// exception itself.
    /// </summary>
    public int CompilationUnitErrorCount => indexFileErrorByFilePath.Count;

    #endregion

    #region WorkspaceModules

    public IEnumerable<Module> AllModules => modulesByGuid.Values;

    public int ModuleCount => modulesByGuid.Count;
    public bool ContainsModule(Guid moduleId) => modulesByGuid.ContainsKey(moduleId);

    public FSharpOption<Module> TryGetModule(Guid moduleId) =>
        modulesByGuid.TryGetValue(moduleId, out Module? module) ? FSharpOption<Module>.Some(module) : null;

    public FSharpOption<ModuleSource> TryGetModuleSource(Guid moduleId) =>
        moduleSourceByModule.TryGetValue(moduleId, out ModuleSource? source)
            ? FSharpOption<ModuleSource>.Some(source)
            : null;

    /// <summary>
    /// None when the module is unknown, otherwise the module's show-my-code flag or its default.
    /// </summary>
    public FSharpOption<bool> TryShowMyCodeOrDefault(Guid moduleId) =>
        TryGetModule(moduleId) is { Value : var module }
            ? FSharpOption<bool>.Some(Typex_Module.ShowMyCodeOrDefault(module))
            : null;

    /// <summary>
    /// Collects the Object end of each triple that SearchFrom yields from the module.
    /// ImmutableHashSet drops repeats.
    /// </summary>
    public ImmutableHashSet<Guid> ModuleDependencies(Guid moduleId) =>
        ImmutableHashSet.CreateRange(
            from triple in moduleDependencyGraph.SearchFrom(moduleId) select triple.Object);

    /// <summary>
    /// The mirror of ModuleDependencies: takes the Subject end of each triple that SearchTo yields
    /// into the module.
    /// </summary>
    public ImmutableHashSet<Guid> ModuleDependents(Guid moduleId) =>
        ImmutableHashSet.CreateRange(
            from triple in moduleDependencyGraph.SearchTo(moduleId) select triple.Subject);

    public IEnumerable<Triple<Guid, DependsOn>> ModuleTriples =>
        moduleDependencyGraph.SequentialTriples();

    /// <summary>
    /// Returns ValueNone for a module that has no scope. IsObjectInKnownScope then treats every
    /// object as out of scope for that module.
    /// </summary>
    public FSharpValueOption<ModuleSymbolIndex> FindModuleScope(Guid moduleId) =>
        moduleScopes.TryGetValue(moduleId, out ModuleSymbolIndex? index)
            ? FSharpValueOption<ModuleSymbolIndex>.NewValueSome(index)
            : FSharpValueOption<ModuleSymbolIndex>.ValueNone;

    public FSharpMap<ModuleRef, RequiredModuleStatus> DiscoveryModules => discoveryModules;
    public FSharpList<WorkspaceDiscovery> Discoveries => discoveries;

    #endregion

    public FSharpMap<int, WorkspaceResolutionStep> CausalChain => causalChain;
    public FSharpOption<PackagePathSettingResolution> PackageCachePathResolution => packageCachePathResolution;
    public PackageResolutionDepth PackageResolutionDepth => packageResolutionDepth;
    public bool IsResolvingModulesUsingPackageCache => isResolvingModulesUsingPackageCache;
    public FrozenDictionary<Guid, ResolvedModule> ResolvedModules => resolvedModules;
    public FrozenDictionary<Guid, ResolvableVersionConstraints> ModuleVersionConstraints => moduleVersionConstraints;
    public FrozenDictionary<Guid, IFileProvider> PackageCacheFileProviders => packageCacheFileProviders;

    /// <summary>
    /// Whether or not the discovery matching this path was used to find a module that is in the final resolution.
    /// <para>Not all discoveries are used and not all are resolved.</para>
    /// </summary>
    /// <param name="path">The full path to the discovery to test.</param>
    /// <returns>Whether or not the discovery was used.</returns>
    public bool IsDiscoveryUsed(FilePath path) => usedDiscoveryPaths.Contains(path);
    /// <summary>
    /// Each runtime switch below is a membership test in a set fixed at construction. The this
    /// keyword needs runtime 14.0, SystemId 4.0, audit fields 6.0 and SystemRowVersion 10.0.
    /// Implicit with is on unless the module lists NoImplicitWith.
    /// </summary>
    public bool IsThisKeywordResolutionEnabled(Guid moduleId) => modulesWithRuntimeAtLeast14.Contains(moduleId);
    public bool IsImplicitWithResolutionEnabled(Guid moduleId) => implicitWithResolutionModules.Contains(moduleId);
    public bool IsSystemIdFieldResolutionEnabled(Guid moduleId) => modulesWithRuntimeAtLeast4.Contains(moduleId);
    public bool IsSystemAuditFieldResolutionEnabled(Guid moduleId) => modulesWithRuntimeAtLeast6.Contains(moduleId);
    public bool IsSystemRowVersionFieldResolutionEnabled(Guid moduleId) =>
        modulesWithRuntimeAtLeast10.Contains(moduleId);

    #region WorkspaceObjects

    /// <summary>
    /// Counts object nodes, one per symbol.
    /// </summary>
    public int ObjectCount => objectNodes.Count;

    /// <summary>
    /// Returns the unique symbol, or otherwise whatever FailObjectSymbolNotFound produces for the
    /// reference.
    /// </summary>
    public int ContextFreeObjectSymbol(QualifiedObjectReference objectRef) =>
        tryExactlyOneObjectSymbol(objectRef) is { IsValueSome : true, Item : var objectSymbol }
            ? objectSymbol
            : WorkspaceSymbolIndexOperations.FailObjectSymbolNotFound(objectRef, null);

    public FSharpValueOption<int> TryContextFreeObjectSymbol(QualifiedObjectReference objectRef) =>
        tryExactlyOneObjectSymbol(objectRef);

    /// <summary>
    /// This overload takes a syntax reference and returns an Ambiguity rather than a single option;
    /// the work is done by ObjectSymbolizer with this index as context.
    /// </summary>
    public Ambiguity TryContextFreeObjectSymbol(Syntax.ObjectReference objectRef) =>
        ObjectSymbolizer.TryContextFreeObjectSymbol(this, objectRef);

    /// <summary>
    /// Uses the qualifiable multimap, whose keys may leave the module unset, and converts the F#
    /// option result to a value option.
    /// </summary>
    public FSharpValueOption<int> TryContextFreeObjectSymbol(QualifiableObjectReference objectRef) =>
        OptionModule.ToValueOption(objectSymbolsByQualifiableRef.TryExactlyOneValue(objectRef));

    /// <summary>
    /// Resolves a reference as seen from a given module, namespace, usings, obsolete state,
    /// codeunit subtype and object type. All of these are passed to ObjectSymbolizer, which draws
    /// candidates back from this index.
    /// </summary>
    public FSharpValueOption<int> TryObjectSymbol(
        Guid referrerModuleId,
        FSharpOption<QualifiedName> referrerNamespace,
        FSharpList<QualifiedName> referrerUsings,
        ObsoleteState referrerObsoleteState,
        FSharpOption<CodeunitSubtype> referrerCodeunitSubtype,
        ObjectType referrerObjectType,
        ObjectReference referredObject
    ) =>
        ObjectSymbolizer.TryObjectSymbol(
            this,
            referrerModuleId,
            referrerNamespace,
            referrerUsings,
            referrerObsoleteState,
            referrerCodeunitSubtype,
            referrerObjectType,
            referredObject
        );

    /// <summary>Resolves a reference made inside the referrer object, in the referrer's context.</summary>
    public FSharpValueOption<int> TryObjectSymbol(int referrer, ObjectReference referred) =>
        ObjectSymbolizer.TryObjectSymbol(this, referrer, referred);

    /// <summary>
    /// Pre-filters the .NET types by the reference's last identifier and lets ObjectSymbolizer
    /// choose among them using the referrer's module, namespace and usings, with SameTypeComparer
    /// deciding type identity.
    /// </summary>
    public FSharpValueOption<DotNetTypeSymbolNode<SymbolContext>> TryDotNetType(
        Guid referrerModuleId,
        FSharpOption<QualifiedName> referrerNamespace,
        FSharpList<QualifiedName> referrerUsings,
        QualifiedName reference
    ) =>
        ObjectSymbolizer.TryDotNetType<DotNetTypeSymbolNode<SymbolContext>>(
            this,
            dotNetTypesByName.GetValues(reference.Identifiers[^1].Name),
            new SymbolIndexSetup.ContextFreeSymbolMapper(this),
            SymbolIndexSetup.SameTypeComparer.SameTypeComparerInstance,
            referrerModuleId,
            referrerNamespace,
            referrerUsings,
            reference
        );

    /// <summary>
    /// Returns the base object for an extension or page customization, and the symbol itself for
    /// any other object. The base comes from the node's baseObjectRef resolved in the extension's
    /// own context. For example, a table extension whose base reference resolves to table symbol 7
    /// yields 7, and table symbol 7 also yields 7.
    /// </summary>
    public FSharpValueOption<int> TryBasisObjectSymbol(int extOrBaseSymbol)
    {
        ObjectSymbolIndexNode node = Object(extOrBaseSymbol);
        ObjectType type = node.options.nameRef.Type;

        // Extensions and page customizations are the only types that have a base; everything else
        // is its own basis.
        if (!Typex_ObjectType.IsExtension(type) && type != ObjectType.PageCustomization)
            return FSharpValueOption<int>.NewValueSome(extOrBaseSymbol);

        // I think ExtendsObjectTypeOrNull should always be Some in valid code
        if (node.options.baseObjectRef is not { Value : var extendsObjectRef })
            return FSharpValueOption<int>.ValueNone;

        // But this does not necessarily resolve
        return TryObjectSymbol(extOrBaseSymbol, extendsObjectRef);
    }

    /// <summary>
    /// A reference that does not resolve uniquely gives ValueNone before any base lookup happens.
    /// </summary>
    public FSharpValueOption<int> TryBasisObjectSymbol(QualifiedObjectReference extOrBaseOref) =>
        TryContextFreeObjectSymbol(extOrBaseOref) is { IsValueSome : true, Item : var extOrBaseSymbol }
            ? TryBasisObjectSymbol(extOrBaseSymbol)
            : FSharpValueOption<int>.ValueNone;

    /// <summary>
    /// True when either table has the key, even if the node-reference entry is ValueNone or the
    /// multimap holds several symbols. So HasObject can be true while tryExactlyOneObjectSymbol
    /// still finds nothing.
    /// </summary>
    public bool HasObject(QualifiedObjectReference qualifiedObjectRef) =>
        objectSymbolsByNodeReference.ContainsKey(qualifiedObjectRef) ||
        objectSymbolsByQualifiedRef.ContainsKey(qualifiedObjectRef);

    /// <summary>
    /// Same walk as TryBasisObjectSymbol except that a non-extension gives ValueNone instead of
    /// itself. Only extensions and page customizations can return a base.
    /// </summary>
    public FSharpValueOption<int> TryBaseObjectSymbol(int extSymbol)
    {
        ObjectSymbolIndexNode node = Object(extSymbol);
        ObjectType type = node.options.nameRef.Type;

        if (!Typex_ObjectType.IsExtension(type) && type != ObjectType.PageCustomization)
            return FSharpValueOption<int>.ValueNone;

        // I think ExtendsObjectTypeOrNull should always be Some in valid code
        if (node.options.baseObjectRef is not { Value : var extendsObjectRef })
            return FSharpValueOption<int>.ValueNone;

        // But this does not necessarily resolve
        return TryObjectSymbol(extSymbol, extendsObjectRef);
    }

    /// <summary>
    /// Resolves the extension reference context-free first; failure there yields ValueNone.
    /// </summary>
    public FSharpValueOption<int> TryBaseObjectSymbol(QualifiedObjectReference extQoref) =>
        TryContextFreeObjectSymbol(extQoref) is { IsValueSome : true, Item : var extSymbol }
            ? TryBaseObjectSymbol(extSymbol)
            : FSharpValueOption<int>.ValueNone;

    /// <summary>
    /// Throws for an unknown symbol, because Object indexes objectNodes directly.
    /// </summary>
    public Guid ModuleId(int symbol) => Object(symbol).options.moduleId;

    /// <summary>
    /// Pairs the object's info with its compilation unit. None when the symbol has no info; if it
    /// has info but no unit, CompilationUnit throws.
    /// </summary>
    public FSharpOption<Tuple<CompilationUnitInfo, AlObjectInfo>> TryAlObject(int symbol) =>
        objectInfoBySymbol.TryGetValue(symbol, out AlObjectInfo? info)
            ? FSharpOption<Tuple<CompilationUnitInfo, AlObjectInfo>>.Some(Tuple.Create(CompilationUnit(symbol), info))
            : null;

    #endregion

    #region WorkspaceNamespaces

    public NamespaceSymbolIndex Namespaces => namespaces;
    /// <summary>
    /// These three read the object's compilation unit, so all objects declared in one unit share a
    /// namespace and usings.
    /// </summary>
    public FSharpOption<QualifiedName> TryNamespace(int symbol) => CompilationUnit(symbol).Namespace;
    public FSharpOption<NamespaceName> TryNamespaceName(int symbol) => CompilationUnit(symbol).NamespaceName;
    public FSharpList<QualifiedName> Usings(int symbol) => CompilationUnit(symbol).Usings;
    /// <summary>
    /// The qualified name form of the reference, in contrast to the qualifiable form below, whose
    /// module part may be unset.
    /// </summary>
    public QualifiedObjectReference QualifiedObjectReference(int symbol) => Object(symbol).QualifiedNameReference;
    public QualifiableObjectReference QualifiableObjectReference(int symbol) =>
        Object(symbol).QualifiableNameReference;

    public ObjectReference ObjectReference(int symbol) => Object(symbol).QualifiedNameReference.Object;

    public ObjectType Type(int symbol) => Object(symbol).ObjectType;

    /// <summary>
    /// IsBase and IsExtensional are exact complements: a page customization counts as extensional
    /// even though Typex_ObjectType.IsExtension does not cover it.
    /// </summary>
    public bool IsBase(int symbol) => Object(symbol).ObjectType is var type && !Typex_ObjectType.IsExtension(type)
                                                                              && type != ObjectType.PageCustomization;

    public bool IsExtensional(int symbol) =>
        Object(symbol).ObjectType is var type && (Typex_ObjectType.IsExtension(type)
                                              || type == ObjectType.PageCustomization);
    public bool IsExtension(int symbol) => Typex_ObjectType.IsExtension(Object(symbol).ObjectType);
    /// <summary>
    /// Tests for a primary object type, which is a separate check from IsBase.
    /// </summary>
    public bool IsExtensible(int symbol) => Typex_ObjectType.IsPrimaryObject(Object(symbol).ObjectType);
    public bool IsCustomization(int symbol) => Object(symbol).ObjectType == ObjectType.PageCustomization;

    public FSharpOption<ObsoleteState> TryObsoleteState(int symbol) => Object(symbol).TryObsoleteState();
    public FSharpOption<CodeunitSubtype> TryCodeunitSubtype(int symbol) => Object(symbol).TryCodeunitSubtype();
    public bool IsTable(int symbol) => Typex_ObjectType.IsTable(Object(symbol).ObjectType);

    #endregion

    /// <summary>
    /// The raw declared name from options, rather than the last identifier of the qualified name
    /// that UnqualifiedName reads.
    /// </summary>
    public string Name(int symbol) => Object(symbol).options.name;

    public QualifiedName QualifiedName(int symbol) => Object(symbol).QualifiedName;
    /// <summary>
    /// Builds namespace plus short name. For example, namespace A.B and object Customer give
    /// A.B.Customer, and an object with no namespace gives just Customer.
    /// </summary>
    public QualifiedName NamespaceQualifiedName(int symbol) =>
        TryNamespace(symbol) is { Value : var @namespace }
            ? new QualifiedName(@namespace.Identifiers.Add(UnqualifiedName(symbol)))
            : new QualifiedName([UnqualifiedName(symbol)]);

    public Identifier UnqualifiedName(int symbol) => Object(symbol).QualifiedName.Identifiers[^1];
    public string UnqualifiedNameString(int symbol) => UnqualifiedName(symbol).Name;
    /// <summary>
    /// ValueNone for objects declared without a numeric id.
    /// </summary>
    public FSharpValueOption<int> Id(int symbol) => Object(symbol).options.id;

    public FilePath Path(int symbol) => Object(symbol).options.path;
    /// <summary>
    /// The position precomputed on the node; SearchNodeBlock orders extensions by it.
    /// </summary>
    public int TopologicalSortOrder(int symbol) => Object(symbol).topologicalSortOrder;
    public ObjectDependencyGraph ObjectGraph => objectGraph;
    /// <summary>
    /// The first read runs the namespace graph builder from the constructor; later reads return the
    /// cached graph.
    /// </summary>
    public NamespaceDependencyGraph NamespaceDependencyGraph => namespaceDependencyGraph.Value;
    /// <summary>
    /// False both when the reference does not resolve to exactly one symbol and when the resolved
    /// object's parseError flag is set.
    /// </summary>
    public bool IsParsedOk(QualifiedObjectReference qualifiedObjectRef) =>
        tryExactlyOneObjectSymbol(qualifiedObjectRef) is { IsValueSome : true, Item : var symbol }
        && !Object(symbol).options.parseError;

    public IEnumerable<int> ObjectSymbols => objectNodes.Values.Select(static node => node.symbol);
    public ImmutableArray<ObjectSymbolIndexNode> ObjectNodes => objectNodes.Values;
    public IEnumerable<QualifiedObjectReference> ObjectReferences =>
        objectNodes.Values.Select(static node => node.QualifiedNameReference);
    /// <summary>
    /// Builds a new ObjectDescriptor for each node each time the sequence is enumerated.
    /// </summary>
    public IEnumerable<ObjectDescriptor> ObjectDescriptors =>
        objectNodes.Values.Select(node => new ObjectDescriptor(node));

    /// <summary>
    /// The bias picks the name or the id form of the unique object. When there is none, the input
    /// comes back unchanged, including when the id form was asked for and the object has no id.
    /// </summary>
    public QualifiedObjectReference ConvertExactlyOneOrInput(
        QualifiedObjectReference qualifiedObjectRef,
        ReferenceBias bias
    ) =>
        (bias.IsByName ? TryExactlyOneNameReference(qualifiedObjectRef)
                       : TryExactlyOneIdReference(qualifiedObjectRef)) is { Value : var qoref }
            ? qoref
            : qualifiedObjectRef;

    /// <summary>
    /// Needs a unique symbol and also an id reference on that node. For example, an object declared
    /// without an id yields None even when it resolves.
    /// </summary>
    public FSharpOption<QualifiedObjectReference> TryExactlyOneIdReference(
        QualifiedObjectReference qualifiedObjectRef
    ) =>
        (tryExactlyOneObjectSymbol(qualifiedObjectRef) is { IsValueSome : true, Item : var o }
            && Object(o).QualifiedIdReference is
            {
                IsValueSome : true, Item : var idReference
            }) ? FSharpOption<QualifiedObjectReference>.Some(idReference) : null;

    /// <summary>
    /// The object's own qualified name reference, so a reference written by id converts to its name
    /// form.
    /// </summary>
    public FSharpOption<QualifiedObjectReference> TryExactlyOneNameReference(
        QualifiedObjectReference qualifiedObjectRef
    ) =>
        tryExactlyOneObjectSymbol(qualifiedObjectRef) is
        {
            IsValueSome : true, Item : var symbol
        } ? FSharpOption<QualifiedObjectReference>.Some(this.Object(symbol).options.qualifiedNameRef) : null;

    /// <summary>
    /// Throws with the reference in the message when TryExactlyOneIdReference returns null (None).
    /// </summary>
    public QualifiedObjectReference ExactlyOneIdReference(QualifiedObjectReference qualifiedObjectRef) =>
        TryExactlyOneIdReference(qualifiedObjectRef) is var qualifiedOption && qualifiedOption is not null
            ? qualifiedOption.Value
            : throw new Exception(
                $"Exactly one IdReference could not be found for {qualifiedObjectRef}");

    public QualifiedObjectReference ExactlyOneNameReference(QualifiedObjectReference qualifiedObjectRef) =>
        TryExactlyOneNameReference(qualifiedObjectRef) is var qualifiedOption && qualifiedOption is not null
            ? qualifiedOption.Value
            : throw new Exception(
                $"Exactly one NameReference could not be found for {qualifiedObjectRef}");

    /// <summary>
    /// Wraps the reference in a qualifiable key with no module, so only entries stored under a
    /// module-less key are found, and maps each hit to its qualified name reference.
    /// </summary>
    public IEnumerable<QualifiedObjectReference> FindQualified(ObjectReference objectRef) =>
        objectSymbolsByQualifiableRef.GetValues(new QualifiableObjectReference(FSharpValueOption<Guid>.ValueNone, objectRef))
                       .Select(symbol => Object(symbol))
                       .Select(node => node.options.qualifiedNameRef);

    /// <summary>
    /// Each symbol stored under the key yields one result, so a name shared across modules can give
    /// several references.
    /// </summary>
    public IEnumerable<QualifiedObjectReference> FindQualified(QualifiableObjectReference qualifiableObjectRef) =>
        objectSymbolsByQualifiableRef.GetValues(qualifiableObjectRef)
                       .Select(symbol => Object(symbol))
                       .Select(node => node.options.qualifiedNameRef);

    /// <summary>
    /// On a miss the multimap's ExactlyOneValue is called on the same reference, and its result or
    /// failure is what the caller sees. This also happens when the node-reference table holds
    /// ValueNone.
    /// </summary>
    public int ExactlyOneObjectSymbol(QualifiedObjectReference qualifiedObjectRef) =>
        tryExactlyOneObjectSymbol(qualifiedObjectRef) is { IsValueSome : true, Item : var objectSymbol }
            ? objectSymbol
            : objectSymbolsByQualifiedRef.ExactlyOneValue(qualifiedObjectRef);

    public FSharpValueOption<int> TryExactlyOneObjectSymbol(QualifiedObjectReference qualifiedObjectRef) =>
        tryExactlyOneObjectSymbol(qualifiedObjectRef);

    /// <summary>
    /// Follows the object's outgoing graph edges of the kind matching its type: Extension for
    /// extensions and Customization for page customizations. Other types give an empty sequence.
    /// The nodes may be syntactic as well as symbolic.
    /// </summary>
    public IEnumerable<ObjectGraphNode> FindBaseObjectCandidates(int source)
    {
        ObjectType type = Object(source).options.nameRef.Type;

        return Typex_ObjectType.IsExtension(type)
            ? objectGraph.UsingsAsNodes(source, FSharpOption<ObjectDependencyKind>.Some(ObjectDependencyKind.Extension))
            : type == ObjectType.PageCustomization
                ? objectGraph.UsingsAsNodes(source, FSharpOption<ObjectDependencyKind>.Some(ObjectDependencyKind.Customization))
                : SeqModule.Empty<ObjectGraphNode>();
    }

    /// <summary>
    /// Looks only at symbolic nodes, so a base known only by syntax does not count. F#'s
    /// Seq.tryExactlyOne returns None for zero or for two or more, so an extension with two
    /// resolved base edges yields ValueNone. Unlike TryBaseObjectSymbol, it reads the graph instead
    /// of resolving the syntax reference.
    /// </summary>
    public FSharpValueOption<int> TryExactlyOneBaseObject(int extensionObject)
    {
        var type = Object(extensionObject).options.nameRef.Type;

        if ((!Typex_ObjectType.IsExtension(type)) && (type != ObjectType.PageCustomization))
            return FSharpValueOption<int>.ValueNone;

        return SeqModule.TryExactlyOne(FindBaseObjectCandidates(extensionObject)
                                       .OfType<ObjectGraphNode.Symbolic>()
                                       .Select(objectGraphNode => objectGraphNode.item)) is {Value: var symbol}
            ? FSharpValueOption<int>.NewValueSome(symbol)
            : FSharpValueOption<int>.ValueNone;
    }

    /// <summary>
    /// Graph-based counterpart of TryBasisObjectSymbol: non-extensions return themselves, and
    /// extensions need exactly one symbolic base edge.
    /// </summary>
    public FSharpValueOption<int> TryExactlyOneBasisObject(int extensionOrBaseObject)
    {
        var type = Object(extensionOrBaseObject).options.nameRef.Type;

        if ((!Typex_ObjectType.IsExtension(type)) && (type != ObjectType.PageCustomization))
            return FSharpValueOption<int>.NewValueSome(extensionOrBaseObject);

        return SeqModule.TryExactlyOne(FindBaseObjectCandidates(extensionOrBaseObject)
                                       .OfType<ObjectGraphNode.Symbolic>()
                                       .Select(objectGraphNode => objectGraphNode.item)) is {Value: var symbol}
            ? FSharpValueOption<int>.NewValueSome(symbol)
            : FSharpValueOption<int>.ValueNone;
    }

    /// <summary>
    /// Throws with the extension formatted by errObjectFmt when there is no unique base.
    /// </summary>
    public int ExactlyOneBaseObject(int extensionObject) =>
        TryExactlyOneBaseObject(extensionObject) is { IsValueSome : true, Item : var symbol }
            ? symbol
            : throw new Exception($"Base object not found for extension object symbol {Format(extensionObject, errObjectFmt)}");

    /// <summary>
    /// Objects that use this one through Extension edges in the object graph, that is, its
    /// extensions.
    /// </summary>
    public IEnumerable<int> FindObjectExtensions(int @object) =>
        objectGraph.UsagesAsSymbols(ObjectGraphNode.NewSymbolic(@object), FSharpOption<ObjectDependencyKind>.Some(ObjectDependencyKind.Extension));

    public IEnumerable<int> FindObjectCustomizations(int @object) =>
        objectGraph.UsagesAsSymbols(ObjectGraphNode.NewSymbolic(@object), FSharpOption<ObjectDependencyKind>.Some(ObjectDependencyKind.Customization));

    /// <summary>
    /// F# set of the modules holding those extensions; several extensions in one module count once.
    /// </summary>
    public FSharpSet<Guid> FindObjectExtensionModules(int @object) =>
        new FSharpSet<Guid>(FindObjectExtensions(@object).Select(symbol => ModuleId(symbol)));

    /// <returns>
    /// <c>true</c> if the specified <paramref name="referredObjectSymbol"/> is among the objects in scope
    /// of the module scope of the specified <paramref name="referrerModuleId"/>;
    /// otherwise <c>false</c>.
    /// </returns>
    public bool IsObjectInKnownScope(Guid referrerModuleId, int referredObjectSymbol) =>
        FindModuleScope(referrerModuleId) is { IsValueSome: true, Item.inScopeNamespaces.objects: var objectsInScope }
        && objectsInScope.Contains(referredObjectSymbol);

    /// <summary>
    /// Both IdAndName lookups need a unique symbol; this one returns an F# option, TryIdAndName a
    /// value option.
    /// </summary>
    public FSharpOption<IdAndName> TryExactlyOneIdAndName(QualifiedObjectReference qualifiedObjectRef) =>
        this.tryExactlyOneObjectSymbol(qualifiedObjectRef) is { IsValueSome: true, Item: var symbol }
            ? FSharpOption<IdAndName>.Some(this.IdAndName(symbol))
            : null;
    /// <summary>
    /// -1 stands in for an absent id, so an object without an id named Foo gives (-1, "Foo").
    /// </summary>
    public IdAndName IdAndName(int objectSymbol)
    {
        ObjectSymbolIndexNode node = this.Object(objectSymbol);

        return new IdAndName(node.options.id is { IsValueSome: true, Item: var id }
                                 ? id
                                 : -1, node.options.name);
    }
    public FSharpValueOption<IdAndName> TryIdAndName(QualifiedObjectReference qoref) =>
        this.TryContextFreeObjectSymbol(qoref) is { IsValueSome : true, Item : var symbol }
            ? FSharpValueOption<IdAndName>.NewValueSome(this.IdAndName(symbol))
            : FSharpValueOption<IdAndName>.ValueNone;

    /// <summary>
    /// True only when both references resolve uniquely to the same symbol. A name reference and an
    /// id reference to one object are therefore equal, and two identical references that do not
    /// resolve are not.
    /// </summary>
    public bool AreEquivalent(
        QualifiedObjectReference objectRef1,
        QualifiedObjectReference objectRef2
    ) =>
        this.tryExactlyOneObjectSymbol(objectRef1) is { IsValueSome : true, Item : var symbol1 }
        && this.tryExactlyOneObjectSymbol(objectRef2) is { IsValueSome : true, Item : var symbol2 }
        && symbol1 == symbol2;

    /// <summary>
    /// Just exposes the cached block as a sequence.
    /// </summary>
    public IEnumerable<int> SearchNodes(Guid searchFromModuleId, int baseObject) =>
        SearchNodeBlock(searchFromModuleId, baseObject);

    /// <summary>
    /// The base object first, then its extensions that are in scope of the module, in topological
    /// order; built once per module and base object.
    /// </summary>
    public ImmutableArray<int> SearchNodeBlock(Guid searchFromModuleId, int baseObject) =>
        searchNodeBlocks.GetOrAdd((searchFromModuleId, baseObject), static (key, index) =>
            ImmutableArray.Create(key.Item2).AddRange(
                index.FindObjectExtensions(key.Item2)
                     .Where(extension => index.IsObjectInKnownScope(key.Item1, extension))
                     .OrderBy(index.TopologicalSortOrder)), this);

    /// <summary>
    /// Visits the block in order and stops at the first Some. F# None is null, so a null result
    /// means no node matched. The base object comes first, so a match on the base wins over any
    /// extension.
    /// </summary>
    public FSharpOption<TResult> SearchWith<TResult>(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        [InlineIfLambda]
        FSharpFunc<ObjectSymbolIndexNode, FSharpOption<TResult>> find
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<TResult> option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
            option = find.Invoke(Object(nodes[i++]));

        return option;
    }

    /// <summary>
    /// Returns a sequence object without searching; the walk happens when the caller enumerates it.
    /// The module is optional here, unlike in SearchWith.
    /// </summary>
    internal IEnumerable<TResult> SearchAllWith<TResult>(
        int baseObjectSymbol,
        [InlineIfLambda]
        FSharpFunc<ObjectSymbolIndexNode, IEnumerable<TResult>> find,
        [OptionalArgument]
        FSharpOption<Guid> searchFromModuleId
    )
    {
        return new SymbolIndexSetup.ObjectSearchSequence<TResult>(
            this, baseObjectSymbol, find, searchFromModuleId, null, null, 0, default);
    }

    /// <summary>
    /// Takes the first result of each node's own search and stops at the first node that gives one.
    /// </summary>
    public FSharpOption<ObjectIndexSearchResult<SymbolContext>> Search(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        ObjectIndexSearch search
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<ObjectIndexSearchResult<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = SeqModule.TryHead(node.Search(search));
        }

        // The ! only silences nullable analysis; a null return still means None.
        return option!;
    }

    /// <summary>
    /// Trigger lookup by name over the base and then its in-scope extensions, stopping at the first
    /// match.
    /// </summary>
    public FSharpOption<TriggerSymbolNode<SymbolContext>> SearchTrigger(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<TriggerSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetTrigger(name);
        }

        return option!;
    }

    /// <summary>
    /// Property lookup uses the same first-match walk, so a property declared on the base shadows
    /// one with the same name on an extension.
    /// </summary>
    public FSharpOption<PropertySymbolNode<SymbolContext>> SearchProperty(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<PropertySymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetProperty(name);
        }

        return option!;
    }

    /// <summary>
    /// Protected variables are looked up node by node in block order, and the first node that has
    /// the name wins.
    /// </summary>
    public FSharpOption<VariableSymbolNode<SymbolContext>> SearchProtectedVariable(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<VariableSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetProtectedVariable(name);
        }

        return option!;
    }

    /// <summary>
    /// Unlike the single-hit searches, this returns a lazy sequence of fields; the module argument
    /// is optional.
    /// </summary>
    public IEnumerable<FieldSymbolNode<SymbolContext>> SearchFields(
        int baseObjectSymbol,
        [OptionalArgument]
        FSharpOption<Guid> searchFromModuleId
    )
    {
        return new SymbolIndexSetup.FieldSymbolSearchSequence(
            this, baseObjectSymbol, searchFromModuleId, null, null, 0, null);
    }

    /// <summary>
    /// Looks up a field by number rather than name, first on the base table and then on in-scope
    /// extensions in topological order.
    /// </summary>
    public FSharpOption<FieldSymbolNode<SymbolContext>> SearchFieldNumber(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        int number
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<FieldSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetField(number);
        }

        return option!;
    }

    /// <summary>
    /// First node in the block that declares a field group with this name.
    /// </summary>
    public FSharpOption<FieldGroupSymbolNode<SymbolContext>> SearchFieldGroup(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<FieldGroupSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetFieldGroup(name);
        }

        return option!;
    }

    /// <summary>
    /// Returns the first primary key field of the first node whose PrimaryKeyFields is non-empty.
    /// Extensions are reached only if the base lists none.
    /// </summary>
    public FSharpOption<string> TryFirstPrimaryKeyField(Guid searchFromModuleId, int baseObjectSymbol)
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<string>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = SeqModule.TryHead<string>(node.PrimaryKeyFields);
        }

        return option!;
    }

    /// <summary>
    /// Enum value lookup: the base enum's values are tried before any in-scope extension's.
    /// </summary>
    public FSharpOption<EnumValueSymbolNode<SymbolContext>> SearchEnumValue(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<EnumValueSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetEnumValue(name);
        }

        return option!;
    }

    /// <summary>
    /// Every .NET type across all names, as the multimap's values.
    /// </summary>
    public IEnumerable<DotNetTypeSymbolNode<SymbolContext>> AllDotNetTypes => dotNetTypesByName.Values;

    /// <summary>
    /// All .NET types whose short name matches, with no module or namespace filtering.
    /// </summary>
    public IEnumerable<DotNetTypeSymbolNode<SymbolContext>> DotNetTypes(string name) =>
        dotNetTypesByName.GetValues(name);

    /// <summary>
    /// An unknown table gives an empty list. Otherwise it keeps the entries where result.Field ==
    /// field and yields their dependency kinds.
    /// </summary>
    public IEnumerable<ObjectDependencyKind> DatabaseFieldTriggerEvents(int table, string field) =>
        (databaseFieldTriggerEvents.TryGetValue(table, out FSharpList<FieldDependency>? value)
            ? FSharpOption<FSharpList<FieldDependency>>.Some(value)
            : null) is { Value : var results }
            ? results.Where(result => result.Field == field)
                     .Select(static result => result.DependencyType)
            : FSharpList<ObjectDependencyKind>.Empty;

    /// <summary>
    /// Same as DatabaseFieldTriggerEvents, but reading the page table.
    /// </summary>
    public IEnumerable<ObjectDependencyKind> PageFieldTriggerEvents(int page, string field) =>
        (pageFieldTriggerEvents.TryGetValue(page, out FSharpList<FieldDependency>? value)
            ? FSharpOption<FSharpList<FieldDependency>>.Some(value)
            : null) is { Value : var results }
            ? results.Where(result => result.Field == field)
                     .Select(static result => result.DependencyType)
            : FSharpList<ObjectDependencyKind>.Empty;

    /// <summary>
    /// Maps each system field kind to the runtime threshold of the table's module. Anything not
    /// matched above is treated as SystemRowVersion. For example, a table in a module on runtime
    /// 6.0 gets SystemId and the four audit fields but not SystemRowVersion.
    /// </summary>
    internal bool IsSystemFieldEligible(SystemField sf, Guid tableModule) =>
        sf.Kind switch
        {
            { IsId: true } => modulesWithRuntimeAtLeast4.Contains(tableModule),
            { IsCreatedAt: true } => modulesWithRuntimeAtLeast6.Contains(tableModule),
            { IsCreatedBy: true } => modulesWithRuntimeAtLeast6.Contains(tableModule),
            { IsModifiedAt: true } => modulesWithRuntimeAtLeast6.Contains(tableModule),
            { IsModifiedBy: true } => modulesWithRuntimeAtLeast6.Contains(tableModule),
            _ => /* SystemRowVersion */ modulesWithRuntimeAtLeast10.Contains(tableModule),
        };

    /// <summary>
    /// Filters the fixed list of all system fields by the table module's runtime.
    /// </summary>
    public IEnumerable<SystemField> SystemFields(Guid tableModule) =>
        Vallavan.Syntax.SystemFields.All.Where(sf => IsSystemFieldEligible(sf, tableModule));

    /// <summary>
    /// Uses the table's own module, so a table's system fields follow the runtime of the module
    /// that declares it.
    /// </summary>
    public IEnumerable<SystemField> SystemFields(int table) => SystemFields(ModuleId(table));

    /// <summary>
    /// Page controls and fields share this lookup; the first node in the block that knows the name
    /// wins.
    /// </summary>
    public FSharpOption<IPageControlSymbolNode<SymbolContext>> SearchPageControl(
        Guid searchFromModuleId,
        int baseSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseSymbol);
        FSharpOption<IPageControlSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetPageControl(name);
        }

        return option!;
    }

    /// <summary>
    /// Page view by name, base page first and then in-scope page extensions.
    /// </summary>
    public FSharpOption<PageViewSymbolNode<SymbolContext>> SearchPageView(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<PageViewSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetPageView(name);
        }

        return option!;
    }

    /// <summary>
    /// Analysis view by name, using the same first-match walk over the block.
    /// </summary>
    public FSharpOption<AnalysisViewSymbolNode<SymbolContext>> SearchAnalysisView(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<AnalysisViewSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetAnalysisView(name);
        }

        return option!;
    }

    /// <summary>
    /// Page action by name; an action added by an extension is found only if the base has none by
    /// that name.
    /// </summary>
    public FSharpOption<IPageActionSymbolNode<SymbolContext>> SearchPageAction(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<IPageActionSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetPageAction(name);
        }

        return option!;
    }

    /// <summary>
    /// Report data item by name over the base report and its in-scope extensions.
    /// </summary>
    public FSharpOption<ReportDataItemSymbolNode<SymbolContext>> SearchReportDataItem(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<ReportDataItemSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetReportDataItem(name);
        }

        return option!;
    }

    /// <summary>
    /// Report column by name, stopping at the first node that declares it.
    /// </summary>
    public FSharpOption<ReportColumnSymbolNode<SymbolContext>> SearchReportColumn(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<ReportColumnSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetReportColumn(name);
        }

        return option!;
    }

    /// <summary>
    /// Query data item by name, base first.
    /// </summary>
    public FSharpOption<QueryDataItemSymbolNode<SymbolContext>> SearchQueryDataItem(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<QueryDataItemSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetQueryDataItem(name);
        }

        return option!;
    }

    /// <summary>
    /// Query column by name, base first.
    /// </summary>
    public FSharpOption<QueryColumnSymbolNode<SymbolContext>> SearchQueryColumn(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<QueryColumnSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetQueryColumn(name);
        }

        return option!;
    }

    /// <summary>
    /// Query filter by name, base first.
    /// </summary>
    public FSharpOption<QueryFilterSymbolNode<SymbolContext>> SearchQueryFilter(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<QueryFilterSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetQueryFilter(name);
        }

        return option!;
    }

    /// <summary>
    /// XmlPort table element by name, base first.
    /// </summary>
    public FSharpOption<XmlPortTableElementSymbolNode<SymbolContext>> SearchXmlPortTableElement(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<XmlPortTableElementSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetXmlPortTableElement(name);
        }

        return option!;
    }

    /// <summary>
    /// XmlPort text element by name, base first.
    /// </summary>
    public FSharpOption<XmlPortTextElementSymbolNode<SymbolContext>> SearchXmlPortTextElement(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<XmlPortTextElementSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetXmlPortTextElement(name);
        }

        return option!;
    }

    /// <summary>
    /// XmlPort text attribute by name, base first.
    /// </summary>
    public FSharpOption<XmlPortTextAttributeSymbolNode<SymbolContext>> SearchXmlPortTextAttribute(
        Guid searchFromModuleId,
        int baseObjectSymbol,
        string name
    )
    {
        ImmutableArray<int> nodes = SearchNodeBlock(searchFromModuleId, baseObjectSymbol);
        FSharpOption<XmlPortTextAttributeSymbolNode<SymbolContext>>? option = null;
        int i = 0;

        while (option is null && i < nodes.Length)
        {
            ObjectSymbolIndexNode node = Object(nodes[i++]);
            option = node.TryGetXmlPortTextAttribute(name);
        }

        return option!;
    }

    #region NavigationTest
    /// <summary>
    /// Objects that reach this one through Implementation edges, i.e. the implementers of an
    /// interface, collected into a frozen set.
    /// </summary>
    public FrozenSet<int> InterfaceImplementations(int @object) =>
        objectGraph.UsagesAsSymbols(ObjectGraphNode.NewSymbolic(@object), FSharpOption<ObjectDependencyKind>.Some(ObjectDependencyKind.Implementation))
                   .ToFrozenSet();
    /// <summary>
    /// Objects that reach this one through InterfaceExtension edges, collected into a frozen set.
    /// </summary>
    public FrozenSet<int> InterfaceExtensions(int @object) =>
        objectGraph.UsagesAsSymbols(ObjectGraphNode.NewSymbolic(@object), FSharpOption<ObjectDependencyKind>.Some(ObjectDependencyKind.InterfaceExtension))
                   .ToFrozenSet();
    /// <summary>
    /// Each call starts with a new visited set, so repeated calls share no state, and the visited
    /// set is there to stop revisiting a symbol.
    /// </summary>
    public IEnumerable<int> TransitiveExtensionsOf(int @object)
    {
        var visitedSymbols = new HashSet<int>();

        return WorkspaceSymbolIndexOperations.EnumerateDependentSymbols(this, @object, visitedSymbols, @object);
    }
    /// <summary>
    /// The reverse of InterfaceImplementations: this object's own Implementation edges. Nodes may
    /// be syntactic when an interface did not resolve.
    /// </summary>
    public IEnumerable<ObjectGraphNode> ImplementedBy(int @object) =>
        objectGraph.UsingsAsNodes(@object, FSharpOption<ObjectDependencyKind>.Some(ObjectDependencyKind.Implementation));
    public IEnumerable<ObjectGraphNode> InterfaceExtendsTargets(int @object) =>
        objectGraph.UsingsAsNodes(@object, FSharpOption<ObjectDependencyKind>.Some(ObjectDependencyKind.InterfaceExtension));
    /// <summary>
    /// Like TransitiveExtensionsOf but walking referenced symbols; the visited set is again new per
    /// call.
    /// </summary>
    public IEnumerable<int> SymbolsExtendedTransitivelyBy(int @object)
    {
        var visitedSymbols = new HashSet<int>();

        return WorkspaceSymbolIndexOperations.EnumerateReferencedSymbols(this, @object, visitedSymbols, @object);
    }

    /// <summary>
    /// Collect all interfaces declaring procedures inherited by the specified object.
    /// </summary>
    /// <param name="object">
    /// An object that could be a codeunit or table extension object.
    /// </param>
    /// <returns>
    /// All interface objects declaring inherited procedures in the specified object.
    /// </returns>
    public IEnumerable<int> InterfacesDeclaringInheritedProcedures(int @object)
    {
        // Reads the type from nameRef; any type other than codeunit or table extension yields
        // nothing.
        ObjectType type = this.Object(@object).options.nameRef.Type;

        switch (type)
        {
            case ObjectType.Codeunit:
                // Takes the resolved interfaces the codeunit implements, expands each through
                // TransitiveExtensionSequence, and removes duplicates. Interfaces known only by
                // syntax are dropped by the OfType filter.
                return SeqModule.Distinct(
                    SeqModule.Collect<int, IEnumerable<int>, int>(
                        new SymbolIndexSetup.TransitiveExtensionSequence(this),
                        ImplementedBy(@object)
                            .OfType<ObjectGraphNode.Symbolic>()
                            .Select(node => node.item)));
            // For a table extension, the answer is the symbols it extends transitively.
            case ObjectType.TableExtension:
                return SymbolsExtendedTransitivelyBy(@object);
            default:
                return SeqModule.Empty<int>();
        }
    }
    #endregion

    /// <summary>
    /// None when the object has no recorded incoming two-step usages.
    /// </summary>
    public FSharpOption<FrozenSet<int>> IncomingPotentialTwoStepUsages(int @object) =>
        incomingPotentialTwoStepUsages.TryGetValue(@object, out var usages)
            ? FSharpOption<FrozenSet<int>>.Some(usages)
            : null;

    /// <summary>
    /// Objects that may refer to an enum with this name. The key is matched with the frozen
    /// dictionary's own comparer.
    /// </summary>
    public FSharpOption<FrozenSet<int>> PotentialEnumObjectUsages(string name) =>
        objectsWithPotentialEnumReferences.TryGetValue(name, out FrozenSet<int>? result)
            ? FSharpOption<FrozenSet<int>>.Some(result)
            : null;

    /// <summary>
    /// None when the file indexed without error.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public FSharpOption<Exception> TryGetIndexFileError(FilePath filePath) =>
        indexFileErrorByFilePath.TryGetValue(filePath, out Exception? error)
            ? FSharpOption<Exception>.Some(error)
            : null;

    /// <summary>
    /// Maps a translation hash back to the object name recorded for it; an unknown hash gives
    /// ValueNone.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public FSharpValueOption<string> TryUnhashTranslationName(string hashedName) =>
        objectNameByTranslationHash.TryGetValue(hashedName, out var unHashed)
            ? FSharpValueOption<string>.NewValueSome(unHashed)
            : FSharpValueOption<string>.ValueNone;

    /// <summary>
    /// None for an unknown module; otherwise a formatter wrapping the module.
    /// </summary>
    public FSharpOption<IFormattableModuleReference> Formattable(Guid moduleId) =>
        TryGetModule(moduleId) is { Value : var module }
            ? FSharpOption<IFormattableModuleReference>.Some(new IndexSupport.ModuleReferenceFormatter(module))
            : null;

    /// <summary>
    /// Builds the module, node, name and id parts as deferred lookups. The name and id lookups both
    /// receive the same single value, so they share one node lookup instead of each resolving the
    /// reference.
    /// </summary>
    public IFormattableObjectReference Formattable(
        QualifiableObjectReference qualifiableObjectRef,
        [OptionalArgument]
        FSharpOption<bool> precise
    )
    {
        var moduleReference = LazyExtensions.Create<FSharpValueOption<IFormattableModuleReference>>(
            new SymbolIndexSetup.FormattableModuleLookup(this, qualifiableObjectRef));

        var single = LazyExtensions.Create<FSharpOption<ObjectSymbolIndexNode>>(
            new SymbolIndexSetup.OptionalNodeLookup(this, qualifiableObjectRef));

        var name = LazyExtensions.Create<FSharpValueOption<string>>(
            new SymbolIndexSetup.ObjectNameLookup(qualifiableObjectRef, precise, single));

        var id = LazyExtensions.Create<FSharpValueOption<int>>(
            new SymbolIndexSetup.ObjectIdLookup(qualifiableObjectRef, precise, single));

        return new SymbolIndexSetup.QualifiableObjectFormattable(qualifiableObjectRef, moduleReference, name, id);
    }

    /// <summary>
    /// Symbolic nodes are formatted from index data and syntactic nodes from the reference alone.
    /// The switch has no default arm, so any other node subtype throws SwitchExpressionException.
    /// </summary>
    public IFormattableObjectReference Formattable(
        ObjectGraphNode node,
        [OptionalArgument]
        FSharpOption<bool> precise
    ) =>
        node switch
        {
            ObjectGraphNode.Symbolic symbolic =>
                WorkspaceSymbolIndexOperations.CreateFormattableSymbolReference(this, precise, symbolic.item),
            ObjectGraphNode.Syntactic syntactic =>
                SymbolResolutionHelpers.CreateFormattableReference(precise, syntactic.item),
        };

    /// <summary>
    /// Wraps the symbol as a symbolic graph node and formats it through the node overload.
    /// </summary>
    public IFormattableObjectReference Formattable(
        int symbol,
        [OptionalArgument]
        FSharpOption<bool> precise
    ) =>
        Formattable(ObjectGraphNode.NewSymbolic(symbol), precise);

    /// <summary>
    /// Renders the symbol with the given format; Formattable is called with no precise flag.
    /// </summary>
    public string Format(int symbol, ObjectReferenceFormat format) =>
        format.ToString(Formattable(symbol, null));

    /// <summary>
    /// Counts are built with the invariant culture so the log reads the same on every machine. For
    /// the multimaps KeyCount counts distinct keys, not values. The two graph counts enumerate
    /// every triple, so logging walks both graphs in full.
    /// </summary>
    public void LogStatistics()
    {
        var statistics = new StringBuilder();

        statistics.AppendLine("WorkspaceSymbolIndex - statistics")
                  .AppendLine("  objectNodes: " + objectNodes.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  objectSymbolsByQualifiableRef: " + objectSymbolsByQualifiableRef.KeyCount.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  objectSymbolsByQualifiedRef: " + objectSymbolsByQualifiedRef.KeyCount.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  moduleScopes: " + moduleScopes.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  dotNetTypesByName: " + dotNetTypesByName.KeyCount.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  databaseFieldTriggerEvents: " + databaseFieldTriggerEvents.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  pageFieldTriggerEvents: " + pageFieldTriggerEvents.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  objectGraph: " + SeqModule.Length(objectGraph.GeneralizedTriples).ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  incomingPotentialTwoStepUsages: " + incomingPotentialTwoStepUsages.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  lookupPageIdUsage: " + lookupPageIdUsage.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  objectsUsingPageRun0: " + objectsUsingPageRun0.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  objectsWithPotentialEnumReferences: " + objectsWithPotentialEnumReferences.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  modulesByGuid: " + modulesByGuid.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  compilationUnitsByObject: " + compilationUnitsByObject.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  compilationUnitsByFilePath: " + compilationUnitsByFilePath.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  moduleDependencyGraph: " + SeqModule.Length(moduleDependencyGraph.SequentialTriples()).ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  moduleTopologyMap: " + moduleTopologyMap.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  objectTopologyMap: " + objectTopologyMap.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  compilationUnitModuleRelationship: " + compilationUnitModuleRelationship.Count.ToString(CultureInfo.InvariantCulture))
                  .AppendLine("  indexFileErrorByFilePath: " + indexFileErrorByFilePath.Count.ToString(CultureInfo.InvariantCulture));

        logger.Information(statistics.ToString());
    }

    /// <summary>
    /// Reports, in this order, the files with index errors, the distinct compilation unit files,
    /// the modules and the objects.
    /// </summary>
    public object TelemetryStatistics
    {
        get
        {
            int moduleCount = ModuleCount;
            int objectCount = ObjectCount;

            return new TelemetryCounts<int, int, int, int>(
                CompilationUnitErrorCount,
                SeqModule.Length(CompilationUnitFiles),
                moduleCount,
                objectCount);
        }
    }

    public DumpWriter CreateDumpWriter(string dumpFolder, string fileName)
    {
        // StreamWriter(path) creates the file or overwrites an existing one, and throws if the
        // folder does not exist.
        var writer = new StreamWriter(System.IO.Path.Combine(dumpFolder, fileName));

        return new DumpWriter(writer, new SymbolIndexSetup.SymbolNodeMapperAlt(this));
    }

    /// <summary>
    /// F# async Delay defers the dump until the returned async runs, so calling DumpAsync alone
    /// writes nothing.
    /// </summary>
    public FSharpAsync<Unit> DumpAsync(WorkspaceSymbolIndexDumpInfo info, IProgress<ProgressInfo> progress) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new SymbolIndexSetup.SymbolIndexDump(this, info, progress));
}
