using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// The shape of a forest over keys: its roots, each key's children in link order, and each
/// child's parent.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ForestTopology<TKey>
{
    internal readonly ImmutableArray<TKey> roots;

    internal readonly FrozenDictionary<TKey, ImmutableArray<TKey>> children;

    internal readonly FrozenDictionary<TKey, TKey> parentByKey;

    public ForestTopology(ImmutableArray<TKey> roots, FrozenDictionary<TKey, ImmutableArray<TKey>> children, FrozenDictionary<TKey, TKey> parentByKey)
    {
        this.roots = roots;
        this.children = children;
        this.parentByKey = parentByKey;
    }
}
