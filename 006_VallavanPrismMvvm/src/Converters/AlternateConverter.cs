/*
 * Maps a bound index to 0, 1 or 2: zero stays 0, positive odd indices give 1 and positive even
 * indices give 2, e.g. 3 → 1 and 4 → 2.
 */
using System.Globalization;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.Converters;

public sealed class AlternateConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var selectedIndex = System.Convert.ToInt32(value);

        return selectedIndex == 0 ? 0 : (1 + (selectedIndex + 1) % 2);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return null;
    }
}
