/*
 * Provides an equality comparer for Guid values built from two function objects, one comparing
 * with Guid.Equals and one hashing with Guid.GetHashCode, with the built instance cached in
 * GuidEqualityHolder.
 */
using System;
using System.Collections.Generic;
using AgentRuntime;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public static class EqualityComparers
{
    [Serializable]
    internal sealed class GuidEqualityFunc : OptimizedClosures.FSharpFunc<Guid, Guid, bool>
    {
        internal static readonly GuidEqualityFunc Instance = new GuidEqualityFunc();

        internal GuidEqualityFunc()
        {
        }

        public override bool Invoke(Guid a, Guid b)
        {
            return a.Equals(b);
        }
    }

    [Serializable]
    internal sealed class GuidHashFunc : FSharpFunc<Guid, int>
    {
        internal static readonly GuidHashFunc Instance = new GuidHashFunc();

        internal GuidHashFunc()
        {
        }

        public override int Invoke(Guid value)
        {
            return value.GetHashCode();
        }
    }

/// <summary>
/// Returns the one cached instance on every access; the attribute marks it deprecated, so callers
/// compile with a warning.
/// </summary>
[Obsolete("Use EqualityComparer<ModuleId|Guid>.Default instead")]
public static IEqualityComparer<Guid> Guid => GuidEqualityHolder.Comparer;

}
