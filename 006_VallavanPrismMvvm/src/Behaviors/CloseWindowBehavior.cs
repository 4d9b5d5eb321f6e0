using System.ComponentModel;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace Vallavan.Prism.Mvvm.Behaviors;

/// <summary>
/// A behavior that closes the attached Window when a specified <see cref="DependencyProperty"/> becomes true.
/// </summary>
public class CloseWindowBehavior : Behavior<Window>
{
    /// <summary>
    /// Identifies the <see cref="DependencyProperty"/> for the <see cref="CloseTrigger"/> property.
    /// </summary>
    public static readonly DependencyProperty CloseTriggerProperty =
        DependencyProperty.Register(
            nameof(CloseTrigger),
            typeof(bool),
            typeof(CloseWindowBehavior),
            new PropertyMetadata(default(bool), OnCloseTriggerChanged)
        );

    /// <summary>
    /// Gets or sets a value indicating whether the window should be closed.
    /// When set to true, <see cref="Window.Close()"/> is invoked.
    /// </summary>
    [Category("CloseWindow")]
    public bool CloseTrigger
    {
        get { return (bool)GetValue(CloseTriggerProperty); }
        set { SetValue(CloseTriggerProperty, value); }
    }

    /// <summary>
    /// Only a change to true closes the window. To fire again, a bound value must go false and then
    /// true, since the callback runs only on change.
    /// </summary>
    private static void OnCloseTriggerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as CloseWindowBehavior)?.OnCloseTriggerChanged();
    }

    private void OnCloseTriggerChanged()
    {
        if (CloseTrigger)
        {
            // If a Closing handler cancels, CloseTrigger stays true, so a later close needs that
            // false-to-true toggle.
            AssociatedObject.Close();
        }
    }
}
