using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics;

/// <summary>
/// A search link together with the positional tree it was looked up in and the node found at
/// its local key.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PositionalLinkResolution
{
    public PositionalLinkResolution(Link search, PositionalNode root, PositionalNode node)
    {
        Search = search;
        Root = root;
        Node = node;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Link Search { get; }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public PositionalNode Root { get; }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public PositionalNode Node { get; }
}
