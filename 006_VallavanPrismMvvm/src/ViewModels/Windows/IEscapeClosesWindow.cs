namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>
/// Lets a view model decide per window whether Escape closes it.
/// </summary>
public interface IEscapeClosesWindow
{
    /// <summary>
    /// Returns <c>true</c> when the hosting window should close in response to Escape.
    /// </summary>
    bool EscapeClosesWindow(WindowViewModel viewModel);
}
