/*
 * Collects the symbol-index module helpers. Each module's writeStream forwards to
 * writeSymbolIndexStream under the context's dump root, using set ordering except for discovery,
 * which takes the ordering from its caller. Each module's dumpAll calls its stream dumps in the
 * listed order and gathers their count and hash pairs into a name-keyed table through
 * DumpAllTable.of. The rest supplies tie-break comparisons for compilation unit, compiler
 * directive and namespace node records. It also provides the sets of every module id and file path
 * the index knows, and the text for a compilation unit's type usage.
 */
using System.Linq;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex;

// The per-module writeStream helpers: each writes its rows as a set stream (or with the ordering
// given) under the context's dump root.
public static partial class TranslationStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

public static partial class ErrorStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

public static partial class DiscoveryStreams
{
    /// <summary>
    /// Discovery is the only module whose writer lets the caller choose the ordering semantics
    /// instead of fixing Set.
    /// </summary>
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, RecordContracts.OrderingSemantics ordering, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, ordering, rows);
}

public static partial class ObjectStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

// dumpAll of each symbol index module: every stream of the module, keyed by stream name, with the
// record count and file hash its writer returned.
internal static class DumpAllTable
{
    /// <summary>
    /// Keys compare ordinally. Dictionary.Add throws on a repeated stream name, so a stream listed
    /// twice fails instead of silently replacing the first result.
    /// </summary>
    internal static Dictionary<string, (int, string)> of(params (string, (int, string))[] streams)
    {
        var table = new Dictionary<string, (int, string)>(StringComparer.Ordinal);
        // Entries are added in argument order; a Dictionary does not promise to keep that order
        // when enumerated.
        foreach (var (name, result) in streams)
            table.Add(name, result);
        return table;
    }
}

public static partial class IdentityStreams
{
    /// <summary>
    /// Every dump call runs while the argument array is built, so files are written in the listed
    /// order. An exception from any one of them leaves no result table.
    /// </summary>
    public static IdentityDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/identity/modules", dumpModules(ctx)),
            ("symbolIndex/identity/objects", dumpObjects(ctx)),
            ("symbolIndex/identity/filePaths", dumpFilePaths(ctx)),
            ("symbolIndex/identity/namespaces", dumpNamespaces(ctx))));
}

public static partial class ModuleStreams
{
    public static ModulesDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/modules/modulesByGuid", dumpModulesByGuid(ctx)),
            ("symbolIndex/modules/moduleSourceByModule", dumpModuleSourceByModule(ctx)),
            ("symbolIndex/modules/moduleTopologyMap", dumpModuleTopology(ctx)),
            ("symbolIndex/modules/moduleDependencyGraph", dumpModuleDependencyGraph(ctx)),
            ("symbolIndex/modules/moduleScopes_nodes", dumpModuleScopeNodes(ctx)),
            ("symbolIndex/modules/moduleScopes_edges", dumpModuleScopeEdges(ctx)),
            ("symbolIndex/modules/moduleFilesByGuid", dumpModuleFilesByGuid(ctx)),
            ("symbolIndex/modules/moduleFileProviders", dumpModuleFileProviders(ctx))));
}

public static partial class NamespaceStreams
{
    public static NamespacesDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/namespaces/namespaces_nodes", dumpNamespaceNodes(ctx)),
            ("symbolIndex/namespaces/namespaces_objects", dumpNamespaceObjects(ctx)),
            ("symbolIndex/namespaces/namespaces_modules", dumpNamespaceModules(ctx))));
}

public static partial class ObjectStreams
{
    public static ObjectsDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/objects/objectInfoBySymbol", dumpObjectInfo(ctx)),
            ("symbolIndex/objects/objectTopologyMap", dumpObjectTopology(ctx)),
            ("symbolIndex/objects/objectMemberSummary", dumpObjectMemberSummary(ctx)),
            ("symbolIndex/objects/objectSymbolsByQualifiableRef", dumpQualifiableRefMappings(ctx)),
            ("symbolIndex/objects/objectSymbolsByQualifiedRef", dumpQualifiedRefMappings(ctx)),
            ("symbolIndex/objects/objectGraph_edges", dumpObjectGraphEdges(ctx))));
}

