using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.Pages;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The main window's pages: each kind whose page view model compiles gets that type and an
/// instance as its data context; the other kinds resolve to no page and are not listed. Settings
/// holds the user settings, with Data and privacy beneath it.
/// </summary>
public sealed class PageNavigationItemProvider(IDialogService dialogs, IDataAndPrivacySource privacy, IEscapeClosesWindow escapeClosesWindow)
    : IPageNavigationItemProvider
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
        switch (kind)
        {
            case PrismPageKind.Environment:
                item.DataContext = dataContext ?? new EnvironmentPageViewModel();
                EnvironmentPageViewModel.StartMonitoring(item);
                break;
            case PrismPageKind.Settings:
                item.DataContext = dataContext ?? new WorkspaceSettingsViewModel(false, PrismEnv.UserSettingsPath, null, null);
                item.Items.Add(new PageNavigationItemViewModel(_ => typeof(DataAndPrivacyViewModel))
                {
                    PageKind    = PrismPageKind.Settings,
                    Title       = "Data and privacy",
                    DataContext = new DataAndPrivacyViewModel(privacy, TimeProvider.System, ShowWhatsSent, dialogs.Browse),
                });
                break;
        }
        return item;
    }

    /// <summary>
    /// The feature-usage window shows the example post; without one there is nothing to lay out.
    /// </summary>
    void ShowWhatsSent()
    {
        if (privacy.FeatureUsageExample() is { } post)
            ShellWindow.ShowDialog(new FeatureUsageViewModel(post, () => { }, uri => { if (uri is not null) dialogs.Browse(uri); }, escapeClosesWindow));
        else
            dialogs.InformationDialog("What feature usage sends", "No feature usage has been recorded to show.");
    }
}
