namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Text.RegularExpressions;
using Vallavan.Basis;
using Vallavan.Syntax;
using Microsoft.FSharp.Core;
using String = System.String;

public static partial class ParsedQueryModule
{
	/// <summary>
	/// Reads the typed text of a palette query (its filter tokens already taken off): an object named the
	/// exact way a client address, an old object header or an AL literal names it; ids and id ranges; a
	/// quoted text; a kind word with the rest; otherwise fuzzy name terms. Blank text is the empty query.
	/// </summary>
	public static ParsedQuery parse(String text)
	{
		if (String.IsNullOrWhiteSpace(text))
		{
			return ParsedQuery.Empty;
		}

		if (clientUrl.Match(text) is { Success: true } url && tryObjectTypeWord(url.Groups["type"].Value) is { } urlType)
		{
			return ParsedQuery.NewExact(urlType.Value, FSharpOption<Int32>.Some(idOf(url.Groups["id"].Value)), null);
		}

		if (calHeader.Match(text) is { Success: true } header && tryObjectTypeWord(header.Groups["type"].Value) is { } headerType)
		{
			return ParsedQuery.NewExact(headerType.Value, FSharpOption<Int32>.Some(idOf(header.Groups["id"].Value)), FSharpOption<String>.Some(header.Groups["name"].Value));
		}

		if (alLiteral.Match(text) is { Success: true } literal)
		{
			// Database:: is how AL names a table in a record declaration.
			var word = literal.Groups["type"].Value;
			var literalType = String.Equals(word, "database", StringComparison.OrdinalIgnoreCase) ? FSharpOption<ObjectType>.Some(ObjectType.Table) : tryObjectTypeWord(word);

			if (literalType is not null)
			{
				var id = literal.Groups["id"];
				return id.Success
					? ParsedQuery.NewExact(literalType.Value, FSharpOption<Int32>.Some(idOf(id.Value)), null)
					: ParsedQuery.NewExact(literalType.Value, null, FSharpOption<String>.Some(literal.Groups["name"].Value));
			}
		}

		if (idList.IsMatch(text))
		{
			return ParsedQuery.NewIdName(IdNameFilter.Parse(text.Replace(',', '|'), TextSearchKind.Default, null, null));
		}

		var trimmed = text.Trim();

		if (trimmed.Length > 1 && trimmed[0] == '"')
		{
			return ParsedQuery.NewContains(trimmed.Trim('"'));
		}

		if (typeQualified.Match(text) is { Success: true } typed && ResolveTypeWord(typed.Groups["word"].Value, typed.Groups["rest"].Value) is { } objectType)
		{
			// The whole text is read as name terms too, so a name holding the kind word is not lost.
			return ParsedQuery.NewOfType(objectType.Value, parse(typed.Groups["rest"].Value), ParsedQuery.NewFuzzy(FuzzyQuery.Parse(text)));
		}

		return ParsedQuery.NewFuzzy(FuzzyQuery.Parse(text));
	}
}
