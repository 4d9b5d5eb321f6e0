using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Exposes list_modules as a read-only, idempotent tool over the module projection.
/// </summary>
[McpServerToolType]
public sealed class ListModulesTool
{
    /// <summary>
    /// Used only to count each module's objects; module names and metadata come from the
    /// projection.
    /// </summary>
    internal WorkspaceSymbolIndex symbols;

    [McpServerTool(
        Name = "list_modules",
        Destructive = false,
        Idempotent = true,
        OpenWorld = false,
        ReadOnly = true,
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMjAiIGhlaWdodD0iMjAiIHZpZXdCb3g9IjAgMCAyMCAyMCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMiAzLjVDMiAyLjY3MTU3IDIuNjcxNTcgMiAzLjUgMkg0LjVDNS4zMjg0MyAyIDYgMi42NzE1NyA2IDMuNVY0LjVDNiA1LjMyODQzIDUuMzI4NDMgNiA0LjUgNkgzLjVDMi42NzE1NyA2IDIgNS4zMjg0MyAyIDQuNVYzLjVaTTMuNSAzQzMuMjIzODYgMyAzIDMuMjIzODYgMyAzLjVWNC41QzMgNC43NzYxNCAzLjIyMzg2IDUgMy41IDVINC41QzQuNzc2MTQgNSA1IDQuNzc2MTQgNSA0LjVWMy41QzUgMy4yMjM4NiA0Ljc3NjE0IDMgNC41IDNIMy41Wk0yIDkuNUMyIDguNjcxNTcgMi42NzE1NyA4IDMuNSA4SDQuNUM1LjMyODQzIDggNiA4LjY3MTU3IDYgOS41VjEwLjVDNiAxMS4zMjg0IDUuMzI4NDMgMTIgNC41IDEySDMuNUMyLjY3MTU3IDEyIDIgMTEuMzI4NCAyIDEwLjVWOS41Wk0zLjUgOUMzLjIyMzg2IDkgMyA5LjIyMzg2IDMgOS41VjEwLjVDMyAxMC43NzYxIDMuMjIzODYgMTEgMy41IDExSDQuNUM0Ljc3NjE0IDExIDUgMTAuNzc2MSA1IDEwLjVWOS41QzUgOS4yMjM4NiA0Ljc3NjE0IDkgNC41IDlIMy41Wk0yIDE1LjVDMiAxNC42NzE2IDIuNjcxNTcgMTQgMy41IDE0SDQuNUM1LjMyODQzIDE0IDYgMTQuNjcxNiA2IDE1LjVWMTYuNUM2IDE3LjMyODQgNS4zMjg0MyAxOCA0LjUgMThIMy41QzIuNjcxNTcgMTggMiAxNy4zMjg0IDIgMTYuNVYxNS41Wk0zLjUgMTVDMy4yMjM4NiAxNSAzIDE1LjIyMzkgMyAxNS41VjE2LjVDMyAxNi43NzYxIDMuMjIzODYgMTcgMy41IDE3SDQuNUM0Ljc3NjE0IDE3IDUgMTYuNzc2MSA1IDE2LjVWMTUuNUM1IDE1LjIyMzkgNC43NzYxNCAxNSA0LjUgMTVIMy41Wk04IDQuNUM4IDQuMjIzODYgOC4yMjM4NiA0IDguNSA0SDE3LjVDMTcuNzc2MSA0IDE4IDQuMjIzODYgMTggNC41QzE4IDQuNzc2MTQgMTcuNzc2MSA1IDE3LjUgNUg4LjVDOC4yMjM4NiA1IDggNC43NzYxNCA4IDQuNVpNOCAxMC41QzggMTAuMjIzOSA4LjIyMzg2IDEwIDguNSAxMEgxNy41QzE3Ljc3NjEgMTAgMTggMTAuMjIzOSAxOCAxMC41QzE4IDEwLjc3NjEgMTcuNzc2MSAxMSAxNy41IDExSDguNUM4LjIyMzg2IDExIDggMTAuNzc2MSA4IDEwLjVaTTggMTYuNUM4IDE2LjIyMzkgOC4yMjM4NiAxNiA4LjUgMTZIMTcuNUMxNy43NzYxIDE2IDE4IDE2LjIyMzkgMTggMTYuNUMxOCAxNi43NzYxIDE3Ljc3NjEgMTcgMTcuNSAxN0g4LjVDOC4yMjM4NiAxNyA4IDE2Ljc3NjEgOCAxNi41WiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==",
        UseStructuredContent = true)]
    [Description(
        "Lists modules (apps) in the workspace. Returns a lightweight summary per module: name, publisher, version, "
        + "object count, dependency count, and whether the module carries AL source or only symbol metadata "
        + "(sourceProvenance). Use get_module with a moduleId to retrieve full details for a specific module. "
        + "Supports filtering by name regex or publisher, and paging.")]
    public async Task<McpData.Result<ListModulesMcpData.ListModulesResult>> ListModulesAsync(
        ListModulesMcpData.Request request,
        CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        return await ToolEnvironment.getModuleProjectionAsync(ct, FuncConvert.FromFunc(
            (CancellationToken projectionCt, ModuleProjection projection) =>
            {
                // The projection callback may start after the caller has cancelled, so it checks
                // again and returns a cancelled task rather than a result.
                if (projectionCt.IsCancellationRequested)
                    return Task.FromCanceled<McpData.Result<ListModulesMcpData.ListModulesResult>>(projectionCt);
                // Filters are normalized once per call, before any module is tested against them.
                var normalizedFilters = ModuleModelMcpService.normalizeListFilters(request.nameRegex, request.publisher);
                var projectedModules = projection.modules;
                // A projection that failed is reported as the tool error; in that case no
                // filtering or counting happens.
                if (projectedModules.IsError)
                    return Task.FromResult(
                        McpData.Result<ListModulesMcpData.ListModulesResult>.NewError(projectedModules.ErrorValue));
                var modulesList =
                    ModuleModelMcpService.filterModulesByNameAndPublisher(normalizedFilters, projectedModules.ResultValue);
                // Counts are keyed by module id, so they can be looked up while building summaries
                // and also returned in full in the result. The map holds every filtered module,
                // not just the current page.
                var objectCounts =
                    MapModule.OfSeq(modulesList.Select(m =>
                        Tuple.Create(m.id, ModuleModelMcpService.getModuleObjectCount(m.externalId, symbols))));
                // Sorting is case-insensitive by name, then publisher, with moduleId as the last
                // tiebreak, so the order is total and pages stay stable between calls. For
                // example, "base" and "Base" from the same publisher are ordered by id.
                var items =
                    ListModule.OfSeq(modulesList
                        .Select(m => ModuleModelMcpService.getModuleSummary(m, objectCounts[m.id]))
                        .OrderBy(item => item.name.ToLowerInvariant(), StringComparer.Ordinal)
                        .ThenBy(item => item.publisher.ToLowerInvariant(), StringComparer.Ordinal)
                        .ThenBy(item => item.moduleId));
                // Paging runs after sorting, so page boundaries follow the sorted order rather
                // than the projection's order.
                var (pagedItems, pagingResult) = ListPaging.page(request, items);
                return Task.FromResult(
                    McpData.Result<ListModulesMcpData.ListModulesResult>.NewOk(
                        new ListModulesMcpData.ListModulesResult(pagedItems, objectCounts, pagingResult)));
            }));
    }
}
