/*
 * Stores the curried equality function and the hash function used to compare values.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Basis {

  public sealed partial class LambdaEqualityComparer<T> {

    internal LambdaEqualityComparer (FSharpFunc<T, FSharpFunc<T, bool>> equality, FSharpFunc<T, int> hashCode) {
      this.equality = equality;
      this.hashCode = hashCode;
    }
  }
}
