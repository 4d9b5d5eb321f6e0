/*
 * Maps Visibility to a boolean and back for two-way bindings. Visible is true, while Hidden and
 * Collapsed are false, and false maps back to Collapsed.
 */
using System.Windows;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm;

public sealed class VisibilityToNullableBooleanConverter : IValueConverter
{
	/// <inheritdoc />
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		if (value is not Visibility visibility)
		{
			// Binding.DoNothing leaves the target unchanged for input that is not a Visibility,
			// including null.
			return Binding.DoNothing;
		}

		return visibility == Visibility.Visible;
	}

	/// <inheritdoc />
	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// A null value coming back from a nullable boolean is ignored in the same way.
		if (value is not bool booleanValue)
		{
			return Binding.DoNothing;
		}

		return booleanValue ? Visibility.Visible : Visibility.Collapsed;
	}
}
