/*
 * Turns a property value read from JSON into a typed result, giving ValueNone when it does not
 * fit. Each try function branches on the value's case. An Expression is evaluated against the env
 * map by evaluatePropertyExpression, and its evaluated text is parsed. A raw Element goes to a
 * JSON converter instead. tryElement evaluates nothing and passes back raw elements only.
 */
using System;
using System.Collections.Immutable;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Vallavan.Basis.PrimitiveTypeParsers;
using static Vallavan.Basis.Json.Typex_Json;
using static Vallavan.Basis.Tracers;
using static System.FormattableString;
using static PackageCacheAsync.AppPropertyRegistry;

namespace Vallavan.Workspace;

[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class AppJsonPropertyValueModule {
  [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, })]
  public static FSharpValueOption<string> tryString(ImmutableDictionary<string, AppExpression> env, AppPropertyValue<global::System.Text.Json.JsonElement> value) {
    if ((value is AppPropertyValue<global::System.Text.Json.JsonElement>.Expression)) {
      var expr = ((AppPropertyValue<global::System.Text.Json.JsonElement>.Expression)value).item;
      var evaluated = AppExpressionEvaluator.evaluatePropertyExpression(expr, env);
      return FSharpValueOption<string>.NewValueSome(evaluated.ToEvaluatedString());
    }
    else
    {
      // Any value that is not an Expression is cast to Element, so a value of any other case would
      // throw InvalidCastException here, as in the sibling functions.
      AppPropertyValue<global::System.Text.Json.JsonElement>.Element _caseTest_1 = (AppPropertyValue<global::System.Text.Json.JsonElement>.Element)(value);
      return Vallavan.Basis.Json.Typex_Json.ToStringValue(_caseTest_1.item);
    }
  }

  [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, })]
  public static FSharpValueOption<bool> tryBoolean(ImmutableDictionary<string, AppExpression> env, AppPropertyValue<global::System.Text.Json.JsonElement> value) {
    if ((value is AppPropertyValue<global::System.Text.Json.JsonElement>.Expression)) {
      var expr = ((AppPropertyValue<global::System.Text.Json.JsonElement>.Expression)value).item;
      var evaluated = AppExpressionEvaluator.evaluatePropertyExpression(expr, env);
      // Here the result rests on parsing the evaluated text. The element branch below decides by
      // JSON value kind instead, so a JSON string element never yields a boolean.
      return Vallavan.Basis.PrimitiveTypeParsers.tryBoolean(evaluated.ToEvaluatedString().AsSpan());
    }
    else
    {
      AppPropertyValue<global::System.Text.Json.JsonElement>.Element _caseTest_1 = (AppPropertyValue<global::System.Text.Json.JsonElement>.Element)(value);
      // GetBoolean throws InvalidOperationException unless the element is JSON true or false.
      // Other kinds yield ValueNone, like the expression path.
      if (_caseTest_1.item.ValueKind != JsonValueKind.True && _caseTest_1.item.ValueKind != JsonValueKind.False) {
        return FSharpValueOption<bool>.ValueNone;
      }
      var bValue = _caseTest_1.item.GetBoolean();
      return FSharpValueOption<bool>.NewValueSome(bValue);
    }
  }

  [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, })]
  public static FSharpValueOption<global::System.Uri> tryUri(ImmutableDictionary<string, AppExpression> env, AppPropertyValue<global::System.Text.Json.JsonElement> value) {
    if ((value is AppPropertyValue<global::System.Text.Json.JsonElement>.Expression)) {
      var expr = ((AppPropertyValue<global::System.Text.Json.JsonElement>.Expression)value).item;
      var evaluated = AppExpressionEvaluator.evaluatePropertyExpression(expr, env);
      // Evaluated text is handed to tryNonEmptyUri, while a raw element goes through the JSON
      // converter ToUri.
      return Vallavan.Basis.PrimitiveTypeParsers.tryNonEmptyUri(evaluated.ToEvaluatedString());
    }
    else
    {
      AppPropertyValue<global::System.Text.Json.JsonElement>.Element _caseTest_1 = (AppPropertyValue<global::System.Text.Json.JsonElement>.Element)(value);
      return Vallavan.Basis.Json.Typex_Json.ToUri(_caseTest_1.item);
    }
  }

  /// <summary>
  /// Needs no env map because nothing is evaluated. An Expression gives ValueNone even when it
  /// could be resolved, so callers that need its value use the typed try functions.
  /// </summary>
  public static FSharpValueOption<global::System.Text.Json.JsonElement> tryElement(AppPropertyValue<global::System.Text.Json.JsonElement> value) {
    if ((value is AppPropertyValue<global::System.Text.Json.JsonElement>.Element)) {
      AppPropertyValue<global::System.Text.Json.JsonElement>.Element _caseTest_1 = (AppPropertyValue<global::System.Text.Json.JsonElement>.Element)(value);
      return FSharpValueOption<global::System.Text.Json.JsonElement>.NewValueSome(_caseTest_1.item);
    }
    else
    {
      return FSharpValueOption<global::System.Text.Json.JsonElement>.ValueNone;
    }
  }
}
