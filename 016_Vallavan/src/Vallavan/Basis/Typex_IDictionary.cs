/*
 * Extension helpers that turn dictionary lookups into F# options and add entries only when a key
 * is missing. They cover read-only, mutable-interface and concrete Dictionary receivers.
 */
using Microsoft.FSharp.Core;
using System.Collections.Generic;
namespace Vallavan.Basis
{
  /// <summary>
  /// Auto-Open
  /// </summary>
  [AutoOpen]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class Typex_IDictionary
  {
    /// <summary>
    /// None is represented as null, so a miss returns null. A stored default or null value still
    /// comes back as Some.
    /// </summary>
    public static FSharpOption<TValue> TryGetOption<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> @this, TKey key)
    {
      TValue item;
      if (@this.TryGetValue(key, out item))
        return FSharpOption<TValue>.Some(item);
      return null;
    }
    public static FSharpValueOption<TValue> TryGetValueOption<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> @this, TKey key)
    {
      TValue item;
      if (@this.TryGetValue(key, out item))
        return FSharpValueOption<TValue>.NewValueSome(item);
      return FSharpValueOption<TValue>.ValueNone;
    }
    public static FSharpOption<TValue> TryGetOptionMutable<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key)
    {
      TValue item;
      if (@this.TryGetValue(key, out item))
        return FSharpOption<TValue>.Some(item);
      return null;
    }
    public static FSharpValueOption<TValue> TryGetValueOptionMutable<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key)
    {
      TValue item;
      if (@this.TryGetValue(key, out item))
        return FSharpValueOption<TValue>.NewValueSome(item);
      return FSharpValueOption<TValue>.ValueNone;
    }
    /// <summary>
    /// Checks ContainsKey first and only then writes through the indexer, so an existing value is
    /// never overwritten. The check and the write are separate calls with no locking around them.
    /// </summary>
    public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, TValue value)
    {
      if (!@this.ContainsKey(key))
      {
        @this[key] = value;
        return true;
      }
      return false;
    }
    /// <summary>
    /// The generator runs only when the key is absent, so the value is built just for new keys.
    /// </summary>
    public static bool TryAddLazy<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, [InlineIfLambda] FSharpFunc<Unit, TValue> generator)
    {
      if (!@this.ContainsKey(key))
      {
        @this[key] = generator.Invoke(null);
        return true;
      }
      return false;
    }
    /// <summary>
    /// On a miss the generator's result is stored under the key and returned. On a hit the stored
    /// value is returned and the generator is not called.
    /// </summary>
    public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, [InlineIfLambda] FSharpFunc<Unit, TValue> valueGenerator)
    {
      TValue item;
      FSharpOption<TValue> dict;
      if (@this.TryGetValue(key, out item))
        dict = FSharpOption<TValue>.Some(item);
      else
        dict = null;
      FSharpOption<TValue> fsharpOption = dict;
      if (fsharpOption == null)
      {
        item = valueGenerator.Invoke(null);
        @this[key] = item;
        return item;
      }
      FSharpOption<TValue> fsharpOption2 = fsharpOption;
      item = fsharpOption2.Value;
      return item;
    }
    public static FSharpOption<TValue> TryGetOptionConcrete<TKey, TValue>(this Dictionary<TKey, TValue> @this, TKey key)
    {
      // The receiver is viewed through IDictionary so that the interface TryGetValue is the one
      // called.
      IDictionary<TKey, TValue> dictionary = @this;
      TValue item;
      if (dictionary.TryGetValue(key, out item))
        return FSharpOption<TValue>.Some(item);
      return null;
    }
  }
}
