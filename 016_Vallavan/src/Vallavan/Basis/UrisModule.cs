/*
 * Operator-named helpers that pass a key and value to Uris.AddParameter; the option form returns
 * the source Uri unchanged when the value is None.
 */
using Microsoft.FSharp.Core;
using System.Text.Json.Serialization;

namespace Vallavan.Basis;

public static class UrisModule {
  public static Uri op_AmpEquals(Uri source, string key, object value) => Uris.AddParameter(key, value, source);
  public static Uri op_AmpQmarkEquals<t>(Uri source, string key, FSharpOption<t> value) => value is { } some ? Uris.AddParameter(key, some.Value, source) : source;
}
