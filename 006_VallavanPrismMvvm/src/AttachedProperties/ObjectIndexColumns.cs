/*
 * Defines inheritable attached values for a grouped table: one shown flag and nine column widths.
 * Every property is registered with the Inherits option, so a value set on the list or grid flows
 * down to each element inside it. Row and header templates in every group can then read the same
 * widths and stay aligned. Widths default to 0 and the flag to false until an ancestor sets them.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Inherited column widths and shown state of a grouped object-index table
/// — attach once to the grouped list/data grid.
/// </summary>
public static class ObjectIndexColumns
{
    /// <summary>
    /// Inheritance lets a single assignment on the container reach item containers and templates
    /// created later, without binding each one back to the container.
    /// </summary>
    public static readonly DependencyProperty IsShownProperty = DependencyProperty.RegisterAttached(
        "IsShown",
        typeof(bool),
        typeof(ObjectIndexColumns),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

    /// <summary>
    /// These fields are initialized in declaration order during static construction. Each name
    /// passed to RegisterWidth must differ, because registering the same name twice for one owner
    /// type throws.
    /// </summary>
    public static readonly DependencyProperty CaptionWidthProperty = RegisterWidth("CaptionWidth");
    public static readonly DependencyProperty ExtendsWidthProperty = RegisterWidth("ExtendsWidth");
    public static readonly DependencyProperty SourceTableWidthProperty = RegisterWidth("SourceTableWidth");
    public static readonly DependencyProperty ExtendedByWidthProperty = RegisterWidth("ExtendedByWidth");
    public static readonly DependencyProperty EventPublishersWidthProperty = RegisterWidth("EventPublishersWidth");
    public static readonly DependencyProperty NamespaceWidthProperty = RegisterWidth("NamespaceWidth");
    public static readonly DependencyProperty FolderWidthProperty = RegisterWidth("FolderWidth");
    public static readonly DependencyProperty ModuleWidthProperty = RegisterWidth("ModuleWidth");
    public static readonly DependencyProperty TrailingWidthProperty = RegisterWidth("TrailingWidth");

    public static bool GetIsShown(DependencyObject element) => (bool)element.GetValue(IsShownProperty);
    public static void SetIsShown(DependencyObject element, bool value) => element.SetValue(IsShownProperty, value);

    /// <summary>
    /// The getters unbox to double, which holds because every width property is registered with
    /// typeof(double) and a double default.
    /// </summary>
    public static double GetCaptionWidth(DependencyObject element) => (double)element.GetValue(CaptionWidthProperty);
    public static void SetCaptionWidth(DependencyObject element, double value) => element.SetValue(CaptionWidthProperty, value);

    public static double GetExtendsWidth(DependencyObject element) => (double)element.GetValue(ExtendsWidthProperty);
    public static void SetExtendsWidth(DependencyObject element, double value) => element.SetValue(ExtendsWidthProperty, value);

    public static double GetSourceTableWidth(DependencyObject element) => (double)element.GetValue(SourceTableWidthProperty);
    public static void SetSourceTableWidth(DependencyObject element, double value) => element.SetValue(SourceTableWidthProperty, value);

    public static double GetExtendedByWidth(DependencyObject element) => (double)element.GetValue(ExtendedByWidthProperty);
    public static void SetExtendedByWidth(DependencyObject element, double value) => element.SetValue(ExtendedByWidthProperty, value);

    public static double GetEventPublishersWidth(DependencyObject element) => (double)element.GetValue(EventPublishersWidthProperty);
    public static void SetEventPublishersWidth(DependencyObject element, double value) => element.SetValue(EventPublishersWidthProperty, value);

    public static double GetNamespaceWidth(DependencyObject element) => (double)element.GetValue(NamespaceWidthProperty);
    public static void SetNamespaceWidth(DependencyObject element, double value) => element.SetValue(NamespaceWidthProperty, value);

    public static double GetFolderWidth(DependencyObject element) => (double)element.GetValue(FolderWidthProperty);
    public static void SetFolderWidth(DependencyObject element, double value) => element.SetValue(FolderWidthProperty, value);

    public static double GetModuleWidth(DependencyObject element) => (double)element.GetValue(ModuleWidthProperty);
    public static void SetModuleWidth(DependencyObject element, double value) => element.SetValue(ModuleWidthProperty, value);

    public static double GetTrailingWidth(DependencyObject element) => (double)element.GetValue(TrailingWidthProperty);
    public static void SetTrailingWidth(DependencyObject element, double value) => element.SetValue(TrailingWidthProperty, value);

    /// <summary>
    /// Shared registration for every width: a double with default 0d that inherits down the element
    /// tree. The name passed in becomes the attached property's name, so it must match its Get/Set
    /// accessor pair for XAML to find it.
    /// </summary>
    private static DependencyProperty RegisterWidth(string name)
        => DependencyProperty.RegisterAttached(
            name,
            typeof(double),
            typeof(ObjectIndexColumns),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Inherits));
}
