/*
 * Adds the numeric converter parameter to the bound value, using int, long or double arithmetic as
 * chosen by the binding's target type.
 */
using System.Globalization;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.Converters;

public sealed class AddConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (targetType == typeof(int))
        {
            int result = System.Convert.ToInt32(value, culture) + System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture);
            return result;
        }

        if (targetType == typeof(long))
        {
            long result = System.Convert.ToInt64(value, culture) + System.Convert.ToInt64(parameter, CultureInfo.InvariantCulture);
            return result;
        }

        // Any other target type falls back to double. The parameter is parsed with the invariant
        // culture, so a XAML literal such as "0.5" reads the same in every locale.
        double doubleValue = System.Convert.ToDouble(value, culture) + System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
        return doubleValue;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return null;
    }
}
