/*
 * Multi-binding converter that outputs the text in values[0] only while values[1] is the boolean
 * true. Fewer than two values, a false or non-bool flag, or empty text all give an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.Converters;

public sealed class StringWhenTrueConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values == null || values.Length < 2 || values[1] is not bool boolValue || !boolValue)
        {
            return string.Empty;
        }
        var text = values[0] as string;
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        // With the parameter "Space", enabled non-empty text comes out as a single space instead
        // of the text itself.
        if (!object.Equals(parameter, "Space"))
        {
            return text;
        }
        return " ";
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
