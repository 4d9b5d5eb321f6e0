using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public static partial class StringTokenization
{
	/// <summary>The index where the line holding pos starts.</summary>
	internal static int beginningOfLine(string text, int pos)
	{
		int i = System.Math.Min(pos, text.Length);
		while (i > 0 && text[i - 1] != '\n')
		{
			i--;
		}
		return i;
	}

	/// <summary>
	/// From the start of a line, the index of the break that ends the line before it (its '\r' in a
	/// "\r\n" pair); none on the first line.
	/// </summary>
	internal static FSharpOption<int> backOverNewline(string text, int lineStart)
	{
		if (lineStart <= 0 || text[lineStart - 1] != '\n')
		{
			return null;
		}
		int i = lineStart - 1;
		if (i > 0 && text[i - 1] == '\r')
		{
			i--;
		}
		return FSharpOption<int>.Some(i);
	}

	/// <summary>The index of the last character of the line holding pos, before its break (pos - 1 on an empty line).</summary>
	internal static int endOfLine(string text, int pos)
	{
		int i = System.Math.Max(pos, 0);
		while (i < text.Length && text[i] != '\r' && text[i] != '\n')
		{
			i++;
		}
		return i - 1;
	}

	/// <summary>From the last character of a line, the index where the next line starts; none when no line follows.</summary>
	internal static FSharpOption<int> forwardOverNewline(string text, int lineEnd)
	{
		int i = lineEnd + 1;
		if (i < text.Length && text[i] == '\r')
		{
			i++;
		}
		if (i < text.Length && text[i] == '\n')
		{
			i++;
			return i < text.Length ? FSharpOption<int>.Some(i) : null;
		}
		return null;
	}
}
