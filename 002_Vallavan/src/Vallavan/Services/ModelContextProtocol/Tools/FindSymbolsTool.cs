using System;
using System.Collections.Immutable;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using IcedTasks;
using ModelContextProtocol;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol.Data;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[McpServerToolType]
[Microsoft.FSharp.Core.Sealed]
public sealed partial class FindSymbolsTool {
    /// <summary>
    /// The symbol index the search runs on, given to the constructor.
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
    public async Task<McpData.Result<SymbolMcpData.FindSymbolsResult>> FindSymbolsAsync(SymbolMcpData.Request request, CancellationToken ct) =>
        await findSymbols(this, request)(ct);

    public FindSymbolsTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;
}
