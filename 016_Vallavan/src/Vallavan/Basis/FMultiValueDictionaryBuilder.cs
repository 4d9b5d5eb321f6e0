using System.Collections.Generic;

namespace Vallavan.Basis;

/// <summary>
/// Collects several values per key, in the order they are added, and hands the store over as an
/// FMultiValueDictionary (which shares it: add nothing after that).
/// </summary>
public sealed class FMultiValueDictionaryBuilder<TKey, TValue>
{
    internal readonly Dictionary<TKey, List<TValue>> store;

    public FMultiValueDictionaryBuilder(IEqualityComparer<TKey> comparer) =>
        store = new Dictionary<TKey, List<TValue>>(comparer ?? EqualityComparer<TKey>.Default);

    public void Add(TKey key, TValue value)
    {
        if (!store.TryGetValue(key, out var values))
            store[key] = values = new List<TValue>();
        values.Add(value);
    }

    public FMultiValueDictionary<TKey, TValue> ToFMultiValueDictionary() => new FMultiValueDictionary<TKey, TValue>(store);
}
