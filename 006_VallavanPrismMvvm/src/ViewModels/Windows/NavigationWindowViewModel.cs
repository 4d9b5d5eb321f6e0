/*
 * Hosts pages built from a provider and tracks which one is current. Each change of CurrentPage
 * clears IsSelected on the old page and sets it on the new one, so the flag follows the current
 * page.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Vallavan.Prism.Mvvm.ViewModels.Pages;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public partial class NavigationWindowViewModel : WindowViewModel
{
    public NavigationWindowViewModel(
        IPageNavigationItemProvider provider,
        IEscapeClosesWindow escapeClosesWindow,
        string? windowTitle = null) : base(escapeClosesWindow, windowTitle)
    {
        Pages = new ObservablePageCollection(provider);
    }

    public ObservablePageCollection Pages { get; }

    [ObservableProperty]
    public partial PageNavigationItemViewModel? CurrentPage { get; set; }

    /// <summary>
    /// Acts only while no page is current, taking the first page already flagged selected; if none
    /// is flagged, CurrentPage stays null.
    /// </summary>
    public void SelectInitialPage() => CurrentPage ??= Pages.FirstOrDefault(page => page.IsSelected);

    public void SelectPageByKind(PrismPageKind kind, object? dataContext = null)
    {
        // An unknown kind changes nothing, and a null dataContext keeps the page's existing one.
        if (Pages.TryFindPageByKind(kind, out var page))
        {
            if (dataContext is not null) page.DataContext = dataContext;
            CurrentPage                                   = page;
        }
    }

    partial void OnCurrentPageChanged(PageNavigationItemViewModel? oldValue, PageNavigationItemViewModel? newValue)
    {
        // Either side may be null, such as the first selection or a cleared selection.
        if (oldValue is not null) oldValue.IsSelected = false;

        if (newValue is not null) newValue.IsSelected = true;
    }
}
