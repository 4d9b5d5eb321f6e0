/*
 * Starts the list empty, with no weak references, a count of zero and a new lock.
 */
using System;
using System.Threading;
using Microsoft.FSharp.Collections;

namespace Vallavan.Basis;

public sealed partial class WeakObjectList<T>
{
    public WeakObjectList()
    {
        refs = FSharpList<WeakReference<T>>.Empty;
        count = 0;
        gate = new Lock();
    }
}
