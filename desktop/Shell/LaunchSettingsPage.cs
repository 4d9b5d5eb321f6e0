using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.ViewModels.Pages;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The launch settings page: the .vscode/launch.json of the module folder the user chooses, read and
/// watched by <see cref="LaunchSettingsViewModel"/> (the program has no open workspace to take it from).
/// </summary>
public sealed partial class LaunchSettingsPage(IDialogService dialogs) : ObservableObject
{
    [ObservableProperty]
    public partial LaunchSettingsViewModel? Settings { get; set; }

    [RelayCommand]
    void ChooseFolder()
    {
        if (dialogs.OpenDirectoryDialog("Module folder") is not { } folder) return;
        Settings?.Dispose();
        Settings = new LaunchSettingsViewModel(folder);
    }
}
