using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Runs <see cref="CommandProperty"/> on a double click over any item the ItemsControl holds. One handler
/// on the containing control rather than one per item.
/// </summary>
public static class ItemDoubleClick
{
    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.RegisterAttached(nameof(CommandProperty).Replace("Property", ""),
            typeof(ICommand), typeof(ItemDoubleClick),
            new PropertyMetadata(null, OnCommandChanged));

    public static ICommand? GetCommand(DependencyObject obj) => (ICommand?)obj.GetValue(CommandProperty);

    public static void SetCommand(DependencyObject obj, ICommand? value) => obj.SetValue(CommandProperty, value);

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ItemsControl control)
            return;
        // Detaching first keeps one subscription when the command is replaced, and none when it is
        // cleared to null.
        control.MouseDoubleClick -= OnMouseDoubleClick;
        if (e.NewValue is not null)
            control.MouseDoubleClick += OnMouseDoubleClick;
    }

    private static void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        var itemsControl = (ItemsControl)sender;
        // The command runs only when CanExecute allows it, always with a null parameter. The
        // clicked item is not passed.
        if (e.OriginalSource is DependencyObject source
            && IsInItem(itemsControl, source)
            && GetCommand(itemsControl) is { } command
            && command.CanExecute(null))
        {
            command.Execute(null);
            // The event is marked handled only when the command ran. Double clicks on empty space
            // or headers still bubble.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Whether the click landed inside one of the control's item containers. A GroupItem is a group
    /// header, not an item, hence the exemption.
    /// </summary>
    private static bool IsInItem(ItemsControl itemsControl, DependencyObject source)
    {
        // The walk goes up from the clicked element and stops at the control itself. Clicks on the
        // control's own chrome never count as an item.
        for (var node = source; node is not null && node != itemsControl; node = Parent(node))
            if (node is not GroupItem
                && ItemsControl.ItemsControlFromItemContainer(node) == itemsControl)
                return true;
        return false;
    }

    private static DependencyObject? Parent(DependencyObject node) =>
        node is Visual or Visual3D ? VisualTreeHelper.GetParent(node) : LogicalTreeHelper.GetParent(node);
}
