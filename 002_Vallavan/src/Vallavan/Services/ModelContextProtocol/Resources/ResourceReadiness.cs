using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Resources;

/// <summary>
/// Readiness gate for read-only MCP resources. A workspace-backed resource must not
/// silently answer from a missing or half-built index, so the transport returns this
/// structured <c>not_ready</c> envelope instead of synthesizing an empty payload.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class ResourceReadiness{
  /// <summary>
  /// Returns the serialized <c>not_ready</c> envelope for <paramref name="resourceLabel"/>
  /// when no workspace snapshot is available, or <c>null</c> when a snapshot is present
  /// and serving may proceed.
  /// </summary>
  public static FSharpOption<string> tryNotReadyJson(string resourceLabel, Vallavan.Services.ModelContextProtocol.Tools.IMcpWorkspaceProvider workspaceProvider) {
    // A present snapshot means the resource can be served, and null is returned.
    if(workspaceProvider.TrySnapshot == null) {
      var item = workspaceProvider.Availability;
      McpData.ReadinessStatus status;
      FSharpOption<string> brief;
      string message;
      string revealCommand;
      Vallavan.Services.ModelContextProtocol.Tools.WorkspaceAvailability availability = item;
      // Still indexing: the progress text is included so the client can see how far the load has
      // gone.
      if(availability.IsLoading) {
        var progress = ((Vallavan.Services.ModelContextProtocol.Tools.WorkspaceAvailability.Loading)availability)._message;
        status = McpData.ReadinessStatus.Loading;
        brief = null;
        message = string.Concat(resourceLabel, " is not yet available — the workspace is being parsed and indexed (", progress, "). Poll '", "mcp://workspace/symbols/status", "' and retry once status is 'active'.");
        revealCommand = "mcp://workspace/symbols/status";
      }
      else if(availability.IsAvailable) {
        status = McpData.ReadinessStatus.Loading;
        brief = null;
        message = string.Concat(resourceLabel, " is not yet available — the workspace symbol index is finalising. Poll '", "mcp://workspace/symbols/status", "' and retry shortly.");
        revealCommand = "mcp://workspace/symbols/status";
      }
      else {
        var error = ((Vallavan.Services.ModelContextProtocol.Tools.WorkspaceAvailability.Failed)availability)._error;
        status = McpData.ReadinessStatus.Failed;
        brief = FSharpOption<string>.Some(error);
        message = string.Concat(resourceLabel, " cannot be served: the initial workspace load failed. Call '", "reload_workspace", "' to retry.");
        revealCommand = "mcp://workspace/symbols/status";
      }

      // Every not-ready case points to the status resource, so clients have one place to poll.
      return FSharpOption<string>.Some(ResourceSerializer.toJson(new ResourceNotReadyInfo(status, message, revealCommand, brief)));
    }

    return null;
  }
}
