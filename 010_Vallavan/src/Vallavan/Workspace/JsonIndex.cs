/*
 * Looks up values of T by name in a frozen dictionary keyed by string, given either a plain name
 * or the name of a JSON property, and pairs indexed values with the matching properties of a JSON
 * object.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class JsonIndex<T>
{
    /// <summary>
    /// Every lookup goes through this dictionary, so key matching follows the comparer it was built
    /// with.
    /// </summary>
    internal FrozenDictionary<string, T> index;

    public FSharpOption<T> Item(string name)
    {
        if (index.TryGetValue(name, out var item))
        {
            return FSharpOption<T>.Some(item);
        }
        else
        {
            // A null FSharpOption is F#'s None, so a missing name returns None rather than
            // throwing.
            return null;
        }
    }

    public FSharpOption<T> Item(JsonProperty property)
    {
        if (index.TryGetValue(property.Name, out var item))
        {
            return FSharpOption<T>.Some(item);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Runs lazily and walks the object's properties in document order, yielding only those whose
    /// name is a key and skipping the rest; EnumerateObject throws if element is not a JSON object.
    /// </summary>
    public IEnumerable<Tuple<T, JsonProperty>>
        Enumerate(JsonElement element)
    {
        foreach (var property in element.EnumerateObject())
            if (index.TryGetValue(property.Name, out var info))
                yield return Tuple.Create(info, property);
    }
}
