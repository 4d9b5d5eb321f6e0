/*
 * Turns a BcServiceType into its display label for WPF bindings. Values that are not a
 * BcServiceType, null included, give an empty string, and a number outside the three named members
 * throws ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral;

public class BcServiceTypeToStringConverter : IValueConverter
{
    public object Convert(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture
    ) =>
        value is BcServiceType bcServiceType
        ? bcServiceType switch
        {
            BcServiceType.OnPrem => "On-premises",
            BcServiceType.Cloud => "Online",
            BcServiceType.CosmoAlpaca => "Cosmo Alpaca",
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        }
        : (object)"";

    /// <summary>
    /// Binding.DoNothing means edits in the view never write a service type back to the source.
    /// </summary>
    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture
    ) => Binding.DoNothing;
}
