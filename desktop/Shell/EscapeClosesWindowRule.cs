using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// Escape closes every window but the main one and the search palette, whose own Close command
/// (bound to Escape in its view) leaves a row's actions first.
/// </summary>
public sealed class EscapeClosesWindowRule : IEscapeClosesWindow
{
    public bool EscapeClosesWindow(WindowViewModel viewModel) => viewModel is not (NavigationWindowViewModel or SearchPaletteViewModel);
}
