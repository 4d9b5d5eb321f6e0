/*
 * Passes the bound value through only when it is an instance of the Type given as the converter
 * parameter. A null value or a non-Type parameter yields null, because IsInstanceOfType is false
 * for null.
 */
using System;
using System.Globalization;
using Vallavan.Prism.Mvvm.MarkupExtensions;

namespace Vallavan.Prism.Mvvm.Converters;

public sealed class ValueOfTypeConverter : ConverterMarkupExtension<ValueOfTypeConverter>
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (parameter is not Type type || !type.IsInstanceOfType(value))
        {
            return null;
        }
        return value;
    }

    public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
