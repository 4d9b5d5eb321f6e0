using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.Pages;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The main window's pages: each kind whose page view model compiles gets that type and an
/// instance as its data context; the other kinds resolve to no page and are not listed.
/// </summary>
public sealed class PageNavigationItemProvider : IPageNavigationItemProvider
{
    static Type PageType(PrismPageKind kind) => kind switch
    {
        PrismPageKind.Environment => typeof(EnvironmentPageViewModel),
        PrismPageKind.Settings    => typeof(WorkspaceSettingsViewModel),
        _                         => null!,
    };

    public PageNavigationItemViewModel Create(PrismPageKind kind, bool isSelected = false, object? dataContext = null)
    {
        var item = new PageNavigationItemViewModel(PageType)
        {
            PageKind   = kind,
            Title      = kind.ToString(),
            IsSelected = isSelected,
        };
        if (item.PageType is null) return item;

        item.DataContext = dataContext ?? kind switch
        {
            PrismPageKind.Environment => new EnvironmentPageViewModel(),
            _                         => new WorkspaceSettingsViewModel(false, PrismEnv.UserSettingsPath, null, null),
        };
        if (kind == PrismPageKind.Environment) EnvironmentPageViewModel.StartMonitoring(item);
        return item;
    }
}
