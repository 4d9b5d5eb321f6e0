using System;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;
using Vallavan.Services.ModelContextProtocol.Resources;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Reads an MCP resource by URI, as the equivalent of a resource read for
/// clients that do not support MCP resources natively.
/// </summary>
[McpServerToolType]
public sealed partial class ReadResourceTool(
    IServiceProvider serviceProvider,
    Lazy<FSharpList<Tuple<Regex, string, string, Type, MethodInfo, FSharpList<string>>>> resourceRoutes,
    Lazy<FSharpOption<McpTelemetrySession>> telemetrySession
) {
    IServiceProvider serviceProvider = serviceProvider;
    Lazy<FSharpList<Tuple<Regex, string, string, Type, MethodInfo, FSharpList<string>>>> resourceRoutes = resourceRoutes;
    Lazy<FSharpOption<McpTelemetrySession>> telemetrySession = telemetrySession;

    [McpServerTool(
        Name = "read_resource",
        Destructive = false,
        Idempotent = true,
        OpenWorld = false,
        ReadOnly = true,
        UseStructuredContent = true,
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMi41IDJDMS42NzE1NyAyIDEgMi42NzE1NyAxIDMuNVYxMi41QzEgMTMuMzI4NCAxLjY3MTU3IDE0IDIuNSAxNEg2QzYuODE3OCAxNCA3LjU0Mzg5IDEzLjYwNzMgOCAxMy4wMDAyQzguNDU2MTIgMTMuNjA3MyA5LjE4MjIgMTQgMTAgMTRIMTMuNUMxNC4zMjg0IDE0IDE1IDEzLjMyODQgMTUgMTIuNVYzLjVDMTUgMi42NzE1NyAxNC4zMjg0IDIgMTMuNSAySDEwQzkuMTgyMiAyIDguNDU2MTIgMi4zOTI2NyA4IDIuOTk5NzZDNy41NDM4OSAyLjM5MjY3IDYuODE3OCAyIDYgMkgyLjVaTTcuNSA0LjVWMTEuNUM3LjUgMTIuMzI4NCA2LjgyODQzIDEzIDYgMTNIMi41QzIuMjIzODYgMTMgMiAxMi43NzYxIDIgMTIuNVYzLjVDMiAzLjIyMzg2IDIuMjIzODYgMyAyLjUgM0g2QzYuODI4NDMgMyA3LjUgMy42NzE1NyA3LjUgNC41Wk04LjUgMTEuNVY0LjVDOC41IDMuNjcxNTcgOS4xNzE1NyAzIDEwIDNIMTMuNUMxMy43NzYxIDMgMTQgMy4yMjM4NiAxNCAzLjVWMTIuNUMxNCAxMi43NzYxIDEzLjc3NjEgMTMgMTMuNSAxM0gxMEM5LjE3MTU3IDEzIDguNSAxMi4zMjg0IDguNSAxMS41WiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==")]
    [Description("Reads the full content of an MCP resource identified by its URI. Use list_resources first to discover available resource URIs and their descriptions. Key resources: mcp://vocabulary (RDF node/edge types, runtime dispatch nodes, tool-input enums with Mermaid examples), mcp://tools/guide (complete tool usage guide, parameter shapes, end-to-end recipes, RDF/Turtle reference), mcp://server/information (server identity, version, git SHA), mcp://workspace/diagnostics/summary (workspace health counts and flags), mcp://workspace/diagnostics/detail/{section} (detailed parse errors, unresolved modules, nested projects), mcp://license/status (which tools/features are enabled under the current license). Some AI clients do not support MCP resources natively — use this tool as the equivalent of a resource read.")]
    public async Task<Result<ReadResourceMcpData.ReadResourceResult>> ReadResourceAsync(ReadResourceMcpData.Request request, CancellationToken ct) {
        ct.ThrowIfCancellationRequested();

        var uri = request.uri;

        // Resolved lazily on first call; when no telemetry session exists, reads proceed without
        // recording.
        var tm = telemetrySession.Value;

        if (tm is not null) {
            // The URI is recorded before the read, so failed, timed-out and not-found reads are
            // counted too.
            tm.Value.RecordResource(uri);
        }

        // When no IMcpResource is registered, every URI falls through to the not-found result
        // below.
        var resource = serviceProvider.GetService<IMcpResource>();

        if (resource is not null) {
            // Links the caller's token so either caller cancellation or the read timeout ends the
            // read.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
            cts.CancelAfter(ResourceReadTimeout);

            try {
                return new(ReadResourceMcpData.Response.Contents((await resource.ReadAsync(uri, cts.Token)).Contents()));
            }
            catch (OperationCanceledException) when (!ct.IsCancellationRequested) {
                return McpError.InternalError(McpError.TimeoutInternalMessage).ToResult<ReadResourceMcpData.ReadResourceResult>();
            }
            catch (MethodNotAllowedException) {
                return McpError.MethodNotAllowed().ToResult<ReadResourceMcpData.ReadResourceResult>();
            }
        }

        // Also reached when no resource handler is available, so the client sees the URI it asked
        // for.
        return McpError
            .ResourceNotFound(uri)
            .ToResult<ReadResourceMcpData.ReadResourceResult>();
    }
}
