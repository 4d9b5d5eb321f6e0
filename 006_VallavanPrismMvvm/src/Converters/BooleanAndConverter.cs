/*
 * Multi-binding converter that returns true when every bool among the values is true; non-bool
 * values are skipped, so a list with no bools yields true.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.Converters;

public sealed class BooleanAndConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        => values.OfType<bool>().All(b => b);

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
