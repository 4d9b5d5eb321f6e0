using System.Globalization;
using System.Threading;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Resources;
using Vallavan.Services.ModelContextProtocol.Tools;
using ReloadReply = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>;

namespace Analysis;

/// <summary>
/// Maps every outcome "reload_workspace" can put on its wire to the tool's result: a completed
/// reload, one still running after the hold, a reloadId this server cannot report, and a refusal.
/// </summary>
internal static class ReloadResponseFactory
{
    private const string SymbolsStatusResource = "mcp://workspace/symbols/status";
    private const string CodeGraphStatusResource = "mcp://workspace/codegraph/status";

    /// <summary>
    /// A finished reload: on success its workspace figures, the difference to the previous
    /// workspace when there was one, and the code graph's readiness; on failure the reason,
    /// naming the reload when the caller asked for a specific one.
    /// </summary>
    internal static ReloadReply BuildReloadResult(ReloadWorkspaceTool tool, ReloadWorkspaceMcpData.Request request, int reloadId, FSharpResult<ReloadSummary, string> outcome)
    {
        // The error branch returns before anything reads ResultValue, which only holds a value on
        // success.
        if (outcome.IsError)
        {
            string error = outcome.ErrorValue;
            FSharpOption<int> requestedId = request.ReloadId;
            // Without a requested reloadId the failure belongs to a reload this call started
            // itself, so retrying the same call offers nothing and retry is false.
            if (requestedId == null)
            {
                return McpErrorModule.failureDetailed<ReloadWorkspaceMcpData.ReloadResult>(
                    new McpErrorModule.Retry(false, null, null),
                    FSharpOption<string>.Some(error),
                    McpError.UnknownError);
            }

            // Invariant culture keeps the ids in the message free of locale digit grouping, so
            // clients can read the number back out.
            string message = string.Create(CultureInfo.InvariantCulture,
                $"Reload {requestedId.Value} failed: {error} | Hint: address the cause, then call reload_workspace without reloadId to start a new reload.");
            // With a requested id the failure is of an earlier reload; retry points at the symbols
            // status resource and the hint says to start a new reload.
            return McpErrorModule.failureDetailed<ReloadWorkspaceMcpData.ReloadResult>(
                new McpErrorModule.Retry(true, null, FSharpOption<string>.Some(SymbolsStatusResource)),
                FSharpOption<string>.Some(message),
                McpError.UnknownError);
        }

        ReloadSummary summary = outcome.ResultValue;
        // Availability is read once, so the next resource, the message and the readiness status
        // all describe the same state.
        CodeGraphAvailability availability = tool.codeGraphProvider.Availability;

        FSharpOption<string> nextResource = null;
        FSharpOption<int> retryAfterSeconds = null;
        // Only a loading code graph has a progress figure to turn into retryAfterSeconds; other
        // not-ready states point at the status resource with no wait time.
        if (availability is CodeGraphAvailability.Loading loading)
        {
            nextResource = FSharpOption<string>.Some(CodeGraphStatusResource);
            retryAfterSeconds = FSharpOption<int>.Some(McpErrorModule.loadingRetryAfterSeconds(loading.progressPercent));
        }
        else if (!availability.IsActive)
        {
            nextResource = FSharpOption<string>.Some(CodeGraphStatusResource);
        }

        // The code graph message is omitted exactly when the graph is ready, so its presence
        // signals something still to wait for.
        FSharpOption<string> codeGraphMessage = availability.IsActive
            ? null
            : FSharpOption<string>.Some(CodeGraphStatusMessage.ofAvailability(availability));

        WorkspaceMetrics metrics = summary.currentMetrics;
        // A first reload has no previous metrics, so diff stays None rather than comparing against
        // zeros.
        FSharpOption<ReloadWorkspaceMcpData.DiffMetrics> diff = summary.previousMetrics == null
            ? null
            : FSharpOption<ReloadWorkspaceMcpData.DiffMetrics>.Some(ReloadWorkspaceMcpData.computeDiff(summary.previousMetrics.Value, metrics));

        return ReloadReply.NewSuccess(new ReloadWorkspaceMcpData.ReloadResult(
            reloadId,
            McpData.ReloadState.Completed,
            FSharpOption<int>.Some(metrics.objectCount),
            FSharpOption<int>.Some(metrics.moduleCount),
            FSharpOption<int>.Some(metrics.namespaceCount),
            FSharpOption<int>.Some(metrics.compilationErrorCount),
            FSharpOption<int>.Some(metrics.compilationFileCount),
            FSharpOption<Microsoft.FSharp.Collections.FSharpList<ReloadWorkspaceMcpData.ObjectKindCount>>.Some(ReloadWorkspaceMcpData.toObjectKindCounts(metrics.objectsByKindMap)),
            diff,
            McpData.ReadinessStatusModule.ofCodeGraph(availability),
            nextResource,
            retryAfterSeconds,
            codeGraphMessage,
            null));
    }

