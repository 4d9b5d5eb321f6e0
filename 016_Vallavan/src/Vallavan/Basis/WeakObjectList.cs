/*
 * Holds weak references to objects so that the list does not keep them alive. Add prepends a
 * reference under the lock and raises count. Reap rebuilds the list from the references that are
 * still live, and Count filters for live references each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using AgentRuntime;

namespace Vallavan.Basis;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Sealed]
public sealed partial class WeakObjectList<T> where T : class
{
    internal FSharpList<WeakReference<T>> refs;
    internal int count;
    internal Lock gate;

    public int Count
    {
        get => getCount();
    }

    /// <summary>
    /// Can include references whose targets were collected after the last Reap, because count only
    /// grows on Add.
    /// </summary>
    public int CountAtLastUpdate
    {
        get => count;
    }

    /// Removes all weak references to objects that have been collected.
    public int Reap()
    {
        lock (gate)
        {
            // For example, with five added and two collected, Reap returns 5 - 3 = 2.
            var precount = count;
            refs = SeqModule.ToList(getAlive());
            count = getCount();
            return precount - count;
        }
    }

    /// Add an object to the weak list.
    public void Add(T item)
    {
        addRef(new(item));
    }

    internal IEnumerable<WeakReference<T>> getAlive()
    {
        var rms = refs;
        return SeqModule.Filter<WeakReference<T>>(WeakPredicates.LiveReferenceTest<T>.Instance, rms);
    }

    internal int getCount()
    {
        return SeqModule.Length(getAlive());
    }

    internal void addRef(WeakReference<T> weakRef)
    {
        lock (gate)
        {
            // Prepends, so the list holds the newest references first.
            refs = FSharpList<WeakReference<T>>.Cons(weakRef, refs);
            ++count;
        }
    }
}
