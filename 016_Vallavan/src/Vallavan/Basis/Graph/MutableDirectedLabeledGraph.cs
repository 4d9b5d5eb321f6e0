using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Graph;

/// <summary>
/// A directed graph whose edges carry labels, kept as triples (subject, label, object) in the
/// order they were added, with each node's outgoing and incoming edges indexed.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class MutableDirectedLabeledGraph<Node, Label>
{
    private readonly List<Triple<Node, Label>> triples = new();
    private readonly Dictionary<Node, List<Triple<Node, Label>>> outgoing;
    private readonly Dictionary<Node, List<Triple<Node, Label>>> incoming;

    public MutableDirectedLabeledGraph([OptionalArgument] FSharpOption<IEqualityComparer<Node>> nodeComparer)
    {
        var comparer = nodeComparer?.Value ?? EqualityComparer<Node>.Default;
        outgoing = new Dictionary<Node, List<Triple<Node, Label>>>(comparer);
        incoming = new Dictionary<Node, List<Triple<Node, Label>>>(comparer);
    }

    /// <summary>Adds the edge from subject to object with the label.</summary>
    public void Add(Node subject, Label label, Node @object)
    {
        var triple = new Triple<Node, Label>(subject, label, @object);
        triples.Add(triple);
        Edges(outgoing, subject).Add(triple);
        Edges(incoming, @object).Add(triple);
    }

    /// <summary>The edges leaving the node, in the order added.</summary>
    public IEnumerable<Triple<Node, Label>> SearchFrom(Node subject) =>
        outgoing.TryGetValue(subject, out var edges) ? edges.AsReadOnly() : System.Array.Empty<Triple<Node, Label>>();

    /// <summary>The edges reaching the node, in the order added.</summary>
    public IEnumerable<Triple<Node, Label>> SearchTo(Node @object) =>
        incoming.TryGetValue(@object, out var edges) ? edges.AsReadOnly() : System.Array.Empty<Triple<Node, Label>>();

    /// <summary>All edges, in the order added.</summary>
    public IEnumerable<Triple<Node, Label>> SequentialTriples() => triples.AsReadOnly();

    private static List<Triple<Node, Label>> Edges(Dictionary<Node, List<Triple<Node, Label>>> index, Node node)
    {
        if (!index.TryGetValue(node, out var edges))
        {
            edges = new List<Triple<Node, Label>>();
            index.Add(node, edges);
        }
        return edges;
    }
}
