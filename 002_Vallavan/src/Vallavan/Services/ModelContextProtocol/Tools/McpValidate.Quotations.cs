using System;
using System.Reflection;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public static partial class McpValidate {
  /// <summary>
  /// The property a quoted accessor such as <c>&lt;@ fun r -> r.Name @&gt;</c> reads. Any other
  /// shape of quotation is a programming error.
  /// </summary>
  internal static PropertyInfo getPropertyInfo<TRequest, TValue>(FSharpExpr<FSharpFunc<TRequest, TValue>> expr) {
    var lambda = PatternsModule.LambdaPattern(expr.Raw);
    if (lambda != null) {
      var get = PatternsModule.PropertyGetPattern(lambda.Value.Item2);
      if (get != null)
        return get.Value.Item2;
    }
    throw new ArgumentException("Expected a quoted property access such as <@ fun r -> r.Name @>, got " + expr.Raw, nameof(expr));
  }

  /// <summary>
  /// The name the property has on the wire: its <c>[JsonPropertyName]</c>, else its CLR name in
  /// camel case, as the SDK's serializer options write it.
  /// </summary>
  internal static string jsonName(PropertyInfo p) {
    var attribute = p.GetCustomAttribute<System.Text.Json.Serialization.JsonPropertyNameAttribute>();
    if (attribute != null)
      return attribute.Name;
    return System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName(p.Name);
  }
}
