using Vallavan.Remoting.Services;

namespace Vallavan.Prism.Desktop;

public sealed partial class App
{
    PrismForALServer? remoting;

    /// <summary>
    /// The command line's server, listening from the start on this UI thread. Its workspace calls go
    /// to the open workspaces: GotoDefinition opens the workspace when it is not open; the others
    /// need it open and otherwise fail with that reason, which the caller receives as the call's
    /// error. ObjectSweep stays refused: it measures views (outline scrolling, row costs, the server
    /// log) that neither 006 nor this shell holds.
    /// </summary>
    partial void StartRemoting(Workspaces workspaces)
    {
        remoting = new PrismForALServer(
            mcpEndpointOf: workspace => OpenWorkspace.EndpointOf(workspaces.Find(workspace)?.Workspace),
            goToDefinition: async (request, ct) =>
            {
                var window = workspaces.Open(request.WorkspaceUri.LocalPath);
                if (await window.Workspace.DefinitionAtAsync(request, ct) is { } path) await window.ShowAsync(path);
            },
            goToPrismPath: (workspace, path) => workspaces.Get(workspace).ShowAsync(path),
            closeWorkspace: workspace =>
            {
                workspaces.Get(workspace).CloseWindow();
                return Task.CompletedTask;
            },
            findObjectUsages: (request, ct) => workspaces.Get(request.WorkspaceUri).Workspace.WriteObjectUsagesAsync(request, ct),
            immediateInsights: (request, ct) => workspaces.Get(request.WorkspaceUri).Workspace.WriteImmediateInsightsAsync(request, ct),
            workspaceDiagnostics: (request, ct) => workspaces.Get(request.WorkspaceUri).Workspace.WriteDiagnosticsAsync(request, ct),
            objectSweep: (request, _) => Task.FromException(new NotSupportedException(
                $"The object sweep of {request.WorkspaceUri} is not supported: it measures views (outline scrolling, row costs, the server log) that this program does not hold.")));
        remoting.Start();
        Exit += (_, _) => remoting.Dispose();
    }
}
