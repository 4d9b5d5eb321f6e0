using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Collections;
using Vallavan.Prism.Mvvm.ViewModels.Pages;
using Vallavan.Prism.Mvvm.ViewModels.Windows;
using Vallavan.Remoting.Services;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The window of one open workspace: its name and state, Search (the search palette over its
/// symbols), Go to path (the source window of the path typed), its MCP server page, and Close.
/// </summary>
public sealed partial class WorkspaceWindow : WindowViewModel
{
    readonly IDialogService dialogs;
    readonly IEscapeClosesWindow escapeClosesWindow;

    public WorkspaceWindow(OpenWorkspace workspace, McpHostServiceViewModel mcp, IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow)
        : base(escapeClosesWindow, workspace.Name)
    {
        Workspace = workspace;
        Mcp = mcp;
        this.dialogs = dialogs;
        this.escapeClosesWindow = escapeClosesWindow;
        _ = RefreshStateAsync();
    }

    public OpenWorkspace Workspace { get; }

    public McpHostServiceViewModel Mcp { get; }

    public string Name => Workspace.Root;

    public string State => Workspace.Workspace.Availability switch
    {
        WorkspaceAvailability.Loading loading => "Loading: " + loading.message,
        WorkspaceAvailability.Failed failed => "Failed: " + failed.error,
        _ when Workspace.CodeGraph.Availability.IsLoading => "Symbols loaded; building the code graph",
        _ => "Loaded",
    };

    /// <summary>The state is shown again when the symbols and when the code graph are loaded (or failed).</summary>
    async Task RefreshStateAsync()
    {
        try
        {
            await Workspace.LoadedAsync(false, default);
            OnPropertyChanged(nameof(State));
            await Workspace.LoadedAsync(true, default);
        }
        catch (InvalidOperationException)
        {
            // A failed load: the state says why.
        }
        OnPropertyChanged(nameof(State));
    }

    /// <summary>Shows the source of the declaration at the path; a path with none there fails with the reason.</summary>
    public async Task ShowAsync(PrismPath path)
    {
        var symbols = (await Workspace.LoadedAsync(false, default)).Symbols;
        if (await SourceWindow.OpenAsync(path, symbols, dialogs, escapeClosesWindow) is { } error)
            throw new InvalidOperationException(error);
    }

    [RelayCommand]
    async Task Search() => SearchPalette.Show((await Workspace.LoadedAsync(false, default)).Symbols, dialogs, escapeClosesWindow);

    [RelayCommand]
    async Task GoToPath()
    {
        var symbols = (await Workspace.LoadedAsync(false, default)).Symbols;
        ShellWindow.Show(new GoToPrismPathViewModel(new PrismPath(FSharpList<PrismPathStep>.Empty),
            to => SourceWindow.ShowAsync(to, symbols, dialogs, escapeClosesWindow), escapeClosesWindow));
    }
}
