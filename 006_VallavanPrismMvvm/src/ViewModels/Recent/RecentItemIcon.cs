namespace Vallavan.Prism.Mvvm.ViewModels.Recent;

/// <summary>
/// Icon chosen for a recent item.
/// </summary>
public enum RecentItemIcon
{
    Directory,

    CodeWorkspaceFile,

    PackageFile,

    Service,

    /// <summary>A folder whose symbols were downloaded from a service or by VS Code.</summary>
    Downloaded
}
