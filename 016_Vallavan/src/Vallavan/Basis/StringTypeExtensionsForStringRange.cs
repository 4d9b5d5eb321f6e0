/*
 * Builds StringRange values, including the half-open range that a string's trimmed content
 * occupies, with (-1,-1) meaning there is no content.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[AutoOpen]
public static class StringTypeExtensionsForStringRange
{
	public static StringRange MakeRange(int left, int right)
	{
		return new StringRange(left, right);
	}

	public static StringRange GetTrimmedRange(string s)
	{
		if (s == null)
		{
			return new StringRange(-1, -1);
		}
		if (s.Length == 0)
		{
			return new StringRange(-1, -1);
		}
		if (s.Length == 1)
		{
			if (char.IsWhiteSpace(s[0]))
			{
				return new StringRange(-1, -1);
			}
			StringRange single = new StringRange(0, 1);
			return single;
		}
		int start = 0;
		bool scanning = true;
		bool allWhitespace = false;
		// Scans forward to the first non-whitespace character, and reaching the last index on
		// whitespace marks the string as all whitespace.
		while (scanning)
		{
			char c = s[start];
			bool isContent = !char.IsWhiteSpace(c);
			if (start == s.Length - 1 || isContent)
			{
				scanning = false;
				if (isContent)
				{
					continue;
				}
				allWhitespace = true;
			}
			else
			{
				start++;
			}
		}
		if (allWhitespace)
		{
			return new StringRange(-1, -1);
		}
		int stop = s.Length - 1;
		bool scanningBack = true;
		while (scanningBack)
		{
			if (stop == 0)
			{
				scanningBack = false;
				continue;
			}
			char c2 = s[stop];
			if (char.IsWhiteSpace(c2))
			{
				stop--;
			}
			else
			{
				scanningBack = false;
			}
		}
		// Stop is inclusive here, so "  ab " gives start 2, stop 3 and the range (2,4).
		StringRange trimmed = new StringRange(start, stop + 1);
		return trimmed;
	}
}
