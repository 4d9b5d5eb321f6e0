using System;
using System.Globalization;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Building addresses.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Uris
{
    /// <summary>
    /// The address with key=value added to its query, both escaped; the value is written in the
    /// invariant culture.
    /// </summary>
    public static Uri AddParameter(string key, object value, Uri uri)
    {
        string text = value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "";
        var builder = new UriBuilder(uri);
        string parameter = Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(text);
        builder.Query = string.IsNullOrEmpty(builder.Query) || builder.Query == "?" ? parameter : builder.Query.TrimStart('?') + "&" + parameter;
        return builder.Uri;
    }
}
