/*
 * Looks up a value in a two-level read-only dictionary, where the outer key picks an inner
 * dictionary and the inner key picks the value. It returns a value option, so a miss at either
 * level gives ValueNone instead of throwing.
 */
using Microsoft.FSharp.Core;
using System.Collections.Generic;
namespace Vallavan.Basis
{
  /// <summary>
  /// Requires a qualifier to access the functions
  /// </summary>
  [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class IDictionary2D
  {
    public static FSharpValueOption<TValue> item<Key1, Key2, TValue>(IReadOnlyDictionary<Key1, IReadOnlyDictionary<Key2, TValue>> dict, Key1 key1, Key2 key2)
    {
      FSharpValueOption<IReadOnlyDictionary<Key2, TValue>> dict2;
      IReadOnlyDictionary<Key2, TValue> item;
      if (dict.TryGetValue(key1, out item))
        dict2 = FSharpValueOption<IReadOnlyDictionary<Key2, TValue>>.NewValueSome(item);
      else
        dict2 = FSharpValueOption<IReadOnlyDictionary<Key2, TValue>>.ValueNone;
      FSharpValueOption<IReadOnlyDictionary<Key2, TValue>> fsharpValueOption = dict2;
      
      IReadOnlyDictionary<Key2, TValue> item2;
      // Tag 1 is the ValueSome case. An absent outer key returns ValueNone here, and key2 is never
      // looked at.
      if (fsharpValueOption.Tag == 1)
        item2 = fsharpValueOption.Item;
      else
        return FSharpValueOption<TValue>.ValueNone;
      
      IReadOnlyDictionary<Key2, TValue> dict1 = item2;
      
      TValue item3;
      // An inner dictionary that exists but lacks key2 also yields ValueNone, so callers cannot
      // tell which level missed.
      if (dict1.TryGetValue(key2, out item3))
        return FSharpValueOption<TValue>.NewValueSome(item3);
      return FSharpValueOption<TValue>.ValueNone;
    }
  }
}
