/*
 * Turns a bound string into a bool: true when it is non-empty, or, under the WhenEmpty parameter,
 * when it is empty. Any non-string value, including null, gives false, and ConvertBack is not
 * implemented.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.Converters;

[ValueConversion(typeof(string), typeof(bool))]
public sealed class StringToBooleanConverter : IValueConverter
{
    private enum Parameter
    {
        WhenNotEmpty,
        WhenEmpty
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A missing or unparsable parameter string falls back to WhenNotEmpty, so only an exact
        // enum name such as "WhenEmpty" changes the mode.
        var parameterValue = Enum.TryParse(typeof(Parameter), parameter as string, out var param)
            ? param
            : Parameter.WhenNotEmpty;
        return value is string text
            ? parameterValue switch
            {
                Parameter.WhenNotEmpty => text.Length > 0,
                Parameter.WhenEmpty => text.Length <= 0,
                _ => throw new ArgumentOutOfRangeException()
            }
            : false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
