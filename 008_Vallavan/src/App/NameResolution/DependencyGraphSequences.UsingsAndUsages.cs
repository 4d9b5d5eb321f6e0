/*
 * Flattens an ObjectDependencyGraph's nested maps into lazy sequences of source, kind and target
 * triples, and turns those triples into generic graph edges. EnumerateUsings walks the map keyed
 * by source, while EnumerateUsages walks the inverse map keyed by target; both yield the same
 * triple shape. EnumerateSymbolicEdges narrows the graph's Triples to integer pairs whose target
 * has a symbol. ObjectUsingSequence lists one source's targets from a given frozen map, keeping
 * those that acceptsTriple admits. All are iterators, so nothing is read until the result is
 * enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Frozen;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Vallavan.Index;

namespace App.NameResolution;

/// <summary>
/// Lazy sequences over the values of an <see cref="ObjectDependencyGraph"/>.
/// </summary>
internal static partial class DependencyGraphSequences
{
    /// <summary>
    /// Lazy, fused enumeration of <c>usings</c> values.
    /// </summary>
    internal static IEnumerable<ObjectGraphTriple> EnumerateUsings(
        this ObjectDependencyGraph @this
    )
    {
        foreach (var bySource in @this.usings)
        {
            foreach (var byKind in bySource.Value)
            {
                foreach (var target in byKind.Value)
                {
                    // The outer key is the source and the innermost values are targets, so they go
                    // straight into the triple in order.
                    yield return new ObjectGraphTriple(bySource.Key, byKind.Key, target);
                }
            }
        }
    }

    /// <summary>
    /// Lazy, fused enumeration of <c>usages</c> values.
    /// </summary>
    internal static IEnumerable<ObjectGraphTriple> EnumerateUsages(
        this ObjectDependencyGraph @this
    )
    {
        foreach (var byTarget in @this.usages)
        {
            foreach (var byKind in byTarget.Value)
            {
                foreach (var source in byKind.Value)
                {
                    // The usages map is keyed by target, so source and target swap places here to
                    // keep the triple order the same as in EnumerateUsings.
                    yield return new ObjectGraphTriple(source, byKind.Key, byTarget.Key);
                }
            }
        }
    }

	/// <summary>
	/// Wraps the integer source id as a symbolic node so both ends of the edge are ObjectGraphNode
	/// values; the target node is passed through unchanged.
	/// </summary>
	internal static Vallavan.Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind> 
		MapTripleToEdge
		(this ObjectGraphTriple t) =>
		new(
            ObjectGraphNode.NewSymbolic(t.sourceId), 
			t.dependencyKind, 
			t.targetNode
		);

	internal static IEnumerable<Tuple<int, int>> 
		EnumerateSymbolicEdges(
		this ObjectDependencyGraph @this
	)
    {
        foreach (ObjectGraphTriple triple in @this.Triples)
        {
            FSharpValueOption<int> op = triple.targetNode.Symbol;
            // Only targets with a symbol form an edge, and other targets are skipped; for example,
            // source 3 with symbol target 7 yields (3, 7).
            if (op is { IsSome: true } && op is { Value: int const_internal })
            {
                yield return new Tuple<int, int>(triple.sourceId, const_internal);
            }
        }
    }

    internal static IEnumerable<ObjectGraphUsing>
        ObjectUsingSequence(
        this ObjectDependencyGraph dependencies,
        int source,
        FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph
    )
    {
        // A source missing from graph becomes ValueNone, so the sequence is empty rather than
        // throwing.
        FSharpValueOption<FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> ao =
            graph.TryGetValue(source, out var forCurrent)
            ? FSharpValueOption<FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>>
                .NewValueSome(forCurrent)
            : FSharpValueOption<FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>>
                .ValueNone;
        if (ao is { IsSome: true })
        {
            foreach (KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>> keyValuePair in ao.Value)
            {
                ObjectDependencyKind usageKind = keyValuePair.Key;
                foreach (ObjectGraphNode target in keyValuePair.Value)
                {
                    // acceptsTriple filters each target on its own, so a rejected target is
                    // dropped and the loop continues.
                    FSharpValueOption<ObjectGraphUsing> op =
                        dependencies.acceptsTriple(source, usageKind, target)
                        ? FSharpValueOption<ObjectGraphUsing>.NewValueSome(
                            new ObjectGraphUsing(target, usageKind))
                        : FSharpValueOption<ObjectGraphUsing>.ValueNone;
                    if (op is { IsSome: true })
                    {
                        yield return op.Value;
                    }
                }
            }
        }
    }
}
