using System.Windows;
using System.Windows.Controls;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Defers an element's tooltip resource until the tooltip first opens. Until then the element carries a
/// placeholder; on ToolTipOpening the keyed resource is looked up and kept as the element's ToolTip. If
/// the key cannot be resolved, the tooltip does not open.
/// </summary>
public static class DeferredToolTipService
{
    /// <summary>
    /// This is a bare object used only for identity, so it can never match a real tooltip value.
    /// </summary>
    private static readonly object Placeholder = new();

    public static readonly DependencyProperty ResourceKeyProperty =
        DependencyProperty.RegisterAttached(nameof(ResourceKeyProperty).Replace("Property", ""),
            typeof(object), typeof(DeferredToolTipService),
            new PropertyMetadata(null, OnResourceKeyChanged));

    public static object? GetResourceKey(DependencyObject obj) => obj.GetValue(ResourceKeyProperty);

    public static void SetResourceKey(DependencyObject obj, object? value) =>
        obj.SetValue(ResourceKeyProperty, value);

    public static object? Realize(FrameworkElement element)
    {
        // TryFindResource is used because a missing key is allowed here. The element keeps the
        // placeholder and can resolve later.
        if (element.ToolTip == Placeholder && GetResourceKey(element) is { } key)
            if (element.TryFindResource(key) is { } tip)
                element.ToolTip = tip;
        // The placeholder is never returned, so a null result means nothing could be resolved.
        return element.ToolTip == Placeholder ? null : element.ToolTip;
    }

    private static void OnResourceKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not FrameworkElement element)
            return;
        // Detaching first prevents a double subscription when the key is replaced.
        element.ToolTipOpening -= OnToolTipOpening;
        if (e.NewValue is null)
        {
            if (element.ToolTip == Placeholder)
                element.ToolTip = null;
        }
        else
        {
            element.ToolTip = Placeholder;
            element.ToolTipOpening += OnToolTipOpening;
        }
    }

    private static void OnToolTipOpening(object sender, ToolTipEventArgs e)
    {
        if (Realize((FrameworkElement)sender) is null)
        {
            // Handling the event suppresses the tooltip, so the placeholder object is never shown
            // as text.
            e.Handled = true;
        }
    }
}
