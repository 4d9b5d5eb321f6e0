/*
 * Offers the same lookups for frozen dictionaries whose values are frozen sets; a missing key
 * yields FrozenSet<V>.Empty or an empty option rather than an exception.
 */
using System.Collections.Frozen;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

[RequireQualifiedAccess]
public static class FrozenValueSetDictionary
{
    public static FrozenSet<V> flatten<K, V>(FrozenDictionary<K, FrozenSet<V>> map)
    {
        // ToFrozenSet merges the sets, so a value present under two keys appears once in the
        // result.
        return map.Values.SelectMany(x => x).ToFrozenSet();
    }

    [CompilationArgumentCounts([1, 1])]
    public static FrozenSet<V> findValues<K, V>(K key, FrozenDictionary<K, FrozenSet<V>> map)
    {
        return map.TryGetValue(key, out var result) ? result : FrozenSet<V>.Empty;
    }

    [CompilationArgumentCounts([1, 1])]
    public static FSharpOption<V> tryFind<K, V>(K key, FrozenDictionary<K, FrozenSet<V>> map)
    {
        // With several values, the one returned is whichever the set lists first in Items, an
        // order the set itself decides; only an empty or missing entry gives None.
        return map.TryGetValue(key, out var result) && result.Count > 0 ? FSharpOption<V>.Some(result.Items[0]) : null;
    }

    [CompilationArgumentCounts([1, 1])]
    public static FSharpValueOption<V> tryFindValue<K, V>(K key, FrozenDictionary<K, FrozenSet<V>> map)
    {
        return map.TryGetValue(key, out var result) && result.Count > 0
            ? FSharpValueOption<V>.NewValueSome(result.Items[0])
            : FSharpValueOption<V>.ValueNone;
    }

    [CompilationArgumentCounts([1, 1])]
    public static FSharpOption<V> tryExactlyOne<K, V>(K key, FrozenDictionary<K, FrozenSet<V>> map)
    {
        // Succeeds only for a single-element set, so {a} gives Some a and {a, b} gives None.
        return map.TryGetValue(key, out var result) && result.Count == 1 ? FSharpOption<V>.Some(result.Items[0]) : null;
    }

    [CompilationArgumentCounts([1, 1])]
    public static FSharpValueOption<V> tryExactlyOneValue<K, V>(K key, FrozenDictionary<K, FrozenSet<V>> map)
    {
        return map.TryGetValue(key, out var result) && result.Count == 1
            ? FSharpValueOption<V>.NewValueSome(result.Items[0])
            : FSharpValueOption<V>.ValueNone;
    }
}
