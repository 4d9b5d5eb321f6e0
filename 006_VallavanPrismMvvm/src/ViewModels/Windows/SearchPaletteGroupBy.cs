/*
 * Grouping choices for search palette results; Kind is the default, and None comes last.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public enum SearchPaletteGroupBy
{
    Kind,
    Module,
    Namespace,
    Object,
    None
}
