/*
 * Splits text into line tokens and uses them to find positions and cut excerpts. newlineRanges
 * finds line breaks, tokenizeLines interleaves text and newline tokens with zero-based line
 * numbers, getLineAtPosition searches those tokens, and zoom widens a position to whole
 * surrounding lines.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Basis;

public static partial class StringTokenization
{
	/// <summary>
	/// Lazily yields each break as a half-open range, widened back over a preceding carriage
	/// return, so in "a\r\nb" the break at index 2 gives (1,3).
	/// </summary>
	public static IEnumerable<StringRange> newlineRanges(string text, int startIndex)
	{
		int newlineIndex = text.IndexOf('\n', startIndex);
		while (newlineIndex != -1)
		{
			int rangeStart = newlineIndex > 0 && text[newlineIndex - 1] == '\r'
				? newlineIndex - 1
				: newlineIndex;
			yield return new StringRange(rangeStart, newlineIndex + 1);
			newlineIndex = text.IndexOf('\n', newlineIndex + 1);
		}
	}

	public static IEnumerable<LineToken> tokenizeLines(string text)
	{
		int lineNo = 0;
		int lineStart = 0;
		foreach (StringRange newlineRange in newlineRanges(text, 0))
		{
			if (newlineRange.startPos < 0)
			{
				throw new Exception("This should not happen");
			}

			if (newlineRange.startPos > lineStart)
			{
				yield return LineToken.NewTextToken(new LineTokenInfo(new StringRange(lineStart,
					newlineRange.startPos), lineNo));
			}

			yield return LineToken.NewNewlineToken(new LineTokenInfo(newlineRange, lineNo));
			lineNo++;
			lineStart = newlineRange.stopPos;
		}

		if (lineStart < text.Length)
		{
			yield return LineToken.NewTextToken(new LineTokenInfo(new StringRange(lineStart,
				text.Length), lineNo));
		}
	}

	/// <summary>
	/// Returns the line of the first token whose range contains position, or None if no token does.
	/// </summary>
	public static FSharpOption<int> getLineAtPosition(string text, int position)
	{
		FSharpOption<LineTokenInfo> tinfo = SeqModule.TryFind(
			FSharpFunc<LineTokenInfo, bool>.FromConverter(info => info.tokenRange.Contains(position)),
			SeqModule.Map(FSharpFunc<LineToken, LineTokenInfo>.FromConverter(token => token.Info),
				tokenizeLines(text)));
		if (tinfo is not null)
		{
			return FSharpOption<int>.Some(tinfo.Value.lineNumber);
		}
		return null;
	}

	public static Tuple<string, int> zoom(string text, int pos, int linesBefore, int linesAfter)
	{
		// A non-positive count fails through F# formatting, which throws with the formatted
		// message.
		if (linesBefore <= 0)
		{
			PrintfModule.PrintFormatToStringThenFail<Unit, Unit>(new PrintfFormat<Unit, Unit, string, Unit,
				int>("Illegal value linesBefore: %d%P()", new object[] { linesBefore }, null));
		}

		if (linesAfter <= 0)
		{
			PrintfModule.PrintFormatToStringThenFail<Unit, Unit>(new PrintfFormat<Unit, Unit, string, Unit,
				int>("Illegal value linesAfter: %d%P()", new object[] { linesAfter }, null));
		}

		int start = pos;
		int remainingBefore = linesBefore;
		// Each pass counts back one line, and the loop also stops once start reaches the beginning
		// of the text.
		while (start > 0 && remainingBefore > 0)
		{
			start = beginningOfLine(text, start);
			FSharpOption<int> previousLine = backOverNewline(text, start);
			if (previousLine is not null)
			{
				start = previousLine.Value;
			}

			remainingBefore--;
		}

		if (start < 0)
		{
			start = 0;
		}

		start = beginningOfLine(text, start);
		int stop = pos;
		int remainingAfter = linesAfter;
		while (stop < text.Length && remainingAfter > 0)
		{
			stop = endOfLine(text, stop);
			FSharpOption<int> nextLine = forwardOverNewline(text, stop);
			if (nextLine is not null)
			{
				stop = nextLine.Value;
			}

			remainingAfter--;
		}

		// Clamped to the last index because stop is treated as inclusive in the Substring length
		// below.
		if (stop >= text.Length)
		{
			stop = text.Length - 1;
		}

		stop = endOfLine(text, stop);
		string excerpt = text.Substring(start, stop - start + 1);
		// The second item is pos as an offset inside the excerpt.
		return new Tuple<string, int>(excerpt, pos - start);
	}

	internal static string Slice(string source, int start, int stop)
	{
		return source.Substring(start, stop - start);
	}
}
