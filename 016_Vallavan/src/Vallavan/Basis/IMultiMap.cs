using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// A multimap enables each key to associate multiple values
/// in a fashion similar to <c>Dictionary&lt;TKey, List&lt;TValue&gt;&gt;</c>
/// but with a more convenient and concise API.&nbsp;
/// A variety of mutable and immutable multimap implementations
/// are available, selectable by using a constructor from
/// module <c>MultiMap</c>.
/// </summary>
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Interface]
public interface IMultiMap<TKey, TValue>
    : IReadOnlyMultiMap<TKey, TValue> {

    /// <summary>
    /// Adds an item to the multimap with the specified key and value.
    /// </summary>
    /// <param name="key">
    /// The key that references the value to add.
    /// </param>
    /// <param name="value">
    /// The value to add to the multimap under the specified key.
    /// </param>
    void Add(TKey key, TValue value);

    /// <summary>
    /// Removes all values of the specified key from the multimap.
    /// </summary>
    /// <param name="key">The key to locate in the mutimap.</param>
    /// <returns>
    /// true if the key is successfully found and all values associated
    /// with the key are successfully removed; otherwise, false.
    /// </returns>
    bool RemoveKey(TKey key);

    /// <summary>
    /// Removes one occurrence of a specific key-value pair.
    /// </summary>
    bool RemoveValue(TKey key, TValue value);

    /// <summary>
    /// Clears all contents from the multimap.
    /// </summary>
    void Clear();
}

/// <summary>
/// A read-only multimap enables each key to associate multiple values
/// in a fashion similar to <c>Dictionary&lt;TKey, List&lt;TValue&gt;&gt;</c>
/// but with a more convenient and concise API.&nbsp;
/// A variety of mutable and immutable multimap implementations
/// are available, selectable by using a constructor from
/// module <c>MultiMap</c>.
/// </summary>
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Interface]
public interface IReadOnlyMultiMap<TKey, TValue> {

    /// <summary>
    /// Gets the equality comparer that is used to determine equality of keys
    /// in the multimap.
    /// </summary>
    /// <value>The equality comparer that is used to determine equality of keys
    /// in the multimap.&nbsp; For details see
    /// <see href="https://learn.microsoft.com/en-us/dotnet/api/system.collections.generic.iequalitycomparer-1">IEqualityComparer</see>.</value>
    IEqualityComparer<TKey> Comparer { get; }

    /// <summary>
    /// Gets an enumeration of keys in the multimap.
    /// </summary>
    /// <value>An enumeration of keys in the multimap.</value>
    IEnumerable<TKey> Keys { get; }

    /// <summary>
    /// Gets an enumeration of values in the multimap.&nbsp;
    /// </summary>
    /// <value>An enumeration of values in the multimap.</value>
    /// <remarks>The order of values corresponds to the order of
    /// the keys with which they are associated.
    /// </remarks>
    IEnumerable<TValue> Values { get; }

    /// <summary>
    /// Gets a flat (i.e. unstructured) enumeration of key-value pairs in 
    /// the multimap.
    /// </summary>
    /// <value>An unstructured enumeration of the key-value pairs in the
    /// multimap.</value>
    /// <remarks>The order of values corresponds to the order of the keys
    /// with which they are associated.
    /// </remarks>
    IEnumerable<KeyValuePair<TKey, TValue>> Items { get; }

    /// <summary>
    /// Gets the count of all keys in the multimap.
    /// </summary>
    /// <value>The count of all keys in the multimap.</value>
    /// <remarks>This number will be less than or equal to the count of all
    /// values in the multimap.</remarks>
    int KeyCount { get; }

    /// <summary>
    /// Gets the count of all values in the multimap.
    /// </summary>
    /// <value>The count of all values in the multimap.</value>
    /// <remarks>This number will be greater than or equal to the count of all keys
    /// in the multimap.</remarks>
    int ValueCount { get; }

    /// <summary>
    /// Gets the values associated with the specified key.
    /// </summary>
    /// <param name="key">The key whose values to get.</param>
    /// <returns>The values belonging to the key.</returns>
    IReadOnlyList<TValue> GetValues(TKey key);

    /// <summary>
    /// Gets the count of the values associated with the specified key.
    /// </summary>
    /// <param name="key">The key associated with the values.</param>
    /// <returns>The count of the values associated with the specified key.</returns>
    int KeyValueCount(TKey key);

    /// <summary>
    /// Gets the first value associated with the specified key.
    /// </summary>
    /// <param name="key">The key associated with the value.</param>
    /// <returns>The first value associated with the specified key.</returns>
    TValue FirstValue(TKey key);

    /// <summary>
    /// Gets the first value associated with the specified key, if any.
    /// </summary>
    /// <param name="key">The key associated with the value.</param>
    /// <returns>The first value associated with the specified key, whenever
    /// the key and the value are present, else no value.</returns>
    FSharpOption<TValue> TryFirstValue(TKey key);

    /// <summary>
    /// Gets the one and only value associated with the specified key, or
    /// else fails.
    /// </summary>
    /// <param name="key">The key associated with the value.</param>
    /// <returns>The one and only value associated with the specified key.</returns>
    TValue ExactlyOneValue(TKey key);

    /// <summary>
    /// Gets the one and only value associated with the specified key, if any.
    /// </summary>
    /// <param name="key">The key associated with the value.</param>
    /// <returns>The one and only value associated with the specified key, if any.</returns>
    FSharpOption<TValue> TryExactlyOneValue(TKey key);

    /// <summary>
    /// Gets the values associated with the specified key.
    /// </summary>
    /// <param name="key">The key associated with the value.</param>
    /// <param name="predicate">The predicate to test the value against.</param>
    /// <returns>The values associated with the specified key.</returns>
    IEnumerable<TValue> FindValues(TKey key, FSharpFunc<TValue, bool> predicate);

    /// <summary>
    /// Tries to the first find a value associated with the specified key.
    /// </summary>
    /// <param name="key">The key associated with the value.</param>
    /// <param name="predicate">The predicate to test the value against.</param>
    /// <returns>The associated value if found.</returns>
    FSharpOption<TValue> TryFindValue(TKey key, FSharpFunc<TValue, bool> predicate);

    /// <summary>
    /// Gets a value indicating whether a value matching the predicate
    /// is associated with the specified key.
    /// </summary>
    /// <param name="key">The key associated with the value.</param>
    /// <param name="predicate">The predicate to test the value against.</param>
    /// <returns>
    /// Boolean true if a matching value exists; otherwise, false.
    /// </returns>
    bool ValueExists(TKey key, FSharpFunc<TValue, bool> predicate);

    /// <summary>
    /// Gets a value indicating whether the multimap contains the specified key.
    /// </summary>
    /// <param name="key">The key to locate in the multimap.</param>
    /// <returns>
    /// true if the multimap contains an element with the
    /// specified key; otherwise, false.
    /// </returns>
    bool ContainsKey(TKey key);

    /// <summary>
    /// Creates an exploded <c>FrozenDictionary</c> that is a fast, immutable,
    /// read-only dictionary for the lifetime of the resulting object, optimised for
    /// write-once-read-many (WORM) workloads.
    /// </summary>
    /// <returns>A read-only dictionary with keys and values exploded from the
    /// contents of the multimap.</returns>
    FrozenDictionary<TKey, ImmutableArray<TValue>> ToBlockFrozenDictionary();
}
