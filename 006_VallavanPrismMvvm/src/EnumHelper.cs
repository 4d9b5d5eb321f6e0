/*
 * Reads an enum member's DescriptionAttribute through reflection on its field, optionally falling
 * back to the member's name.
 */
using System.ComponentModel;

namespace Vallavan.Prism.Mvvm;

public static class EnumHelper
{
	public static string GetDescription(Enum value)
	{
		// A value with no single named field, such as a combined flags value, finds no field and
		// gives null.
		return (value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), inherit: false).FirstOrDefault() as DescriptionAttribute)?.Description;
	}

	public static string GetDescriptionOrName(Enum value)
	{
		return GetDescription(value) ?? value.ToString();
	}
}
