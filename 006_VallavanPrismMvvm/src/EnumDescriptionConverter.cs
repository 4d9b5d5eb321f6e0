/*
 * Shows an enum value as its Description text for one-way bindings; conversion back is not
 * supported.
 */
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm;

public sealed class EnumDescriptionConverter : IValueConverter
{
	public object Convert(object value, Type t, object p, System.Globalization.CultureInfo c)
	{
		// Null stays null, and any other non-enum value is shown through ToString.
		if (value is not Enum eValue)
		{
			return (value == null) ? null : value.ToString();
		}

		// A member without a Description attribute gives null here, not its name.
		return EnumHelper.GetDescription(eValue);
	}

	public object ConvertBack(object value, Type t, object p, System.Globalization.CultureInfo c)
	{
		throw new NotImplementedException();
	}
}
