namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using IcedTasks;
using global::ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Data;

/// <summary>MCP tool that retrieves the exact source code of an AL declaration.</summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute]
[McpServerToolType]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(
    global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType
)]
public sealed partial class GetSourceCodeTool
{
    /// <summary>
    /// The symbol index the tool method hands to getSourceCode, given to the constructor.
    /// </summary>
    internal WorkspaceSymbolIndex symbols = null!;

    /// <summary>
    /// Retrieves the exact source code of an AL declaration identified by a Prism Path URI.
    /// Returns the source text plus the start/end offsets of the declaration within its containing file.
    /// Supports object-level paths (returns full object source) and declaration-level paths (returns
    /// the specific procedure, trigger, field, action, view, or data item source).
    /// Optionally windows to a subset of lines for large declarations via startFromLine and maxLines.
    /// For an object-level path, prefer search_object_outline to see structure before reading full text.
    /// </summary>
    [
        McpServerTool(
            Name = "get_source_code",
            Destructive = false,
            Idempotent = true,
            OpenWorld = false,
            ReadOnly = true,
            IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNOS44MDMwNyAzLjA0MzIyQzEwLjA1NTQgMy4xNTUzNyAxMC4xNjkxIDMuNDUwODUgMTAuMDU2OSAzLjcwMzE5TDYuMDU2OTEgMTIuNzAzMkM1Ljk0NDc1IDEyLjk1NTUgNS42NDkyNyAxMy4wNjkyIDUuMzk2OTMgMTIuOTU3QzUuMTQ0NTkgMTIuODQ0OSA1LjAzMDk0IDEyLjU0OTQgNS4xNDMwOSAxMi4yOTcxTDkuMTQzMDkgMy4yOTcwNkM5LjI1NTI1IDMuMDQ0NzEgOS41NTA3MyAyLjkzMTA3IDkuODAzMDcgMy4wNDMyMlpNNC4zMzIxOCA1LjM3NjQyQzQuNTM4NTcgNS41NTk4OCA0LjU1NzE2IDUuODc1OTIgNC4zNzM3IDYuMDgyMzFMMi42Njg5OCA4LjAwMDEyTDQuMzczNyA5LjkxNzk0QzQuNTU3MTYgMTAuMTI0MyA0LjUzODU3IDEwLjQ0MDQgNC4zMzIxOCAxMC42MjM4QzQuMTI1NzkgMTAuODA3MyAzLjgwOTc1IDEwLjc4ODcgMy42MjYzIDEwLjU4MjNMMS42MjYzIDguMzMyMzFDMS40NTc5IDguMTQyODYgMS40NTc5IDcuODU3MzkgMS42MjYzIDcuNjY3OTRMMy42MjYzIDUuNDE3OTRDMy44MDk3NSA1LjIxMTU1IDQuMTI1NzkgNS4xOTI5NiA0LjMzMjE4IDUuMzc2NDJaTTExLjY2NzggNS4zNzY0MkMxMS44NzQyIDUuMTkyOTYgMTIuMTkwMiA1LjIxMTU1IDEyLjM3MzcgNS40MTc5NEwxNC4zNzM3IDcuNjY3OTRDMTQuNTQyMSA3Ljg1NzM5IDE0LjU0MjEgOC4xNDI4NiAxNC4zNzM3IDguMzMyMzFMMTIuMzczNyAxMC41ODIzQzEyLjE5MDIgMTAuNzg4NyAxMS44NzQyIDEwLjgwNzMgMTEuNjY3OCAxMC42MjM4QzExLjQ2MTQgMTAuNDQwNCAxMS40NDI4IDEwLjEyNDMgMTEuNjI2MyA5LjkxNzk0TDEzLjMzMSA4LjAwMDEyTDExLjYyNjMgNi4wODIzMUMxMS40NDI4IDUuODc1OTIgMTEuNDYxNCA1LjU1OTg4IDExLjY2NzggNS4zNzY0MloiIGZpbGw9IiNDOEM2QzQiLz48L3N2Zz4=",
            UseStructuredContent = true
        ),
        Description(
            "Retrieves the exact source code of an AL declaration identified by a Prism Path URI. Returns the source text plus the start/end offsets of the declaration within its containing file. Supports object-level paths (returns full object source) and declaration-level paths (returns the specific procedure, trigger, field, action, view, or data item source). Returns at most 400 lines per call by default; window a longer declaration with startFromLine/maxLines. For an object-level path, prefer search_object_outline to see structure before reading full text."
        )
    ]
    public async Task<McpData.Result<GetSourceCodeMcpData.Response>> GetSourceCodeAsync(
        GetSourceCodeMcpData.Request request,
        CancellationToken ct
    ) => await GetSourceCodeTool.getSourceCode(this.symbols, request, ct);
}
