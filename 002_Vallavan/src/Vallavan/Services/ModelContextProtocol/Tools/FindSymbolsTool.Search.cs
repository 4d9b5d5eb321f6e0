/*
 * Implements the regex symbol search tool. findSymbols turns the optional fields of a request into
 * filters and a compiled name regex, then builds SymbolsQueryOptions. It runs the query through
 * symbolHits, gathers every mapped hit, and builds one result from them. The filter predicate and
 * the hit mapping both read the tool's shared symbols table. A validation failure returns an error
 * result at once, and any exception that Ex.isCancel does not treat as cancellation becomes an
 * UnknownError result.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// MCP tool: regex symbol search.
///
/// <para>Backed by the shared <c>SymbolsQuery</c> (regex object-name scan +
/// per-module kind/namespace/module-origin predicates, streamed as an
/// <c>AsyncSeq</c>). Every match is collected and turned into a
/// single <see cref="SymbolMcpData.FindSymbolsResult"/>.</para>
/// </summary>
public partial class FindSymbolsTool
{
    /// <summary>
    /// Returns a deferred function, so no validation or query runs until the caller invokes it with
    /// a cancellation token.
    /// </summary>
    public static Func<CancellationToken, Task<McpData.Result<SymbolMcpData.FindSymbolsResult>>> findSymbols(
        FindSymbolsTool @this, SymbolMcpData.Request request) =>
        async ct =>
        {
            try
            {
                // Decode the MCP guardrails. Without 'queryRegex', a non-blank
                // 'objectsRegex' is enough and the name query matches every name.
                string queryRegex;
                // A queryRegex that is present is used as given, even when empty. If it is absent
                // and objectsRegex holds only spaces, the request fails with
                // MissingRequiredProperty.
                if (request.queryRegex is { Value: var q })
                    queryRegex = q;
                else if (request.objectsRegex is { Value: var o }
                         && !string.IsNullOrWhiteSpace(o))
                    queryRegex = "";
                else
                    return McpErrorModule.failureWith<SymbolMcpData.FindSymbolsResult>(
                        "'queryRegex' is required unless 'objectsRegex' is set. Pass \".\" to match every name.",
                        McpError.MissingRequiredProperty);
                // An empty F# list has a null TailOrNull, so an empty moduleIds list gives no
                // filter, just like an absent one.
                var acceptedModuleIds = request.moduleIds is { Value: { TailOrNull: not null } m }
                    ? FSharpOption<FSharpSet<Guid>>.Some(new FSharpSet<Guid>(m)) : null;
                // Same rule as moduleIds: an empty origins list means no origin filter.
                var acceptedModuleOrigins = request.moduleOrigins is { Value: { TailOrNull: not null } mo }
                    ? FSharpOption<FSharpSet<McpData.ModuleOrigin>>.Some(new FSharpSet<McpData.ModuleOrigin>(mo)) : null;
                FSharpOption<NamespaceName> acceptedNamespaceName = null;
                if (request.namespaceName is { Value: var namespaceText })
                {
                    // The error pair from validation has its two parts swapped when passed on:
                    // Item2 is the detail text and Item1 is the error code.
                    var namespaceResult = McpValidate.namespaceName("namespaceName", namespaceText);
                    if (namespaceResult.IsError)
                        return McpErrorModule.failureWith<SymbolMcpData.FindSymbolsResult>(
                            namespaceResult.ErrorValue.Item2, namespaceResult.ErrorValue.Item1);
                    var namespaceValue = namespaceResult.ResultValue;
                    // A namespace that validates to zero length is treated as no namespace filter.
                    acceptedNamespaceName = namespaceValue.Length == 0
                        ? null : FSharpOption<NamespaceName>.Some(namespaceValue);
                }
                FSharpOption<Regex> objectsRegexOpt = null;
                // objectsRegex is compiled whenever it is present, including a blank value sent
                // alongside a queryRegex. An invalid pattern is reported with its field name and
                // text.
                if (request.objectsRegex is { Value: var objectsText })
                {
                    var objectsRegexResult = TextSearchPattern.TryVerbatimRegex(objectsText, null);
                    if (objectsRegexResult.IsError)
                        return McpErrorModule.failureWithOpt<SymbolMcpData.FindSymbolsResult>(
                            FSharpOption<string>.Some(
                                McpPatternText.invalidPatternDetails("objectsRegex", objectsText, objectsRegexResult.ErrorValue)),
                            McpError.InvalidPattern);
                    objectsRegexOpt = FSharpOption<Regex>.Some(objectsRegexResult.ResultValue);
                }
                // When queryRegex was defaulted to the empty string, this compiles an empty
                // pattern, and an empty pattern matches any name.
                var queryRegexResult = TextSearchPattern.TryVerbatimRegex(queryRegex, null);
                if (queryRegexResult.IsError)
                    return McpErrorModule.failureWithOpt<SymbolMcpData.FindSymbolsResult>(
                        FSharpOption<string>.Some(
                            McpPatternText.invalidPatternDetails("queryRegex", queryRegex, queryRegexResult.ErrorValue)),
                        McpError.InvalidPattern);
                var queryRegexValue = queryRegexResult.ResultValue;
                // Combines the four per-symbol filters. The && chain short-circuits, so the cheap
                // module-id set lookup runs first, and later checks are skipped once any filter
                // rejects the symbol. A null module-id option accepts every module.
                var acceptsSymbol = FuncConvert.FromFunc<int, bool>(symbol =>
                    (acceptedModuleIds is null
                        || acceptedModuleIds.Value.Contains(@this.symbols.ModuleId(symbol)))
                    && SymbolSearchFilters.IsModuleOriginAccepted(@this, acceptedModuleOrigins, symbol, null)
                    && SymbolSearchFilters.IsNamespaceAccepted(@this,
                        acceptedNamespaceName, symbol, null)
                    && SymbolSearchFilters.IsObjectNameMatch(@this, objectsRegexOpt, symbol, null));
                // An absent kinds field becomes an empty list. Each McpSymbolKind is cast to
                // SymbolKind by its numeric value, so the two enums must keep matching values.
                var kinds = request.kinds is { Value: var requestedKinds }
                    ? requestedKinds
                    : FSharpList<McpSymbolKind>.Empty;
                var queryOptions = new SymbolsQueryOptions(
                    @this.symbols,
                    queryRegexValue,
                    ImmutableArray.CreateRange(kinds.Select(k => (SymbolKind)k)),
                    acceptsSymbol,
                    true);
                var includeFilePaths = request.includeFilePaths is { Value: true };
                // Stream every match and collect the whole set before the
                // result is built from it.
                var block = AsyncSeq.toBlock(symbolHits(@this, queryOptions, request, includeFilePaths));
                // An already-cancelled token throws here, before the scan starts. The catch filter
                // at the end lets such cancellation escape instead of turning it into an error
                // result.
                ct.ThrowIfCancellationRequested();
                // The same token is handed to the F# async so the block can stop when it is
                // cancelled.
                var v = await FSharpAsync.StartImmediateAsTask(block, FSharpOption<CancellationToken>.Some(ct));
                // The decoded filters are passed in together with the collected hits to build the
                // single result.
                return SymbolSearchFilters.ToFindSymbolsResult(request, acceptedModuleIds,
                    acceptedModuleOrigins, acceptedNamespaceName, v);
            }
            catch (Exception ex) when (!Ex.isCancel(ex))
            {
                // Turns the exception's detail into an UnknownError result.
                return McpErrorModule.failureWith<SymbolMcpData.FindSymbolsResult>(
                    McpErrorModule.detailOf(ex), McpError.UnknownError);
            }
        };

    /// <summary>
    /// Map every streamed match that passes the event-role filter to a
    /// metadata-only <c>Symbol</c>. It carries the symbol's container
    /// namespace and, when the caller asks for <c>includeFilePaths</c>, the
    /// physical file of the owning compilation (workspace modules only; all
    /// others carry no file path).
    /// </summary>
    static async IAsyncEnumerable<SymbolMcpData.Symbol> symbolHits(
        FindSymbolsTool @this,
        SymbolsQueryOptions queryOptions,
        SymbolMcpData.Request request,
        bool includeFilePaths)
    {
        // The query results are walked with a plain foreach, with no awaits, so each hit is mapped
        // as soon as the query yields it.
        foreach (var hit in SymbolsQuery.run(queryOptions))
        {
            var roles = SymbolSearchFilters.GetEventRoles(hit);
            // The event-role filter runs after the query has accepted a hit, so hits rejected here
            // still pass through the query but never reach the result.
            if (!SymbolSearchFilters.IsEventRoleAccepted(request, roles))
                continue;
            var node = hit.objectNode;
            var compilation = @this.symbols.CompilationUnit(node.Symbol);
            // A module with no recorded source does not equal Some(Workspace), so it counts as
            // non-workspace and gets no file path.
            var isWorkspaceModule = Equals(
                @this.symbols.TryGetModuleSource(node.ModuleId),
                FSharpOption<ModuleSource>.Some(ModuleSource.Workspace));
            var container = compilation.Namespace;
            FSharpOption<string> filePath = null;
            // A file path is set only when the caller asked for it, the module is a workspace
            // module, and the compilation has a physical path.
            if (includeFilePaths && isWorkspaceModule
                && compilation.Filestamp.PhysicalPath is { Value: var p })
                filePath = FSharpOption<string>.Some(p.Name);
            // The container is rendered with ToAlString when the compilation has a namespace, and
            // left as None otherwise.
            yield return new SymbolMcpData.Symbol(
                hit.prismPath.Short.ToUriString(false),
                node.ModuleId,
                (McpObjectKind)node.ObjectType,
                node.Name,
                container is { Value: var q }
                    ? FSharpOption<string>.Some(q.ToAlString(null)) : null,
                filePath,
                (McpSymbolKind)hit.symbolKind,
                hit.symbolName,
                roles);
        }
    }
}
