/*
 * Converts a bound command into whether it can execute now, passing the binding's converter
 * parameter to CanExecute; conversion back is not supported.
 */
using System.Windows.Data;
using System.Windows.Input;

namespace Vallavan.Prism.Mvvm;

public sealed class CommandToBooleanConverter : IValueConverter
{
	/// <inheritdoc/>
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// A null value, or one that is not an ICommand, gives false.
		return (value as ICommand)?.CanExecute(parameter) ?? false;
	}

	/// <inheritdoc/>
	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
