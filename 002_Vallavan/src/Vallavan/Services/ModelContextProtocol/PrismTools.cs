/*
 * Exposes workspace operations to Model Context Protocol clients as tools. Each PrismTools method
 * wraps an F# async call on an IPrismToolService into a Task tied to the request's cancellation
 * token. The path tool turns an optional result into a URI or an error.
 */
using System;
using System.Text.Json;
using Vallavan.Workspace;

namespace Vallavan.Services.ModelContextProtocol;

public interface IPrismToolService
{
    Microsoft.FSharp.Control.FSharpAsync<WorkspaceId> OpenWorkspaceAsync(string path);
    Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> CloseWorkspaceAsync(WorkspaceId workspaceId);
    Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PrismPath.PrismPath>> GetPrismPathAsync(WorkspaceId workspaceId, string compilationUnit, int position);
}

[global::ModelContextProtocol.Server.McpServerToolType]
public sealed class PrismTools
{
    /// <summary>
    /// Every tool method calls through this field, so it must be assigned before any tool runs.
    /// </summary>
    internal IPrismToolService toolService;

    /// <summary>
    /// The returned WorkspaceId is what GetPrismPath later takes to name the workspace.
    /// </summary>
    [global::ModelContextProtocol.Server.McpServerTool(Name = "prism_open_workspace", Title = "Open Workspace", Idempotent = false, ReadOnly = false, Destructive = false, OpenWorld = true)]
    public System.Threading.Tasks.Task<WorkspaceId> OpenWorkspace(string path, System.Threading.CancellationToken cancellationToken)
        => Internal.useCancellationToken(cancellationToken, _ct => toolService.OpenWorkspaceAsync(path));

    /// <summary>
    /// FoldOption picks the outcome: an empty option yields the "No result" error, while a present
    /// path yields its GetUri() value.
    /// </summary>
    [global::ModelContextProtocol.Server.McpServerTool(Name = "prism_get_prism_path", Title = "Get Prism Path", Idempotent = true, ReadOnly = true, Destructive = false, OpenWorld = false)]
    public System.Threading.Tasks.Task<System.Uri> GetPrismPath(WorkspaceId workspaceId, string compilationUnit, int position, System.Threading.CancellationToken cancellationToken)
        => Internal.useCancellationToken(cancellationToken, _ct => toolService
            .GetPrismPathAsync(workspaceId, compilationUnit, position)
            .Result()
            .FoldOption(
                () => Internal.noResultError("No result"),
                v => v.GetUri()));
}