public static partial class CompilationUnitStreams
{
    public static CompilationUnitsDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/compilationUnits/compilationUnitsByFilePath", dumpCuByFilePath(ctx)),
            ("symbolIndex/compilationUnits/compilationUnitsByObject", dumpCuByObject(ctx)),
            ("symbolIndex/compilationUnits/compilationUnitModuleRelationship", dumpCuModuleRelationship(ctx)),
            ("symbolIndex/compilationUnits/compilationUnitFilesByFilePath", dumpCuFilesByFilePath(ctx)),
            ("symbolIndex/compilationUnits/compilationUnitFilesByObject", dumpCuFilesByObject(ctx)),
            ("symbolIndex/compilationUnits/compilationUnitAlObjects", dumpCuAlObjects(ctx)),
            ("symbolIndex/compilationUnits/compilationUnitCompilerDirectives", dumpCuCompilerDirectives(ctx)),
            ("symbolIndex/compilationUnits/compilationUnitSkippedCode", dumpCuSkippedCode(ctx))));
}

public static partial class ErrorStreams
{
    /// <summary>
    /// The errors module has a single stream, so its table always holds exactly one entry.
    /// </summary>
    public static ErrorsDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/errors/indexFileErrorByFilePath", dumpIndexFileErrors(ctx))));
}

public static partial class TranslationStreams
{
    public static TranslationsDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/translations/objectNameByTranslationHash", dumpObjectNameByHash(ctx)),
            ("symbolIndex/translations/translationFileMetadata", dumpTranslationFileMetadata(ctx))));
}

public static partial class DiscoveryStreams
{
    /// <summary>
    /// Discovery likewise produces a one-entry table.
    /// </summary>
    public static DiscoveryDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/discovery/discoveryModules", dumpDiscoveryModules(ctx))));
}

public static partial class AnalysisStreams
{
    public static AnalysisDumpResult dumpAll(Producer.WorkspaceContext ctx) =>
        new(DumpAllTable.of(
            ("symbolIndex/analysis/dotNetTypesByName", dumpDotNetTypesByName(ctx)),
            ("symbolIndex/analysis/databaseFieldTriggerEvents", dumpDatabaseFieldTriggers(ctx)),
            ("symbolIndex/analysis/pageFieldTriggerEvents", dumpPageFieldTriggers(ctx)),
            ("symbolIndex/analysis/incomingPotentialTwoStepUsages", dumpIncomingTwoStepUsages(ctx)),
            ("symbolIndex/analysis/lookupPageIdUsage", dumpLookupPageIdUsage(ctx)),
            ("symbolIndex/analysis/objectsUsingPageRun0", dumpObjectsUsingPageRun0(ctx)),
            ("symbolIndex/analysis/objectsWithPotentialEnumReferences", dumpObjectsWithEnumReferences(ctx))));
}

public static partial class IdentityStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

public static partial class ModuleStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

public static partial class NamespaceStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

public static partial class AnalysisStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

