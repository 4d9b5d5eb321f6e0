/*
 * Wraps a HashSet that accepts additions until Snapshot is called. After that, Add declines every
 * value and returns false, while Contains, Count and Items keep reading the same data. The shared
 * Empty instance is frozen in the static constructor, so nothing can be added to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Vallavan.Basis;

[Serializable]
public sealed partial class SnapshotHashSet<T>
{
    internal HashSet<T> data;

    internal bool isSnapshot;

    internal static SnapshotHashSet<T> empty;

    static SnapshotHashSet()
    {
        SnapshotHashSet<T> set = new SnapshotHashSet<T>(null);
        set.Snapshot();
        empty = set;
    }

    public static SnapshotHashSet<T> Empty => empty;

    public bool Contains(T value)
    {
        return data.Contains(value);
    }

    public bool Add(T value)
    {
        // Returns false without touching data once frozen; otherwise HashSet.Add also returns
        // false for a value already present.
        if (isSnapshot)
        {
            return false;
        }

        return data.Add(value);
    }

    public bool IsSnapshot => isSnapshot;

    public void Snapshot()
    {
        isSnapshot = true;
    }

    public ImmutableArray<T> Items
    {
        get
        {
            HashSet<T> data = this.data;
            // Copies the current contents in HashSet enumeration order, so later additions do not
            // appear in the returned array.
            return ImmutableArray.CreateRange(data);
        }
    }

    public int Count => data.Count;
}
