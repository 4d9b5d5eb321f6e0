namespace Vallavan.Services.WorkspaceQuery;

using System;
using Microsoft.FSharp.Core;

public static partial class LabelText
{
	/// <summary>
	/// The token that starts at the marker character at index i, with the width it consumed.
	/// </summary>
	internal static ValueTuple<FSharpValueOption<LabelToken>, int> tokenAt(string text, int i)
	{
		return ParseMarkerToken(text, i, text[i], null);
	}

	/// <summary>
	/// Splits a label into literal text and marker tokens, starting at the first marker; a label
	/// without markers is one literal.
	/// </summary>
	internal static LabelToken[] scan(string text)
	{
		return TokenizeFrom(text, text.AsSpan().IndexOfAny(tokenStarts), null);
	}
}
