using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public sealed partial class SnapshotHashSet<T>
{
    /// <summary>An empty set that can be added to until it is frozen; None uses the default equality.</summary>
    public SnapshotHashSet(FSharpOption<IEqualityComparer<T>> comparer)
    {
        data = comparer is null ? new HashSet<T>() : new HashSet<T>(comparer.Value);
        isSnapshot = false;
    }
}