public static partial class CompilationUnitStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);

    // The tail of the record orders once the three keys tie: the four counts in field order.
    internal static int compareUnitInfoTail(CompilationUnitInfoRecord a, CompilationUnitInfoRecord b, System.Collections.IComparer comp) =>
        firstNonZero(a.alObjectCount.CompareTo(b.alObjectCount), a.usingsCount.CompareTo(b.usingsCount),
            a.compilerDirectivesCount.CompareTo(b.compilerDirectivesCount), a.skippedCodeCount.CompareTo(b.skippedCodeCount));

    /// <summary>
    /// The unit-info tail is settled by the four counts in field order. For example, alObjectCount
    /// 3 vs 5 gives -1 whatever the later counts are, and this variant orders exactly like
    /// compareUnitInfoTail.
    /// </summary>
    internal static int compareUnitInfoTailWith(CompilationUnitInfoRecord a, CompilationUnitInfoRecord b, System.Collections.IComparer comp) => compareUnitInfoTail(a, b, comp);

    // kindOrder is the comparison of the kinds (never below zero here); the flags and offsets
    // settle a tie.
    internal static int compareDirectiveTail(CuCompilerDirectiveRecord a, CuCompilerDirectiveRecord b, int kindOrder, System.Collections.IComparer comp) =>
        kindOrder != 0 ? kindOrder : firstNonZero(a.hasPreprocessorSymbol.CompareTo(b.hasPreprocessorSymbol),
            a.relatesToConditionalCompilation.CompareTo(b.relatesToConditionalCompilation),
            a.startOffset.CompareTo(b.startOffset), a.endOffset.CompareTo(b.endOffset));

    /// <summary>
    /// In the directive tail a nonzero kindOrder is returned unchanged, not sign-normalised. Only
    /// the flag and offset tie-breakers pass through firstNonZero, where false sorts before true
    /// and smaller offsets first.
    /// </summary>
    internal static int compareDirectiveTailWith(CuCompilerDirectiveRecord a, CuCompilerDirectiveRecord b, int kindOrder, System.Collections.IComparer comp) => compareDirectiveTail(a, b, kindOrder, comp);

    /// <summary>
    /// Every comparison has already been evaluated when the array is built; this only picks the
    /// first nonzero one. For example, (0, 7, -2) gives 1, and all zeros or no arguments give 0.
    /// </summary>
    static int firstNonZero(params int[] orders)
    {
        foreach (int o in orders)
            if (o != 0)
                return Math.Sign(o);
        return 0;
    }
}

public static partial class IdentityStreams
{
    // Every module id the index knows, from the modules, their scopes, sources and files and the
    // compilation units' owners; each once.
    internal static IEnumerable<Guid> collectModuleIds(Producer.WorkspaceContext ctx)
    {
        // Several maps can name the same module, and the compilation-unit owners repeat whenever
        // one module owns many units. Distinct keeps each Guid once, at its first position in this
        // concatenation order.
        var data = ctx.index.Data;
        return data.ModulesByGuid.Keys.Concat(data.ModuleScopes.Keys).Concat(data.ModuleSourceByModule.Keys)
            .Concat(data.ModuleFilesByGuid.Keys).Concat(data.CompilationUnitModuleRelationship.Values).Distinct();
    }

    // Every file path the index knows: compilation units, their files, their module owners and
    // the files that failed to index; each once.
    internal static IEnumerable<Vallavan.FileSystem.FilePath> collectFilePaths(Producer.WorkspaceContext ctx)
    {
        var data = ctx.index.Data;
        // Distinct relies on FilePath's default equality, so paths that FilePath considers equal
        // appear once. The first occurrence's position in this order is kept.
        return data.CompilationUnitsByFilePath.Keys.Concat(data.CompilationUnitFilesByFilePath.Keys)
            .Concat(data.CompilationUnitModuleRelationship.Keys).Concat(data.IndexFileErrorByFilePath.Keys).Distinct();
    }
}

public static partial class ModuleStreams
{
    /// <summary>None gives null; otherwise "Source" or "Symbol".</summary>
    internal static string cuTypeUsageText(FSharpOption<Vallavan.Workspace.CompilationUnitTypeUsage> usage) =>
        usage == null ? null : usage.Value.IsSource ? "Source" : "Symbol";
}

public static partial class NamespaceStreams
{
    // The tail of the node order once keys, parent and flags tie: depth, then the three counts.
    internal static int CompareNodeCounts(NamespaceNodeRecord self, NamespaceNodeRecord other, Unit unitVar)
    {
        // Depth is compared first, and each count is consulted only on a tie. For example, equal
        // depths with immediate child counts 2 vs 4 give -1 without reading the module or object
        // counts.
        int c = self.depth.CompareTo(other.depth);
        if (c == 0) c = self.immediateChildCount.CompareTo(other.immediateChildCount);
        if (c == 0) c = self.moduleCount.CompareTo(other.moduleCount);
        if (c == 0) c = self.objectCount.CompareTo(other.objectCount);
        // Normalises to -1, 0 or 1.
        return Math.Sign(c);
    }

    /// <summary>
    /// The structural-comparison entry point gives the same order as CompareNodeCounts.
    /// </summary>
    internal static int CompareNodeCountsStructural(NamespaceNodeRecord self, NamespaceNodeRecord other, Unit unitVar) =>
        CompareNodeCounts(self, other, unitVar);
}
