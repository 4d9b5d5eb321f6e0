using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Exposes find_extensions as a read-only, idempotent tool; it only reads the symbol index and
/// never changes the workspace.
/// </summary>
[McpServerToolType]
public sealed class FindExtensionsTool
{
    /// <summary>
    /// Index that resolveWorkspaceSymbolsForRead starts from; the call returns the effective index
    /// that every later step uses in its place.
    /// </summary>
    internal WorkspaceSymbolIndex symbols;

    [McpServerTool(
        Name = "find_extensions",
        Destructive = false,
        Idempotent = true,
        OpenWorld = false,
        ReadOnly = true,
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNi45OTk1MiAzQzYuOTk5NTIgMS44OTU0MyA3Ljg5NDk1IDEgOC45OTk1MiAxQzEwLjEwNCAxIDEwLjk5OTQgMS44OTUzNCAxMC45OTk1IDIuOTk5ODRDMTAuOTk5NSAyLjk5OTg5IDEwLjk5OTUgMi45OTk3OSAxMC45OTk1IDIuOTk5ODRMMTIuNSAzLjAwMDA5QzEzLjMyODQgMy4wMDAwOSAxNCAzLjY3MTY1IDE0IDQuNTAwMDdMMTQgNy4wMDAxNkwxMy4wMDAyIDcuMDAwNDhDMTIuNDQ3OSA3LjAwMDQ4IDEyIDcuNDQ4MiAxMiA4LjAwMDQ4QzEyIDguNTUyNzcgMTIuNDQ3NyA5LjAwMDQ4IDEzIDkuMDAwNDhIMTRMMTQuMDAwMSAxMS41MDAxQzE0LjAwMDEgMTIuMzI4NSAxMy4zMjg1IDEzLjAwMDEgMTIuNTAwMSAxMy4wMDAxSDExLjAwMDVDMTEuMDAwNCAxNC4xMDQ2IDEwLjEwNSAxNSA5LjAwMDQ4IDE1QzcuODk1OTcgMTUgNy4wMDA1NyAxNC4xMDQ3IDcuMDAwNDggMTMuMDAwMkM3LjAwMDQ4IDEzLjAwMDEgNy4wMDA0OCAxMy4wMDAyIDcuMDAwNDggMTMuMDAwMkw1LjUwMDA5IDEzLjAwMDFDNC42NzE2NyAxMy4wMDAxIDQuMDAwMDkgMTIuMzI4NSA0LjAwMDA5IDExLjUwMDFWMTAuMDAwNUMyLjg5NTUyIDEwLjAwMDUgMiA5LjEwNTA1IDIgOC4wMDA0OEMyIDYuODk1OTcgMi44OTUzNCA2LjAwMDU3IDMuOTk5ODQgNi4wMDA0OEMzLjk5OTg5IDYuMDAwNDggMy45OTk3OSA2LjAwMDQ4IDMuOTk5ODQgNi4wMDA0OEw0LjAwMDA5IDQuNTAwMDlDNC4wMDAwOSAzLjY3MTY3IDQuNjcxNjcgMy4wMDAwOSA1LjUwMDA5IDMuMDAwMDlMNi45OTk1MiAzWk04Ljk5OTUyIDJDOC40NDcyMyAyIDcuOTk5NTIgMi40NDc3MiA3Ljk5OTUyIDNWNC4wMDAwOUg1LjUwMDA5QzUuMjIzOTUgNC4wMDAwOSA1LjAwMDA5IDQuMjIzOTUgNS4wMDAwOSA0LjUwMDA5VjcuMDAwMTZMNC4wMDAxNiA3LjAwMDQ4QzMuNDQ3ODggNy4wMDA0OCAzIDcuNDQ4MiAzIDguMDAwNDhDMyA4LjU1Mjc3IDMuNDQ3NzIgOS4wMDA0OCA0IDkuMDAwNDhINS4wMDAwOVYxMS41MDAxQzUuMDAwMDkgMTEuNzc2MiA1LjIyMzk1IDEyLjAwMDEgNS41MDAwOSAxMi4wMDAxSDguMDAwMTZMOC4wMDA0OCAxMi45OTk4QzguMDAwNDggMTMuNTUyMSA4LjQ0ODIgMTQgOS4wMDA0OCAxNEM5LjU1Mjc3IDE0IDEwLjAwMDUgMTMuNTUyMyAxMC4wMDA1IDEzVjEyLjAwMDFIMTIuNTAwMUMxMi43NzYyIDEyLjAwMDEgMTMuMDAwMSAxMS43NzYyIDEzLjAwMDEgMTEuNTAwMUwxMy4wMDAxIDEwLjAwMDVDMTEuODk1NSAxMC4wMDA1IDExIDkuMTA1MDUgMTEgOC4wMDA0OEMxMSA2Ljg5NTk3IDExLjg5NTMgNi4wMDA1NyAxMi45OTk4IDYuMDAwNDhDMTIuOTk5OSA2LjAwMDQ4IDEyLjk5OTggNi4wMDA0OCAxMi45OTk4IDYuMDAwNDhMMTMgNC41MDAwOUMxMyA0LjIyMzk1IDEyLjc3NjEgNC4wMDAwOSAxMi41IDQuMDAwMDlIOS45OTk4NEw5Ljk5OTUyIDMuMDAwMTZDOS45OTk1MiAyLjQ0Nzg4IDkuNTUxOCAyIDguOTk5NTIgMloiIGZpbGw9IiNDOEM2QzQiLz48L3N2Zz4=",
        UseStructuredContent = true)]
    [Description("GIVEN a base AL object (McpObjectAddress), RETURNS the extension and customization objects that extend it — TableExtension, PageExtension, EnumExtension, ReportExtension, PermissionSetExtension, PageCustomization, ProfileExtension. Set 'includeCustomizations' = false to exclude PageCustomization. Set 'includePrismPaths' = true to receive each result item's prismPathUri. Rows are paged; see mcp://tools/guide/result-size-and-paging.")]
    public async Task<McpData.Result<ExtensionMcpData.FindExtensionsResult>> FindExtensionsAsync(
        ExtensionMcpData.Request request,
        CancellationToken ct)
    {
        // Fails fast on a cancelled call, before the workspace lock is taken.
        ct.ThrowIfCancellationRequested();
        // Only the workspace version is kept from this result; symbols are resolved against it so
        // the answer matches that version of the workspace.
        var (_, _, workspaceVersionDto, _) = await ToolEnvironment.getWorkspaceWithWriteLockAsync(ct);
        var resolved = ToolEnvironment.resolveWorkspaceSymbolsForRead(
            ToolEnvironment.selectedModuleWorkspaceState, workspaceVersionDto, symbols, true);
        // A failed resolve is passed back as the tool's error result, not thrown, so the client
        // gets a structured error.
        if (resolved.IsError)
            return McpData.Result<ExtensionMcpData.FindExtensionsResult>.NewError(resolved.ErrorValue);
        var (_, effectiveSymbols) = resolved.ResultValue;
        // Id and name are optional; either one may identify the base object, and how a missing one
        // is handled is up to findExtensions.
        var baseKind = request.kind.toObjectType();
        var fromId = request.id.toSymbolOption();
        var fromName = request.name.toSymbolOption();
        // The check-internals rule is installed in its own host call, outside the workspace lock,
        // and the search below runs inside it. If installing fails, no search is run.
        var checkInternalsRule =
            ToolEnvironment.runHostWithoutWorkspaceLock(ct, false, FuncConvert.FromFunc((CancellationToken hostCt) =>
                ToolEnvironment.installAlGateCheckInternalsRule(hostCt)));
        if (checkInternalsRule.IsError)
            return McpData.Result<ExtensionMcpData.FindExtensionsResult>.NewError(checkInternalsRule.ErrorValue);
        // Customizations are included unless the caller sets includeCustomizations to false, so an
        // omitted flag gives the widest result.
        var includeCustomizations = OptionModule.DefaultValue(true, request.includeCustomizations);
        // The search runs inside the installed rule, again without the workspace lock. A failure
        // here is returned as an error, never as an empty page.
        var foundRows =
            ToolEnvironment.runHostWithoutWorkspaceLock(ct, false, FuncConvert.FromFunc((CancellationToken hostCt) =>
                ToolEnvironment.withAlGateCheckInternalsRule(checkInternalsRule.ResultValue, hostCt, FuncConvert.FromFunc((Unit _) =>
                    AlSymbol.findExtensions(effectiveSymbols, baseKind, fromId, fromName, includeCustomizations)))));
        if (foundRows.IsError)
            return McpData.Result<ExtensionMcpData.FindExtensionsResult>.NewError(foundRows.ErrorValue);
        // Paging happens before projection, so only the rows on the returned page are turned into
        // output items and given a prism path.
        var (rows, paging) = ListPaging.page(request, foundRows.ResultValue);
        // Prism paths are off by default; each one costs an extra lookup per row.
        var includePrismPaths = OptionModule.DefaultValue(false, request.includePrismPaths);
        var items =
            includePrismPaths
                ? ListModule.OfSeq(rows.Select(row =>
                    withPrismPath(effectiveSymbols, row.sym, toExtension(effectiveSymbols, row.sym))))
                : ListModule.OfSeq(rows.Select(row => toExtension(effectiveSymbols, row.sym)));
        return McpData.Result<ExtensionMcpData.FindExtensionsResult>.NewOk(
            new ExtensionMcpData.FindExtensionsResult(items, paging));
    }

