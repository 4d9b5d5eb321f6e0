using Vallavan.Basis;
using Vallavan.Basis.Build;
using Vallavan.License;
using Vallavan.PrismCmd;
using Vallavan.Prism.Mvvm.ViewModels.Pages;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The main window's pages: each kind whose page view model compiles gets that type and an
/// instance as its data context; the other kinds resolve to no page and are not listed (the MCP
/// server page belongs to each workspace window). Settings holds the user settings, with Launch
/// settings and Data and privacy beneath it.
/// </summary>
public sealed class PageNavigationItemProvider(IDialogService dialogs, IDataAndPrivacySource privacy, IEscapeClosesWindow escapeClosesWindow, Workspaces workspaces)
    : IPageNavigationItemProvider
{
    static Type PageType(PrismPageKind kind) => kind switch
    {
        PrismPageKind.Home        => typeof(HomePage),
        PrismPageKind.About       => typeof(AboutPageViewModel),
        PrismPageKind.Features    => typeof(FeatureDashboard),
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
            case PrismPageKind.Home:
                item.DataContext = dataContext ?? new HomePage(dialogs, escapeClosesWindow, workspaces);
                break;
            case PrismPageKind.About:
                item.DataContext = dataContext ?? About();
                break;
            case PrismPageKind.Features:
                item.DataContext = dataContext ?? new FeatureDashboard(dialogs);
                break;
            case PrismPageKind.Environment:
                item.DataContext = dataContext ?? new EnvironmentPageViewModel();
                EnvironmentPageViewModel.StartMonitoring(item);
                break;
            case PrismPageKind.Settings:
                item.DataContext = dataContext ?? new WorkspaceSettingsViewModel(false, PrismEnv.UserSettingsPath, null, null);
                item.Items.Add(new PageNavigationItemViewModel(_ => typeof(LaunchSettingsPage))
                {
                    PageKind    = PrismPageKind.Settings,
                    Title       = "Launch settings",
                    DataContext = new LaunchSettingsPage(dialogs),
                });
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
    /// The program's version and build (the entry assembly's build attributes) and the licence
    /// status as the command line's license command prints it. The program is not installed from a
    /// package here and its build does not expire, so those two texts are empty.
    /// </summary>
    AboutPageViewModel About()
    {
        var licenses = LicenseManager.Instance;
        return new AboutPageViewModel(dialogs)
        {
            VersionText = $"{PrismEnv.ProductName} {PrismEnv.InformationalVersion}",
            PackageText = "",
            LicenseText = string.Join(Environment.NewLine, LicenseStatus.format(licenses.CurrentLicenseStatus, licenses.GetLocalMachineCode())),
            Context = PrismEnv.TargetEnvironment,
            BuildYear = BuildInfo.BuildDateTimeUtc.Year,
            BuildSha = PrismEnv.BuildSha,
            BuildTimestamp = BuildInfo.BuildDateTimeUtc.ToString("u"),
            BuildExpirationTimestamp = "",
        };
    }

    /// <summary>
    /// The main window turns to the feature dashboard.
    /// </summary>
    static void ShowFeatures() =>
        (System.Windows.Application.Current.MainWindow?.DataContext as NavigationWindowViewModel)?.SelectPageByKind(PrismPageKind.Features);

    /// <summary>
    /// The feature-usage window shows the example post; without one there is nothing to lay out.
    /// </summary>
    void ShowWhatsSent()
    {
        if (privacy.FeatureUsageExample() is { } post)
            ShellWindow.ShowDialog(new FeatureUsageViewModel(post, ShowFeatures, uri => { if (uri is not null) dialogs.Browse(uri); }, escapeClosesWindow));
        else
            dialogs.InformationDialog("What feature usage sends", "No feature usage has been recorded to show.");
    }
}
