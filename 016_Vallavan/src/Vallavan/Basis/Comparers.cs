/*
 * Exposes an ordering comparer for Guid values whose comparison is a two-argument function object
 * calling Guid.CompareTo, wrapped once and cached in GuidComparerHolder.
 */
using System;
using System.Collections.Generic;
using AgentRuntime;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public static class Comparers
{
    [Serializable]
    internal sealed class GuidComparer : OptimizedClosures.FSharpFunc<Guid, Guid, int>
    {
        internal static readonly GuidComparer Instance = new GuidComparer();

        internal GuidComparer()
        {
        }

        public override int Invoke(Guid a, Guid b)
        {
            return a.CompareTo(b);
        }
    }

public static IComparer<Guid> Guid => GuidComparerHolder.Comparer;

}
