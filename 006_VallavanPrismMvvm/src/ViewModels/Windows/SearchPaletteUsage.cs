namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>
/// Usage states: Pending first and the default, then Used, Unused and Undetermined.
/// </summary>
public enum SearchPaletteUsage
{
    Pending,
    Used,
    Unused,
    Undetermined
}
