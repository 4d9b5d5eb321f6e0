using System.Collections.Frozen;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index;

/// <summary>
/// The namespaces of a workspace and their dependencies: for each namespace the namespaces it
/// uses (<see cref="Usings"/>) and the namespaces that use it (<see cref="Usages"/>).
/// </summary>
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class NamespaceDependencyGraph
{
    /// <summary>lhs depends on rhs when rhs is in dependencyMap[lhs].</summary>
    internal readonly FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> dependencyMap;
    internal readonly FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> usages;

    /// <summary>Takes each namespace's dependencies; the reverse map is derived from them.</summary>
    public NamespaceDependencyGraph(IReadOnlyDictionary<NamespaceName, HashSet<NamespaceName>> dependencies)
    {
        var reverse = new Dictionary<NamespaceName, HashSet<NamespaceName>>();
        foreach (var (user, used) in dependencies)
            foreach (var ns in used)
            {
                if (!reverse.TryGetValue(ns, out var users)) reverse[ns] = users = new HashSet<NamespaceName>();
                users.Add(user);
            }
        dependencyMap = Freeze(dependencies);
        usages = Freeze(reverse);
    }

    static FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> Freeze(IEnumerable<KeyValuePair<NamespaceName, HashSet<NamespaceName>>> map)
    {
        var d = new Dictionary<NamespaceName, FrozenSet<NamespaceName>>();
        foreach (var (k, v) in map) d[k] = v.ToFrozenSet();
        return d.ToFrozenDictionary();
    }

    /// <summary>The namespaces each namespace uses.</summary>
    public FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> Usings => dependencyMap;

    /// <summary>The namespaces that use each namespace.</summary>
    public FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> Usages => usages;

    /// <summary>Every namespace reachable from <paramref name="start"/> by following <paramref name="adjacency"/>; start itself is in it only when a cycle leads back to it.</summary>
    public FrozenSet<NamespaceName> TransitiveClosure(NamespaceName start, FSharpFunc<NamespaceName, IEnumerable<NamespaceName>> adjacency)
    {
        var closure = new HashSet<NamespaceName>();
        var frontier = new Stack<NamespaceName>();
        frontier.Push(start);
        while (frontier.Count > 0)
            foreach (var next in adjacency.Invoke(frontier.Pop()))
                if (closure.Add(next)) frontier.Push(next);
        return closure.ToFrozenSet();
    }
}
