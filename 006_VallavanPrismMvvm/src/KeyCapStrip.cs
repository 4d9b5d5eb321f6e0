/*
 * Shows a list of key names as a horizontal row of bordered caps, one per string. Setting Keys
 * runs Show, which reuses cached cap borders, rewrites their text, then trims or appends panel
 * children so their count matches.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Vallavan.Prism.Mvvm;

public sealed class KeyCapStrip : StackPanel
{
    public static readonly DependencyProperty KeysProperty =
        DependencyProperty.Register(
            nameof(Keys), typeof(IReadOnlyList<string>), typeof(KeyCapStrip),
            new PropertyMetadata(null, (d, e) => ((KeyCapStrip)d).Show((IReadOnlyList<string>?)e.NewValue)));

    /// <summary>
    /// One sealed, empty style shared by every cap's text; because it is set explicitly, implicit
    /// TextBlock styles from resources do not apply.
    /// </summary>
    private static readonly Style KeyTextStyle = CreateKeyTextStyle();

    private readonly List<Border> caps = new();

    public KeyCapStrip()
    {
        Orientation = Orientation.Horizontal;
    }

    public IReadOnlyList<string>? Keys
    {
        get => (IReadOnlyList<string>?)GetValue(KeysProperty);
        set => SetValue(KeysProperty, value);
    }

    /// <summary>
    /// Caps are created lazily and kept after removal, and Children always holds caps in order from
    /// the first. With three keys and then one, caps keeps three and Children drops to one; a later
    /// two re-adds caps[1] with its new text. Null keys clear the strip.
    /// </summary>
    private void Show(IReadOnlyList<string>? keys)
    {
        var count = keys?.Count ?? 0;
        for (var i = 0; i < count; i++)
        {
            if (i == caps.Count)
            {
                caps.Add(CreateCap());
            }
            ((TextBlock)caps[i].Child).Text = keys![i];
        }
        if (Children.Count > count)
        {
            Children.RemoveRange(count, Children.Count - count);
        }
        for (var i = Children.Count; i < count; i++)
        {
            Children.Add(caps[i]);
        }
    }

    private static Border CreateCap()
    {
        var text = new TextBlock { FontSize = 11, Style = KeyTextStyle, TextAlignment = TextAlignment.Center };
        // Resource references make the brushes follow whatever those keys resolve to, so they
        // update when the resources change.
        text.SetResourceReference(TextBlock.ForegroundProperty, "TextFillColorSecondaryBrush");
        var cap = new Border
        {
            BorderThickness = new Thickness(1),
            Child = text,
            CornerRadius = new CornerRadius(3),
            Margin = new Thickness(3, 0, 0, 0),
            MinWidth = 22,
            Padding = new Thickness(5, 0, 5, 0),
        };
        cap.SetResourceReference(Border.BorderBrushProperty, "ControlStrokeColorDefaultBrush");
        return cap;
    }

    private static Style CreateKeyTextStyle()
    {
        var style = new Style(typeof(TextBlock));
        style.Seal();
        return style;
    }
}
