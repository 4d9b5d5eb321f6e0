/*
 * Provides lookups over frozen dictionaries that map each key to an immutable array of values,
 * returning an empty array or an empty option for a missing key instead of throwing.
 */
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Index;

[RequireQualifiedAccess]
public static class FrozenMultiValueDictionary
{
    public static ImmutableArray<V> flatten<K, V>(FrozenDictionary<K, ImmutableArray<V>> map)
    {
        // Concatenates the arrays in the dictionary's enumeration order; a value stored under
        // several keys appears once for each key.
        return ImmutableArray.CreateRange(map.Values.SelectMany(x => x));
    }

    [CompilationArgumentCounts([1, 1])]
    public static ImmutableArray<V> findValues<K, V>(K key, FrozenDictionary<K, ImmutableArray<V>> map)
    {
        return map.TryGetValue(key, out var result) ? result : Block.empty<V>();
    }

    [CompilationArgumentCounts([1, 1])]
    public static FSharpOption<V> tryFind<K, V>(K key, FrozenDictionary<K, ImmutableArray<V>> map)
    {
        // Picks the first element, so [a, b] gives Some a; a key mapped to an empty array yields
        // None (null), just like a missing key.
        return map.TryGetValue(key, out var result) && result.Length > 0 ? FSharpOption<V>.Some(result[0]) : null;
    }

    [CompilationArgumentCounts([1, 1])]
    public static FSharpValueOption<V> tryFindValue<K, V>(K key, FrozenDictionary<K, ImmutableArray<V>> map)
    {
        return map.TryGetValue(key, out var result) && result.Length > 0
            ? FSharpValueOption<V>.NewValueSome(result[0])
            : FSharpValueOption<V>.ValueNone;
    }

    [CompilationArgumentCounts([1, 1])]
    public static FSharpOption<V> tryExactlyOne<K, V>(K key, FrozenDictionary<K, ImmutableArray<V>> map)
    {
        // Requires exactly one value: [a] gives Some a, while [a, b] or [] give None, so a key
        // with several values counts as not found.
        return map.TryGetValue(key, out var result) && result.Length == 1 ? FSharpOption<V>.Some(result[0]) : null;
    }

    [CompilationArgumentCounts([1, 1])]
    public static FSharpValueOption<V> tryExactlyOneValue<K, V>(K key, FrozenDictionary<K, ImmutableArray<V>> map)
    {
        return map.TryGetValue(key, out var result) && result.Length == 1
            ? FSharpValueOption<V>.NewValueSome(result[0])
            : FSharpValueOption<V>.ValueNone;
    }
}
