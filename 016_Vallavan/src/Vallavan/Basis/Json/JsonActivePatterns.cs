using System;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Matches on JSON elements: a property of an object, a string, an integer.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class JsonActivePatterns
{
    /// <summary>The named property, when the element is an object that has it.</summary>
    public static FSharpValueOption<JsonElement> TryGetProperty(ReadOnlySpan<char> name, JsonElement element) =>
        element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var value)
            ? FSharpValueOption<JsonElement>.NewValueSome(value)
            : FSharpValueOption<JsonElement>.ValueNone;

    /// <summary>The text, when the element is a string.</summary>
    public static FSharpValueOption<string> TryGetString(JsonElement element) =>
        element.ValueKind == JsonValueKind.String
            ? FSharpValueOption<string>.NewValueSome(element.GetString())
            : FSharpValueOption<string>.ValueNone;

    /// <summary>The value, when the element is a number that fits an int.</summary>
    public static FSharpValueOption<int> TryGetInt32(JsonElement element) =>
        element.ValueKind == JsonValueKind.Number && element.TryGetInt32(out var value)
            ? FSharpValueOption<int>.NewValueSome(value)
            : FSharpValueOption<int>.ValueNone;
}
