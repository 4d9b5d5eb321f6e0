using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// Escape closes every window but the main one.
/// </summary>
public sealed class EscapeClosesWindowRule : IEscapeClosesWindow
{
    public bool EscapeClosesWindow(WindowViewModel viewModel) => viewModel is not NavigationWindowViewModel;
}
