/*
 * When BuildsAheadOnlyAtRest is true on an ItemsControl, dragging a vertical scroll-bar thumb
 * inside it sets the virtualizing cache length to zero for the drag and puts the earlier value
 * back afterwards. The change callback subscribes the control to the bubbling Thumb drag-started
 * and drag-completed routed events. The start handler saves the current cache length in a private
 * attached property, and the completion handler reads it, clears it and reapplies it. A completion
 * with no saved value changes nothing.
 */
namespace Vallavan.Prism.Mvvm.AttachedProperties;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

public static class ScrollDragService
{
    public static readonly DependencyProperty BuildsAheadOnlyAtRestProperty =
        DependencyProperty.RegisterAttached(
            "BuildsAheadOnlyAtRest",
            typeof(bool),
            typeof(ScrollDragService),
            new PropertyMetadata(false, OnBuildsAheadOnlyAtRestChanged));

    /// <summary>
    /// Private slot for the pre-drag cache length; being nullable, it reads as null when unset,
    /// which lets the restore step skip.
    /// </summary>
    private static readonly DependencyProperty RestingCacheLengthProperty =
        DependencyProperty.RegisterAttached(
            "RestingCacheLength",
            typeof(VirtualizationCacheLength?),
            typeof(ScrollDragService));

    public static bool GetBuildsAheadOnlyAtRest(DependencyObject obj) => (bool)obj.GetValue(BuildsAheadOnlyAtRestProperty);

    public static void SetBuildsAheadOnlyAtRest(DependencyObject obj, bool value) => obj.SetValue(BuildsAheadOnlyAtRestProperty, value);

    private static void OnBuildsAheadOnlyAtRestChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ItemsControl itemsControl) 
            return;

        // Removing first keeps at most one subscription per control when the flag is set true
        // repeatedly; setting it false only unsubscribes.
        itemsControl.RemoveHandler(Thumb.DragStartedEvent, (DragStartedEventHandler)OnDragStarted);
        itemsControl.RemoveHandler(Thumb.DragCompletedEvent, (DragCompletedEventHandler)OnDragCompleted);

        if (e.NewValue is true)
        {
            itemsControl.AddHandler(Thumb.DragStartedEvent, (DragStartedEventHandler)OnDragStarted);
            itemsControl.AddHandler(Thumb.DragCompletedEvent, (DragCompletedEventHandler)OnDragCompleted);
        }
    }

    private static bool IsVerticalScrollThumb(object source)
    {
        // Only a thumb whose direct visual parent is a vertical Track counts, so horizontal scroll
        // thumbs are ignored.
        return source is Thumb thumb
            && VisualTreeHelper.GetParent(thumb) is Track track
            && track.Orientation == Orientation.Vertical;
    }

    private static void OnDragStarted(object sender, DragStartedEventArgs e)
    {
        if (sender is not ItemsControl itemsControl || !IsVerticalScrollThumb(e.OriginalSource))
            return;

        itemsControl.SetValue(RestingCacheLengthProperty, VirtualizingPanel.GetCacheLength(itemsControl));

        // SetCurrentValue changes the effective value without replacing a binding or local value
        // set on CacheLength.
        itemsControl.SetCurrentValue(VirtualizingPanel.CacheLengthProperty, new VirtualizationCacheLength(0));
    }

    private static void OnDragCompleted(object sender, DragCompletedEventArgs e)
    {
        if (sender is not ItemsControl itemsControl || !IsVerticalScrollThumb(e.OriginalSource))
            return;

        if (itemsControl.GetValue(RestingCacheLengthProperty) is not VirtualizationCacheLength resting)
            return;

        // Clearing here makes the next drag capture a fresh resting value.
        itemsControl.ClearValue(RestingCacheLengthProperty);

        itemsControl.SetCurrentValue(VirtualizingPanel.CacheLengthProperty, resting);
    }
}
