/*
 * Presents a byte count as a readable decimal size. Setting LengthInBytes, which the constructor
 * also does, runs the generated change hook. The hook picks a unit from the count's number of
 * digits and then sets Length, UnitName, Format and FormattedLength in that order, each through
 * Set so that views are notified.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels;

public sealed partial class DataLengthViewModel : ViewModel
{
	private double length;

	private string unitName;

	private string format;

	private string formattedLength;

	[ObservableProperty]
	private long lengthInBytes;

	public double Length
	{
		get { return length; }
		private set { Set(ref length, value); }
	}

	public string UnitName
	{
		get { return unitName; }
		private set { Set(ref unitName, value); }
	}

	public string Format
	{
		get { return format; }
		private set { Set(ref format, value); }
	}

	public string FormattedLength
	{
		get { return formattedLength; }
		private set { Set(ref formattedLength, value); }
	}

	public DataLengthViewModel(long lengthInBytes)
	{
		LengthInBytes = lengthInBytes;
	}

	/// <summary>
	/// Finds the number of decimal digits of the absolute value by comparing against powers of ten
	/// in a binary-search order; zero counts as one digit.
	/// </summary>
	private static int CountDigits(long value)
	{
		if (value == 0)
		{
			return 1;
		}

		value = Math.Abs(value);

		if (value < 100000000000)
		{
			if (value < 10000000)
			{
				if (value < 1000)
				{
					if (value < 10)
					{
						return 1;
					}

					if (value < 100)
					{
						return 2;
					}

					return 3;
				}

				if (value < 100000)
				{
					if (value < 10000)
					{
						return 4;
					}

					return 5;
				}

				if (value < 1000000)
				{
					return 6;
				}

				return 7;
			}

			if (value < 1000000000)
			{
				if (value < 100000000)
				{
					return 8;
				}

				return 9;
			}

			if (value < 10000000000)
			{
				return 10;
			}

			return 11;
		}

		if (value < 1000000000000000)
		{
			if (value < 10000000000000)
			{
				if (value < 1000000000000)
				{
					return 12;
				}

				return 13;
			}

			if (value < 100000000000000)
			{
				return 14;
			}

			return 15;
		}

		if (value < 100000000000000000)
		{
			if (value < 10000000000000000)
			{
				return 16;
			}

			return 17;
		}

		if (value < 1000000000000000000)
		{
			return 18;
		}

		return 19;
	}

	/// <summary>
	/// Each unit step divides by 1000. For example, 1536 has four digits, so it becomes 1.536 KB
	/// with format N1, giving 1.5 KB. A count of 999 stays 999 B with format N0. Fifteen or more
	/// digits always use PB.
	/// </summary>
	partial void OnLengthInBytesChanged(long value)
	{
		(Length, UnitName, Format) = CountDigits(value) switch
		{
			<= 3 => ((double)LengthInBytes, "B", "N0"),
			<= 5 => (LengthInBytes / 1000d, "KB", "N1"),
			<= 8 => (LengthInBytes / 1000000d, "MB", "N1"),
			<= 11 => (LengthInBytes / 1000000000d, "GB", "N1"),
			<= 14 => (LengthInBytes / 1000000000000d, "TB", "N1"),
			_ => (LengthInBytes / 1000000000000000d, "PB", "N1"),
		};

		// Builds a composite format such as {0:N1}, so FormattedLength depends on Format having
		// been set first; the number is formatted with the current culture.
		FormattedLength = string.Format($"{{0:{Format}}}", Length);
	}
}
