/*
 * Runs an ICommand when a chosen mouse button is pressed on the attached FrameworkElement. The
 * MouseDown handler is added in OnAttached and removed in OnDetaching. On each press the handler
 * compares the changed button with Button (default Middle) and executes Command when they match.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Vallavan.Prism.Mvvm.Behaviors;

public sealed class MouseDownBehavior : Behavior<FrameworkElement>
{
    public static readonly DependencyProperty ButtonProperty =
        DependencyProperty.Register(
            nameof(Button),
            typeof(MouseButton),
            typeof(MouseDownBehavior),
            new FrameworkPropertyMetadata(
                MouseButton.Middle,
                FrameworkPropertyMetadataOptions.Journal));

    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.Register(
            nameof(Command),
            typeof(ICommand),
            typeof(MouseDownBehavior),
            new FrameworkPropertyMetadata(
                default(ICommand),
                FrameworkPropertyMetadataOptions.Journal));

    public MouseButton Button
    {
        get => (MouseButton) GetValue(ButtonProperty);
        set => SetValue(ButtonProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand) GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    protected override void OnAttached()
    {
        AssociatedObject.MouseDown += AssociatedObject_MouseDown;
    }

    private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Presses of other buttons are ignored, for example a left click when Button is Middle.
        if (e.ChangedButton != Button)
            return;

        // CanExecute and Execute both receive null as their parameter. A null Command yields false
        // here, so nothing runs.
        if (Command?.CanExecute(null) ?? false)
            Command.Execute(null);
    }

    protected override void OnDetaching()
    {
        AssociatedObject.MouseDown -= AssociatedObject_MouseDown;
    }
}
