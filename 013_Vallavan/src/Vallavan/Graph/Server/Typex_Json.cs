/*
 * Extension helpers over JsonElement: ParseEnum parses a string value as enum T, and
 * TryGetPropertyValue wraps TryGetProperty as an F# value option that is ValueNone when the
 * property is missing.
 */
using System;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Server;

internal static class Typex_Json
{
    internal static T ParseEnum<T>(this JsonElement elem) where T : struct
    {
        return Enum.Parse<T>(elem.GetString());
    }

    internal static FSharpValueOption<JsonElement> TryGetPropertyValue(this JsonElement @this, string propertyName)
    {
        var elem = default(JsonElement);
        if (@this.TryGetProperty(propertyName, out elem))
            return FSharpValueOption<JsonElement>.NewValueSome(elem);
        else
            return FSharpValueOption<JsonElement>.ValueNone;
    }
}
