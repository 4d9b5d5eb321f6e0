/*
 * Gives each thread its own pair of reusable int rows that grow on demand. Repeated calls on one
 * thread return the same arrays instead of allocating new ones.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
internal sealed class FuzzyRows
{
    [ThreadStatic]
    [DefaultValue]
    internal static int[]? threadRowA;

    [ThreadStatic]
    [DefaultValue]
    internal static int[]? threadRowB;

    internal static int[] rowA
    {
        get { return threadRowA; }
        set { threadRowA = value; }
    }

    internal static int[] rowB
    {
        get { return threadRowB; }
        set { threadRowB = value; }
    }

    internal static (int[], int[]) Get(int size)
    {
        // Only row A's length is checked because both rows are always replaced together. Get(10)
        // allocates 64 slots each, and Get(100) then replaces both with 100 slots. Rows that are
        // reused keep whatever earlier callers on the thread wrote into them.
        if (object.ReferenceEquals(threadRowA, null) || threadRowA.Length < size)
        {
            rowA = ArrayModule.ZeroCreate<int>(size < 64 ? 64 : size);
            rowB = ArrayModule.ZeroCreate<int>(size < 64 ? 64 : size);
        }

        return (threadRowA, threadRowB);
    }
}
