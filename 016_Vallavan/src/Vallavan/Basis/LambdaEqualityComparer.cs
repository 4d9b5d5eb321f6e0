/*
 * Adapts two F# functions, a curried equality test and a hash, into an EqualityComparer. New
 * returns it typed as IEqualityComparer.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis {

  [Serializable]
  [CompilationMapping (SourceConstructFlags.ObjectType)]
  [Sealed]
  public sealed partial class LambdaEqualityComparer<T> : EqualityComparer<T> {

        internal FSharpFunc<T, int> hashCode;

        internal FSharpFunc<T, FSharpFunc<T, bool>> equality;

    public static IEqualityComparer<T> New (FSharpFunc<T, FSharpFunc<T, bool>> eq,
                                            FSharpFunc<T, int> hashCode) {
      return new LambdaEqualityComparer<T> (eq, hashCode);
    }

    public override bool Equals (T a, T b) {
      // InvokeFast applies the curried function to both arguments in one call, rather than in two
      // steps.
      return FSharpFunc<T, T>.InvokeFast<bool> (equality, a, b);
    }

    public override int GetHashCode (T a) {
      return hashCode.Invoke (a);
    }
  }
}
