/*
 * Scans an F# string list cell by cell, returning true at the first element equal to slug by
 * ordinal comparison, or false on reaching the empty list.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Analysis;

internal static class SlugMatcher{
  internal static bool Contains<TState>(string slug, TState state, FSharpList<string> xs1) {
    while (true) {
      if(xs1.TailOrNull == null) {
        return false;
      }
      FSharpList<string> current = xs1;
      FSharpList<string> tail = current.TailOrNull;
      string head = current.HeadOrDefault;
      if(System.String.Equals(slug, head)){
        return true;
      }
      else{
        xs1 = tail;
      }
    }
  }
}
