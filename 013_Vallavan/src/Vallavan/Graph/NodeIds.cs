/*
 * Parses node ids as plain integers from a character span. parse throws on malformed or
 * overflowing text, while tryParse returns ValueNone instead.
 */
using System;
using System.Globalization;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

public static class NodeIds
{
    public static int parse(ReadOnlySpan<char> idStr) => int.Parse(idStr, NumberStyles.Integer, null);

    public static FSharpValueOption<int> tryParse(ReadOnlySpan<char> idStr) =>
        int.TryParse(idStr, out var id)
            ? FSharpValueOption<int>.NewValueSome(id)
            : FSharpValueOption<int>.ValueNone;
}
