using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Implements the <c>get_module</c> MCP tool, which returns detailed metadata for a single module (app) keyed by
/// its application identifier, wrapped in the MCP result envelope.
/// </summary>
[McpServerToolType]
public sealed class GetModuleTool
  {
  /// <summary>
  /// Gets the shared workspace symbol index, which resolves the application identifier to its module.
  /// </summary>
  internal WorkspaceSymbolIndex symbols = default!;

  /// <summary>
  /// Gets detailed metadata for a single module by its application identifier.
  /// </summary>
  [McpServerTool(Name = "get_module", OpenWorld = false, Idempotent = true, Destructive = false, ReadOnly = true, IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNC42OTY4NCA1LjAzOTU4QzQuNDQzMDMgNC45MzA4IDQuMTQ5MDkgNS4wNDgzOCA0LjA0MDMxIDUuMzAyMTlDMy45MzE1MyA1LjU1NjAxIDQuMDQ5MTEgNS44NDk5NSA0LjMwMjkyIDUuOTU4NzJMNy40OTk4OCA3LjMyODg1VjEwLjQ5OTJDNy40OTk4OCAxMC43NzUzIDcuNzIzNzQgMTAuOTk5MiA3Ljk5OTg4IDEwLjk5OTJDOC4yNzYwMyAxMC45OTkyIDguNDk5ODggMTAuNzc1MyA4LjQ5OTg4IDEwLjQ5OTJWNy4zMjg4NUwxMS42OTY4IDUuOTU4NzJDMTEuOTUwNyA1Ljg0OTk1IDEyLjA2ODIgNS41NTYwMSAxMS45NTk1IDUuMzAyMTlDMTEuODUwNyA1LjA0ODM4IDExLjU1NjcgNC45MzA4IDExLjMwMjkgNS4wMzk1OEw3Ljk5OTg4IDYuNDU1MTdMNC42OTY4NCA1LjAzOTU4Wk05LjA3Njk0IDEuMzc3N0M4LjM4MzczIDEuMTExMDggNy42MTYyNyAxLjExMTA4IDYuOTIzMDYgMS4zNzc3TDEuOTYxNTMgMy4yODU5OEMxLjM4MjI0IDMuNTA4NzggMSA0LjA2NTM0IDEgNC42ODZWMTEuMzEyNEMxIDExLjkzMzEgMS4zODIyNCAxMi40ODk2IDEuOTYxNTMgMTIuNzEyNEw2LjkyMzA2IDE0LjYyMDdDNy42MTYyNyAxNC44ODczIDguMzgzNzMgMTQuODg3MyA5LjA3Njk0IDE0LjYyMDdMMTQuMDM4NSAxMi43MTI0QzE0LjYxNzggMTIuNDg5NiAxNSAxMS45MzMxIDE1IDExLjMxMjRWNC42ODZDMTUgNC4wNjUzNCAxNC42MTc4IDMuNTA4NzggMTQuMDM4NSAzLjI4NTk4TDkuMDc2OTQgMS4zNzc3Wk03LjI4MjA0IDIuMzExMDRDNy43NDQxOCAyLjEzMzMgOC4yNTU4MiAyLjEzMzMgOC43MTc5NiAyLjMxMTA0TDEzLjY3OTUgNC4yMTkzMkMxMy44NzI2IDQuMjkzNTkgMTQgNC40NzkxMSAxNCA0LjY4NlYxMS4zMTI0QzE0IDExLjUxOTMgMTMuODcyNiAxMS43MDQ4IDEzLjY3OTUgMTEuNzc5MUw4LjcxNzk2IDEzLjY4NzRDOC4yNTU4MiAxMy44NjUxIDcuNzQ0MTggMTMuODY1MSA3LjI4MjA0IDEzLjY4NzRMMi4zMjA1MSAxMS43NzkxQzIuMTI3NDEgMTEuNzA0OCAyIDExLjUxOTMgMiAxMS4zMTI0VjQuNjg2QzIgNC40NzkxMSAyLjEyNzQxIDQuMjkzNTkgMi4zMjA1MSA0LjIxOTMyTDcuMjgyMDQgMi4zMTEwNFoiIGZpbGw9IiNDOEM2QzQiLz48L3N2Zz4=", UseStructuredContent = true)]
  [Description("Gets detailed metadata for a single module (app) by its identifier (a GUID such as " +
    "'5c702935-f674-4d2e-bfef-a584912ada04' — module names are not accepted). At the default " +
    "detailLevel 'standard' it returns core metadata, the resolved direct dependencies, counts of " +
    "objects and direct dependencies, and whether the module carries AL source or only symbol " +
    "metadata (sourceProvenance); detailLevel 'full' adds every remaining app.json " +
    "(or NavxManifest.xml) property. Use list_modules first to discover module identifiers, then use " +
    "this tool to drill into a specific module.")]
  public Task<Result<GetModuleMcpData.ModuleDetail>> GetModuleAsync(
    GetModuleMcpData.Request request, CancellationToken ct)
    => Result.wrap(GetModuleMcpData.GetModuleAsync(symbols, request, ct));
  }
