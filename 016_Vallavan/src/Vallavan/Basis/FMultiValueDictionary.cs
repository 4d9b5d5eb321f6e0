/*
 * Wraps a dictionary from each key to a list of its values in a struct and offers read-only
 * lookups over it. A missing key either throws (the indexer) or gives an empty list (Get), and
 * each membership check searches only the list stored under the given key. Copies of the struct
 * share one underlying dictionary, so equality and hashing follow that shared reference rather
 * than its contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// Represents a map of keys to multiple values.
/// </summary>
public struct FMultiValueDictionary<TKey, TValue> : IEquatable<FMultiValueDictionary<TKey, TValue>>, IStructuralEquatable
{
    /// <summary>
    /// Null in a default-constructed instance; GetHashCode allows for that and returns a fixed
    /// value.
    /// </summary>
    internal Dictionary<TKey, List<TValue>> store;

    public FMultiValueDictionary(Dictionary<TKey, List<TValue>> store)
    {
        this.store = store;
    }

    /// <summary>
    /// Hands out the live dictionary, so changes made through it show up in every copy of this
    /// struct.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Dictionary<TKey, List<TValue>> Unsafe => store;

    public IEqualityComparer<TKey> Comparer => store.Comparer;

    public int Count => store.Count;

    /// <summary>
    /// Dictionary's indexer throws KeyNotFoundException for an absent key; Get returns an empty
    /// list instead.
    /// </summary>
    public FList<TValue> this[TKey key] => new FList<TValue>(store[key]);

    public FList<TValue> Get(TKey key)
    {
        if (store.TryGetValue(key, out var values))
            return new FList<TValue>(values);
        return new FList<TValue>(new List<TValue>(0));
    }

    public bool ContainsKey(TKey key) => store.ContainsKey(key);

    public bool ContainsKeyValue(TKey key, TValue value)
    {
        if (store.TryGetValue(key, out var values))
            return values.Contains(value);
        return false;
    }

    public bool ContainsKeyValue(TKey key, TValue value, IEqualityComparer<TValue> valueComparer)
    {
        if (store.TryGetValue(key, out var values))
            return values.Contains(value, valueComparer);
        return false;
    }

    public bool ContainsKeyValueWhere(TKey key, FSharpFunc<TValue, bool> valueCriteria)
    {
        if (store.TryGetValue(key, out var values))
            return values.Exists(new Predicate<TValue>(valueCriteria.Invoke));
        return false;
    }

    public IEnumerable<TValue> Values => store.Values.SelectMany(x => x);

    public bool Equals(FMultiValueDictionary<TKey, TValue> obj) => object.Equals(store, obj.store);

    public override bool Equals(object obj) => obj is FMultiValueDictionary<TKey, TValue> other && Equals(other);

    public bool Equals(FMultiValueDictionary<TKey, TValue> obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

    public override int GetHashCode() => unchecked(-1640531527 + (store?.GetHashCode() ?? 0));

    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
}
