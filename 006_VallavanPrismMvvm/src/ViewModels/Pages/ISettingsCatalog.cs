namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

using System.Collections.Generic;

/// <summary>
/// Source of the settings listed on the Settings page.
/// </summary>
public interface ISettingsCatalog
{
    /// <summary>
    /// The catalogued settings.
    /// </summary>
    IReadOnlyList<SettingEntry> Settings { get; }
}
