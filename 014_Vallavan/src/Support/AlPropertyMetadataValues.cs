using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Support;

/// <summary>
/// The static values behind AlPropertyMetadataIndex: the AL properties (the AlProperty names) and
/// the map from any spelling of a property name to its canonical spelling.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class AlPropertyMetadataValues
{
    /// <summary>Properties: every AL property, in the enum's order.</summary>
    internal static ImmutableArray<AlProperty> Properties = ImmutableArray.CreateRange(Enum.GetValues<AlProperty>());

    /// <summary>ExtendedProperties: the AlProperty enum is the full list, so it is the same set.</summary>
    internal static ImmutableArray<AlProperty> ExtendedProperties = Properties;

    /// <summary>PropertyNameMap: name, in any case, to its canonical spelling.</summary>
    internal static Dictionary<string, string> PropertyNameMap =
        ExtendedProperties.Select(p => p.ToString()).Distinct(StringComparer.OrdinalIgnoreCase)
           .ToDictionary(n => n, n => n, StringComparer.OrdinalIgnoreCase);

    /// <summary>canonicalPropertyNames: the frozen form of PropertyNameMap.</summary>
    internal static FrozenDictionary<string, string> CanonicalPropertyNames = PropertyNameMap.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>PropertyEnumerator: an enumerator over Properties.</summary>
    internal static ImmutableArray<AlProperty>.Enumerator PropertyEnumerator = Properties.GetEnumerator();
}
