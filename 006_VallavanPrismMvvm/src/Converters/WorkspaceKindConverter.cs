/*
 * Maps each listed WorkspaceSourceType to the RecentItemIcon member of the same name; only the
 * forward direction is supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Vallavan.Prism.Mvvm.MarkupExtensions;
using Vallavan.Prism.Mvvm.ViewModels.Recent;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.Converters;

[ValueConversion(typeof(WorkspaceSourceType), typeof(RecentItemIcon))]
public sealed class WorkspaceKindConverter : ConverterMarkupExtension<WorkspaceKindConverter>
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Unknown enum values and non-WorkspaceSourceType inputs return
        // DependencyProperty.UnsetValue, which WPF treats as no value produced, so the binding
        // uses its FallbackValue or the property default.
        return value is WorkspaceSourceType sourceType
            ? sourceType switch
            {
                WorkspaceSourceType.Directory => RecentItemIcon.Directory,
                WorkspaceSourceType.PackageFile => RecentItemIcon.PackageFile,
                WorkspaceSourceType.CodeWorkspaceFile => RecentItemIcon.CodeWorkspaceFile,
                WorkspaceSourceType.Service => RecentItemIcon.Service,
                _ => DependencyProperty.UnsetValue
            }
            : DependencyProperty.UnsetValue;
    }

    public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
