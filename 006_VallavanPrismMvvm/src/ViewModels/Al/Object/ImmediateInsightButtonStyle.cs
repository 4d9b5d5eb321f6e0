namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

/// <summary>
/// How an immediate-insight button is rendered.
/// </summary>
public enum ImmediateInsightButtonStyle
{
    /// <summary>
    /// Show only the necessary icon.
    /// </summary>
    Icon,

    /// <summary>
    /// Show only the name (do not show status).
    /// </summary>
    Name,

    /// <summary>
    /// Show both the icon (if necessary) and the name(without status).
    /// </summary>
    IconAndName
}
