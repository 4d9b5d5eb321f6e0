using Vallavan.Remoting.Interface.Models.Rpc;

namespace Vallavan.Remoting.Interface.Models;

/// <summary>
/// Round-trips through RpcUIAutomationRequest: URIs travel as strings and are rebuilt on arrival.
/// </summary>
public sealed class UIAutomationRequest
{
    /// <summary>
    /// Create a UIAutomationRequest from an RpcUIAutomationRequest
    /// </summary>
    /// <param name="request">The RpcUIAutomationRequest to create the UIAutomationRequest from</param>
    public UIAutomationRequest(RpcUIAutomationRequest request)
    {
        // A null, empty or whitespace string becomes "empty:" so the Uri constructor gets an
        // absolute URI instead of throwing on blank input.
        var unescapedWorkspaceUri = string.IsNullOrWhiteSpace(request.Workspace) ? "empty:" : request.Workspace;
        var unescapedFileUri = string.IsNullOrWhiteSpace(request.File) ? "empty:" : request.File;

        // Input is unescaped before parsing; an unescaped string that is not an absolute URI makes
        // the Uri constructor throw.
        this.WorkspaceUri = new Uri(Uri.UnescapeDataString(unescapedWorkspaceUri));
        this.FileUri = new Uri(Uri.UnescapeDataString(unescapedFileUri));
        this.InDepth = request.InDepth;
    }

    /// <summary>
    /// Create a new UIAutomationRequest.
    /// </summary>
    /// <param name="workspace">The Workspace URI</param>
    /// <param name="file">The FileUri URI</param>
    public UIAutomationRequest(Uri workspace, Uri file, bool inDepth = false)
    {
        // Values are stored as given, so a null URI is kept and becomes "" in ToRpc.
        this.WorkspaceUri = workspace;
        this.FileUri = file;
        this.InDepth = inDepth;
    }

    /// <summary>
    /// Convert this request to an RpcUIAutomationRequest
    /// </summary>
    /// <returns>The request as an RpcUIAutomationRequest</returns>
    public RpcUIAutomationRequest ToRpc() =>
        new()
        {
            Workspace = this.WorkspaceUri?.ToString() ?? "",
            File = this.FileUri?.ToString() ?? "",
            InDepth = this.InDepth
        };

    /// <summary>
    /// Gets or sets the workspace URI
    /// </summary>
    public Uri WorkspaceUri { get; set; }

    /// <summary>
    /// Gets or sets the file URI
    /// </summary>
    public Uri FileUri { get; set; }
    /// <summary>
    /// Copied unchanged in both directions.
    /// </summary>
    public bool InDepth { get; set; }
    }
