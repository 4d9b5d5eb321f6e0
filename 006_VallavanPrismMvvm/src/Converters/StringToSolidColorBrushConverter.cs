/*
 * Parses a color string, such as a named color or a hex value, through ColorConverter into a
 * frozen SolidColorBrush. A non-string value, or text that fails to parse, yields a default frozen
 * brush instead of an error.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Vallavan.Prism.Mvvm.Converters;

[ValueConversion(typeof(string), typeof(SolidColorBrush))]
public sealed class StringToSolidColorBrushConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        SolidColorBrush result = null!;
        if (value is string text)
        {
            // ConvertFromString throws on unparsable text; the empty catch leaves result null so
            // the fallback below is used.
            try
            {
                var color = ColorConverter.ConvertFromString(text);
                if (color is Color colorValue)
                {
                    result = new SolidColorBrush(colorValue);
                }
            }
            catch
            {
            }
        }
        // Freezing makes the brush immutable, so one instance can be shared across threads and
        // bindings.
        result ??= new SolidColorBrush();
        if (result.CanFreeze)
        {
            result.Freeze();
        }
        return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
