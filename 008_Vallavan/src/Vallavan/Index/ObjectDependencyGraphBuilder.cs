using System;
using System.Collections.Generic;

namespace Vallavan.Index;

/// <summary>
/// The mutable side of ObjectDependencyGraph while the index is built: <c>usings</c> maps a source
/// object symbol to its dependency kinds and each kind to its target nodes; <c>usages</c> is the
/// inverse (target node to kind to source symbols). Both use the node comparer of the options.
/// </summary>
[Serializable]
public sealed class ObjectDependencyGraphBuilder
{
    internal ObjectDependencyGraphBuilderOptions options;
    internal Dictionary<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>> usings;
    internal Dictionary<ObjectGraphNode, Dictionary<ObjectDependencyKind, HashSet<int>>> usages;

    public ObjectDependencyGraphBuilder(ObjectDependencyGraphBuilderOptions options)
    {
        this.options = options;
        usings = new Dictionary<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>();
        usages = new Dictionary<ObjectGraphNode, Dictionary<ObjectDependencyKind, HashSet<int>>>(options.NodeEqualityComparer);
    }
}
