/*
 * Shows placeholder text inside an empty TextBox by inserting a non-clickable TextBlock into the
 * box's template, behind its content host. Changing Placeholder or IsVisible subscribes the box's
 * events once. The TextBlock is then created at once if the box is loaded, or on Loaded otherwise.
 * The created TextBlock is kept in a private attached property, so later events update its text,
 * visibility and brush instead of building another one.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

public static class PlaceholderService
{
    public static readonly DependencyProperty PlaceholderProperty;
    public static readonly DependencyProperty IsVisibleProperty;
    /// <summary>
    /// Set once handlers are attached, so repeated Placeholder or IsVisible changes do not
    /// subscribe the same TextBox again.
    /// </summary>
    private static readonly DependencyProperty IsRegisteredProperty;
    private static readonly DependencyProperty PlaceholderTextBlockProperty;

    static PlaceholderService()
    {
        PlaceholderProperty = DependencyProperty.RegisterAttached(
            "Placeholder",
            typeof(string),
            typeof(PlaceholderService),
            new PropertyMetadata(string.Empty, OnPlaceholderChanged));

        IsVisibleProperty = DependencyProperty.RegisterAttached(
            "IsVisible",
            typeof(bool),
            typeof(PlaceholderService),
            new PropertyMetadata(true, OnIsVisibleChanged));

        IsRegisteredProperty = DependencyProperty.RegisterAttached(
            "IsRegistered",
            typeof(bool),
            typeof(PlaceholderService),
            new PropertyMetadata(false));

        PlaceholderTextBlockProperty = DependencyProperty.RegisterAttached(
            "PlaceholderTextBlock",
            typeof(TextBlock),
            typeof(PlaceholderService));
    }

    public static string GetPlaceholder(DependencyObject obj)
        => (string)obj.GetValue(PlaceholderProperty);

    public static void SetPlaceholder(DependencyObject obj, string value)
        => obj.SetValue(PlaceholderProperty, value);

    public static bool GetIsVisible(DependencyObject obj)
        => (bool)obj.GetValue(IsVisibleProperty);

    public static void SetIsVisible(DependencyObject obj, bool value)
        => obj.SetValue(IsVisibleProperty, value);

    private static void OnPlaceholderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox textBox)
        {
            return;
        }

        OnPlaceholderStateChanged(textBox, e);
    }

    private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox textBox)
        {
            return;
        }

        OnPlaceholderStateChanged(textBox, e);
    }

    private static void OnPlaceholderStateChanged(TextBox textBox, DependencyPropertyChangedEventArgs e)
    {
        if (DesignerProperties.GetIsInDesignMode(textBox))
        {
            return;
        }

        // Only a Placeholder change updates the existing text. An IsVisible change falls through
        // to the loaded check, where EnsurePlaceholder recomputes visibility.
        if (e.Property == PlaceholderProperty)
        {
            var existing = textBox.GetValue(PlaceholderTextBlockProperty) as TextBlock;
            if (existing is not null)
            {
                existing.Text = (string)e.NewValue;
            }
        }

        var isRegistered = (bool)textBox.GetValue(IsRegisteredProperty);
        if (!isRegistered)
        {
            textBox.SetCurrentValue(IsRegisteredProperty, true);

            // The handlers capture the TextBox and are added once per box. Loaded builds the
            // placeholder, text and visibility changes toggle it, and focus and enabled changes
            // recolor it.
            textBox.Loaded += (_, _) => EnsurePlaceholder(textBox);
            textBox.TextChanged += (_, _) => UpdateVisibility(textBox);
            textBox.IsVisibleChanged += (_, _) => UpdateVisibility(textBox);
            textBox.IsKeyboardFocusWithinChanged += (_, _) => UpdateForeground(textBox);
            textBox.IsEnabledChanged += (_, _) => UpdateForeground(textBox);
        }

        // Before Loaded the template may not be applied yet, so creation waits for the Loaded
        // handler instead.
        if (textBox.IsLoaded)
        {
            EnsurePlaceholder(textBox);
        }
    }

    private static void EnsurePlaceholder(TextBox textBox)
    {
        var existing = textBox.GetValue(PlaceholderTextBlockProperty) as TextBlock;
        if (existing is not null)
        {
            UpdateVisibility(textBox, existing);
            return;
        }

        // Forces the template to be built so PART_ContentHost can be found. If that part is
        // absent, or its parent is not a Panel, no placeholder is made and the method returns.
        textBox.ApplyTemplate();
        if (textBox.Template.FindName("PART_ContentHost", textBox) is not FrameworkElement contentHost)
        {
            return;
        }

        if (VisualTreeHelper.GetParent(contentHost) is not Panel parent)
        {
            return;
        }

        // Single-line boxes that do not wrap center the text vertically; multi-line boxes align it
        // to the top and copy the box's wrapping. Font settings are copied once, at creation.
        var placeholder = new TextBlock
        {
            Text = GetPlaceholder(textBox),
            IsHitTestVisible = false,
            VerticalAlignment = textBox is { AcceptsReturn: false, TextWrapping: TextWrapping.NoWrap }
                ? VerticalAlignment.Center
                : VerticalAlignment.Top,
            TextWrapping = textBox.AcceptsReturn ? textBox.TextWrapping : TextWrapping.NoWrap,
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = contentHost.Margin,
            FontFamily = textBox.FontFamily,
            FontSize = textBox.FontSize,
            FontStyle = textBox.FontStyle,
            FontWeight = textBox.FontWeight,
            FontStretch = textBox.FontStretch
        };

        // The binding replaces the Margin set above and keeps it following the TextBox's Padding,
        // shifted 2 to the right by the converter.
        placeholder.SetBinding(FrameworkElement.MarginProperty, new Binding("Padding")
        {
            Source = textBox,
            Converter = PaddingToMarginConverter.Instance
        });
        UpdateForeground(textBox, placeholder);

        // Index 0 puts the placeholder first among the panel's children, so the content host draws
        // on top of it.
        parent.Children.Insert(0, placeholder);

        // In a Grid the placeholder must occupy the content host's cell; otherwise it would sit in
        // row 0, column 0.
        if (parent is Grid)
        {
            var row = Grid.GetRow(contentHost);
            var column = Grid.GetColumn(contentHost);
            Grid.SetRow(placeholder, row);
            Grid.SetColumn(placeholder, column);
        }

        textBox.SetCurrentValue(PlaceholderTextBlockProperty, placeholder);
        UpdateVisibility(textBox, placeholder);
    }

    private static void UpdateForeground(TextBox textBox)
    {
        if (textBox.GetValue(PlaceholderTextBlockProperty) is TextBlock placeholder)
        {
            UpdateForeground(textBox, placeholder);
        }
    }

    private static void UpdateForeground(TextBox textBox, TextBlock placeholder)
    {
        // Disabled wins over focus: a disabled box uses the disabled brush even with focus inside
        // it. Otherwise, focus selects the tertiary brush and the remaining case the secondary
        // one.
        var key = !textBox.IsEnabled
            ? "TextFillColorDisabledBrush"
            : textBox.IsKeyboardFocusWithin
                ? "TextFillColorTertiaryBrush"
                : "TextFillColorSecondaryBrush";
        placeholder.SetResourceReference(TextBlock.ForegroundProperty, key);
    }

    private static void UpdateVisibility(TextBox textBox)
    {
        if (textBox.GetValue(PlaceholderTextBlockProperty) is TextBlock placeholder)
        {
            UpdateVisibility(textBox, placeholder);
        }
    }

    private static void UpdateVisibility(TextBox textBox, TextBlock placeholder)
    {
        // Shown only while the text is null or empty, the TextBox itself is visible and the
        // IsVisible attached value is true.
        var shouldShow = string.IsNullOrEmpty(textBox.Text)
                         && textBox.IsVisible
                         && GetIsVisible(textBox);

        placeholder.SetCurrentValue(UIElement.VisibilityProperty,
            shouldShow ? Visibility.Visible : Visibility.Collapsed);
    }
}

internal sealed class PaddingToMarginConverter : IValueConverter
{
    public static readonly PaddingToMarginConverter Instance = new();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is Thickness padding)
        {
            // Adds 2 to the left side only, so padding (10,5,10,5) becomes margin (12,5,10,5).
            // Anything that is not a Thickness gives (2,0,0,0).
            return new Thickness(padding.Left + 2, padding.Top, padding.Right, padding.Bottom);
        }

        return new Thickness(2, 0, 0, 0);
    }

    /// <summary>
    /// The placeholder's Margin binding flows only from Padding, so there is no reverse conversion.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
