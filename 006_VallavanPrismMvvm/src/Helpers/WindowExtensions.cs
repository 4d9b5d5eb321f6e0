namespace Vallavan.Prism.Mvvm.Helpers;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

public static class WindowExtensions
{
    /// <summary>
    /// Brings the <paramref name="window"/> to the front by activating it and
    /// briefly making it topmost.
    /// </summary>
    /// <param name="window">The window to bring to the front.</param>
    public static void ForceToFront(this Window window)
    {
        if (window == null)
        {
            return;
        }

        // Activate alone may not raise the window above others.
        _ = window.Activate();

        // Toggling Topmost on and off raises the window to the top of the z-order and then
        // restores normal stacking. SetCurrentValue keeps any binding on Topmost in place.
        window.SetCurrentValue(Window.TopmostProperty, true);
        window.SetCurrentValue(Window.TopmostProperty, false);
    }

    /// <summary>
    /// SingleOrDefault throws if more than one window reports IsActive, and returns null when the
    /// application has no active window.
    /// </summary>
    public static Window? ActiveWindowOrDefault => Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);

    /// <summary>
    /// Searches the window for a <see cref="Frame"/> of .Name "RootContentFrame".
    /// </summary>
    /// <param name="window">The window to look for the frame in.</param>
    public static Frame? RootContentFrame(this Window window) => window.FindName("RootContentFrame") as Frame;

    /// <summary>
    /// Searches the window for a <see cref="Page"/> that is contained by a frame
    /// of .Name "RootContentFrame".
    /// </summary>
    /// <param name="window">The window to look for the frame in.</param>
    public static Page? RootContentPage(this Window window) => RootContentFrame(window)?.Content as Page;

    /// <summary>
    /// Yields default unless the named frame currently hosts a Page that contains an element of the
    /// requested type.
    /// </summary>
    public static TResult? FindInFrame<TResult>(this Window window, string frameName, string elementName) where TResult : class
        => window.FindName(frameName) is Frame frame && frame.Content is Page page ? page.FindName(elementName) as TResult : default;
}
