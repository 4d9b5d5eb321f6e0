/*
 * Appends an optional list to an immutable list. A None (null) option returns the original
 * instance unchanged, while Some returns the new list produced by AddRange.
 */
using Microsoft.FSharp.Core;
using System.Collections.Generic;
using System.Collections.Immutable;
namespace Vallavan.Basis
{
  /// <summary>
  /// Auto-Open
  /// </summary>
  [AutoOpen]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class Typex_ImmutableList
  {
    public static ImmutableList<T> AddRangeOption<T>(this ImmutableList<T> @this, Microsoft.FSharp.Core.FSharpOption<ImmutableList<T>> tsOpt)
    {
      object result;
      if (tsOpt == null)
        result = @this;
      else
        result = @this.AddRange(tsOpt.Value);
      return (ImmutableList<T>)result;
    }
  }
}
