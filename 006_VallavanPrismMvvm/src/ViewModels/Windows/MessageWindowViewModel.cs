/*
 * Message window whose text, OK caption and cancel-button flag are observable and set after
 * construction. OK runs an optional callback, then always closes the window.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;

using static System.FormattableString;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <inheritdoc />
public sealed partial class MessageWindowViewModel : WindowViewModel
{
    public MessageWindowViewModel(
        IEscapeClosesWindow escapeClosesWindow,
        string? windowTitle = null) : base(escapeClosesWindow, windowTitle) { }

    [ObservableProperty]
    string message = "";

    [ObservableProperty]
    string okCaption = "Ok";

    [ObservableProperty]
    bool showCancel;

    public Action? OnOkClicked { get; set; }

    [RelayCommand]
    public void Ok()
    {
        // A null callback is skipped and the window still closes.
        OnOkClicked?.Invoke();
        CloseWindow();
    }
}
