/*
 * Compares two versions of one JSON record field by field. flatten walks the parsed document and
 * turns every leaf, or empty object or array, into a (path, raw JSON text) pair. diff flattens
 * both sides into ordinal dictionaries and walks the sorted union of their paths. For each path it
 * emits a value change, a removal or an addition, and paths whose raw text is identical produce
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical.Diff;

/// <summary>
/// Field-level comparison of two versions of one record: each record is flattened to its leaf
/// values by path ("a.b", "items[0].name"), each value kept as its JSON text.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class FieldDiff
{
    /// <summary>
    /// The constructor is private, so the three nested cases are the only kinds; each carries the
    /// path shared through the base.
    /// </summary>
    public abstract class FieldChange
    {
        internal readonly string _path;

        FieldChange(string path) => _path = path;

        public string Path => _path;

        public sealed class FieldAdded : FieldChange
        {
            internal readonly string _after;
            internal FieldAdded(string path, string after) : base(path) => _after = after;
        }

        public sealed class FieldRemoved : FieldChange
        {
            internal readonly string _before;
            internal FieldRemoved(string path, string before) : base(path) => _before = before;
        }

        public sealed class FieldValueChanged : FieldChange
        {
            internal readonly string _before;
            internal readonly string _after;
            internal FieldValueChanged(string path, string before, string after) : base(path)
            {
                _before = before;
                _after = after;
            }
        }
    }

    static void flattenInto(JsonElement e, string path, List<Tuple<string, string>> into)
    {
        switch (e.ValueKind)
        {
            // Empty objects and arrays are not descended into but fall to default as leaves, so
            // {"a":{}} yields ("a", "{}").
            case JsonValueKind.Object when e.EnumerateObject().Any():
                foreach (var p in e.EnumerateObject())
                    flattenInto(p.Value, path.Length == 0 ? p.Name : path + "." + p.Name, into);
                break;
            case JsonValueKind.Array when e.GetArrayLength() > 0:
                int i = 0;
                foreach (var item in e.EnumerateArray())
                    flattenInto(item, path + "[" + i++ + "]", into);
                break;
            default:
                // Raw text keeps string quotes and number spelling as written, so 1 and 1.0, or
                // "x" and x, compare as different.
                into.Add(Tuple.Create(path, e.GetRawText()));
                break;
        }
    }

    /// <summary>The record's leaf values in document order, as (path, JSON text).</summary>
    public static Tuple<string, string>[] flatten(string json)
    {
        using var doc = JsonDocument.Parse(json);
        var fields = new List<Tuple<string, string>>();
        flattenInto(doc.RootElement, "", fields);
        return fields.ToArray();
    }

    /// <summary>The changed, removed and added leaf values, in ordinal path order.</summary>
    public static FieldChange[] diff(string beforeJson, string afterJson)
    {
        // Two leaves with the same path, as from a repeated property name in one object, make
        // ToDictionary throw ArgumentException.
        var before = flatten(beforeJson).ToDictionary(f => f.Item1, f => f.Item2, StringComparer.Ordinal);
        var after = flatten(afterJson).ToDictionary(f => f.Item1, f => f.Item2, StringComparer.Ordinal);
        var changes = new List<FieldChange>();
        foreach (var path in before.Keys.Union(after.Keys).OrderBy(p => p, StringComparer.Ordinal))
        {
            bool hasBefore = before.TryGetValue(path, out var b), hasAfter = after.TryGetValue(path, out var a);
            if (hasBefore && hasAfter)
            {
                // Comparison is ordinal on raw JSON text, so an equal value written differently
                // still counts as changed.
                if (!string.Equals(a, b, StringComparison.Ordinal))
                    changes.Add(new FieldChange.FieldValueChanged(path, b, a));
            }
            else if (hasBefore)
                changes.Add(new FieldChange.FieldRemoved(path, b));
            else
                changes.Add(new FieldChange.FieldAdded(path, a));
        }
        return changes.ToArray();
    }
}
