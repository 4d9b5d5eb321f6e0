/*
 * Holds a completion flag and two ConcurrentBags that several threads can add node (label, id) and
 * edge (from, label, to) tuples to. The bags keep no order.
 */
using System;
using System.Collections.Concurrent;
using global::Microsoft.FSharp.Core;

namespace Vallavan.Graph;

[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[Sealed]
public sealed class CodeGraphTracker
{
	internal bool isCompleted;

	internal ConcurrentBag<(NodeLabel NodeLabel, int NodeId)> nodes = new ConcurrentBag<(NodeLabel, int)>();

	internal ConcurrentBag<(int From, EdgeLabel EdgeLabel, int To)> edges = new ConcurrentBag<(int, EdgeLabel, int)>();
}
