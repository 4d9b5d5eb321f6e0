/*
 * Converts between tuples and lists. A tuple's elements are boxed into an immutable object array,
 * a list of up to eight items becomes a ValueTuple exposed as ITuple, and TryFirst reads a list's
 * first element as an option.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Collections.Immutable;
namespace Vallavan.Basis
{
  /// <summary>
  /// Auto-Open
  /// </summary>
  [AutoOpen]
  [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class Typex_ListAndTuple
  {
    //----------
    // generics
    public static ImmutableArray<object> TupleToImmutableArray(this global::System.Runtime.CompilerServices.ITuple a)
    {
      ImmutableArray<object>.Builder builder;
      builder = ImmutableArray.CreateBuilder<object>(a.Length);
      int length;
      int index = 0;
      // For an empty tuple, length is -1, so the loop is skipped and an empty array results.
      // Otherwise indices 0 through Length-1 are copied in order.
      length = a.Length - 1;
      if (length >= index)
      {
        do
        {
          builder.Add(a[index]);
          index = index + 1;
        }
        while (index != length + 1);
      }
      return builder.ToImmutable();
    }
    public static FSharpOption<T> TryFirst<T>(this IList<T> a)
    {
      // Seq.tryHead gives None for an empty list and Some of the first item otherwise.
      return SeqModule.TryHead<T>(a as IEnumerable<T>);
    }
    /// <summary>
    /// Convert an IList to a ITuple. Only supports lists of size 8 or below
    /// </summary>
    public static ITuple ToValueTuple<T>(this IList<T> a)
    {
      int item;
      item = a.Count;
      switch (item)
      {
        case 0:
          return System.ValueTuple.Create();
        case 1:
          return System.ValueTuple.Create<T>(a[0]);
        case 2:
          return System.ValueTuple.Create<T, T>(a[0], a[1]);
        case 3:
          return System.ValueTuple.Create<T, T, T>(a[0], a[1], a[2]);
        case 4:
          return System.ValueTuple.Create<T, T, T, T>(a[0], a[1], a[2], a[3]);
        case 5:
          return System.ValueTuple.Create<T, T, T, T, T>(a[0], a[1], a[2], a[3], a[4]);
        case 6:
          return System.ValueTuple.Create<T, T, T, T, T, T>(a[0], a[1], a[2], a[3], a[4], a[5]);
        case 7:
          return System.ValueTuple.Create<T, T, T, T, T, T, T>(a[0], a[1], a[2], a[3], a[4], a[5], a[6]);
        case 8:
          // The eighth element sits in the nested Rest tuple, but ITuple's Length and indexer
          // flatten it, so TupleToImmutableArray still returns eight items.
          return System.ValueTuple.Create<T, T, T, T, T, T, T, T>(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7]);
        default:
          // A list of 9 items throws with a message ending in "Was: 9".
          throw new ArgumentException("Cannot create ValueTuple when list greater than 8. Was: " + item.ToString(CultureInfo.InvariantCulture));
      }
    }
  }
}
