/*
 * Converts any bound value to its runtime Type, giving null for a null value. Only the forward
 * direction is implemented.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Vallavan.Prism.Mvvm.MarkupExtensions;

namespace Vallavan.Prism.Mvvm.Converters;

[ValueConversion(typeof(object), typeof(Type))]
public sealed class TypeConverter : ConverterMarkupExtension<TypeConverter>
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value?.GetType();
    }

    public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
