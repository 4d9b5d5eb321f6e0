/*
 * Maps a bound string to Visibility. It is Visible when the string is non-empty, or when it is
 * empty under the WhenEmpty parameter, and Collapsed otherwise. Any non-string value, including
 * null, is Collapsed whatever the parameter says.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.Converters;

[ValueConversion(typeof(string), typeof(Visibility))]
public sealed class StringToVisibilityConverter : IValueConverter
{
    private enum Parameter
    {
        WhenNotEmpty,
        WhenEmpty
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A missing or unrecognized parameter string defaults to WhenNotEmpty; the match is on the
        // enum member names.
        var parameterValue = Enum.TryParse(typeof(Parameter), parameter as string, out var param)
            ? param
            : Parameter.WhenNotEmpty;
        return value is string text
            ? parameterValue switch
            {
                Parameter.WhenNotEmpty => text.Length > 0 ? Visibility.Visible : Visibility.Collapsed,
                Parameter.WhenEmpty => text.Length > 0 ? Visibility.Collapsed : Visibility.Visible,
                _ => throw new ArgumentOutOfRangeException()
            }
            : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
