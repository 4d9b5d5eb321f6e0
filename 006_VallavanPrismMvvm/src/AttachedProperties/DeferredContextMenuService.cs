using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Serilog;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Shares a ContextMenu-valued resource as the context menu of many FrameworkElements without building it
/// for all of them up front. Each keyed element carries a shared placeholder until its menu is first
/// requested; the keyed resource is then looked up and kept as the element's ordinary ContextMenu.
/// </summary>
public static class DeferredContextMenuService
{
    private static ContextMenu CreatePlaceholder()
    {
        var placeholder = new ContextMenu();
        // One placeholder instance is shared by every keyed element. It has no items, so an open
        // that reaches it without Realize is logged.
        placeholder.Opened += (_, _) => Log.Warning("A deferred context menu opened before it was built, so it shows no items; open it through DeferredContextMenuService.Realize. Placement target: {PlacementTarget}", placeholder.PlacementTarget);
        // Clearing PlacementTarget on close stops the shared placeholder keeping the last element
        // it opened for.
        placeholder.Closed += (_, _) => placeholder.ClearValue(ContextMenu.PlacementTargetProperty);
        return placeholder;
    }

    public static readonly DependencyProperty ResourceKeyProperty =
        DependencyProperty.RegisterAttached(nameof(ResourceKeyProperty).Replace("Property", ""),
            typeof(object), typeof(DeferredContextMenuService),
            new PropertyMetadata(null, OnResourceKeyChanged));

    public static readonly DependencyProperty OpensMenuOfProperty =
        DependencyProperty.RegisterAttached(nameof(OpensMenuOfProperty).Replace("Property", ""),
            typeof(FrameworkElement), typeof(DeferredContextMenuService),
            new PropertyMetadata(null, OnOpensMenuOfChanged));

    private static readonly ContextMenu Placeholder = CreatePlaceholder();

    /// <summary>
    /// The ContextMenu-valued resource this element's ContextMenu is deferred to.
    /// </summary>
    public static object? GetResourceKey(DependencyObject obj) => obj.GetValue(ResourceKeyProperty);

    public static void SetResourceKey(DependencyObject obj, object? value) =>
        obj.SetValue(ResourceKeyProperty, value);

    /// <summary>
    /// Builds the element's menu from its key on first request and returns it. While the element still
    /// carries the placeholder, the keyed resource is looked up and assigned as its ContextMenu.
    /// </summary>
    public static ContextMenu Realize(FrameworkElement element)
    {
        // Realize resolves only while the placeholder is still set. Once realized, later calls
        // return the same menu, and a menu set directly is left alone. FindResource throws if the
        // key is missing.
        if (element.ContextMenu == Placeholder && GetResourceKey(element) is { } key)
            element.ContextMenu = (ContextMenu)element.FindResource(key);
        return element.ContextMenu!;
    }

    /// <summary>
    /// The element whose context menu a button opens when clicked.
    /// </summary>
    public static FrameworkElement? GetOpensMenuOf(DependencyObject obj) =>
        (FrameworkElement?)obj.GetValue(OpensMenuOfProperty);

    public static void SetOpensMenuOf(DependencyObject obj, FrameworkElement? value) =>
        obj.SetValue(OpensMenuOfProperty, value);

    private static void OnOpensMenuOfChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ButtonBase button) return;
        // The handler is detached first, so setting the property again never subscribes twice.
        button.Click -= OnOpenerClick;
        if (e.NewValue is not null) button.Click += OnOpenerClick;
    }

    /// <summary>
    /// Opens the subject's menu at the mouse pointer, with the subject as placement target and, unless
    /// the menu already binds it, the subject's DataContext.
    /// </summary>
    private static void OnOpenerClick(object sender, RoutedEventArgs e)
    {
        // Realize builds the subject's menu even if the subject itself was never right-clicked.
        if (GetOpensMenuOf((DependencyObject)sender) is not { } subject || Realize(subject) is not { } menu)
            return;
        // A DataContext binding the menu already has is kept, unless it is one set here for an earlier
        // subject. Otherwise the menu takes the subject's DataContext, because a popup does not inherit
        // it from the button.
        if (!BindingOperations.IsDataBound(menu, FrameworkElement.DataContextProperty)
            || BindingOperations.GetBinding(menu, FrameworkElement.DataContextProperty)?.Source is FrameworkElement)
            menu.SetBinding(FrameworkElement.DataContextProperty, new Binding { Path = new PropertyPath("DataContext"), Source = subject });
        menu.PlacementTarget = subject;
        menu.Placement = PlacementMode.MousePoint;
        menu.IsOpen = true;
    }

    private static void OnResourceKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not FrameworkElement element)
            return;
        // Detaching first keeps a single subscription when the key changes from one value to
        // another.
        element.ContextMenuOpening -= OnContextMenuOpening;
        if (e.NewValue is null)
        {
            // Only the placeholder is removed. A menu already realized, or one set directly, stays
            // on the element.
            if (element.ContextMenu == Placeholder)
                element.ContextMenu = null;
        }
        else
        {
            element.ContextMenu = Placeholder;
            element.ContextMenuOpening += OnContextMenuOpening;
        }
    }

    private static void OnContextMenuOpening(object sender, ContextMenuEventArgs e) =>
        Realize((FrameworkElement)sender);
}
