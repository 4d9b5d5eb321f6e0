/*
 * Search palette group kinds: results, further search and help.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public enum SearchPaletteGroupKind
{
    Results,
    SearchFurther,
    Help
}
