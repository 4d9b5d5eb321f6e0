/*
 * Finds the objects that extend a given base object, in a shared symbol index. The request address
 * is resolved first, and the resolver's failure is passed back as the tool's error result.
 * Otherwise, extension ids are gathered (plus customization ids unless the caller turns them off).
 * Duplicates are removed, and each id is paired with an Extension row built by toExtension. The
 * rows are then sorted, and one page is cut from them. Only that page is optionally enriched by
 * withPrismPath, which reads the same index.
 */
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

[McpServerToolType]
public sealed class FindExtensionsTool
{
    /// <summary>
    /// Index the base object, its extensions and their prism paths are read from.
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
    public Task<McpData.Result<ExtensionMcpData.FindExtensionsResult>> FindExtensionsAsync(
        ExtensionMcpData.Request request,
        CancellationToken ct)
    {
        // This is the only cancellation check, so a token cancelled after this point does not stop
        // the lookup or the sort.
        ct.ThrowIfCancellationRequested();
        // An address that does not resolve is the tool's error result, not an empty page.
        var resolved = McpObjectAddress.resolveSymbol(request.objectAddress, symbols);
        // The error tuple's second element is passed first and its first element second, to match
        // failureWithOpt's parameter order.
        if (resolved.IsError)
            return Task.FromResult(McpErrorModule.failureWithOpt<ExtensionMcpData.FindExtensionsResult>(resolved.ErrorValue.Item2, resolved.ErrorValue.Item1));
        var baseSymbol = resolved.ResultValue;
        // When the request omits includeCustomizations, customizations are included.
        var includeCustomizations = OptionModule.DefaultValue(true, request.includeCustomizations);
        // Distinct keeps one entry for an id found both as an extension and as a customization.
        // Each id stays paired with its row so the prism lookup can use it after paging. The chain
        // is lazy, so nothing runs until ListModule.OfSeq enumerates it.
        var found = symbols.FindObjectExtensions(baseSymbol)
            .Concat(includeCustomizations ? symbols.FindObjectCustomizations(baseSymbol) : Enumerable.Empty<int>())
            .Distinct()
            .Select(sym => System.Tuple.Create(sym, toExtension(symbols, sym)));
        // F# List.sortBy is stable, so rows with equal sort keys keep their concatenation order,
        // with extensions before customizations.
        var sorted = ListModule.SortBy(FuncConvert.FromFunc((System.Tuple<int, ExtensionMcpData.Extension> row) => ExtensionMcpData.sortKey(row.Item2)), ListModule.OfSeq(found));
        // Paging happens before projection, so only the rows on the returned page get a prism path.
        var range = McpPagination.resolveWith(McpPagination.DefaultLimit, request.paging);
        var rows = McpPagination.apply(range.Limit, range.Offset, sorted);
        // When the request omits includePrismPaths, no prism paths are computed.
        var includePrismPaths = OptionModule.DefaultValue(false, request.includePrismPaths);
        var items = ListModule.OfSeq(rows.Select(row => includePrismPaths ? withPrismPath(symbols, row.Item1, row.Item2) : row.Item2));
        // The total passed to the page metadata is sorted.Length, which is the full match count
        // before paging. A caller can therefore tell how many pages remain.
        return Task.FromResult(McpData.Result<ExtensionMcpData.FindExtensionsResult>.NewSuccess(
            new ExtensionMcpData.FindExtensionsResult(items, McpPagination.result(sorted.Length, range.Limit, range.Offset))));
    }

    public FindExtensionsTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;

    /// <summary>
    /// Builds a result row from the index node for one symbol id, with the prism path left unset.
    /// Absent Id and Namespace values become F# None options.
    /// </summary>
    internal ExtensionMcpData.Extension toExtension(WorkspaceSymbolIndex symbols, int sym)
    {
        var node = symbols.Object(sym);
        // The kind is converted through its numeric value, so McpObjectKind must keep the same
        // numbering as the node's object type.
        var objectKind = (McpObjectKind)(int)node.ObjectType;
        var objectName = node.Name;
        // null is the runtime form of F# None for an option, so a node without an Id yields a row
        // without objectId.
        var objectId = node.Id.IsSome ? FSharpOption<int>.Some(node.Id.Item) : null;
        var moduleId = node.ModuleId;
        var namespaceName = node.Namespace != null
            ? FSharpOption<string>.Some(node.Namespace.Value.ToAlString(null))
            : null;
        return new ExtensionMcpData.Extension(objectKind, objectName, objectId, moduleId, namespaceName, null);
    }

    /// <summary>
    /// Returns a copy of the row with prismPathUri set when the lookup succeeds. If the lookup
    /// fails, the row comes back unchanged, so one failed lookup does not fail the whole page.
    /// </summary>
    internal ExtensionMcpData.Extension withPrismPath(WorkspaceSymbolIndex symbols, int sym, ExtensionMcpData.Extension row)
    {
        var prismPath = PrismToolServiceHelper.getObjectPrismPath<object>(sym, symbols);
        if (prismPath.IsOk)
        {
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
