/*
 * Immutable record holding a workspace and file as URIs, built either from the string wire request
 * or directly, and turned back into wire strings by ToRpc.
 */
using Vallavan.Remoting.Interface.Models.Rpc;
using System;

namespace Vallavan.Remoting.Interface.Models;

public record WorkspaceDiagnosticsRequest
{
    public WorkspaceDiagnosticsRequest(RpcWorkspaceDiagnosticsRequest request)
    {
        // Blank inputs become the URI "empty:" and percent-escapes are decoded before parsing, as
        // in the other request models.
        var rawWorkspace = string.IsNullOrWhiteSpace(request.Workspace) ? "empty:" : request.Workspace;
        var rawFile = string.IsNullOrWhiteSpace(request.File) ? "empty:" : request.File;

        WorkspaceUri = new Uri(Uri.UnescapeDataString(rawWorkspace));
        FileUri = new Uri(Uri.UnescapeDataString(rawFile));
    }

    public WorkspaceDiagnosticsRequest(Uri workspace, Uri file)
    {
        WorkspaceUri = workspace;
        FileUri = file;
    }

    public RpcWorkspaceDiagnosticsRequest ToRpc() => new()
    {
        Workspace = WorkspaceUri.ToString() ?? "",
        File = FileUri?.ToString() ?? ""
    };

    public Uri WorkspaceUri { get; }

    public Uri FileUri { get; }
}
