using Microsoft.FSharp.Collections;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Telemetry;

/// <summary>
/// The tools that run while the workspace symbol index is loading or has failed: reloading,
/// feedback, and the two resource tools.
/// </summary>
internal static class ReadinessConfig
{
    internal static readonly FSharpList<string> WorkspaceAllowListItems =
        ListModule.OfArray(new[] { McpToolConstants.ReloadWorkspace, McpToolConstants.SubmitMcpFeedback, McpToolConstants.ReadResource, McpToolConstants.ListResources });

    internal static readonly FSharpSet<string> WorkspaceAllowListSet = SetModule.OfList(WorkspaceAllowListItems);
}
