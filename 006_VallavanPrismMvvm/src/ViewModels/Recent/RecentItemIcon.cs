namespace Vallavan.Prism.Mvvm.ViewModels.Recent;

/// <summary>
/// Icon chosen for a recent item.
/// </summary>
public enum RecentItemIcon
{
    Directory,

    CodeWorkspaceFile,

    PackageFile,

    Service
}
