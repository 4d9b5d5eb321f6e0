/*
 * Thumbs up or down; Up is the default value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages.FeatureDashboard;

public enum Thumbs
{
    Up,
    Down
}
