using System;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Matches on JSON elements: a property of an object, a string, an integer.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class JsonActivePatterns
{
    /// <summary>The named property, when the element is an object that has it.</summary>
    public static FSharpValueOption<JsonElement> __n06f61b6fa5afbf76684ab855(ReadOnlySpan<char> name, JsonElement element) =>
        element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var value)
            ? FSharpValueOption<JsonElement>.NewValueSome(value)
            : FSharpValueOption<JsonElement>.ValueNone;

    /// <summary>The text, when the element is a string.</summary>
    public static FSharpValueOption<string> __n671b1d3bd15c3ed2261499d0(JsonElement element) =>
        element.ValueKind == JsonValueKind.String
            ? FSharpValueOption<string>.NewValueSome(element.GetString())
            : FSharpValueOption<string>.ValueNone;

    /// <summary>The value, when the element is a number that fits an int.</summary>
    public static FSharpValueOption<int> __n4a3ec64073af864db0330b5a(JsonElement element) =>
        element.ValueKind == JsonValueKind.Number && element.TryGetInt32(out var value)
            ? FSharpValueOption<int>.NewValueSome(value)
            : FSharpValueOption<int>.ValueNone;
}
