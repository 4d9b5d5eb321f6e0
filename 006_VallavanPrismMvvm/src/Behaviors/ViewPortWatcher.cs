using System;
using System.Windows;
using System.Windows.Controls;
using Vallavan.Prism.Mvvm.Helpers;

namespace Vallavan.Prism.Mvvm.Behaviors;

/// <summary>
/// Reports on each layout pass whether an element overlaps its enclosing ScrollViewer's viewport,
/// through an IViewPortAware DataContext.
/// </summary>
public static class ViewPortWatcher
{
    public static readonly DependencyProperty IsInViewPortTrackingProperty =
          DependencyProperty.RegisterAttached(
                "IsInViewPortTracking",
                typeof(bool),
                typeof(ViewPortWatcher),
                new PropertyMetadata(false, OnIsInViewPortTrackingChanged));

    public static void SetIsInViewPortTracking(DependencyObject element, bool value)
        => element.SetValue(IsInViewPortTrackingProperty, value);

    public static bool GetIsInViewPortTracking(DependencyObject element)
        => (bool)element.GetValue(IsInViewPortTrackingProperty);

    private static void OnIsInViewPortTrackingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Validate we're on a FrameworkElement
        if (d is not FrameworkElement fe || e.NewValue is not bool isEnabled || !isEnabled)
            return;

        RoutedEventHandler? onLoaded = null;
        onLoaded = (_, _) =>
        {
            // Remove this, we want a single observer that persists in the visual lifetime
            fe.Loaded -= onLoaded;

            // Find the enclosing ScrollViewer
            var scrollViewer = fe.VisualAncestorOrSelf<ScrollViewer>();
            if(scrollViewer is null) return;

            EventHandler onLayoutUpdated = (_, _) =>
            {
                // Ensure fe is a descendant of scrollViewer
                if(!scrollViewer.IsAncestorOf(fe))
                    return;

                // Transform the element's bounds to the ScrollViewer's coordinate space
                var transform = fe.TransformToAncestor(scrollViewer);
                // Element bounds in viewer space; the viewport starts at 0,0 there because
                // scrolled content is already shifted by the offset.
                var fapRect = transform.TransformBounds(new Rect(0, 0, fe.ActualWidth, fe.ActualHeight));
                // Compute the viewport rectangle
                var viewportRect = new Rect(0, 0, scrollViewer.ViewportWidth, scrollViewer.ViewportHeight);
                // Determine if the fe is in the viewport
                var isInViewPort = viewportRect.IntersectsWith(fapRect);
                // Visibility is sent separately; a collapsed element can still count as
                // intersecting.
                var visibility = fe.Visibility;

                // Runs on every layout pass, so the DataContext receives repeated, unchanged
                // values.
                TryNotify(fe, isInViewPort, visibility);
            };

            RoutedEventHandler? onUnloaded = null;
            onUnloaded = (_, _) =>
            {
                // Remove this event as the fe is no longer in the visual tree
                fe.Unloaded -= onUnloaded;
                // Stop watching layout updates of the element
                fe.LayoutUpdated -= onLayoutUpdated;
                // Resume tracking if the element is loaded again
                fe.Loaded += onLoaded;
            };

            fe.LayoutUpdated += onLayoutUpdated;
            fe.Unloaded += onUnloaded;
        };
        fe.Loaded += onLoaded;
    }

    private static void TryNotify(FrameworkElement frameworkElement, bool isInViewPort, Visibility visibility)
    {
        if (frameworkElement?.DataContext is IViewPortAware viewPortAware)
            viewPortAware.SetIsInViewPort(isInViewPort, visibility);
    }
}