    internal ExtensionMcpData.Extension toExtension(WorkspaceSymbolIndex symbols, int sym)
    {
        var node = symbols.Object(sym);
        // This cast relies on McpObjectKind using the same integer values as the index's
        // ObjectType.
        var objectKind = (McpObjectKind)(int)node.ObjectType;
        var objectName = node.Name;
        // A missing id maps to null, which F# treats as None, so objects without a number
        // serialize with no id.
        var objectId = node.Id.IsSome ? FSharpOption<int>.Some(node.Id.Item) : null;
        var moduleId = node.ModuleId;
        var namespaceName = node.Namespace != null
            ? FSharpOption<string>.Some(node.Namespace.Value.ToAlString(null))
            : null;
        // The prism path field starts empty; withPrismPath fills it only when asked.
        return new ExtensionMcpData.Extension(objectKind, objectName, objectId, moduleId, namespaceName, null);
    }

    internal ExtensionMcpData.Extension withPrismPath(WorkspaceSymbolIndex symbols, int sym, ExtensionMcpData.Extension row)
    {
        // If no prism path can be found, the row is returned unchanged and its URI stays empty.
        // This is not treated as an error.
        var prismPath = PrismToolServiceHelper.getObjectPrismPath<object>(sym, symbols);
        if (prismPath.IsOk)
        {
            // The short form of the path is used for the URI.
            var prismPathUri = prismPath.ResultValue.Short.ToUriString(false);
            return new ExtensionMcpData.Extension(
                row.objectKind,
                row.objectName,
                row.objectId,
                row.moduleId,
                row.namespaceName,
                FSharpOption<string>.Some(prismPathUri));
        }
        return row;
    }
}
