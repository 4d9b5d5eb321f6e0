/*
 * Groups values under keys in a Dictionary of lists and keeps a running total of all values, so
 * ValueCount needs no scan. Add, RemoveKey, RemoveValue and Clear keep two rules. The total always
 * equals the sum of the list lengths. No key is left holding an empty list.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// The mutable multimap: each key holds its values in the order they were added.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class MultiMap<TKey, TValue> : IMultiMap<TKey, TValue>
{
    internal readonly Dictionary<TKey, List<TValue>> map;

    internal int valueCount;

    public MultiMap(IEqualityComparer<TKey> comparer)
    {
        map = new Dictionary<TKey, List<TValue>>(comparer);
    }

    public IEqualityComparer<TKey> Comparer => map.Comparer;

    public IEnumerable<TKey> Keys => map.Keys;

    public IEnumerable<TValue> Values => map.Values.SelectMany(values => values);

    public IEnumerable<KeyValuePair<TKey, TValue>> Items =>
        map.SelectMany(kv => kv.Value.Select(value => new KeyValuePair<TKey, TValue>(kv.Key, value)));

    public int KeyCount => map.Count;

    public int ValueCount => valueCount;

    public void Add(TKey key, TValue value)
    {
        if (!map.TryGetValue(key, out var values))
        {
            values = new List<TValue>();
            map.Add(key, values);
        }
        values.Add(value);
        // For example, Add(a,1), Add(a,2), Add(b,3) gives two keys and a total of 3. RemoveKey(a)
        // then subtracts the whole list of two and leaves 1.
        valueCount++;
    }

    public bool RemoveKey(TKey key)
    {
        if (map.Remove(key, out var values))
        {
            valueCount -= values.Count;
            return true;
        }
        return false;
    }

    public bool RemoveValue(TKey key, TValue value)
    {
        // List.Remove drops only the first equal value, using TValue's default equality. The key
        // is removed once its last value is gone.
        if (map.TryGetValue(key, out var values) && values.Remove(value))
        {
            valueCount--;
            if (values.Count == 0) map.Remove(key);
            return true;
        }
        return false;
    }

    public void Clear()
    {
        map.Clear();
        valueCount = 0;
    }

    /// <summary>
    /// Returns the map's own list rather than a copy, so later adds to the key show through. An
    /// absent key gives an empty array.
    /// </summary>
    public IReadOnlyList<TValue> GetValues(TKey key) =>
        map.TryGetValue(key, out var values) ? values : global::System.Array.Empty<TValue>();

    public int KeyValueCount(TKey key) => map.TryGetValue(key, out var values) ? values.Count : 0;

    /// <summary>Fails with KeyNotFoundException when the key is absent.</summary>
    public TValue FirstValue(TKey key) => map[key][0];

    public FSharpOption<TValue> TryFirstValue(TKey key) =>
        map.TryGetValue(key, out var values) && values.Count > 0 ? FSharpOption<TValue>.Some(values[0]) : null;

    public TValue ExactlyOneValue(TKey key)
    {
        var values = GetValues(key);
        // Both zero values and two or more values throw InvalidOperationException.
        if (values.Count != 1)
            throw new InvalidOperationException($"Expected exactly one value for key '{key}', found {values.Count}.");
        return values[0];
    }

    public FSharpOption<TValue> TryExactlyOneValue(TKey key)
    {
        var values = GetValues(key);
        return values.Count == 1 ? FSharpOption<TValue>.Some(values[0]) : null;
    }

    public IEnumerable<TValue> FindValues(TKey key, FSharpFunc<TValue, bool> predicate) =>
        GetValues(key).Where(predicate.Invoke);

    public FSharpOption<TValue> TryFindValue(TKey key, FSharpFunc<TValue, bool> predicate)
    {
        // Checks values in insertion order and stops at the first match.
        foreach (var value in GetValues(key))
        {
            if (predicate.Invoke(value)) return FSharpOption<TValue>.Some(value);
        }
        return null;
    }

    public bool ValueExists(TKey key, FSharpFunc<TValue, bool> predicate) => TryFindValue(key, predicate) != null;

    public bool ContainsKey(TKey key) => map.ContainsKey(key);

    /// <summary>
    /// Copies each list into an ImmutableArray and keeps the map's comparer, so the frozen result
    /// does not change when the multimap does.
    /// </summary>
    public FrozenDictionary<TKey, ImmutableArray<TValue>> ToBlockFrozenDictionary() =>
        map.ToFrozenDictionary(kv => kv.Key, kv => kv.Value.ToImmutableArray(), map.Comparer);
}
