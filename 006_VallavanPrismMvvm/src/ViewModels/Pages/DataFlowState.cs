namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>
/// Whole states of a data/privacy flow for the "Data &amp; privacy" panel: <c>On</c>/<c>Off</c> carry the user's
/// consent preference, <c>AlwaysOn</c> is a flow that doesn't ask for consent.
/// </summary>
public enum DataFlowState
{
    /// <summary>
    /// AlwaysOn flows are shown without any consent toggle.
    /// </summary>
    AlwaysOn,
    On,
    Off
}
