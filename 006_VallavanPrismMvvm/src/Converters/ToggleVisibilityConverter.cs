/*
 * Inverts a Visibility: Visible becomes Collapsed, and Hidden or Collapsed become Visible. Any
 * other value returns Binding.DoNothing, so the target keeps its current value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.Converters;

public sealed class ToggleVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is Visibility visibility)
        {
            return visibility != Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
        }
        return Binding.DoNothing;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Back-conversion reuses the same inversion; Hidden only maps back as Collapsed, never as
        // Hidden.
        return Convert(value, targetType, parameter, culture);
    }
}
