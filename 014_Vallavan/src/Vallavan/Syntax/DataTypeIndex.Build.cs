/*
 * Builds the data type index once, lazily, from a text resource embedded in the assembly. The
 * static constructor wraps Build in a thread-safe Lazy and then records stage 8. Build reads each
 * "kind Type: names" line into (Kind, Type, Name) triples. It adds each type not already an object
 * data type as a type that names no object, then groups the triples by kind into frozen lookup
 * tables that ignore case.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;

namespace Vallavan.Syntax;

public sealed partial class DataTypeIndex
{
    /// <summary>
    /// Sets up the lazy build and marks the static initialization complete (stage 8), which
    /// <see cref="Instance"/> and <see cref="EnsureInitialized"/> test.
    /// </summary>
    static DataTypeIndex()
    {
        // ExecutionAndPublication runs Build at most once, even when several threads ask for the
        // index at the same time.
        instance = new Lazy<DataTypeIndex>(Build, LazyThreadSafetyMode.ExecutionAndPublication);
        // The stage is written after instance is assigned, and Volatile.Write keeps that order
        // visible to other threads.
        Volatile.Write(ref initializationStage, 8);
    }

    /// <summary>
    /// Builds the tables from the known data types and from the built-in methods that ship with the
    /// program (BuiltInMethods.txt: "kind Type: names" lines, see its head); the file's other types
    /// (System, NavApp, ObjectType...) are data types that name no object.
    /// </summary>
    private static DataTypeIndex Build()
    {
        using var reader = new StreamReader(typeof(DataTypeIndex).Assembly.GetManifestResourceStream("Vallavan.Syntax.BuiltInMethods.txt"));
        // Lines are trimmed, and blank lines and lines starting with '#' are skipped. For example,
        // "method T: A B" gives (method, T, A) and (method, T, B).
        var entries = (from line in reader.ReadToEnd().Split('\n').Select(l => l.Trim())
                       where line.Length > 0 && line[0] != '#'
                       let head = line[..line.IndexOf(':')].Split(' ', StringSplitOptions.RemoveEmptyEntries)
                       from name in line[(line.IndexOf(':') + 1)..].Split(' ', StringSplitOptions.RemoveEmptyEntries)
                       select (Kind: head[0], Type: head[1], Name: name)).ToArray();
        // A resource type that matches an object data type by name, ignoring case, is not added
        // again, so the object data type keeps its ObjectType.
        ImmutableArray<DataType> dataTypes = DataType.ObjectDataTypes.AddRange(entries.Select(e => e.Type).Distinct(StringComparer.OrdinalIgnoreCase)
            .Where(t => !DataType.ObjectDataTypes.Any(dt => string.Equals(dt.Name, t, StringComparison.OrdinalIgnoreCase)))
            .Select(t => new DataType(t, new TypeId(t), Microsoft.FSharp.Core.FSharpValueOption<ObjectType>.ValueNone)));
        IEnumerable<IGrouping<string, (string Kind, string Type, string Name)>> ByType(params string[] kinds) =>
            entries.Where(e => kinds.Contains(e.Kind)).GroupBy(e => e.Type, StringComparer.OrdinalIgnoreCase);
        // Each name maps to every definition with that name, so the same name under several types
        // stays together, each with its own type id.
        FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>> Methods(IEnumerable<(string Kind, string Type, string Name)> methods) =>
            methods.GroupBy(e => e.Name, StringComparer.OrdinalIgnoreCase).ToFrozenDictionary(
                g => g.Key, g => g.Select(e => new BuiltInFunctionDefinition(e.Name, new TypeId(e.Type))).ToImmutableArray(), StringComparer.OrdinalIgnoreCase);
        // Entries of kind "global" feed both the unqualified functions and their type's static
        // methods. DistinctBy keeps the first type for each TypeId, so duplicate ids never reach
        // ToFrozenDictionary.
        return new DataTypeIndex
        {
            unqualifiedStaticMethods = Methods(entries.Where(e => e.Kind == "global")),
            instanceMethods = ByType("method").ToFrozenDictionary(g => new TypeId(g.Key), Methods),
            dataTypeStaticMethods = ByType("static", "global").ToFrozenDictionary(g => g.Key, Methods, StringComparer.OrdinalIgnoreCase),
            dataTypeMembers = ByType("property", "option").ToFrozenDictionary(
                g => g.Key, g => g.ToFrozenDictionary(e => e.Name, e => new DataTypeMember(e.Name, new TypeId(e.Type)), StringComparer.OrdinalIgnoreCase), StringComparer.OrdinalIgnoreCase),
            dataTypeByTypeId = dataTypes.DistinctBy(dt => dt.TypeId).ToFrozenDictionary(dt => dt.TypeId),
            dataTypeByName = dataTypes.ToFrozenDictionary(dt => dt.Name, StringComparer.OrdinalIgnoreCase),
        };
    }
}
