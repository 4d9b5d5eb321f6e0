/*
 * Splits label text into tokens and reads placeholder descriptions out of comments.
 * ParseMarkerToken reads one marker with its digits. TokenizeFrom walks from one candidate start
 * to the next and fills the gaps with Literal tokens. placeholderDescriptions maps each %N index
 * to its description.
 */
namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Telemetry;

[CompilationMapping(SourceConstructFlags.Module)]
[RequireQualifiedAccess]
public static partial class LabelText
{
	/// <summary>
	/// Matches the digit limit in ParseMarkerToken and in the regex: nine digits keep an index at
	/// or below 999,999,999, within int range.
	/// </summary>
	[Literal, DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal const int MaxIndexDigits = 9;

	[CompilationMapping(SourceConstructFlags.Value)]
	internal static SearchValues<char> tokenStarts => LabelTextCache.TokenStartChars;

	static LabelText()
	{
		// Touching the cache field readies its static fields before LabelText relies on them.
		LabelTextCache.InitFlag = 0;
		_ = LabelTextCache.InitFlag;
	}

	/// <summary>
	/// Returns the token, or none, with the count of characters consumed. For "#12##x" at 0, the
	/// digits give index 12 and the trailing #s are absorbed, so the DialogField text is "#12##"
	/// and the length is 5.
	/// </summary>
	internal static ValueTuple<FSharpValueOption<LabelToken>, int> ParseMarkerToken(string text, int start, char marker, Unit unitVar)
	{
		int num = start + 1;
		int num2 = 0;
		while (num < text.Length && num - start <= 9 && char.IsAsciiDigit(text[num]))
		{
			num2 = num2 * 10 + text[num] - 48;
			num++;
		}
		// No digit follows the marker, so this reports a one-character step and the caller moves
		// past it.
		if (num == start + 1)
		{
			return new ValueTuple<FSharpValueOption<LabelToken>, int>(FSharpValueOption<LabelToken>.ValueNone, 1);
		}
		char c = marker;
		if (c != '%')
		{
			while (num < text.Length && text[num] == marker)
			{
				num++;
			}
		}
		string text2 = text.Substring(start, num - start);
		switch (c)
		{
		default:
			if (c == '%')
			{
				return new ValueTuple<FSharpValueOption<LabelToken>, int>(FSharpValueOption<LabelToken>.NewValueSome(LabelToken.NewPlaceholder(text2, num2)), num - start);
			}
			break;
		case '#':
			return new ValueTuple<FSharpValueOption<LabelToken>, int>(FSharpValueOption<LabelToken>.NewValueSome(LabelToken.NewDialogField(text2, num2)), num - start);
		}
		return new ValueTuple<FSharpValueOption<LabelToken>, int>(FSharpValueOption<LabelToken>.NewValueSome(LabelToken.NewProgressIndicator(text2, num2)), num - start);
	}

	internal static LabelToken[] TokenizeFrom(string text, int first, Unit unitVar)
	{
		List<LabelToken> list = new List<LabelToken>();
		int num = 0;
		int num2 = first;
		while (num2 >= 0)
		{
			var (fSharpValueOption, num3) = tokenAt(text, num2);
			if (fSharpValueOption.IsSome)
			{
				LabelToken item = fSharpValueOption.Value;
				if (num2 > num)
				{
					list.Add(LabelToken.NewLiteral(text.Substring(num, num2 - num)));
				}
				list.Add(item);
				num = num2 + num3;
			}
			// After a miss num3 is 1, so the search resumes just past the marker, and that
			// character stays in the pending literal.
			int num4 = num2 + num3;
			int num5 = text.AsSpan(num4).IndexOfAny(tokenStarts);
			num2 = ((num5 >= 0) ? (num4 + num5) : (-1));
		}
		// Text after the last token becomes a final literal, and empty text yields an empty array.
		if (num < text.Length)
		{
			list.Add(LabelToken.NewLiteral(text.Substring(num)));
		}
		return list.ToArray();
	}

	[CompilationMapping(SourceConstructFlags.Value)]
	internal static Regex descriptionPattern => LabelTextCache.DescriptionRegex;

	public static LabelToken[] tokenize(string? text)
	{
		if (text == null)
		{
			return Array.Empty<LabelToken>();
		}
		try
		{
			return LabelText.scan(text);
		}
		catch (Exception obj) when (obj is OverflowException or ArgumentOutOfRangeException or ArgumentException)
		{
			// A failed scan falls back to a single literal holding the whole text.
			return new LabelToken[1] { LabelToken.NewLiteral(text) };
		}
	}

	public static FSharpMap<int, string> placeholderDescriptions(string? comment)
	{
		if (comment == null)
		{
			return MapModule.Empty<int, string>();
		}
		try
		{
			MatchCollection matches = descriptionPattern.Matches(comment);
			// Choose drops blank descriptions. For "%1 = name, %2 = count;" the map is {1: "name",
			// 2: "count"}, and a repeated index keeps its last description.
			return MapModule.OfSeq<int, string>(SeqModule.Choose(PlaceholderDescriptionSelector.Instance, matches));
		}
		catch (Exception obj) when (obj is OverflowException or ArgumentException)
		{
			return MapModule.Empty<int, string>();
		}
	}

	[Serializable]
	internal sealed class PlaceholderDescriptionSelector : FSharpFunc<Match, FSharpOption<Tuple<int, string>>>
	{
		[DebuggerNonUserCode]
		internal PlaceholderDescriptionSelector()
		{
		}

		public override FSharpOption<Tuple<int, string>> Invoke(Match m)
		{
			GroupCollection groups = m.Groups;
			string value = groups[2].Value;
			if (string.IsNullOrWhiteSpace(value))
			{
				return null;
			}
			GroupCollection groups2 = m.Groups;
			return FSharpOption<Tuple<int, string>>.Some(new Tuple<int, string>(LanguagePrimitives.ParseInt32(groups2[1].Value), value));
		}

		internal static readonly PlaceholderDescriptionSelector Instance = new PlaceholderDescriptionSelector();
	}
}
