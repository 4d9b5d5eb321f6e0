using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The home page: where a workspace is fetched from, here a Business Central service (the
/// open-from-BC window), and the search palette over a workspace folder.
/// </summary>
public sealed class HomePage(IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow)
{
    public IRelayCommand OpenFromBcCommand { get; } = new RelayCommand(() => OpenFromService.Show(dialogs, escapeClosesWindow));

    /// <summary>Loads a workspace folder and opens the search palette over it.</summary>
    public IAsyncRelayCommand SearchWorkspaceCommand { get; } = new AsyncRelayCommand(() => SearchPalette.ShowAsync(dialogs, escapeClosesWindow));
}
