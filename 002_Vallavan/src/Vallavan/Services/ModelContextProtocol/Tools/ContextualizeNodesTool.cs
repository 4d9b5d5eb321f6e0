using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using ContextualizeNodesMcpData;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Serilog;
using Vallavan.Formats.StaFormat;
using Vallavan.Index.Domain;
using Vallavan.Index.Mcp;
using Vallavan.Index.Symbol;
using Vallavan.Semantics.Analysis;
using Vallavan.Services.ModelContextProtocol.Data;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>
    /// Exposes the contextualize_nodes tool; it only reads the graph provider's index and graph, so
    /// the attributes mark it read-only, idempotent and closed-world.
    /// </summary>
    [McpServerToolType]
    public sealed class ContextualizeNodesTool
    {
        /// <summary>
        /// Supplies the workspace index, the node ID decoder and the root used as the base of
        /// result URIs; it must be set before the tool is called.
        /// </summary>
        internal McpGraphServiceProvider graphProvider;

        [McpServerTool(Name = "contextualize_nodes", UseStructuredContent = true
        , ReadOnly = true, Destructive = false, Idempotent = true, OpenWorld = false
        , IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNS41IDVDNS41IDUuNDE0MjEgNS4xNjQyMSA1Ljc1IDQuNzUgNS43NUM0LjMzNTc5IDUuNzUgNCA1LjQxNDIxIDQgNUM0IDQuNTg1NzkgNC4zMzU3OSA0LjI1IDQuNzUgNC4yNUM1LjE2NDIxIDQuMjUgNS41IDQuNTg1NzkgNS41IDVaTTUuNSA4QzUuNSA4LjQxNDIxIDUuMTY0MjEgOC43NSA0Ljc1IDguNzVDNC4zMzU3OSA4Ljc1IDQgOC40MTQyMSA0IDhDNCA3LjU4NTc5IDQuMzM1NzkgNy4yNSA0Ljc1IDcuMjVDNS4xNjQyMSA3LjI1IDUuNSA3LjU4NTc5IDUuNSA4Wk00Ljc1IDExLjc1QzUuMTY0MjEgMTEuNzUgNS41IDExLjQxNDIgNS41IDExQzUuNSAxMC41ODU4IDUuMTY0MjEgMTAuMjUgNC43NSAxMC4yNUM0LjMzNTc5IDEwLjI1IDQgMTAuNTg1OCA0IDExQzQgMTEuNDE0MiA0LjMzNTc5IDExLjc1IDQuNzUgMTEuNzVaTTYuNSA1QzYuNSA0LjcyMzg2IDYuNzIzODYgNC41IDcgNC41SDExLjVDMTEuNzc2MSA0LjUgMTIgNC43MjM4NiAxMiA1QzEyIDUuMjc2MTQgMTEuNzc2MSA1LjUgMTEuNSA1LjVIN0M2LjcyMzg2IDUuNSA2LjUgNS4yNzYxNCA2LjUgNVpNNyA3LjVDNi43MjM4NiA3LjUgNi41IDcuNzIzODYgNi41IDhDNi41IDguMjc2MTQgNi43MjM4NiA4LjUgNyA4LjVIMTEuNUMxMS43NzYxIDguNSAxMiA4LjI3NjE0IDEyIDhDMTIgNy43MjM4NiAxMS43NzYxIDcuNSAxMS41IDcuNUg3Wk02LjUgMTFDNi41IDEwLjcyMzkgNi43MjM4NiAxMC41IDcgMTAuNUgxMS41QzExLjc3NjEgMTAuNSAxMiAxMC43MjM5IDEyIDExQzEyIDExLjI3NjEgMTEuNzc2MSAxMS41IDExLjUgMTEuNUg3QzYuNzIzODYgMTEuNSA2LjUgMTEuMjc2MSA2LjUgMTFaTTQuNSAyQzMuMTE5MjkgMiAyIDMuMTE5MjkgMiA0LjVWMTEuNUMyIDEyLjg4MDcgMy4xMTkyOSAxNCA0LjUgMTRIMTEuNUMxMi44ODA3IDE0IDE0IDEyLjg4MDcgMTQgMTEuNVY0LjVDMTQgMy4xMTkyOSAxMi44ODA3IDIgMTEuNSAySDQuNVpNMyA0LjVDMyAzLjY3MTU3IDMuNjcxNTcgMyA0LjUgM0gxMS41QzEyLjMyODQgMyAxMyAzLjY3MTU3IDEzIDQuNVYxMS41QzEzIDEyLjMyODQgMTIuMzI4NCAxMyAxMS41IDEzSDQuNUMzLjY3MTU3IDEzIDMgMTIuMzI4NCAzIDExLjVWNC41WiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==")]
        [System.ComponentModel.Description(
"Returns AST context (type, name, containment hierarchy: module, object, syntax node) for a set of CodeGraph node IDs — resolves opaque node IDs from the flow and insight tools into meaningful context. An ID naming no node carries 'tool:unresolved true' in the returned graph beside the ones that resolved; the call fails only when none resolved. See mcp://vocabulary#graph-schemas for the graph schema. Result: RDF triples; 'format' selects 'turtle' (default) or 'json-ld'. Requires: workspace symbol index + procedural code graph.")]
        public Task<Result<RdfOutput>> ContextualizeNodesAsync(Request request, System.Threading.CancellationToken ct) => Task.Run(() =>
        {
            // Logs the whole request as a structured object, including every node ID sent.
            Log.ForContext<ContextualizeNodesTool>().Information("Contextualize {@Request}", request);
            // Decoding comes first so a malformed ID list fails before any index lookup; only the
            // decoded IDs in Item1 go to the context lookup, while the whole decoded value reaches
            // the renderer.
            return Helpers.decodeNodeIds(graphProvider, request.fvf)
                .Bind(resolved => getContext(graphProvider.wss, resolved.Item1)
                  .Map(context => renderRdf(resolved, context, request.fvh, graphProvider.root + "#"), ct));
        }, ct);

        // AST context for the resolved node IDs; Error when none of the IDs names a node.
        private static FSharpResult<GraphContextResult<uint, UriNode>, Error> getContext(WssIndex wss, FSharpSet<uint> ids)
        {
            // Unknown IDs simply produce no node here, so a request that names no node at all
            // yields an empty context.
            GraphContextResult<uint, UriNode> context = McpTools.getAstContext(wss, ids);
            // Only an empty context becomes NotFound, carrying the requested IDs serialized as
            // JSON; a partial match still succeeds.
            return context.Nodes.Any()
              ? FSharpResult<GraphContextResult<uint, UriNode>, Error>.NewResult(context)
              : FSharpResult<GraphContextResult<uint, UriNode>, Error>.NewError(new Error.NotFound.CQRSTuple2("Node", JsonSerializer.Serialize(ids)));
        }
    }
}
