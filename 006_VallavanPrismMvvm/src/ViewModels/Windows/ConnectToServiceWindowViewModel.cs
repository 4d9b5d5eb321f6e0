/*
 * Window view model that adds only a default title to its base, passing it and the escape-key
 * behavior straight through.
 */
using static System.FormattableString;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <inheritdoc />
public sealed class ConnectToServiceWindowViewModel : WindowViewModel
{
    public ConnectToServiceWindowViewModel(IEscapeClosesWindow escapeClosesWindow, string windowTitle = "Open from BC") :
        base(escapeClosesWindow, windowTitle) { }
}
