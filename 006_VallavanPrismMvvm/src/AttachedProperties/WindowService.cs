namespace Vallavan.Prism.Mvvm.AttachedProperties;

using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

/// <summary>
/// Attached behaviour that closes a Window when Escape reaches it and no descendant has already
/// handled the key.
/// </summary>
public static class WindowService
{
    public static readonly DependencyProperty EscapeClosesWindowProperty =
        DependencyProperty.RegisterAttached(
            "EscapeClosesWindow",
            typeof(bool),
            typeof(WindowService),
            new FrameworkPropertyMetadata(false, OnEscapeClosesWindowChanged));

    public static bool GetEscapeClosesWindow(DependencyObject d) =>
        (bool)d.GetValue(EscapeClosesWindowProperty);

    public static void SetEscapeClosesWindow(DependencyObject d, bool value) =>
        d.SetValue(EscapeClosesWindowProperty, value);

    private static void OnEscapeClosesWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // In the designer nothing is subscribed, so design surfaces never close on Escape.
        if (DesignerProperties.GetIsInDesignMode(d))
            return;

        if (d is not Window window)
            return;

        // Only a transition to true subscribes; any other value unsubscribes.
        if (e.NewValue is true)
        {
            window.KeyDown += Window_KeyDown;
            return;
        }

        window.KeyDown -= Window_KeyDown;
    }

    /// <summary>
    /// Close the window when Escape is pressed and no descendant control has consumed it.
    /// Bubbles up from the focused element; an editor that handles Escape to commit an edit
    /// marks the event handled, keeping that behavior intact.
    /// </summary>
    private static void Window_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Escape || e.Handled)
            return;

        // The event is marked handled before closing, so other handlers further up the route do
        // not act on the same Escape.
        e.Handled = true;
        ((Window)sender).Close();
    }
}
