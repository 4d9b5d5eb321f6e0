using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Implements the <c>get_module_graph</c> MCP tool, which returns the workspace-wide module (app) dependency
/// graph as RDF triples. Dependency edges run from each module to the modules it references, including edges
/// to referenced modules that are not loaded in the workspace; those targets are marked as unresolved and carry
/// no further metadata.
/// </summary>
[McpServerToolType]
public sealed class GetModuleGraphTool
  {
  /// <summary>
  /// Gets the shared workspace symbol index, which owns the loaded modules and their resolved dependency graph.
  /// </summary>
  internal WorkspaceSymbolIndex symbols = default!;

  /// <summary>
  /// Returns the workspace's module dependency graph as RDF triples in the serialization the caller names.
  /// </summary>
  [McpServerTool(Name = "get_module_graph", OpenWorld = false, Idempotent = true, Destructive = false, ReadOnly = true, IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNOCAxQzYuNjE5MjkgMSA1LjUgMi4xMTkyOSA1LjUgMy41QzUuNSA0LjcwOTMgNi4zNTg2MyA1LjcxODA2IDcuNDk5NSA1Ljk0OTg5VjYuOTk5OTRINS4zNjY4NEM0LjYxMjA5IDYuOTk5OTQgNC4wMDAyNCA3LjYxMTc4IDQuMDAwMjQgOC4zNjY1M1YxMC4wNUMyLjg1OSAxMC4yODE1IDIgMTEuMjkwNCAyIDEyLjVDMiAxMy44ODA3IDMuMTE5MjkgMTUgNC41IDE1QzUuODgwNzEgMTUgNyAxMy44ODA3IDcgMTIuNUM3IDExLjI5MDYgNi4xNDEyNCAxMC4yODE4IDUuMDAwMjQgMTAuMDUwMVY4LjM2NjUzQzUuMDAwMjQgOC4xNjQwNyA1LjE2NDM3IDcuOTk5OTQgNS4zNjY4NCA3Ljk5OTk0SDEwLjYzMzdDMTAuODM2MSA3Ljk5OTk0IDExLjAwMDIgOC4xNjQwNyAxMS4wMDAyIDguMzY2NTNWMTAuMDVDOS44NTkgMTAuMjgxNSA5IDExLjI5MDQgOSAxMi41QzkgMTMuODgwNyAxMC4xMTkzIDE1IDExLjUgMTVDMTIuODgwNyAxNSAxNCAxMy44ODA3IDE0IDEyLjVDMTQgMTEuMjkwNiAxMy4xNDEyIDEwLjI4MTggMTIuMDAwMiAxMC4wNTAxVjguMzY2NTNDMTIuMDAwMiA3LjYxMTc4IDExLjM4ODQgNi45OTk5NCAxMC42MzM3IDYuOTk5OTRIOC40OTk1VjUuOTUwMDlDOS42NDA4NyA1LjcxODY1IDEwLjUgNC43MDk2NiAxMC41IDMuNUMxMC41IDIuMTE5MjkgOS4zODA3MSAxIDggMVpNNi41IDMuNUM2LjUgMi42NzE1NyA3LjE3MTU3IDIgOCAyQzguODI4NDMgMiA5LjUgMi42NzE1NyA5LjUgMy41QzkuNSA0LjMyODQzIDguODI4NDMgNSA4IDVDNy4xNzE1NyA1IDYuNSA0LjMyODQzIDYuNSAzLjVaTTMgMTIuNUMzIDExLjY3MTYgMy42NzE1NyAxMSA0LjUgMTFDNS4zMjg0MyAxMSA2IDExLjY3MTYgNiAxMi41QzYgMTMuMzI4NCA1LjMyODQzIDE0IDQuNSAxNEMzLjY3MTU3IDE0IDMgMTMuMzI4NCAzIDEyLjVaTTExLjUgMTFDMTIuMzI4NCAxMSAxMyAxMS42NzE2IDEzIDEyLjVDMTMgMTMuMzI4NCAxMi4zMjg0IDE0IDExLjUgMTRDMTAuNjcxNiAxNCAxMCAxMy4zMjg0IDEwIDEyLjVDMTAgMTEuNjcxNiAxMC42NzE2IDExIDExLjUgMTFaIiBmaWxsPSIjQzhDNkM0Ii8+PC9zdmc+", UseStructuredContent = true)]
  [Description("Returns the module (app) dependency graph (mcp://vocabulary#glossary-module-dependency-graph). " +
    "Module nodes are identified by their own 'mod:<guid>' IRI, not by a CodeGraph node id, and cannot " +
    "be passed to contextualize_nodes or node_ids_to_prism_paths. They carry id, name, publisher, and " +
    "version; dependency edges use the :dependency property. A dependency on a module that is not " +
    "loaded in the workspace is still emitted as an edge, and its target carries 'tool:unresolved true' " +
    "with no further metadata. The whole graph comes back in one call: it is never paged, and its size " +
    "is proportional to modules plus dependency edges, so call level 'metrics' first to learn both " +
    "counts at a fixed cost. See mcp://vocabulary#graph-schemas for the graph schema. " +
    "Result: RDF triples; 'format' selects 'turtle' (default) or 'json-ld'.")]
  public Task<Result<RdfOutput>> GetModuleGraphAsync(
    GetModuleGraphMcpData.Request request, CancellationToken ct)
    => Result.wrap(GetModuleGraphMcpData.GetModuleGraphAsync(symbols, request, ct));

  public GetModuleGraphTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;
}
