using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Syntax;

namespace App.NameResolution
{
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class DependencyClosures
    {
        /// <summary>
        /// The namespaces that depend on a namespace (its users in the graph); none for a namespace
        /// nothing uses.
        /// </summary>
        [Serializable]
        internal sealed class DependentEnumerable<T> : FSharpFunc<NamespaceName, IEnumerable<T>>
        {
            internal readonly NamespaceDependencyGraph graph;

            internal DependentEnumerable(NamespaceDependencyGraph graph)
            {
                this.graph = graph;
            }

            public override IEnumerable<T> Invoke(NamespaceName node) =>
                graph.usages.TryGetValue(node, out var users) ? users.Cast<T>() : Enumerable.Empty<T>();
        }
    }
}
