using System.Collections.Generic;
using App.NameResolution;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Syntax;

namespace App.Comparison
{
    internal static class NamespaceDependencyQueries
    {
        /// <summary>Whether <paramref name="lhs"/> depends on <paramref name="rhs"/>.</summary>
        internal static bool HasDependency(NamespaceDependencyGraph graph, NamespaceName lhs, NamespaceName rhs) =>
            graph.dependencyMap.TryGetValue(lhs, out var inner) && inner.Contains(rhs);

        /// <summary>Adds <paramref name="node"/> to <paramref name="set"/>.</summary>
        internal static void AddNode(HashSet<NamespaceName> set, NamespaceName node) =>
            set.Add(node);

        /// <summary>Removes <paramref name="node"/> from <paramref name="set"/>, if present.</summary>
        internal static void RemoveNode(HashSet<NamespaceName> set, NamespaceName node) =>
            set.Remove(node);

        /// <summary>
        /// Each call builds a new function object bound to this graph.
        /// </summary>
        internal static FSharpFunc<NamespaceName, IEnumerable<T>> EnumerateDependents<T>(NamespaceDependencyGraph graph) =>
            new DependencyClosures.DependentEnumerable<T>(graph);

        /// <summary>
        /// Adds an edge from <paramref name="node1"/> to <paramref name="node2"/> to <paramref name="map"/>.
        /// </summary>
        internal static void AddDependency(NamespaceName node1, NamespaceName node2, Dictionary<NamespaceName, HashSet<NamespaceName>> map)
        {
            // The inner set is created only for the first edge from node1. Adding the same edge
            // again does nothing because HashSet ignores duplicates.
            if (!map.TryGetValue(node1, out var inner))
            {
                inner = new HashSet<NamespaceName>();
                map[node1] = inner;
            }

            inner.Add(node2);
        }
    }
}
