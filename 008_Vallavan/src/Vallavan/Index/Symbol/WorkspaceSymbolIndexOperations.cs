/*
 * Supports WorkspaceSymbolIndex and its data with static helpers. A hash mixes the module and
 * compilation-unit maps of WorkspaceSymbolIndexData, and two equality checks compare the data's
 * tables pair by pair from shared pair lists. A failure helper throws for a missing object symbol,
 * and two recursive walks follow interface extension edges downward and upward. A lazily formatted
 * reference defers module and name lookups for a symbol. A new data field is seen by the equality
 * checks only once it is added to ModuleTables or SymbolTables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.NameResolution;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>
/// Helpers of WorkspaceSymbolIndex and WorkspaceSymbolIndexData: snapshot equality and hashing,
/// lookup failure, transitive interface walks and formattable symbol references.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class WorkspaceSymbolIndexOperations
{
    /// <summary>
    /// Hashes the maps that the comparer-based Equals compares first, so equal snapshots hash alike.
    /// </summary>
    public static int ComputeIndexDataHash(IEqualityComparer comp, WorkspaceSymbolIndexData data, Unit unitVar)
    {
        // Each step shifts the running value left by 6 and right by 2, adds the field's hash and a
        // fixed constant, so the order of fields changes the result. Starting from 0, the first
        // step gives the constant plus the hash of ModuleTopologyMap.
        int num = 0;
        num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, data.ModuleTopologyMap) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, data.ModuleSourceByModule) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, data.ModulesByGuid) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, data.ModuleScopes) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, data.CompilationUnitModuleRelationship) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, data.CompilationUnitsByObject) + ((num << 6) + (num >> 2)));
        // Only these seven maps are hashed; data that differs only in other tables hashes alike,
        // which is allowed because equal data must hash alike, not the reverse.
        return -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, data.CompilationUnitsByFilePath) + ((num << 6) + (num >> 2)));
    }

    /// <summary>The symbol tables and everything after them, compared with the comparer.</summary>
    public static bool IsSymbolTableEqual(WorkspaceSymbolIndexData a, WorkspaceSymbolIndexData b, IEqualityComparer comp, Unit unitVar)
    {
        // Stops at the first unequal pair; the module tables are not compared by this method.
        foreach (var (x, y) in SymbolTables(a, b))
            if (!HashCompare.GenericEqualityWithComparerIntrinsic(comp, x, y))
                return false;
        return true;
    }

    /// <summary>
    /// Everything after the two compilation unit maps, with equivalence-relation semantics.
    /// </summary>
    public static bool IsSymbolTableEqualDefault(WorkspaceSymbolIndexData a, WorkspaceSymbolIndexData b, Unit unitVar)
    {
        // Module tables are compared before symbol tables. The two compilation-unit maps appear in
        // neither list, so they do not affect this result.
        foreach (var (x, y) in ModuleTables(a, b))
            if (!HashCompare.GenericEqualityERIntrinsic(x, y))
                return false;
        foreach (var (x, y) in SymbolTables(a, b))
            if (!HashCompare.GenericEqualityERIntrinsic(x, y))
                return false;
        return true;
    }

    /// <summary>
    /// The pairs are boxed as objects so that one loop can compare tables of different types.
    /// </summary>
    static IEnumerable<(object, object)> ModuleTables(WorkspaceSymbolIndexData a, WorkspaceSymbolIndexData b)
    {
        yield return (a.CompilationUnitModuleRelationship, b.CompilationUnitModuleRelationship);
        yield return (a.ModuleScopes, b.ModuleScopes);
        yield return (a.ModulesByGuid, b.ModulesByGuid);
        yield return (a.ModuleSourceByModule, b.ModuleSourceByModule);
        yield return (a.ModuleTopologyMap, b.ModuleTopologyMap);
    }

    /// <summary>
    /// The yield order sets which pair is compared first and therefore where a mismatch stops the
    /// loop.
    /// </summary>
    static IEnumerable<(object, object)> SymbolTables(WorkspaceSymbolIndexData a, WorkspaceSymbolIndexData b)
    {
        yield return (a.ModuleDependencyGraph, b.ModuleDependencyGraph);
        yield return (a.Namespaces, b.Namespaces);
        yield return (a.ObjectNodes, b.ObjectNodes);
        yield return (a.ObjectInfoBySymbol, b.ObjectInfoBySymbol);
        yield return (a.ObjectSymbolsByQualifiableRef, b.ObjectSymbolsByQualifiableRef);
        yield return (a.ObjectSymbolsByQualifiedRef, b.ObjectSymbolsByQualifiedRef);
        yield return (a.ObjectGraph, b.ObjectGraph);
        yield return (a.ObjectTopologyMap, b.ObjectTopologyMap);
        yield return (a.DotNetTypesByName, b.DotNetTypesByName);
        yield return (a.DatabaseFieldTriggerEvents, b.DatabaseFieldTriggerEvents);
        yield return (a.PageFieldTriggerEvents, b.PageFieldTriggerEvents);
        yield return (a.IncomingPotentialTwoStepUsages, b.IncomingPotentialTwoStepUsages);
        yield return (a.LookupPageIdUsage, b.LookupPageIdUsage);
        yield return (a.ObjectsUsingPageRun0, b.ObjectsUsingPageRun0);
        yield return (a.ObjectsWithPotentialEnumReferences, b.ObjectsWithPotentialEnumReferences);
        yield return (a.CompilationUnitFilesByFilePath, b.CompilationUnitFilesByFilePath);
        yield return (a.CompilationUnitFilesByObject, b.CompilationUnitFilesByObject);
        yield return (a.ModuleFilesByGuid, b.ModuleFilesByGuid);
        yield return (a.IndexFileErrorByFilePath, b.IndexFileErrorByFilePath);
        yield return (a.ObjectNameByTranslationHash, b.ObjectNameByTranslationHash);
        yield return (a.TranslationFileMetadata, b.TranslationFileMetadata);
        yield return (a.DiscoveryModules, b.DiscoveryModules);
        yield return (a.Discoveries, b.Discoveries);
        yield return (a.ModuleFileProviders, b.ModuleFileProviders);
        yield return (a.CausalChain, b.CausalChain);
        yield return (a.PackageCachePathResolution, b.PackageCachePathResolution);
        yield return (a.PackageResolutionDepth, b.PackageResolutionDepth);
        yield return (a.IsResolvingModulesUsingPackageCache, b.IsResolvingModulesUsingPackageCache);
        yield return (a.ResolvedModules, b.ResolvedModules);
        yield return (a.ModuleVersionConstraints, b.ModuleVersionConstraints);
        yield return (a.PackageCacheFileProviders, b.PackageCacheFileProviders);
        yield return (a.UsedDiscoveryPaths, b.UsedDiscoveryPaths);
    }

    /// <summary>
    /// Declared as returning int so it can stand where a symbol is expected; it always throws.
    /// </summary>
    public static int FailObjectSymbolNotFound(QualifiedObjectReference objectRef, Unit unitVar) =>
        throw new Exception($"Object symbol not found or ambiguous: {objectRef}");

    /// <summary>
    /// The interfaces that extend the object, directly or through other interfaces, each once;
    /// visited stops cycles and the root is never yielded.
    /// </summary>
    public static IEnumerable<int> EnumerateDependentSymbols(WorkspaceSymbolIndex index, int @object, HashSet<int> visited, int root)
    {
        // This is a depth-first pre-order walk: each extension is yielded before the interfaces
        // that extend it. For example, if I2 extends I1 and I3 extends I2, starting from I1 yields
        // I2 then I3.
        foreach (int extension in index.InterfaceExtensions(@object))
        {
            // The caller's visited set is mutated and shared across the recursion, so a second
            // walk needs a fresh set.
            if (extension == root || !visited.Add(extension))
                continue;
            yield return extension;
            foreach (int further in EnumerateDependentSymbols(index, extension, visited, root))
                yield return further;
        }
    }

    /// <summary>
    /// The objects the object extends, directly or through them, each once; visited stops cycles
    /// and the root is never yielded.
    /// </summary>
    public static IEnumerable<int> EnumerateReferencedSymbols(WorkspaceSymbolIndex index, int @object, HashSet<int> visited, int root)
    {
        foreach (ObjectGraphNode target in index.InterfaceExtendsTargets(@object))
        {
            // Only symbolic targets are followed; syntactic, unresolved targets are skipped.
            if (target is not ObjectGraphNode.Symbolic { item: var extended } || extended == root || !visited.Add(extended))
                continue;
            yield return extended;
            foreach (int further in EnumerateReferencedSymbols(index, extended, visited, root))
                yield return further;
        }
    }

    /// <summary>
    /// A reference to the symbol's node whose module and name are worked out when first shown.
    /// </summary>
    public static IFormattableObjectReference CreateFormattableSymbolReference(WorkspaceSymbolIndex index, FSharpOption<bool> precise, int symbol)
    {
        // The node is fetched at once, while the module and the name are worked out only when
        // first needed.
        ObjectSymbolIndexNode node = index.Object(symbol);
        Lazy<FSharpValueOption<IFormattableModuleReference>> moduleReference = LazyExtensions.Create(
            new SymbolIndexSetup.FormattableModuleLookup(index, index.QualifiableObjectReference(symbol)));
        // precise is passed through to the deferred name computation.
        Lazy<FSharpValueOption<string>> name = LazyExtensions.Create(new IndexSupport.ObjectNameLazy(precise, node));
        return new IndexSupport.FormattableObjectReferenceNode(node, moduleReference, name);
    }
}
