using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Vallavan.Basis;

/// <summary>
/// A list handed out read-only; the owner grows the shared list in place through
/// <see cref="Unsafe"/>.
/// </summary>
public readonly struct FList<T> : IReadOnlyList<T>
{
    internal readonly List<T> store;

    public FList(List<T> store)
    {
        this.store = store;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public List<T> Unsafe => store;

    public int Count => store.Count;

    public T this[int index] => store[index];

    public List<T>.Enumerator GetEnumerator() => store.GetEnumerator();

    IEnumerator<T> IEnumerable<T>.GetEnumerator() => store.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => store.GetEnumerator();
}
