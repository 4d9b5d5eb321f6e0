using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The home page: where a workspace is fetched from, here a Business Central service (the
/// open-from-BC window), and a workspace folder opened as a workspace.
/// </summary>
public sealed class HomePage(IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow, Workspaces workspaces)
{
    public IRelayCommand OpenFromBcCommand { get; } = new RelayCommand(() => OpenFromService.Show(dialogs, escapeClosesWindow, workspaces));

    /// <summary>Opens a workspace folder in its workspace window (where Search opens the palette over it).</summary>
    public IRelayCommand SearchWorkspaceCommand { get; } = new RelayCommand(() =>
    {
        if (dialogs.OpenDirectoryDialog("Search a workspace") is { } folder) workspaces.Open(folder);
    });
}
