using System;
using System.Collections.Immutable;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using IcedTasks;
using ModelContextProtocol;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Index.Call;
using Vallavan.Index.Path;
using Vallavan.Index.Read;
using Vallavan.Index.Symbol;
using Vallavan.Index.Text;
using Vallavan.Semantics;
using Vallavan.Semantics.Read;
using Vallavan.Services.ModelContextProtocol.Data;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;
using Vallavan.Workspace.Read;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[McpServerToolType]
[Microsoft.FSharp.Core.Sealed]
public sealed partial class FindSymbolsTool {
    /// <summary>
    /// Set from outside this class; it must be assigned before FindSymbolsAsync is called because
    /// find receives it directly.
    /// </summary>
    internal WorkspaceSymbolIndex symbols;

    /// <summary>
    /// The starting point for any question about named AL code: find the object
    /// or member here, then pass its prismPathUri to find_references (where it is
    /// used) or find_flows (what calls it, what it calls) instead of searching
    /// text.
    ///
    /// Searches for symbols: AL objects (Tables, Codeunits, Pages, ...) and member
    /// symbols (procedures, triggers, fields, ...) within them. Object matches
    /// carry the object's kind; member kinds in 'kinds' (without object kinds)
    /// restrict results to members; 'objectsRegex' scopes a member search to
    /// matching objects. Patterns are RE2 regular expressions, not auto-anchored.
    /// This tool CANNOT find built-in/system types (Database, Session, RecordRef,
    /// ...) — those are not AL source symbols: for COMMIT searches use
    /// find_commits or find_flows(direction="in") on
    /// prism:datatype/Database/staticmethod/Commit; for table
    /// MODIFY/INSERT/DELETE use find_rimd. Pattern examples and kind semantics:
    /// mcp://tools/guide/find_symbols. Every row carries its prismPathUri, so
    /// this tool takes no includePrismPaths.
    /// </summary>
    [McpServerTool(
        Name = "find_symbols",
        Destructive = false,
        Idempotent = true,
        OpenWorld = false,
        ReadOnly = true,
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMTEuMDE5NSAxMS43MjY2QzEwLjA2NTggMTIuNTIxNyA4LjgzODc1IDEzIDcuNSAxM0M0LjQ2MjQzIDEzIDIgMTAuNTM3NiAyIDcuNUMyIDQuNDYyNDMgNC40NjI0MyAyIDcuNSAyQzEwLjUzNzYgMiAxMyA0LjQ2MjQzIDEzIDcuNUMxMyA4LjgzODc1IDEyLjUyMTcgMTAuMDY1OCAxMS43MjY2IDExLjAxOTVMMTQuODUzNSAxNC4xNDY0QzE1LjA0ODggMTQuMzQxNyAxNS4wNDg4IDE0LjY1ODMgMTQuODUzNSAxNC44NTM2QzE0LjY1ODMgMTUuMDQ4OCAxNC4zNDE3IDE1LjA0ODggMTQuMTQ2NCAxNC44NTM2TDExLjAxOTUgMTEuNzI2NlpNMTIgNy41QzEyIDUuMDE0NzIgOS45ODUyOCAzIDcuNSAzQzUuMDE0NzIgMyAzIDUuMDE0NzIgMyA3LjVDMyA5Ljk4NTI4IDUuMDE0NzIgMTIgNy41IDEyQzkuOTg1MjggMTIgMTIgOS45ODUyOCAxMiA3LjVaIiBmaWxsPSIjQzhDNkM0Ii8+PC9zdmc+",
        UseStructuredContent = true)]
    [global::System.ComponentModel.Description("The starting point for any question about named AL code: find the object or member here, then pass its prismPathUri to find_references (where it is used) or find_flows (what calls it, what it calls) instead of searching text. Searches for symbols: AL objects (Tables, Codeunits, Pages, ...) and member symbols (procedures, triggers, fields, ...) within them. Object matches carry the object's kind; member kinds in 'kinds' (without object kinds) restrict results to members; 'objectsRegex' scopes a member search to matching objects. Patterns are RE2 regular expressions, not auto-anchored. This tool CANNOT find built-in/system types (Database, Session, RecordRef, ...) — those are not AL source symbols: for COMMIT searches use find_commits or find_flows(direction=\"in\") on prism:datatype/Database/staticmethod/Commit; for table MODIFY/INSERT/DELETE use find_rimd. Pattern examples and kind semantics: mcp://tools/guide/find_symbols. Every row carries its prismPathUri, so this tool takes no includePrismPaths.")]
    public async Task<McpData.Result<SymbolMcpData.FindSymbolsResult>> FindSymbolsAsync(SymbolMcpData.Request request, CancellationToken ct) {
        // Checked once before the search starts; after that, cancellation is reported through the
        // search result rather than by this token.
        ct.ThrowIfCancellationRequested();

        // Every request filter is forwarded unchanged; the index applies limits, kind filtering
        // and object scoping, so this method does no filtering of its own.
        var options = new WorkspaceSymbolSearchOptions(
            maximumResultCount: request.maximumResultCount,
            searchTestCode: request.searchTestCode,
            searchAppReferences: request.searchAppReferences,
            searchSystemApp: request.searchSystemApp,
            includeSignatures: request.includeSignatures,
            includeDocumentation: request.includeDocumentation,
            kinds: request.kinds,
            objectsRegex: request.objectsRegex,
            includeContainingSymbols: request.includeContainingSymbols,
            includeContainingSymbolDetails: request.includeContainingSymbolDetails,
            includeReferencedSymbols: request.includeReferencedSymbols);

        // find returns an option rather than throwing; None means the search did not finish, not
        // that nothing matched, so an empty match set arrives as Some.
        var found = WorkspaceSymbolIndex.find(request.patternCoreRegex, options, symbols);
        if (found.IsNone) {
            // A None result is classified here: a current cancellation exception means the search
            // was cancelled and is reported as a cancelled result, while any other None is treated
            // as a timeout and thrown.
            if ((object)WorkspaceSymbolSearchCancelledException.Current != null) {
                return SymbolMcpData.findSymbolsCancelled(request.eventually);
            }
            // Only reached when find returned None without a current cancellation, so the caller
            // sees a timeout error rather than an empty result set.
            throw new WorkspaceSymbolSearchTimeoutException();
        }

        var symbolResult = found.Value;
        // The output format in the request falls back to the default when it is absent or not
        // recognised, so text is always produced.
        var structuredText = await produceText(
            symbolResult,
            ServiceOutputFormat.OfJsonNodeOrDefault(request.outputFormat));

        // Both counts are passed through so the caller can tell when matches were cut off:
        // returnedResultCount is what was sent, actualResultCount is how many matched, for example
        // 50 returned of 312 found under a limit of 50.
        return SymbolMcpData.findSymbolsCompleted(request.eventually, symbolResult.returnedResultCount, symbolResult.actualResultCount, structuredText);
    }
}
