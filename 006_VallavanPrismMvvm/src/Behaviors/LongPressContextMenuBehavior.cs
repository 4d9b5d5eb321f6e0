/*
 * Adds an attached long-press gesture to a FrameworkElement. Holding the left button for DelayMs
 * milliseconds (default 1000) opens the element's ContextMenu at the mouse point, while a shorter
 * press runs a Button's Command or raises its Click. Setting Enabled to true creates a per-element
 * ElementState, stores it in the private State attached property and wires its mouse and Unloaded
 * handlers. Setting Enabled to false unwires them, disposes the state and clears State.
 * ElementState tracks one press at a time with a DispatcherTimer and two flags: _mouseDown marks a
 * press in progress, and _longPressed records that the timer fired during it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Vallavan.Prism.Mvvm.Behaviors;

public static class LongPressContextMenuBehavior
{
    public static void SetEnabled(UIElement element, bool value) =>
        element.SetValue(EnabledProperty, value);

    public static bool GetEnabled(UIElement element) =>
        (bool)element.GetValue(EnabledProperty);

    public static void SetDelayMs(UIElement element, int value) =>
        element.SetValue(DelayMsProperty, value);

    public static int GetDelayMs(UIElement element) =>
        (int)element.GetValue(DelayMsProperty);

    /// <summary>
    /// The change callback runs only when the value actually changes, so assigning true again does
    /// not create a second ElementState.
    /// </summary>
    public static readonly DependencyProperty EnabledProperty =
        DependencyProperty.RegisterAttached(
            "Enabled",
            typeof(bool),
            typeof(LongPressContextMenuBehavior),
            new PropertyMetadata(false, OnEnabledChanged));

    public static readonly DependencyProperty DelayMsProperty =
        DependencyProperty.RegisterAttached(
            "DelayMs",
            typeof(int),
            typeof(LongPressContextMenuBehavior),
            new PropertyMetadata(1000));

    /// <summary>
    /// Holds the ElementState so the handlers added on enable can be found and removed on disable.
    /// </summary>
    private static readonly DependencyProperty StateProperty =
        DependencyProperty.RegisterAttached(
            "State",
            typeof(ElementState),
            typeof(LongPressContextMenuBehavior),
            new PropertyMetadata(null));

    private static void SetState(UIElement e, ElementState? s) =>
        e.SetValue(StateProperty, s);

    private static ElementState? GetState(UIElement e) =>
        (ElementState?)e.GetValue(StateProperty);

    private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Targets that are not FrameworkElements are ignored, both when enabling and when
        // disabling.
        if (d is not FrameworkElement fe) return;

        if ((bool)e.NewValue)
        {
            var state = new ElementState(fe);
            SetState(fe, state);

            fe.PreviewMouseLeftButtonDown += state.OnPreviewMouseLeftButtonDown;
            fe.PreviewMouseLeftButtonUp += state.OnPreviewMouseLeftButtonUp;
            fe.MouseLeave += state.OnMouseLeave;
            fe.Unloaded += state.OnUnloaded;
        }
        else
        {
            var state = GetState(fe);
            // Disabling an element that never got a state does nothing.
            if (state is null) return;

            fe.PreviewMouseLeftButtonDown -= state.OnPreviewMouseLeftButtonDown;
            fe.PreviewMouseLeftButtonUp -= state.OnPreviewMouseLeftButtonUp;
            fe.MouseLeave -= state.OnMouseLeave;
            fe.Unloaded -= state.OnUnloaded;

            state.Dispose();
            SetState(fe, null);
        }
    }

    // Isolated per-element state to ensure cleanup
    private class ElementState : IDisposable
    {
        private readonly FrameworkElement _element;
        private readonly DispatcherTimer _timer;
        private bool _longPressed;
        private bool _mouseDown;

        public ElementState(FrameworkElement element)
        {
            _element = element;
            _timer = new DispatcherTimer();
            _timer.Tick += Timer_Tick;
        }

        public void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _longPressed = false;
            _mouseDown = true;

            // DelayMs is read on every press, so a change takes effect on the next press. Values
            // below 1 are raised to 1 ms, so a delay of 0 or −5 gives a 1 ms interval.
            var delay = GetDelayMs(_element);
            _timer.Interval = TimeSpan.FromMilliseconds(Math.Max(1, delay));
            _timer.Start();

            // Capture so we can end the stroke on mouse up anywhere
            try { Mouse.Capture(_element); } catch { /* ignore */ }

            // Block immediate execution of any preview click handlers
            e.Handled = true;
        }

        public void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Whatever we do here, we own this click to prevent accidental immediate Click execution on mouse release
            e.Handled = true;

            // A release with no tracked press is swallowed and ignored. This happens when the
            // press did not start here or was cancelled by MouseLeave.
            if (!_mouseDown)
                return;

            _mouseDown = false;
            _timer.Stop();
            // The timer is stopped before _longPressed is checked, so a late tick cannot open the
            // menu after the release.
            ReleaseCaptureIfCaptured();

            // The press was already marked handled in preview, so a short click is replayed here.
            // The Command runs only if CanExecute allows it, and a Click event is raised when
            // there is no Command. Elements that are not Buttons get no click action.
            if (!_longPressed)
            {
                // Short click: execute the command or raise Click manually
                if (_element is Button btn)
                {
                    var cmd = btn.Command;
                    var cmdParam = btn.CommandParameter;

                    if (cmd != null)
                    {
                        if (cmd.CanExecute(cmdParam))
                            cmd.Execute(cmdParam);
                    }
                    else
                    {
                        // Raise the Click event from the button instance
                        btn.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, btn));
                    }
                }

                return;
            }


            // Otherwise: leave default behavior; the context menu should be showing
        }

        public void OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the element during a press cancels the long press: the timer stops, capture
            // is released and the flag is cleared, so the later mouse-up returns early.
            if (_mouseDown)
            {
                _timer.Stop();
                ReleaseCaptureIfCaptured();
                _mouseDown = false;
            }
        }

        private void Timer_Tick(object? sender, EventArgs e)
        {
            // The timer is stopped first so that it ticks at most once per press.
            _timer.Stop();

            // If the user released the mouse early, do nothing
            if (!_mouseDown)
                return;

            _longPressed = true;
            // Capture is released so the element no longer holds the mouse while its menu is open.
            ReleaseCaptureIfCaptured();

            // Force-show the element's context menu
            if (_element.ContextMenu is { } menu)
            {
                menu.PlacementTarget = _element;
                menu.Placement = PlacementMode.MousePoint;
                menu.IsOpen = true;
            }
        }

        private void ReleaseCaptureIfCaptured()
        {
            // Only capture held by this element is released; capture owned by another element is
            // left alone.
            if (Mouse.Captured == _element)
            {
                try { Mouse.Capture(null); } catch { /* ignore */ }
            }
        }

        public void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Unloading stops a pending press timer but leaves the handlers and state attached, so
            // they are still in place if the element is loaded again.
            _timer.Stop();
        }

        public void Dispose()
        {
            // Tick is detached so the timer no longer calls back into this state.
            _timer.Tick -= Timer_Tick;
            _timer.Stop();
        }
    }
}
