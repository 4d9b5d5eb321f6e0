using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.License;
using Vallavan.Prism.Mvvm.ViewModels.Pages;
using Vallavan.Prism.Mvvm.ViewModels.Windows;
using Vallavan.Remoting.Services;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The open workspaces, one per root (its full path), each shown in its workspace window; closing
/// the window lets the workspace go.
/// </summary>
public sealed class Workspaces(IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow)
{
    readonly Dictionary<string, WorkspaceWindow> open = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The window of the workspace at <paramref name="path"/>, opening the workspace (loaded in the
    /// background) when it is not open yet.
    /// </summary>
    public WorkspaceWindow Open(string path)
    {
        string root = OpenWorkspace.KeyOf(path);
        if (open.TryGetValue(root, out var window)) return window;
        var licenses = LicenseManager.Instance;
        var workspace = OpenWorkspace.Open(root, new McpLicenseProvider(
                FSharpFunc<Unit, FSharpOption<string>>.FromConverter(_ => licenses.CurrentLicenseStatus.TryGetLicenseHash),
                FSharpFunc<PrismFeature, bool>.FromConverter(licenses.IsEnabled)),
            Log.Logger);
        // The MCP server page of this root, behind the licence the command line's MCP server checks.
        var mcp = new McpHostServiceViewModel(workspace.Host, workspace.Root, workspace.Source.Type,
            new McpServerPreferences(Path.Join(PrismEnv.LocalApplicationDataMirrorPath, "mcp-server.json")));
        window = new WorkspaceWindow(workspace, mcp, dialogs, escapeClosesWindow);
        open.Add(root, window);
        ShellWindow.Show(window).Closed += async (_, _) =>
        {
            open.Remove(root);
            mcp.Dispose();
            await workspace.DisposeAsync();
        };
        return window;
    }

    public WorkspaceWindow? Find(Uri workspace) =>
        workspace.IsFile ? open.GetValueOrDefault(OpenWorkspace.KeyOf(workspace.LocalPath)) : null;

    /// <summary>The window of an open workspace; a workspace that is not open fails the call that names it.</summary>
    public WorkspaceWindow Get(Uri workspace) =>
        Find(workspace) ?? throw new InvalidOperationException($"No workspace window is open for {workspace}.");
}
