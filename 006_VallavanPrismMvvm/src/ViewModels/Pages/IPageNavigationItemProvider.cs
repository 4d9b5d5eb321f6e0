/*
 * Builds a navigation item for a page kind; by default it is unselected and has no data context.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public interface IPageNavigationItemProvider
{
    PageNavigationItemViewModel Create(
        PrismPageKind kind,
        bool isSelected = false,
        object? dataContext = null
    );
}
