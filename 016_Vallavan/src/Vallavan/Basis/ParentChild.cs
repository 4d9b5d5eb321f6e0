using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>One edge of a forest: a parent and one of its children.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct ParentChild<T>
{
    public ParentChild(T parent, T child)
    {
        Parent = parent;
        Child = child;
    }

    public T Parent { get; }
    public T Child { get; }
}
