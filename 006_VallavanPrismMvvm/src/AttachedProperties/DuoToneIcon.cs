using System.Windows;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Inherited flags that tell a two-tone icon how to colour itself.
/// </summary>
public static class DuoToneIcon
{
    /// <summary>
    /// Marks an element, and everything inside it, as lying on the accent colour. Default false.
    /// </summary>
    public static readonly DependencyProperty IsOnAccentProperty =
        DependencyProperty.RegisterAttached(nameof(IsOnAccentProperty).Replace("Property", ""),
            typeof(bool), typeof(DuoToneIcon),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

    public static bool GetIsOnAccent(DependencyObject element) => (bool)element.GetValue(IsOnAccentProperty);

    public static void SetIsOnAccent(DependencyObject element, bool value) => element.SetValue(IsOnAccentProperty, value);

    /// <summary>
    /// Marks an element, and everything inside it, as not following the selection state of its row.
    /// Default false.
    /// </summary>
    public static readonly DependencyProperty IgnoresRowSelectionProperty =
        DependencyProperty.RegisterAttached(nameof(IgnoresRowSelectionProperty).Replace("Property", ""), typeof(bool),
            typeof(DuoToneIcon), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

    public static bool GetIgnoresRowSelection(DependencyObject element) =>
        (bool)element.GetValue(IgnoresRowSelectionProperty);

    public static void SetIgnoresRowSelection(DependencyObject element, bool value) =>
        element.SetValue(IgnoresRowSelectionProperty, value);
}