    /// <summary>
    /// A reload that outlasted the hold: answer with its identity and the status resource to poll;
    /// the reload carries on in the background.
    /// </summary>
    internal static ReloadReply RunningReloadResult(ReloadWorkspaceTool tool, McpHold hold, WorkspaceReload reload)
    {
        // Volatile.Read gives the latest state written by the background reload without a lock;
        // the percent is taken from that one snapshot.
        WorkspaceReloadState state = Volatile.Read(ref reload.state);
        // Percent is only known while Running; any other state passes None and RetryAfterSeconds
        // picks the wait without it.
        FSharpOption<double> runningPercent = state is WorkspaceReloadState.Running running ? running.percent : null;

        // The hold is cut to whole seconds, so 2.9 s reads as 2 s in the message.
        string summary = string.Create(CultureInfo.InvariantCulture,
            $"Reload {reload.id} is still running after {(int)hold.hold.TotalSeconds} s and carries on; tools that need symbols answer workspace_reloading until it installs the new index. Poll '{SymbolsStatusResource}' until its reload.state is no longer 'running', or call reload_workspace with reloadId {reload.id} to wait for its result. Call reload_workspace without reloadId only after saving more files.");

        // The counts, kinds and diff stay None because the reload has not finished and no figures
        // exist yet.
        return ReloadReply.NewSuccess(new ReloadWorkspaceMcpData.ReloadResult(
            reload.id,
            McpData.ReloadState.Running,
            null, null, null, null, null, null, null,
            McpData.ReadinessStatusModule.ofCodeGraph(tool.codeGraphProvider.Availability),
            FSharpOption<string>.Some(SymbolsStatusResource),
            FSharpOption<int>.Some(McpHold.RetryAfterSeconds(runningPercent)),
            null,
            FSharpOption<string>.Some(summary)));
    }

    /// <summary>
    /// A reloadId this server has no report for: caller error, saying what to ask for instead.
    /// </summary>
    internal static ReloadReply UnknownReloadResult(ReloadWorkspaceTool tool, int reloadId)
    {
        FSharpOption<WorkspaceReload> latest = tool.workspaceProvider.LatestReload;
        // No latest reload means none was ever requested; otherwise only the most recent to finish
        // is kept, so older ids cannot be reported.
        string message = latest == null
            ? string.Create(CultureInfo.InvariantCulture,
                $"reloadId {reloadId} names no reload: none has been asked for since the server started. | Hint: omit reloadId to start a reload.")
            : string.Create(CultureInfo.InvariantCulture,
                $"reloadId {reloadId} names no reload this server can report; the most recent is {latest.Value.id}, and only the most recent reload to finish is kept. | Hint: read '{SymbolsStatusResource}' for the most recent reload, or omit reloadId to start a reload.");

        // InvalidRequest marks this as the caller's mistake, yet retry stays true because the
        // status resource or a fresh reload still gets an answer.
        return McpErrorModule.failureDetailed<ReloadWorkspaceMcpData.ReloadResult>(
            new McpErrorModule.Retry(true, null, FSharpOption<string>.Some(SymbolsStatusResource)),
            FSharpOption<string>.Some(message),
            McpError.InvalidRequest);
    }

    /// <summary>
    /// The reason the call had nothing to start a reload with: a running initial load is a
    /// transient busy answer with retry guidance; anything else means reloading is unavailable here.
    /// </summary>
    internal static ReloadReply RefusalResult(ReloadRefusal refusal)
    {
        // Only a running initial load is transient; every other refusal is reported as permanent,
        // with no retry guidance.
        if (refusal is ReloadRefusal.InitialLoadRunning initialLoad)
        {
            return McpErrorModule.failureDetailed<ReloadWorkspaceMcpData.ReloadResult>(
                McpErrorModule.Retry.Transient(McpHold.RetryAfterSeconds(initialLoad.percent), SymbolsStatusResource),
                FSharpOption<string>.Some("The initial workspace load is still running. Retry the identical call after retryAfterSeconds; '" + SymbolsStatusResource + "' reports the load's state."),
                McpError.WorkspaceReloading);
        }

        return McpErrorModule.failureWith<ReloadWorkspaceMcpData.ReloadResult>("Reload is not available in this hosting context.", McpError.UnknownError);
    }
}
