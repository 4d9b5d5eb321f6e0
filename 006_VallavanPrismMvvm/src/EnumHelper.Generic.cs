/*
 * Typed wrappers over EnumHelper for one enum type T, plus T's declared values.
 */
namespace Vallavan.Prism.Mvvm;

public static class EnumHelper<T> where T : struct, Enum
{
	public static IEnumerable<T> Values => Enum.GetValues<T>();

	public static string GetDescription(T value)
	{
		return EnumHelper.GetDescription(value);
	}

	public static string GetDescriptionOrName(T value)
	{
		return EnumHelper.GetDescriptionOrName(value);
	}
}
