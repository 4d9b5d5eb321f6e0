using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// A dictionary handed out read-only; the owner grows the shared dictionary in place through
/// <see cref="Unsafe"/>.
/// </summary>
[Serializable]
public readonly struct FDictionary<TKey, TValue>
{
    internal readonly Dictionary<TKey, TValue> store;

    public FDictionary(Dictionary<TKey, TValue> store)
    {
        this.store = store;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Dictionary<TKey, TValue> Unsafe => store;

    public int Count => store.Count;

    /// <summary>The value under the key, if there is one.</summary>
    public FSharpOption<TValue> Get(TKey key) =>
        store.TryGetValue(key, out var value) ? FSharpOption<TValue>.Some(value) : null;
}
