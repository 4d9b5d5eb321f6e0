/*
 * Builds, when the class is first initialized, a frozen lookup from the name of each AL property
 * to its PropertyInfo. The lookup ignores case. Callers can fetch one entry by name or read every
 * entry.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Threading;
using Vallavan.Syntax;
using Microsoft.FSharp.Core;

namespace Vallavan.ALParser.Common;

/// <summary>Functions related to PropertyInfos.</summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class PropertyInfos
{
    /// <summary>
    /// Static initializers run in source order, so this lock exists before PopulateProperties
    /// enters it while Properties is being set.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Lock monitor { get; } = new();
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FrozenDictionary<string, PropertyInfo> Properties { get; } = PopulateProperties();

    internal static void AddProperty(Dictionary<string, PropertyInfo> map, string name, PropertyKind pt)
    {
        try
        {
            // Add throws on a duplicate key, and since the map ignores case, names that differ
            // only in case count as duplicates. The message of the rethrown exception includes the
            // key.
            map.Add(name, new PropertyInfo(name, pt));
        }
        catch (Exception e)
        {
            throw new Exception($"Could not add key {name}: {e}");
        }
    }

    private static FrozenDictionary<string, PropertyInfo> PopulateProperties()
    {
        using var _ = monitor.EnterScope();

        var map = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
        foreach (var ap in Typex_AlProperty.GetAll())
        {
            AddProperty(map, ap.ToString(), Typex_AlProperty.GetPropertyKind(ap));
        }

        // The frozen copy needs its own case-insensitive comparer, because the dictionary's
        // comparer is not passed to it here.
        return map.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>Tries to find PropertyInfo by Property name.</summary>
    public static FSharpOption<PropertyInfo> TryGet(string name)
    {
        // Lookup ignores case, so "caption" and "Caption" find the same entry.
        if (Properties.TryGetValue(name, out var ri))
            return FSharpOption<PropertyInfo>.Some(ri);
        // Null is how F# represents None for an option.
        return null;
    }

    /// <summary>All known PropertyInfos.</summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static ImmutableArray<PropertyInfo> All { get; } = Properties.Values;
}
