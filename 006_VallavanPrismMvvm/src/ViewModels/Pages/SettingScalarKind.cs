namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>
/// How a setting's JSON value is rendered: free text, a number, or a boolean.
/// </summary>
public enum SettingScalarKind
{
    /// <summary>
    /// True, False and Null are separate kinds, so each JSON literal can be rendered differently.
    /// </summary>
    Text,
    Number,
    True,
    False,
    Null
}
