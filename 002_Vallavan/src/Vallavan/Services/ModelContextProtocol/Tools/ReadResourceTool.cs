/*
 * Resolves a URI against an ordered list of resource routes and runs the first matching resource
 * method by reflection. Arguments are bound from the route regex's named groups, or are the
 * caller-linked token or the service provider. The call runs under a 20-second timeout, and its
 * result becomes text. Not-found answers, timeouts and thrown errors come back as failure results,
 * and each matched read is recorded in optional telemetry under its route's template.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Data;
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
    /// <summary>
    /// Both Lazy values are read only when needed: the routes on the first loop, and the telemetry
    /// session inside record.
    /// </summary>
    IServiceProvider serviceProvider = serviceProvider;
    Lazy<FSharpList<Tuple<Regex, string, string, Type, MethodInfo, FSharpList<string>>>> resourceRoutes = resourceRoutes;
    Lazy<FSharpOption<McpTelemetrySession>> telemetrySession = telemetrySession;

    /// <summary>How long one read may take: the tool guide's "at most 20 s per call".</summary>
    internal static readonly TimeSpan ResourceReadTimeout = TimeSpan.FromSeconds(20);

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
        // Taken before route matching, so the recorded duration covers matching, invocation and
        // any timeout wait.
        var started = Stopwatch.GetTimestamp();

        // The linked source cancels when the caller cancels or after ResourceReadTimeout,
        // whichever comes first; the catch below tells the two apart.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        cts.CancelAfter(ResourceReadTimeout);

        // The first route whose URI template matches the URI serves it; its template variables
        // bind by name to the resource method's parameters.
        foreach (var route in resourceRoutes.Value) {
            // A null URI is matched as the empty string.
            var match = route.Item1.Match(uri ?? "");
            if (!match.Success)
                continue;
            var method = route.Item5;
            // Each parameter is filled by type or by name. A name with no regex group gets an
            // empty string. For example, a group named section that captured parse%20errors binds
            // "parse errors" to a parameter named section.
            var args = Array.ConvertAll(method.GetParameters(), p =>
                p.ParameterType == typeof(CancellationToken) ? cts.Token
                : p.ParameterType == typeof(IServiceProvider) ? serviceProvider
                : (object)Uri.UnescapeDataString(match.Groups[p.Name!].Value));
            // Static methods get a null target; otherwise the route's owner type is taken from the
            // container or constructed with its dependencies injected.
            var owner = method.IsStatic ? null : ActivatorUtilities.GetServiceOrCreateInstance(serviceProvider, route.Item4);
            object value;
            try {
                // Task.Run plus WaitAsync lets the read give up at the deadline even when the
                // method itself ignores the token; a Task<string> result is awaited under the same
                // deadline.
                value = await Task.Run(() => method.Invoke(owner, args), cts.Token).WaitAsync(cts.Token);
                if (value is Task<string> pending)
                    value = await pending.WaitAsync(cts.Token);
            }
            catch (OperationCanceledException) when (!ct.IsCancellationRequested) {
                // Reached only on the timeout: the filter lets a cancellation by the caller
                // propagate instead of turning it into a failure result.
                record(route.Item2, true);
                return McpErrorModule.failureWith<ReadResourceMcpData.ReadResourceResult>(
                    "Reading '" + uri + "' took longer than " + ResourceReadTimeout.TotalSeconds + " s.", McpError.UnknownError);
            }
            catch (TargetInvocationException ex) when (ex.InnerException is not OperationCanceledException) {
                // Invoke wraps exceptions thrown by the method, so the inner exception is
                // reported; wrapped cancellations fall outside this filter and propagate.
                record(route.Item2, true);
                return McpErrorModule.ofException<ReadResourceMcpData.ReadResourceResult>(ex.InnerException ?? ex);
            }
            // A null result becomes empty text; non-string results use their ToString.
            var text = value as string ?? value?.ToString() ?? "";
            // A resource that finds nothing at the URI answers the not_found envelope: the read is
            // the same failure as a URI no resource matches.
            var notFound = ResourceNotFound.tryMessage(text);
            // A not-found answer is counted as an error in telemetry before the failure is
            // returned.
            record(route.Item2, notFound != null);
            if (notFound != null)
                return McpErrorModule.failureWith<ReadResourceMcpData.ReadResourceResult>(notFound.Value, McpError.InvalidRequest);
            // The MIME type comes from the method's resource attribute, defaulting to text/plain.
            var mimeType = method.GetCustomAttribute<McpServerResourceAttribute>()?.MimeType ?? "text/plain";
            return Result<ReadResourceMcpData.ReadResourceResult>.NewSuccess(
                new ReadResourceMcpData.ReadResourceResult(uri, mimeType, text));
        }

        // Reached only when no route matches; nothing is recorded because there is no template to
        // count under.
        return McpErrorModule.failureWith<ReadResourceMcpData.ReadResourceResult>(
            "No resource matches '" + uri + "'. Call list_resources for the available URIs and URI templates.",
            McpError.InvalidRequest);

        // The template, not the URI, is recorded, so reads of one templated resource count together.
        void record(string template, bool isError) {
            // A missing telemetry session is an F# None, which is null here, so recording is
            // skipped.
            var tm = telemetrySession.Value;
            if (tm is not null)
                tm.Value.RecordResource(template, isError, Stopwatch.GetElapsedTime(started).TotalMilliseconds);
        }
    }
}
