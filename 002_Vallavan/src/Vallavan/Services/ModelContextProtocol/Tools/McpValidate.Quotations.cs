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
}
