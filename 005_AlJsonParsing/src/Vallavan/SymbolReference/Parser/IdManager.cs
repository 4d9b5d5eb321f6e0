using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.SymbolReference.Parser;

/// <summary>
/// Hands out the ids (start indices) identifiers of one symbol document are placed at, so that no
/// two identifiers share one: a requested id is given when it is still free, else the next free one.
/// </summary>
public sealed class IdManager
{
    private readonly HashSet<int> used = new HashSet<int>();
    private int next;

    public int NewId(FSharpValueOption<int> requested)
    {
        int id = requested.IsSome ? requested.Value : next;
        while (!used.Add(id))
            id++;
        if (id >= next)
            next = id + 1;
        return id;
    }
}
