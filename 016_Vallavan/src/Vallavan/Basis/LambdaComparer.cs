/*
 * Adapts a curried F# comparison function to the .NET Comparer base, so it can drive sorts and
 * sorted collections.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis {

  /// <summary>A comparer that orders by a (curried) comparison function.</summary>
  [Serializable]
  [CompilationMapping (SourceConstructFlags.ObjectType)]
  public sealed class LambdaComparer<T> : Comparer<T> {

    internal readonly FSharpFunc<T, FSharpFunc<T, int>> comparison;

    internal LambdaComparer (FSharpFunc<T, FSharpFunc<T, int>> comparison) {
      this.comparison = comparison;
    }

    public static IComparer<T> New (FSharpFunc<T, FSharpFunc<T, int>> comparison) {
      return new LambdaComparer<T> (comparison);
    }

    public override int Compare (T a, T b) {
      // InvokeFast passes both arguments in one call when the function takes two at once, and
      // otherwise applies them one after the other.
      return FSharpFunc<T, T>.InvokeFast<int> (comparison, a, b);
    }
  }
}
