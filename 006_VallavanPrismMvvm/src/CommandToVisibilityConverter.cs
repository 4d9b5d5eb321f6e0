using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Vallavan.Prism.Mvvm;

public sealed class CommandToVisibilityConverter : IValueConverter
{
	/// <summary>
	/// Gets or sets the value to return if the bound command cannot be executed, default is <see cref="Visibility.Collapsed"/>.
	/// </summary>
	public Visibility False { get; set; } = Visibility.Collapsed;

	/// <summary>
	/// Gets or sets the value to return if the bound command can be executed, default is <see cref="Visibility.Visible"/>.
	/// </summary>
	public Visibility True { get; set; }

	/// <inheritdoc/>
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// Anything that is not a command is treated as unable to run and gives the False value.
		var canExecute = false;

		if (value is ICommand command)
		{
			// Evaluated only when the binding updates; a later CanExecuteChanged does not re-run
			// this conversion.
			canExecute = command.CanExecute(parameter);
		}

		return canExecute ? True : False;
	}

	/// <inheritdoc/>
	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
