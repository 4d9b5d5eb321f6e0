using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Folder;

/// <summary>
/// A folded child: the syntax node the fold visited (<see cref="Source"/>) and the result its
/// combiner returned (<see cref="Result"/>). Combiners get their children in this form, so they
/// can read both the node and what was computed from it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Folded<S, R>
{
    public S Source { get; }

    public R Result { get; }

    public Folded(S source, R result)
    {
        Source = source;
        Result = result;
    }

    public override string ToString() => $"Folded({Source}, {Result})";
}
