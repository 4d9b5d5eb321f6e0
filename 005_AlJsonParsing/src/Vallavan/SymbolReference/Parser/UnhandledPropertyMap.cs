/*
 * Keeps a one-to-many map from string keys to string values. Each key's values sit in a list in
 * insertion order, and duplicates are kept. Add and RemoveValue keep the rule that a present key
 * always has at least one value, which ContainsKey, KeyCount and the first-value lookups rely on.
 * F# options come back as null for None.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.SymbolReference.Parser;

/// <summary>
/// The property names a symbol document's elements carry and the parser does not read, by element
/// type (JsonSymbolObjectAstParser.typeToUnhandledProperty); values keep the order they were added in.
/// </summary>
internal sealed class UnhandledPropertyMap : IMultiMap<string, string>
{
    /// <summary>
    /// Comparison is ordinal, so keys that differ only in letter case are kept apart.
    /// </summary>
    private readonly Dictionary<string, List<string>> map = new Dictionary<string, List<string>>(StringComparer.Ordinal);

    public IEqualityComparer<string> Comparer => map.Comparer;
    public IEnumerable<string> Keys => map.Keys;
    public IEnumerable<string> Values => map.Values.SelectMany(v => v);
    public IEnumerable<KeyValuePair<string, string>> Items => map.SelectMany(kv => kv.Value.Select(v => new KeyValuePair<string, string>(kv.Key, v)));
    public int KeyCount => map.Count;
    public int ValueCount => map.Values.Sum(v => v.Count);

    public void Add(string key, string value)
    {
        if (!map.TryGetValue(key, out var values))
            map[key] = values = new List<string>();
        values.Add(value);
    }

    public bool RemoveKey(string key) => map.Remove(key);

    /// <summary>
    /// List.Remove drops only the first equal value. After Add("k","x") twice, one RemoveValue
    /// leaves a single "x" and the key stays; the key is removed only when its last value goes.
    /// </summary>
    public bool RemoveValue(string key, string value)
    {
        if (!map.TryGetValue(key, out var values) || !values.Remove(value))
            return false;
        if (values.Count == 0)
            map.Remove(key);
        return true;
    }

    public void Clear() => map.Clear();

    /// <summary>
    /// Returns the stored list itself, not a copy, so later Adds to that key show through it. A
    /// missing key gives a shared empty array.
    /// </summary>
    public IReadOnlyList<string> GetValues(string key) => map.TryGetValue(key, out var values) ? values : System.Array.Empty<string>();
    public int KeyValueCount(string key) => GetValues(key).Count;
    public string FirstValue(string key) => GetValues(key)[0];
    public FSharpOption<string> TryFirstValue(string key) => GetValues(key) is { Count: > 0 } values ? FSharpOption<string>.Some(values[0]) : null;
    /// <summary>
    /// Single throws both for a missing key and for a key with two or more values.
    /// </summary>
    public string ExactlyOneValue(string key) => GetValues(key).Single();
    public FSharpOption<string> TryExactlyOneValue(string key) => GetValues(key) is { Count: 1 } values ? FSharpOption<string>.Some(values[0]) : null;
    public IEnumerable<string> FindValues(string key, FSharpFunc<string, bool> predicate) => GetValues(key).Where(predicate.Invoke);
    public FSharpOption<string> TryFindValue(string key, FSharpFunc<string, bool> predicate) => FindValues(key, predicate).Take(1).Select(FSharpOption<string>.Some).FirstOrDefault();
    public bool ValueExists(string key, FSharpFunc<string, bool> predicate) => GetValues(key).Any(predicate.Invoke);
    public bool ContainsKey(string key) => map.ContainsKey(key);
    /// <summary>
    /// ToImmutableArray copies each list, so the frozen result is a snapshot that later changes to
    /// this map do not reach.
    /// </summary>
    public FrozenDictionary<string, ImmutableArray<string>> ToBlockFrozenDictionary() => map.ToFrozenDictionary(kv => kv.Key, kv => kv.Value.ToImmutableArray(), map.Comparer);
}
