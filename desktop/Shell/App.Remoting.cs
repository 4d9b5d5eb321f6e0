using Vallavan.Remoting.Interface.Models.Rpc;

namespace Vallavan.Prism.Desktop;

public sealed partial class App
{
    PrismForALServer? remoting;

    /// <summary>
    /// The command line's server, listening from the start on this UI thread. The shell has no
    /// workspace window yet (006 holds no workspace window view model), so no workspace has an MCP
    /// host (GetMcpEndpoint answers NotOpen) and a workspace operation fails with that reason,
    /// which the caller receives as the call's error.
    /// </summary>
    partial void StartRemoting()
    {
        remoting = new PrismForALServer(
            mcpEndpointOf: _ => new RpcMcpEndpoint { State = RpcMcpEndpointState.NotOpen },
            goToDefinition: (request, _) => NoWorkspaceWindow(request.WorkspaceUri),
            goToPrismPath: (workspace, _) => NoWorkspaceWindow(workspace),
            closeWorkspace: NoWorkspaceWindow,
            findObjectUsages: (request, _) => NoWorkspaceWindow(request.WorkspaceUri),
            immediateInsights: (request, _) => NoWorkspaceWindow(request.WorkspaceUri),
            workspaceDiagnostics: (request, _) => NoWorkspaceWindow(request.WorkspaceUri),
            objectSweep: (request, _) => NoWorkspaceWindow(request.WorkspaceUri));
        remoting.Start();
        Exit += (_, _) => remoting.Dispose();
    }

    static Task NoWorkspaceWindow(Uri workspace) =>
        Task.FromException(new InvalidOperationException($"No workspace window is open for {workspace}."));
}
