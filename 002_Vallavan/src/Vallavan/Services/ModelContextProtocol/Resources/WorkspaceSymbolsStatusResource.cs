/*
 * Builds the JSON answer for the workspace symbol-status resource from the workspace provider's
 * current availability and its latest reload. The resource class turns availability into a
 * readiness value, a readable message and an optional error. It adds a note to the message when
 * the latest reload's state has union tag 0, and it attaches the reload's id and state. The record
 * holds those four values and fixes their JSON names and order for the serializer.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Resources;

/// <summary>Current workspace symbol-index status.</summary>
[Serializable]
[McpServerResourceType]
public sealed class WorkspaceSymbolsStatusResource
{
    /// <summary>
    /// Assigned in the constructor. Each request reads Availability and LatestReload from it again,
    /// so the answer reflects the provider's state at the time of the call.
    /// </summary>
    internal IMcpWorkspaceProvider workspaceProvider = null!;

    public WorkspaceSymbolsStatusResource(IMcpWorkspaceProvider workspaceProvider)
    {
        this.workspaceProvider = workspaceProvider;
    }

    [McpServerResource(
        UriTemplate = "mcp://workspace/symbols/status",
        Name = "workspace_symbols_status",
        Title = "Workspace Symbols Status",
        MimeType = "application/json")]
    [Description("Symbol index status: 'active' when the workspace is fully indexed and ready for " +
        "queries; 'loading' while .al files are being parsed, at startup and during a reload_workspace " +
        "reload; 'failed' if the load errored. 'reload' reports the most recent reload_workspace " +
        "reload: its reloadId and state. Poll this before calling tools that depend on symbols. " +
        "The status values are the readiness set shared with mcp://workspace/codegraph/status.")]
    public string GetWorkspaceSymbolsStatus()
    {
        // Loading puts the percent in the message only when one is present: message "parsing" with
        // 40 gives "(parsing, 40%)". Failed uses a fixed message and carries the provider's error
        // text in the error field. Any other availability falls through to Active with no error.
        var (status, progress, error) = workspaceProvider.Availability switch
        {
            WorkspaceAvailability.Loading { progressPercent: var percent, message: var message } =>
                (ReadinessStatus.Loading,
                 percent is { } p
                     ? $"The workspace is being parsed and indexed ({message}, {(int)p.Value}%). Tools that need symbols are temporarily unavailable — please retry in a few seconds."
                     : $"The workspace is being parsed and indexed ({message}). Tools that need symbols are temporarily unavailable — please retry in a few seconds.",
                 (FSharpOption<string>?)null),
            WorkspaceAvailability.Failed { error: var msg } =>
                (ReadinessStatus.Failed,
                 "The initial workspace load failed. Call 'reload_workspace' to retry.",
                 FSharpOption<string>.Some(msg)),
            _ =>
                (ReadinessStatus.Active,
                 "The workspace symbol index is loaded and ready for queries.",
                 (FSharpOption<string>?)null),
        };

        var reload = workspaceProvider.LatestReload;
        // Volatile.Read takes the state as currently published, since another thread may replace
        // it. A state whose union tag is 0 adds a note with the reload id to the end of the
        // message.
        if (reload is not null && Volatile.Read(ref reload.Value.state).Tag == 0)
            progress = $"{progress} Reload {reload.Value.id} starts once the code graph build running now has finished.";

        // With no reload yet, no reload field is given. Otherwise the id and the state mapped by
        // ofReload are reported, and only a Failed state also carries its error text.
        FSharpOption<WorkspaceReloadInfo>? reloadInfo = reload is null
            ? null
            : Volatile.Read(ref reload.Value.state) switch
            {
                WorkspaceReloadState.Failed f => FSharpOption<WorkspaceReloadInfo>.Some(
                    new WorkspaceReloadInfo(reload.Value.id, ReloadStateModule.ofReload(f), FSharpOption<string>.Some(f.error))),
                var state => FSharpOption<WorkspaceReloadInfo>.Some(
                    new WorkspaceReloadInfo(reload.Value.id, ReloadStateModule.ofReload(state), null))
            };

        // The JSON follows the JsonPropertyName and JsonPropertyOrder attributes on the record
        // below.
        return ResourceSerializer.toJson(new WorkspaceSymbolsStatusInfo(status, progress, error, reloadInfo));
    }
}

/// <summary>Symbol index status.</summary>
[Serializable]
[Description("Current workspace symbol-index status.")]
public sealed record WorkspaceSymbolsStatusInfo
{
    /// <summary>
    /// These back the serialized properties. The constructor stores its arguments as given, without
    /// checking them.
    /// </summary>
    internal ReadinessStatus readinessStatus;
    internal string messageText;
    internal FSharpOption<string>? errorDetail;
    internal FSharpOption<WorkspaceReloadInfo>? reloadInfo;

    public WorkspaceSymbolsStatusInfo(
        ReadinessStatus status,
        string message,
        FSharpOption<string>? error,
        FSharpOption<WorkspaceReloadInfo>? reload)
    {
        readinessStatus = status;
        messageText = message;
        errorDetail = error;
        reloadInfo = reload;
    }

    [Description("Readiness of the symbol index: 'active', 'loading', or 'failed'. The same value set as mcp://workspace/codegraph/status and reload_workspace's graphStatus.")]
    [System.Text.Json.Serialization.JsonPropertyOrder(0), System.Text.Json.Serialization.JsonPropertyName("status")]
    public ReadinessStatus Status => readinessStatus;

    [Description("Human-readable description of the current state.")]
    [System.Text.Json.Serialization.JsonPropertyOrder(1), System.Text.Json.Serialization.JsonPropertyName("message")]
    public string Message => messageText;

    [Description("Error detail. Present only when status is 'failed'.")]
    [System.Text.Json.Serialization.JsonPropertyOrder(2), System.Text.Json.Serialization.JsonPropertyName("error")]
    public FSharpOption<string>? Error => errorDetail;

    [Description("The most recent reload_workspace reload, until the next one is asked for. Absent before the first.")]
    [System.Text.Json.Serialization.JsonPropertyOrder(3), System.Text.Json.Serialization.JsonPropertyName("reload")]
    public FSharpOption<WorkspaceReloadInfo>? Reload => reloadInfo;
}
