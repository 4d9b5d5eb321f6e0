using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// Parsers of primitive values from text that give ValueNone instead of throwing.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PrimitiveTypeParsers
{
    /// <summary>"true" or "false" in any casing, surrounding white space allowed.</summary>
    public static FSharpValueOption<bool> tryBoolean(ReadOnlySpan<char> text) =>
        bool.TryParse(text, out var value) ? FSharpValueOption<bool>.NewValueSome(value) : FSharpValueOption<bool>.ValueNone;

    /// <summary>Any non-blank text that Uri.TryCreate accepts, relative or absolute.</summary>
    public static FSharpValueOption<Uri> tryNonEmptyUri(string text) =>
        !string.IsNullOrWhiteSpace(text) && Uri.TryCreate(text, UriKind.RelativeOrAbsolute, out var uri)
            ? FSharpValueOption<Uri>.NewValueSome(uri)
            : FSharpValueOption<Uri>.ValueNone;
}
