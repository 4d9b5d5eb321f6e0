/*
 * Resolves the variable parts of app expressions and flattens them to text. evaluateExpression
 * makes one pass that binds each free variable from a non-empty process environment variable or
 * else from the env map. mergeSegments joins literals and bound values into one string and throws
 * on any segment still free. Typex_AppExpression parses the evaluated text of a bound expression
 * as a boolean or a GUID.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text.Json;
using Cysharp.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class AppExpressionEvaluator {
  /// <summary>
  /// Exposes the registry's comparer so every caller compares variable names the same way.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
  public static StringComparer variableNameComparer {
    get {
      return PackageCacheAsync.AppExpressionRegistry.VariableNameComparer;
    }
  }

  internal static string mergeSegments(ImmutableArray<AppExpressionSegment> segments) {
    var sb = ZString.CreateUtf8StringBuilder();
    try {
      foreach (var seg in segments) {
        // 0 means a literal or bound variable, which is emitted as text; 1 means a free variable,
        // which aborts the merge.
        int matchValue;
        if ((seg is AppExpressionSegment.Var)) {
          matchValue = ((AppExpressionSegment.Var)seg).item.IsBound ? 0 : (1);
        }
        else
        {
          matchValue = 0;
        }
        switch (matchValue) {
          case 0: {
            switch (seg) {
              case AppExpressionSegment.Var { item: AppVariable v }: {
                var _value = v._value;
                sb.Append(_value);
                break;
              }
              default: {
                var s = ((AppExpressionSegment.Literal)seg).item;
                sb.Append(s);
                break;
              }
            }
            break;
          }
          default: {
            var name = ((AppExpressionSegment.Var)seg).item.Name;
            throw new global::System.Exception(@"Cannot merge due to free variable " + name);
          }
        }
      }
      return sb.ToString();
    } finally {
      sb.Dispose();
    }
  }

  /// <summary>
  /// Returns None when every segment is already bound, and also when no free variable could be
  /// bound; otherwise returns Some with the same Text and the newly bound segments. A variable
  /// found in env is bound only when tryMergeSegments yields a value for its expression.
  /// </summary>
  public static FSharpOption<AppExpression> evaluateExpression(AppExpression expr, ImmutableDictionary<string, AppExpression> env) {
    if ((Vallavan.Basis.Block.forall<AppExpressionSegment>(BoundSegmentFilter.Instance, expr.Segments))) {
      return null;
    }
    else
    {
      // The rented array may be longer than asked for, so work on a slice of the exact length; the
      // copy leaves the input array untouched.
      var tempHolder = ArrayPool<AppExpressionSegment>.Shared.Rent(expr.Segments.Length);
      var span = tempHolder.AsSpan().Slice(0, expr.Segments.Length);
      bool changed = false;
      try {
        var srcSpan = ((expr.Segments)).AsSpan();
        srcSpan.CopyTo(span);
        for (var i = 0; i < span.Length; i += 1) {
          var seg_1 = span[i];
          switch (seg_1) {
            case AppExpressionSegment.Var { item: { IsFree: true, Name: var name } }: {
              // A non-empty process environment variable wins over the env map. Example: with HOST
              // set to "localhost", $(HOST) becomes bound to "localhost" with source
              // EnvironmentVariable.
              if ((System.Environment.GetEnvironmentVariable(name) is { Length: > 0 })) {
                span[i] = AppExpressionSegment.NewVar(AppVariable.NewBound(name, System.Environment.GetEnvironmentVariable(name), AppVariableSource.EnvironmentVariable));
                changed = true;
              }
              else if ((env.TryGetValue(name, out var value))) {
                var origExpr = value;
                var mergedValue = AppExpressionEvaluator.tryMergeSegments(origExpr);
                // If the merge gives no value, the segment stays free and changed is not set.
                if ((mergedValue != null)) {
                  var value_120 = mergedValue;
                  var mergedValue_1 = value_120;
                  span[i] = AppExpressionSegment.NewVar(AppVariable.NewBound(name, mergedValue_1.Value, AppVariableSource.Variable));
                  changed = true;
                }
              }
              break;
            }
            case AppExpressionSegment.Literal:
              break;
          }
        }
        if ((changed)) {
          // Copy out of the span now, because the finally block returns the rented array to the
          // pool for reuse.
          var newSegs = System.Collections.Immutable.ImmutableArray.ToImmutableArray<AppExpressionSegment>(span);
          return FSharpOption<AppExpression>.Some(new AppExpression(expr.Text, newSegs));
        }
        return null;
      } finally {
        ArrayPool<AppExpressionSegment>.Shared.Return(tempHolder);
      }
    }
  }

  internal sealed class BoundSegmentPredicate : FSharpFunc<AppExpressionSegment, bool> {
    internal static readonly BoundSegmentPredicate Instance = new BoundSegmentPredicate();

    internal BoundSegmentPredicate() {
    }

    public override bool Invoke(AppExpressionSegment _arg1) {
      return _arg1.IsBound;
    }
  }

  internal sealed class BoundSegmentFilter : FSharpFunc<AppExpressionSegment, bool> {
    internal static readonly BoundSegmentFilter Instance = new BoundSegmentFilter();

    internal BoundSegmentFilter() {
    }

    public override bool Invoke(AppExpressionSegment _arg1) {
      return _arg1.IsBound;
    }
  }
}

[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class Typex_AppExpression {
  [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0, })]
  public static FSharpValueOption<bool> ParseBoolean(AppExpression a) {
    bool result = false;
    // bool.TryParse accepts "true" or "false" in any letter case and ignores surrounding
    // whitespace; any other evaluated text gives ValueNone.
    a.AssertBound();
    if ((bool.TryParse(a.ToEvaluatedString(), out result))) {
    }
    else
    {
      return FSharpValueOption<bool>.ValueNone;
    }
    return FSharpValueOption<bool>.NewValueSome(result);
  }

  [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0, })]
  public static FSharpValueOption<global::System.Guid> ParseGuid(AppExpression a) {
    global::System.Guid result = default;
    a.AssertBound();
    // Text in none of the standard GUID formats gives ValueNone rather than an exception.
    if ((global::System.Guid.TryParse(a.ToEvaluatedString(), out result))) {
    }
    else
    {
      return FSharpValueOption<global::System.Guid>.ValueNone;
    }
    return FSharpValueOption<global::System.Guid>.NewValueSome(result);
  }
}
