namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Linq;
using System.Text.RegularExpressions;
using Vallavan.Basis;
using Vallavan.Syntax;
using Telemetry;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using String = System.String;

[RequireQualifiedAccess]
public static partial class ParsedQueryModule
{
	/// <summary>
	/// The object type words, in lower case.
	/// </summary>
	internal static FSharpList<Tuple<String, ObjectType>> typeWords
	{
		get => PaletteData.ObjectTypeNames;
	}

	/// <summary>
	/// The type words that only count when a digit follows them.
	/// </summary>
	internal static FSharpList<Tuple<String, ObjectType>> letterOnlyTypeWords
	{
		get => PaletteData.DefaultObjectTypeNames;
	}

	public static FSharpOption<ObjectType> tryObjectTypeWord(String word)
	{
		var lowerWord = word.ToLowerInvariant();
		// The comparison is exact and case-sensitive, so the table words must be stored in lower
		// case to be found.
		var entry = typeWords.FirstOrDefault(pair => String.Equals(pair.Item1, lowerWord));

		if (entry is null)
		{
			return null;
		}

		return FSharpOption<ObjectType>.Some(entry.Item2);
	}

	internal static Regex typeQualified
	{
		get => PaletteData.IdentifierRegex;
	}

	internal static Regex idList
	{
		get => PaletteData.WordRegex;
	}

	internal static Regex alLiteral
	{
		get => PaletteData.NumberRegex;
	}

	internal static Regex calHeader
	{
		get => PaletteData.StringRegex;
	}

	internal static Regex clientUrl
	{
		get => PaletteData.SymbolRegex;
	}

	internal static Int32 idOf(String digits)
	{
		// Digits that do not fit an Int32 map to Int32.MaxValue, which stands for an id that no
		// node is expected to carry.
		return Int32.TryParse(digits, out var result) ? result : Int32.MaxValue;
	}

	/// <summary>
	/// The fuzzy matcher of a query, when it has one.
	/// </summary>
	public static FSharpValueOption<FuzzyQuery> fuzzyPart(ParsedQuery query)
	{
		// Only nested type qualifiers are unwrapped; any other wrapper kind has no fuzzy part.
		while (true)
		{
			if (query is ParsedQuery.Fuzzy fuzzy)
			{
				return FSharpValueOption<FuzzyQuery>.NewValueSome(fuzzy.query);
			}

			if (query is not ParsedQuery.OfType ofType)
			{
				return FSharpValueOption<FuzzyQuery>.ValueNone;
			}

			query = ofType.rest;
		}
	}

	/// <summary>
	/// How well a name contains a text: exactly, as a prefix, or anywhere else.
	/// </summary>
	public static FSharpValueOption<Int32> containsScore(String text, String name)
	{
		// The search ignores case, so an empty text matches at index 0 and scores 200, or 300 when
		// the name is also empty.
		var index = name.IndexOf(text, StringComparison.OrdinalIgnoreCase);

		// The scores rank whole-name matches (300) above prefixes (200) above other positions
		// (100).
		return index == -1 ? FSharpValueOption<Int32>.ValueNone
			: index is 0 ? FSharpValueOption<Int32>.NewValueSome(name.Length == text.Length ? 300 : 200)
			: FSharpValueOption<Int32>.NewValueSome(100);
	}

	/// <summary>
	/// The object type of a leading word: any type word, or a letter-only type word when the rest
	/// starts with a digit.
	/// </summary>
	internal static FSharpOption<ObjectType> ResolveTypeWord(String word, String rest)
	{
		var lowerWord = word.ToLowerInvariant();
		var known = typeWords.FirstOrDefault(pair => String.Equals(pair.Item1, lowerWord));

		if (known is not null)
		{
			return FSharpOption<ObjectType>.Some(known.Item2);
		}

		// rest must not be empty here, or indexing its first character throws.
		if (!Char.IsDigit(rest[0]))
		{
			return null;
		}

		var letterOnly = letterOnlyTypeWords.FirstOrDefault(pair => String.Equals(pair.Item1, lowerWord));

		if (letterOnly is not null)
		{
			return FSharpOption<ObjectType>.Some(letterOnly.Item2);
		}

		return null;
	}
}
