/*
 * Checks that reload_workspace answers at once with an error result when a reloadId names no
 * reload and when the host has no reloader.
 */
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// reload_workspace's state machine answers at once, without a reload, when the reloadId names
/// none or the host has no reloader.
public sealed class ReloadWorkspaceToolTests
{
    [Fact]
    public async Task Unknown_reloadId_and_missing_reloader_are_error_results()
    {
        // A new provider has no reloader and no recorded reloads, which gives both refusals below.
        var tool = new ReloadWorkspaceTool(new McpWorkspaceProvider(), new McpCodeGraphProvider(new McpGraphServiceProvider()), Serilog.Core.Logger.None);

        // reloadId 7 is asked for on a provider that has started no reloads; exactMatch false
        // accepts any type derived from Failure.
        var unknown = Assert.IsType<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>.Failure>(
            await tool.ReloadWorkspaceAsync(null, new ReloadWorkspaceMcpData.Request(null, FSharpOption<int>.Some(7)), default), exactMatch: false);
        // The text is searched in the details and the error together, so the test passes whichever
        // of the two holds it.
        Assert.Contains("reloadId 7 names no reload", unknown.errorDetails.Value + unknown.error);

        var refused = Assert.IsType<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>.Failure>(
            await tool.ReloadWorkspaceAsync(null, null, default), exactMatch: false);
        Assert.Contains("Reload is not available", refused.errorDetails.Value + refused.error);
    }
}
