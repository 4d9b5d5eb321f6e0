/*
 * Closes the attached Popup when its host window moves, resizes, changes state, loses activation
 * or receives a mouse press outside the popup's content. OnAttached takes the first application
 * window that is active at that moment as the host and subscribes to its events. OnDetaching
 * unsubscribes and clears that reference. Each handler ends in ClosePopup, which acts only while
 * the popup is open.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Serilog;

namespace Vallavan.Prism.Mvvm.Behaviors;

/// <summary>
/// Behavior to close a popup when the host window becomes inactive or resized.
/// </summary>
public sealed class PopupCloseBehavior : Behavior<Popup>
{
    /// <summary>
    /// Set once on attach. If no window is active at that moment, it stays null and no window
    /// events are handled.
    /// </summary>
    private Window? _hostWindow;

    private void ClosePopup()
    {
        if (AssociatedObject?.IsOpen ?? false)
        {
            // The title is logged as null when no host window was found.
            Log.Debug("Closing popup with name {popupName} in window with title {windowTitle}", AssociatedObject.Name, _hostWindow?.Title);
            // SetCurrentValue closes the popup without replacing a binding on IsOpen.
            AssociatedObject.SetCurrentValue(Popup.IsOpenProperty, false);
        }
    }

    protected override void OnAttached()
    {
        base.OnAttached();

        // Get hosting window.
        _hostWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.IsActive);
        if (_hostWindow != null)
        {
            // Handle host window events.
            _hostWindow.LocationChanged += Window_LocationChanged;
            _hostWindow.SizeChanged += Window_SizeChanged;
            _hostWindow.StateChanged += Window_StateChanged;
            _hostWindow.Deactivated += Window_Deactivated;
            _hostWindow.PreviewMouseDown += Window_PreviewMouseDown;
        }
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();

        if (_hostWindow != null)
        {
            _hostWindow.LocationChanged -= Window_LocationChanged;
            _hostWindow.SizeChanged -= Window_SizeChanged;
            _hostWindow.StateChanged -= Window_StateChanged;
            _hostWindow.Deactivated -= Window_Deactivated;
            _hostWindow.PreviewMouseDown -= Window_PreviewMouseDown;
        }

        _hostWindow = null;
    }

    private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        ClosePopup();
    }

    private void Window_LocationChanged(object sender, System.EventArgs e)
    {
        ClosePopup();
    }

    private void Window_StateChanged(object sender, System.EventArgs e)
    {
        ClosePopup();
    }

    private void Window_Deactivated(object sender, System.EventArgs e)
    {
        ClosePopup();
    }

    private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        // Close popup if we're clicking outside of it
        if (AssociatedObject?.IsOpen ?? false)
        {
            // A press counts as inside only when the popup's Child reports the mouse over it. With
            // no Child, any press in the window closes the popup.
            if (AssociatedObject.Child?.IsMouseOver != true)
                ClosePopup();
        }
    }
}
