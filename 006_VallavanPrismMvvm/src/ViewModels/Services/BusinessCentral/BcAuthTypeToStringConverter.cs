/*
 * Turns a BcAuthType into the label shown in WPF bindings. Any other value, null included, shows
 * as an empty string, and an undefined enum number throws ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral;

public class BcAuthTypeToStringConverter : IValueConverter
{
    public object Convert(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture
    ) =>
        value is BcAuthType bcAuthType
        ? bcAuthType switch
        {
            BcAuthType.Basic => "User/Password",
            BcAuthType.Windows => "Windows",
            BcAuthType.EntraId => "Entra ID",
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        }
        : (object)"";

    /// <summary>
    /// Returning Binding.DoNothing leaves the source untouched, so the binding works in one
    /// direction only.
    /// </summary>
    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture
    ) => Binding.DoNothing;
}
