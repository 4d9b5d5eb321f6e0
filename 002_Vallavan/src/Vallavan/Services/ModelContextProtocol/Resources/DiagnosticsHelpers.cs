/*
 * Converts workspace diagnostic data into F# lists of MCP entry records, with one builder per
 * diagnostics section. Compilation errors are read from the symbol index through DiagnosticsQuery,
 * while unresolved modules and nested-project advisories come from a precomputed summary. Guids
 * are written in the hyphenated 'D' form with invariant culture, so the text does not change with
 * machine culture.
 */
namespace Vallavan.Services.ModelContextProtocol.Resources;

using System;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.WorkspaceQuery;

internal static class DiagnosticsHelpers {

    /// <summary>
    /// The names pair one-to-one with the three builders below, in the same order.
    /// </summary>
    internal static FSharpList<string> sections { get; } = ListModule.OfArray(new[] {
        "errors",
        "unresolved-modules",
        "nested-projects",
    });

    /// <summary>
    /// Each entry uses only sourcePath.Name rather than the full path. Errors in same-named files
    /// are therefore told apart by their module guid.
    /// </summary>
    internal static FSharpList<DiagnosticEntry> buildErrors(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols) =>
        ListModule.Map(
            FuncConvert.FromFunc<CompilationUnitErrorInfo, DiagnosticEntry>(error =>
                new DiagnosticEntry(
                    error.sourcePath.Name,
                    error.moduleGuid.ToString("D", CultureInfo.InvariantCulture),
                    error.errorMessage)),
            DiagnosticsQuery.compilationUnitErrors(symbols));

    /// <summary>
    /// The module id and every id in usedByModuleIds use the same 'D' format: 32 hex digits grouped
    /// 8-4-4-4-12. This keeps cross-references between entries textually comparable.
    /// </summary>
    internal static FSharpList<UnresolvedModuleEntry> buildUnresolvedModules(WorkspaceDiagnosticsSummary summary) =>
        ListModule.Map(
            FuncConvert.FromFunc<UnresolvedModuleInfo, UnresolvedModuleEntry>(m =>
                new UnresolvedModuleEntry(
                    m.moduleId.ToString("D", CultureInfo.InvariantCulture),
                    m.publisher,
                    m.moduleName,
                    m.moduleVersion,
                    ListModule.Map(
                        FuncConvert.FromFunc<Guid, string>(value => value.ToString("D", CultureInfo.InvariantCulture)),
                        m.usedByModuleIds))),
            summary.unresolvedModuleList);

    /// <summary>
    /// Advisory fields are copied across unchanged, giving one entry per advisory in list order.
    /// </summary>
    internal static FSharpList<NestedProjectEntry> buildNestedProjects(WorkspaceDiagnosticsSummary summary) =>
        ListModule.Map(
            FuncConvert.FromFunc<NestedProjectAdvisoryInfo, NestedProjectEntry>(a =>
                new NestedProjectEntry(
                    a.parentModuleDirectory,
                    a.nestedAppJsonFilePath,
                    a.hasAlFiles,
                    a.hasPackageReferences,
                    a.severity)),
            summary.advisoryList);
}
