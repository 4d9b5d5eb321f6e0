/*
 * Holds the About page's build and licence details, each set once through a required init
 * property. It also offers one command that opens the site's home page through the injected dialog
 * service.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.ViewModels.Windows;
using Vallavan.Services;

public sealed partial class AboutPageViewModel(IDialogService dialogService) : ViewModel
{
    public required string VersionText { get; init; }
    public required string PackageText { get; init; }
    public required string LicenseText { get; init; }
    public required object Context { get; init; }
    public required int BuildYear { get; init; }
    public required string BuildSha { get; init; }
    public required string BuildTimestamp { get; init; }
    public required string BuildExpirationTimestamp { get; init; }
    /// <summary>
    /// Computed on each read from BuildYear, so it stays in step with whatever year is supplied at
    /// initialisation.
    /// </summary>
    public string CopyrightMessage => $"Copyright © {BuildYear} Vallavan ApS";

    /// <summary>
    /// The attribute generates a HomePageCommand property from this method for the view to bind to.
    /// </summary>
    [RelayCommand]
    public void HomePage() => dialogService.Browse(VallavanSite.Current.Environment.Home);
}
