using System.Windows;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Inherited flag that hides the object type icon within an element subtree.
/// </summary>
public static class ObjectTypeIcon
{
    /// <summary>
    /// Inherits, so one setting on a container hides the icon in every descendant that reads it; a
    /// descendant can set false to override.
    /// </summary>
    public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.RegisterAttached(
        "IsHidden",
        typeof(bool),
        typeof(ObjectTypeIcon),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

    public static bool GetIsHidden(DependencyObject element) => (bool)element.GetValue(IsHiddenProperty);
    public static void SetIsHidden(DependencyObject element, bool value) => element.SetValue(IsHiddenProperty, value);
}
