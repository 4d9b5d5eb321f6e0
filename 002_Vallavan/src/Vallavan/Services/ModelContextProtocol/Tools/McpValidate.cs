using System;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Boundary validation of MCP request carriers. Missing or malformed carrier fields are rejected
/// here, before any core resolution, as <see cref="McpError.MissingRequiredProperty"/> or
/// <see cref="McpError.InvalidRequest"/> errors returned as results.
/// </summary>
public static partial class McpValidate {
  /// <summary>
  /// Checks that the property named by the quoted property lambda <paramref name="expr"/> is not null
  /// on <paramref name="request"/>. If it is null, the error names the property's wire-form (JSON) name.
  /// </summary>
  public static FSharpResult<TValue, Tuple<McpError, string>> @required<TRequest, TValue>(
    FSharpExpr<FSharpFunc<TRequest, TValue>> expr,
    TRequest request) {
    // The property is read by reflection from the quoted lambda, so the lambda must be a plain
    // property access.
    var p = getPropertyInfo(expr);
    var value = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<TValue>(
      p.GetValue(request));
    // Unlike the string check, only null fails here. An empty string passes this check.
    if (value is null) {
      // The error uses the JSON name rather than the CLR name, so the message matches the field
      // the client sent.
      var name = jsonName(p);
      return FSharpResult<TValue, Tuple<McpError, string>>.NewError(
        new Tuple<McpError, string>(McpError.MissingRequiredProperty, "'" + name + "' is required."));
    }
    return FSharpResult<TValue, Tuple<McpError, string>>.NewOk(value);
  }

  /// <summary>
  /// Parses the wire-form AL namespace field. A blank value is the global namespace
  /// (<see cref="NamespaceName.Global"/>). A dot-separated namespace such as
  /// <c>Microsoft.Sales.Document</c> is accepted when every segment is a valid namespace segment.
  /// Otherwise the error names the field.
  /// </summary>
  public static FSharpResult<NamespaceName, Tuple<McpError, string>> namespaceName(string fieldName, string value) {
    // This throws if the value is null, so callers must pass a string. Surrounding whitespace is
    // ignored.
    var trimmed = value.Trim();
    if (trimmed.Length == 0) {
      return FSharpResult<NamespaceName, Tuple<McpError, string>>.NewOk(NamespaceName.Global);
    }
    // Empty segments, as in "A..B" or "A.", are kept by Split and then judged by the segment
    // validator.
    var segments = trimmed.Split('.');
    if (AreValidNamespaceSegments(segments, segments.Length, 0)) {
      // The trimmed text is stored, while the error message below echoes the value as it was
      // received.
      return FSharpResult<NamespaceName, Tuple<McpError, string>>.NewOk(NamespaceName.OfCompoundName(trimmed));
    }
    return FSharpResult<NamespaceName, Tuple<McpError, string>>.NewError(
      new Tuple<McpError, string>(
        McpError.InvalidRequest,
        "'" + fieldName + "' is not a well-formed AL namespace: '" + value +
        "'. Give a dot-separated namespace such as 'Microsoft.Sales.Document'."));
  }

  /// <summary>
  /// Checks that the enum-typed property named by the quoted property lambda <paramref name="expr"/>
  /// holds a defined case. If it does not, the error names the property's wire-form name and lists the
  /// enum's case names as the allowed values.
  /// </summary>
  public static FSharpResult<TEnum, Tuple<McpError, string>> requiredEnum<TRequest, TEnum>(
    FSharpExpr<FSharpFunc<TRequest, TEnum>> expr,
    TRequest request) where TEnum : struct, Enum {
    var p = getPropertyInfo(expr);
    var value = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<TEnum>(
      p.GetValue(request));
    // Enum.IsDefined matches exact case values, so a default of zero passes only if zero is a
    // defined case.
    if (Enum.IsDefined(value)) {
      return FSharpResult<TEnum, Tuple<McpError, string>>.NewOk(value);
    }
    var name = jsonName(p);
    var valid = string.Join(", ", Enum.GetNames(typeof(TEnum)));
    return FSharpResult<TEnum, Tuple<McpError, string>>.NewError(
      new Tuple<McpError, string>(
        McpError.MissingRequiredProperty,
        "'" + name + "' is required and must be one of: " + valid + "."));
  }

  /// <summary>
  /// Checks that every string property listed in <paramref name="exprs"/> is neither null nor
  /// whitespace on <paramref name="request"/>. When one is missing, the error names it. When several
  /// are missing, a single report lists all of their wire-form (JSON) names.
  /// </summary>
  public static FSharpResult<Unit, Tuple<McpError, string>> allRequiredStrings<TRequest>(
    FSharpList<FSharpExpr<FSharpFunc<TRequest, string>>> exprs,
    TRequest request) {
    // Every property is checked, not just up to the first failure, so all missing names come back
    // in one report.
    var missing = Microsoft.FSharp.Collections.ListModule.Choose(
      new RequiredStringFinder<TRequest>(request),
      exprs);
    // An empty F# list has a null tail, so this branch means nothing is missing.
    if (missing.TailOrNull is null) {
      return FSharpResult<Unit, Tuple<McpError, string>>.NewOk(null);
    }
    // A list with one element has an empty list as its tail, and that empty list's own tail is
    // null.
    if (missing.TailOrNull.TailOrNull is null) {
      var n = missing.HeadOrDefault;
      return FSharpResult<Unit, Tuple<McpError, string>>.NewError(
        new Tuple<McpError, string>(McpError.MissingRequiredProperty, "'" + n + "' is required."));
    }
    // This builds a function that wraps a name in single quotes, for example x becomes 'x'.
    var quote = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(
      new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, string>, Unit, string, string, string>(
        "'%s'"));
    var ns = Microsoft.FSharp.Collections.ListModule.Map(
      new ForwardingStringFunc(quote),
      missing);
    // Names keep the order of exprs, for example "Required properties are missing: 'a', 'b'."
    var joined = string.Join(", ", ns);
    return FSharpResult<Unit, Tuple<McpError, string>>.NewError(
      new Tuple<McpError, string>(McpError.MissingRequiredProperty, "Required properties are missing: " + joined + "."));
  }

  /// <summary>
  /// This checks segments from index up to length, exclusive. If that range is empty, the result is
  /// true.
  /// </summary>
  internal static bool AreValidNamespaceSegments(string[] segments, int length, int index) {
    for (var i = index; i < length; i++) {
      if (!NamespaceNameSegment.IsValid(segments[i])) {
        return false;
      }
    }
    return true;
  }

  internal sealed class RequiredStringFinder<TRequest>
    : FSharpFunc<FSharpExpr<FSharpFunc<TRequest, string>>, FSharpOption<string>> {
    public TRequest request;

    internal RequiredStringFinder(TRequest request) {
      this.request = request;
    }

    public override FSharpOption<string> Invoke(FSharpExpr<FSharpFunc<TRequest, string>> expr) {
      var p = getPropertyInfo(expr);
      var v = (string)p.GetValue(request);
      // Returns Some with the JSON name when the property is null or whitespace, and None
      // otherwise, which fits ListModule.Choose.
      return string.IsNullOrWhiteSpace(v) ? FSharpOption<string>.Some(jsonName(p)) : null;
    }
  }

  internal sealed class ForwardingStringFunc : FSharpFunc<string, string> {
    public FSharpFunc<string, string> QuoteFormatter;

    internal ForwardingStringFunc(FSharpFunc<string, string> quoteFormatter) {
      QuoteFormatter = quoteFormatter;
    }

    public override string Invoke(string value) => QuoteFormatter.Invoke(value);
  }
}
