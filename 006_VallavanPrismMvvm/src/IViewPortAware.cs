namespace Vallavan.Prism.Mvvm;

using System.Windows;

/// <summary>
/// Notifies whether the element is in the view port
/// and/or the <see cref="System.Windows.Visibility"/> value changed.
/// </summary>
public interface IViewPortAware
{
    /// <summary>
    /// Receives the element's view-port state together with its current Visibility.
    /// </summary>
    void SetIsInViewPort(bool isInViewPort, Visibility visibility);
}
