namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>
/// The scope a Settings-page row lives in.
/// </summary>
public enum SettingSource
{
    /// <summary>
    /// Scopes from broadest to narrowest.
    /// </summary>
    User,
    Workspace,
    Module
}
