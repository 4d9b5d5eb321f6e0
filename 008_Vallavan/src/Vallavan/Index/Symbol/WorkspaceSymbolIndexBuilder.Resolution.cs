/*
 * Turns the builder's collected declarations and references into a frozen WorkspaceSymbolIndex.
 * ToImmutable runs each resolution phase once, in execution order, and then freezes the builder's
 * state through BuildIndexOptions. The phases build on each other. First, module topology numbers
 * modules so that dependencies come first. Next, module scopes register every indexed object in
 * the namespaces of each module that can see it. Then object usages drain the pending dependency
 * results into the two-way usings/usages maps. Finally, object topology ranks the indexed symbols.
 * BuildIndexOptions and BuildObjectGraph copy every mutable map into frozen collections, drop
 * object-keyed entries that have no indexed node, and merge in the workspace's discovery and
 * package data.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public sealed partial class WorkspaceSymbolIndexBuilder
{
    /// <summary>
    /// The parameterless overload reports no progress.
    /// </summary>
    public WorkspaceSymbolIndex ToImmutable() => ToImmutable(null);

    /// <summary>
    /// Runs the resolution phases in their execution order, reporting each before it runs, then
    /// freezes everything into a WorkspaceSymbolIndex. The builder is immutable afterwards.
    /// </summary>
    public WorkspaceSymbolIndex ToImmutable(IProgress<WorkspaceSymbolIndexResolutionPhase> progress)
    {
        assertMutable();
        // The phases are every union case of WorkspaceSymbolIndexResolutionPhase, sorted by the
        // execution order selector. A new case therefore joins the sequence automatically. A case
        // with no switch arm is still reported and marked complete, but does nothing.
        IEnumerable<WorkspaceSymbolIndexResolutionPhase> phases = SeqModule.SortBy(IndexSupport.ExecutionOrderSelector.Instance,
            Basis.Reflection.getAllUnionCases<WorkspaceSymbolIndexResolutionPhase>());
        foreach (WorkspaceSymbolIndexResolutionPhase phase in phases)
        {
            // A phase already recorded in resolutionCompletions is neither reported nor rerun.
            if (resolutionCompletions.Contains(phase)) continue;
            progress?.Report(phase);
            switch (phase.Tag)
            {
                case WorkspaceSymbolIndexResolutionPhase.Tags.ModuleTopology: ResolveModuleTopology(); break;
                case WorkspaceSymbolIndexResolutionPhase.Tags.ModuleScopes: ResolveModuleScopes(); break;
                case WorkspaceSymbolIndexResolutionPhase.Tags.ObjectUsages: ResolveObjectUsages(); break;
                case WorkspaceSymbolIndexResolutionPhase.Tags.ObjectTopology: ResolveObjectTopology(); break;
            }
            // A phase is marked only after its method returns, so a phase that throws is not
            // recorded as complete.
            resolutionCompletions.Add(phase);
        }

        // Set before the options are built, so the builder counts as frozen even if
        // BuildIndexOptions throws.
        isMutable = false;
        return new WorkspaceSymbolIndex(BuildIndexOptions());
    }

    /// <summary>The symbols of the objects whose declarations were indexed.</summary>
    internal IEnumerable<int> IndexedSymbols()
    {
        // Symbols are positions in objectNodes, and a null slot means no declaration was indexed
        // for that symbol. The yielded ids therefore ascend and can have gaps. For example, nodes
        // [a, null, c] yield 0 and 2.
        for (int symbol = 0; symbol < objectNodes.Count; symbol++)
            if (objectNodes[symbol] is not null)
                yield return symbol;
    }

    /// <summary>
    /// Orders the modules so that each comes after the modules it depends on; modules are visited
    /// in id order, so the numbering is the same on every run.
    /// </summary>
    internal void ResolveModuleTopology()
    {
        // Cleared so that a rerun numbers modules from zero again.
        moduleTopologyMap.Clear();
        var visiting = new HashSet<Guid>();
        // This is a depth-first post-order walk: a module is numbered only after all its known
        // dependencies. For example, if A depends on B, Visit(A) first visits B, so B gets 0 and A
        // gets 1.
        void Visit(Guid moduleId)
        {
            // visiting is never emptied, so re-entering a module that is still on the walk breaks
            // a cycle there. For A→B→A, the inner Visit(A) returns at once, B gets 0 and A gets 1.
            if (moduleTopologyMap.ContainsKey(moduleId) || !visiting.Add(moduleId)) return;
            // Dependencies that are not in modulesByGuid get no number and are not walked through.
            foreach (Guid dependency in ModuleDependencies(moduleId).OrderBy(static id => id))
                if (modulesByGuid.ContainsKey(dependency))
                    Visit(dependency);
            // The count before insertion is the next free number, so the numbers run 0, 1, 2… with
            // no gaps.
            moduleTopologyMap[moduleId] = moduleTopologyMap.Count;
        }

        // Both the roots and each dependency list are visited in Guid order, so the numbering
        // depends only on the ids and the dependency graph.
        foreach (Guid moduleId in modulesByGuid.Keys.OrderBy(static id => id))
            Visit(moduleId);
    }

    /// <summary>
    /// Fills each module's in-scope namespaces with the objects and namespaces of the module
    /// itself, its dependencies and the System module.
    /// </summary>
    internal void ResolveModuleScopes()
    {
        // Groups the indexed symbols by their owning module, so each in-scope module's objects can
        // be looked up once per scope.
        var objectsByModule = new Dictionary<Guid, List<int>>();
        foreach (int symbol in IndexedSymbols())
        {
            Guid moduleId = objectNodes[symbol].options.ModuleId;
            if (!objectsByModule.TryGetValue(moduleId, out List<int> symbols))
                objectsByModule[moduleId] = symbols = new List<int>();
            symbols.Add(symbol);
        }

        foreach (KeyValuePair<Guid, ModuleSymbolIndexBuilder> entry in moduleScopes)
        {
            // The direct dependencies are copied into the scope's own dependency set before the
            // in-scope modules are enumerated.
            ImmutableHashSet<Guid> dependencies = ModuleDependencies(entry.Key);
            foreach (Guid dependency in dependencies)
                entry.Value.dependencies.Add(dependency);
            // The third argument tells the enumerator whether the System module is already among
            // the dependencies.
            var inScope = new IndexSupport.ModuleDependencyEnumerator(entry.Key, dependencies,
                dependencies.Contains(Modules.System.Id), null, 0, default);
            foreach (Guid moduleId in inScope)
            {
                // A module in scope that owns no indexed objects adds nothing.
                if (!objectsByModule.TryGetValue(moduleId, out List<int> symbols)) continue;
                // Each object is filed under the namespace of its compilation unit, together with
                // the module that declares it and its symbol.
                foreach (int symbol in symbols)
                    entry.Value.inScopeNamespaces.AddObject(compilationUnitsByObject[symbol].NamespaceName, moduleId, symbol);
            }
        }
    }

    /// <summary>
    /// Resolves what each object uses to object symbols where the reference names exactly one
    /// object in scope, and records the edges in the object graph; unresolved references stay
    /// syntactic nodes.
    /// </summary>
    internal void ResolveObjectUsages()
    {
        // Both helpers hold this builder, so they read its tables while references are resolved.
        var context = new IndexSupport.ObjectSymbolizerContext { @this = this };
        var resolver = new IndexSupport.DotNetTypeResolver { @this = this };
        // This holds the dependency results recorded per source symbol; every entry is consumed
        // here and the map is emptied afterwards.
        foreach (KeyValuePair<int, ImmutableArray<ObjectDependencyResult>> entry in ambiguousObjectDependencyResultsTemp)
        {
            int symbol = entry.Key;
            // Results belonging to symbols without an indexed node are dropped.
            if (objectNodes[symbol] is null) continue;
            foreach (ObjectDependencyResult result in entry.Value)
            {
                switch (result)
                {
                    case ObjectDependencyResult.Dependency dependency:
                        // An ordinary dependency keeps its own kind and goes through
                        // AddResolvedUsing, which tries to replace the syntactic target with a
                        // symbol.
                        AddResolvedUsing(symbol, dependency.Item1.Kind, dependency.Item1.Node);
                        break;
                    // A relation's table is the first name of Table or Table.Field.
                    case ObjectDependencyResult.TableRelation relation:
                        // Only the first identifier is kept; it becomes a single-part Table name
                        // and is resolved like any other reference. For example, Customer.No
                        // becomes the table reference Customer under the TableRelationProperty
                        // kind.
                        AddResolvedUsing(symbol, ObjectDependencyKind.TableRelationProperty, ObjectGraphNode.NewSyntactic(new ObjectReference(ObjectType.Table,
                            Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(relation.tableOrField.Identifiers[0]))))));
                        break;
                    case ObjectDependencyResult.PotentialEnumReference enumReference:
                        // A potential enum reference is not turned into a graph edge; only the
                        // users of that key are recorded.
                        if (!objectsWithPotentialEnumReferences.TryGetValue(enumReference.Item, out HashSet<int> users))
                            objectsWithPotentialEnumReferences[enumReference.Item] = users = new HashSet<int>();
                        users.Add(symbol);
                        break;
                    case ObjectDependencyResult.ObjectsUsingPageRun0:
                        // Only membership is recorded here; no edge is added.
                        objectsUsingPageRun0.Add(symbol);
                        break;
                    case ObjectDependencyResult.DotNetType dotNetType:
                        // Candidates are looked up by the alias's last identifier. Every candidate
                        // the resolver maps to a symbol gets its own edge, so one alias can add
                        // several edges. These targets are already symbolic, so AddUsing is called
                        // directly.
                        foreach (DotNetTypeSymbolNode<SymbolContext> node in dotNetTypesByName.GetValues(dotNetType.alias.Identifiers[^1].Name))
                            if (resolver.Invoke(node) is { Value: var typeAndSymbol })
                                AddUsing(symbol, dotNetType.kind, ObjectGraphNode.NewSymbolic(typeAndSymbol.Item2));
                        break;
                }
            }
        }

        // Emptied so that the results are consumed once; a later run of this phase finds nothing
        // to add.
        ambiguousObjectDependencyResultsTemp.Clear();

        void AddResolvedUsing(int source, ObjectDependencyKind kind, ObjectGraphNode target)
        {
            // If the reference is not resolved to exactly one symbol, the syntactic node itself
            // becomes the edge target.
            if (target is ObjectGraphNode.Syntactic syntactic
                && ObjectSymbolizer.TryObjectSymbol(context, source, syntactic.item) is { IsValueSome: true } resolved)
                target = ObjectGraphNode.NewSymbolic(resolved.Item);
            AddUsing(source, kind, target);
        }
    }

    /// <summary>
    /// Records one edge in both directions: usings maps source → kind → targets, and usages maps
    /// target → kind → sources. Both maps change only together here, so they stay mirror images.
    /// The target sets use the options' node comparer, so adding an equal node twice changes
    /// nothing.
    /// </summary>
    internal void AddUsing(int source, ObjectDependencyKind kind, ObjectGraphNode target)
    {
        if (!objectGraphBuilder.usings.TryGetValue(source, out Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>> byKind))
            objectGraphBuilder.usings[source] = byKind = new Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>();
        if (!byKind.TryGetValue(kind, out HashSet<ObjectGraphNode> targets))
            byKind[kind] = targets = new HashSet<ObjectGraphNode>(objectGraphBuilder.options.NodeEqualityComparer);
        targets.Add(target);

        if (!objectGraphBuilder.usages.TryGetValue(target, out Dictionary<ObjectDependencyKind, HashSet<int>> sourcesByKind))
            objectGraphBuilder.usages[target] = sourcesByKind = new Dictionary<ObjectDependencyKind, HashSet<int>>();
        if (!sourcesByKind.TryGetValue(kind, out HashSet<int> sources))
            sourcesByKind[kind] = sources = new HashSet<int>();
        sources.Add(source);
    }

    /// <summary>Numbers the objects by module order, then name, then object type.</summary>
    internal void ResolveObjectTopology()
    {
        // Starts from the indexed symbols in ascending order; unindexed slots get no rank.
        int[] ordered = IndexedSymbols().ToArray();
        var comparer = new IndexSupport.ObjectSymbolComparer(this);
        // The ranking comes entirely from ObjectSymbolComparer; the array is sorted in place.
        System.Array.Sort(ordered, (left, right) => comparer.Invoke(left, right));
        objectTopologyMap.Clear();
        for (int order = 0; order < ordered.Length; order++)
        {
            // The rank is stored both in the map and on the node, so the two always agree. For
            // example, a sorted array [7, 2] gives symbol 7 rank 0 and symbol 2 rank 1.
            objectTopologyMap[ordered[order]] = order;
            objectNodes[ordered[order]].topologicalSortOrder = order;
        }
    }

    internal ObjectDependencyGraph BuildObjectGraph()
    {
        IEqualityComparer<ObjectGraphNode> nodeComparer = objectGraphBuilder.options.NodeEqualityComparer;
        // The inner target sets are frozen with the node comparer, so lookups match how AddUsing
        // deduplicated them.
        FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> usings =
            objectGraphBuilder.usings.ToFrozenDictionary(static kv => kv.Key,
                kv => kv.Value.ToFrozenDictionary(static k => k.Key, k => k.Value.ToFrozenSet(nodeComparer)));
        // Here the node is the outer key, so the frozen outer dictionary takes the node comparer,
        // while the inner source-id sets use the default int comparer.
        FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> usages =
            objectGraphBuilder.usages.ToFrozenDictionary(static kv => kv.Key,
                static kv => kv.Value.ToFrozenDictionary(static k => k.Key, static k => k.Value.ToFrozenSet()), nodeComparer);
        var graphOptions = new ObjectDependencyGraphOptions(usings, usages, objectGraphBuilder.options.ObjectReferenceEqualityComparer,
            nodeComparer, objectGraphBuilder.options.FormatNode);
        IEqualityComparer<ObjectGraphUsing> usingComparer = ObjectGraphUsingEqualityComparer.New(FSharpOption<IEqualityComparer<ObjectGraphNode>>.Some(nodeComparer));
        var graph = new ObjectDependencyGraph
        {
            options = graphOptions,
            objectGraphUsingEqualityComparer = usingComparer,
            objectGraphUsageEqualityComparer = ObjectGraphUsageEqualityComparer.Instance,
            usings = usings,
            usages = usages,
        };
        // Filled last, after usings and usages are assigned on the graph.
        graph.usingsTriples = graph.EnumerateUsings();
        return graph;
    }

    internal WorkspaceSymbolIndexOptions BuildIndexOptions()
    {
        IWorkspaceSnapshot workspace = options.workspaceFileScope;
        IWorkspaceDiscovery discovery = workspace.Discovery;
        // The set of indexed symbols, used by Indexed below to drop map entries for symbols
        // without a node.
        HashSet<int> indexed = IndexedSymbols().ToHashSet();
        // Frozen keeps the source dictionary's own comparer, so case-insensitive or path-based
        // keys keep their matching rules.
        FrozenDictionary<TKey, TValue> Frozen<TKey, TValue>(Dictionary<TKey, TValue> map) => map.ToFrozenDictionary(map.Comparer);
        FrozenDictionary<int, TValue> Indexed<TValue>(Dictionary<int, TValue> map) =>
            map.Where(kv => indexed.Contains(kv.Key)).ToFrozenDictionary();
        FrozenDictionary<int, FrozenSet<int>> FrozenSets(Dictionary<int, HashSet<int>> map) =>
            map.ToFrozenDictionary(static kv => kv.Key, static kv => kv.Value.ToFrozenSet());

        var resolvedModules = new Dictionary<Guid, ResolvedModule>();
        var moduleSources = new Dictionary<Guid, ModuleSource>();
        var versionConstraints = new Dictionary<Guid, ResolvableVersionConstraints>();
        // Without discovery, this method uses empty maps and lists, a false package-cache flag and
        // a null depth instead.
        FSharpMap<ModuleRef, RequiredModuleStatus> discoveryModules = discovery?.Modules ?? MapModule.Empty<ModuleRef, RequiredModuleStatus>();
        foreach (KeyValuePair<ModuleRef, RequiredModuleStatus> entry in discoveryModules)
        {
            // Requirements without a resolution are skipped, so the three maps cover only resolved
            // modules. They are keyed by the resolved module id, and if two refs resolve to the
            // same id, the last one wins.
            if (entry.Value.Resolution is not { IsValueSome: true } resolution) continue;
            Guid id = resolution.Item.Module.Id;
            resolvedModules[id] = resolution.Item;
            moduleSources[id] = resolution.Item.Source;
            versionConstraints[id] = entry.Value.Constraints;
        }

        var moduleFileProviders = new Dictionary<Guid, IFileProvider>();
        var packageCacheFileProviders = new Dictionary<Guid, IFileProvider>();
        var translations = ImmutableArray.CreateBuilder<TranslationFileMetadata>();
        foreach (IWorkspaceModule module in workspace.Modules ?? FSharpList<IWorkspaceModule>.Empty)
        {
            // Every workspace module gets its file provider recorded; modules with a cache also
            // appear in packageCacheFileProviders, with the same provider.
            moduleFileProviders[module.Id] = module.FileProvider;
            if (module.Cache is not null)
                packageCacheFileProviders[module.Id] = module.FileProvider;
            translations.AddRange(module.TranslationFileMetadata);
        }

        // These are the paths of module files that discovery reports as used, compared with the
        // builder's file path comparer.
        FrozenSet<FilePath> usedDiscoveryPaths = discovery is null
            ? FrozenSet<FilePath>.Empty
            : moduleFilesByGuid.Values.Select(static file => file.Filestamp.PhysicalOrVirtualPath)
                .Where(discovery.IsDiscoveryUsed).ToFrozenSet(filePathEqComparer);

        // The namespace index is frozen together with the namespaces that every module scope
        // declares.
        NamespaceSymbolIndex workspaceNamespaces = namespaces.ToImmutable(
            moduleScopes.Values.SelectMany(static scope => scope.declaredNamespaces));

        // The arguments are positional and must follow the constructor's order. Object-keyed maps
        // go through Indexed, and the object graph is frozen here as part of this call.
        var data = new WorkspaceSymbolIndexData(
            Frozen(compilationUnitsByFilePath),
            Indexed(compilationUnitsByObject),
            Frozen(compilationUnitModuleRelationship),
            moduleScopes.ToFrozenDictionary(IndexSupport.ModuleIdSelector.Invoke, IndexSupport.ModuleIndexSelector.Invoke),
            Frozen(modulesByGuid),
            moduleSources.ToFrozenDictionary(),
            Frozen(moduleTopologyMap),
            moduleDependencyGraph,
            workspaceNamespaces,
            indexed.ToFrozenDictionary(static symbol => symbol, symbol => objectNodes[symbol]),
            Indexed(objectInfoBySymbol),
            objectNodesByQualifiableRef,
            objectNodesByQualifiedRef,
            BuildObjectGraph(),
            Frozen(objectTopologyMap),
            dotNetTypesByName,
            Frozen(databaseFieldTriggerEvents),
            Frozen(pageFieldTriggerEvents),
            FrozenSets(incomingPotentialTwoStepUsages),
            FrozenSets(lookupPageIdUsage),
            objectsUsingPageRun0.ToFrozenSet(),
            objectsWithPotentialEnumReferences.ToFrozenDictionary(static kv => kv.Key, static kv => kv.Value.ToFrozenSet(), StringComparer.OrdinalIgnoreCase),
            Frozen(compilationUnitFilesByFilePath),
            Indexed(compilationUnitFilesByObject),
            Frozen(moduleFilesByGuid),
            Frozen(indexFileErrorByFilePath),
            Frozen(objectNameByTranslationHash),
            translations.ToImmutable(),
            discoveryModules,
            discovery?.Discoveries ?? FSharpList<WorkspaceDiscovery>.Empty,
            moduleFileProviders.ToFrozenDictionary(),
            discovery?.CausalChain ?? MapModule.Empty<int, WorkspaceResolutionStep>(),
            workspace.PackageCachePathResolution,
            discovery?.PackageResolutionDepth,
            discovery?.IsResolvingModulesUsingPackageCache ?? false,
            resolvedModules.ToFrozenDictionary(),
            versionConstraints.ToFrozenDictionary(),
            packageCacheFileProviders.ToFrozenDictionary(),
            usedDiscoveryPaths);

        // The parser and the source ref may be absent; they are passed through as they are.
        return new WorkspaceSymbolIndexOptions(workspace.FileProvider, workspace.Parser?.Parser,
            discovery?.SourceRef, data, logger);
    }
}
