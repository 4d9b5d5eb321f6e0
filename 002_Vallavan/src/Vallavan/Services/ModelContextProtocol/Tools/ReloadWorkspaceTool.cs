/*
 * Exposes reload_workspace as an MCP tool and reports a reload's progress to the caller. The tool
 * method passes this instance, with the request context and the request, to the reload workflow.
 * reportProgress polls a reload's state until the reload completes or the stop token fires, and it
 * sends a notification only when the percentage rises.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// reload_workspace: starts (or joins) a reload of the workspace, or waits for the reload a
/// reloadId names, holding the call at most McpHold.Default; progress goes to the caller's
/// progressToken.
/// </summary>
[McpServerToolType]
public sealed class ReloadWorkspaceTool
{
    internal readonly IMcpWorkspaceProvider workspaceProvider;
    internal readonly IMcpCodeGraphProvider codeGraphProvider;
    internal readonly Serilog.ILogger logger;
    internal readonly McpHold hold;

    public ReloadWorkspaceTool(IMcpWorkspaceProvider workspaceProvider, IMcpCodeGraphProvider codeGraphProvider, Serilog.ILogger logger)
    {
        this.workspaceProvider = workspaceProvider;
        this.codeGraphProvider = codeGraphProvider;
        this.logger = logger;
        // The hold is always McpHold.Default; the constructor accepts no other value.
        this.hold = McpHold.Default;
    }

    [McpServerTool(Name = McpToolConstants.ReloadWorkspace,
                   Title = "Reload Workspace",
                   Destructive = false,
                   Idempotent = false,
                   OpenWorld = false,
                   ReadOnly = false,
                   UseStructuredContent = true)]
    [Description("Re-reads the workspace from disk after files were saved and answers the new statistics (objects, modules, namespaces, compilation errors, objects per kind) with a 'diff' against the workspace served before, and the code graph's readiness ('graphStatus'). A reload still running after 20 s answers state 'running' with its 'reloadId': poll mcp://workspace/symbols/status, or call again with that 'reloadId' to wait for its result. See mcp://tools/guide/reload_workspace.")]
    public Task<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>> ReloadWorkspaceAsync(
        RequestContext<CallToolRequestParams> context, ReloadWorkspaceMcpData.Request request, CancellationToken ct) =>
        global::Telemetry.ReloadWorkflows.runAsync(this, context, request, ct);

    /// <summary>
    /// 0% at the start (or where a joined reload stands), then each rise of the index build's
    /// estimate with its phase as the message, until stopped.
    /// </summary>
    internal async Task<Unit> reportProgress(McpServer server, ProgressToken token, WorkspaceReload reload, CancellationToken stop)
    {
        // Starting below zero makes the first poll always send, even at 0%.
        double last = -1.0;
        // The loop also ends when the reload completes, without sending a final notification.
        while (!stop.IsCancellationRequested && !reload.Completion.IsCompleted)
        {
            WorkspaceReloadState state = reload.State;
            // A queued reload, or a running one without an estimate, counts as 0%.
            double percent = state is WorkspaceReloadState.Running running && running.percent != null ? running.percent.Value : 0.0;
            // Only a strict rise is sent: polls of 0, 0, 12.5, 12.5 and 40 send 0, 12.5 and 40,
            // and a falling estimate is never sent.
            if (percent > last)
            {
                last = percent;
                string phase = state is WorkspaceReloadState.Running r ? r.phase : "workspace reload queued";
                await ReloadNotifications.sendBestEffort(logger, server, token, percent, phase, stop);
            }
            // Polls every 250 ms; when stop cancels the delay, the loop ends instead of throwing.
            try { await Task.Delay(250, stop); }
            catch (OperationCanceledException) { break; }
        }
        // null is the F# unit value.
        return null;
    }
}
