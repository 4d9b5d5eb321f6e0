using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical.Diff;

/// <summary>
/// Record-level comparison of one canonical stream: records are matched by the sort key the
/// header names (the values of those fields, in order) and compared by their JSON text.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class StreamDiff
{
    /// <summary>Which header fields differ between the two sides.</summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class HeaderConsistency : IStructuralComparable
    {
        public HeaderConsistency(bool streamNameDiffers, bool schemaDiffers, bool sortKeyDiffers, bool orderingSemanticsDiffers)
        {
            StreamNameDiffers = streamNameDiffers;
            SchemaDiffers = schemaDiffers;
            SortKeyDiffers = sortKeyDiffers;
            OrderingSemanticsDiffers = orderingSemanticsDiffers;
        }

        public bool StreamNameDiffers { get; }
        public bool SchemaDiffers { get; }
        public bool SortKeyDiffers { get; }
        public bool OrderingSemanticsDiffers { get; }
        public bool IsConsistent => !(StreamNameDiffers || SchemaDiffers || SortKeyDiffers || OrderingSemanticsDiffers);

        int Bits => (StreamNameDiffers ? 8 : 0) | (SchemaDiffers ? 4 : 0) | (SortKeyDiffers ? 2 : 0) | (OrderingSemanticsDiffers ? 1 : 0);

        public int CompareTo(object other, IComparer comparer) => other is HeaderConsistency h ? Bits.CompareTo(h.Bits) : 1;
    }

    /// <summary>A record present on one side only, or under the same key with other content.</summary>
    public abstract class RecordChange
    {
        public static class Tags
        {
            public const int RecordAdded = 0;
            public const int RecordRemoved = 1;
            public const int RecordChanged = 2;
        }

        internal readonly string[] _sortKey;

        RecordChange(string[] sortKey) => _sortKey = sortKey;

        public abstract int Tag { get; }
        public string[] SortKey => _sortKey;

        public sealed class RecordAdded : RecordChange
        {
            internal readonly string _afterJson;
            internal RecordAdded(string[] sortKey, string afterJson) : base(sortKey) => _afterJson = afterJson;
            public override int Tag => Tags.RecordAdded;
        }

        public sealed class RecordRemoved : RecordChange
        {
            internal readonly string _beforeJson;
            internal RecordRemoved(string[] sortKey, string beforeJson) : base(sortKey) => _beforeJson = beforeJson;
            public override int Tag => Tags.RecordRemoved;
        }

        public sealed class RecordChanged : RecordChange
        {
            internal readonly string _beforeJson;
            internal readonly string _afterJson;
            internal RecordChanged(string[] sortKey, string beforeJson, string afterJson) : base(sortKey)
            {
                _beforeJson = beforeJson;
                _afterJson = afterJson;
            }
            public override int Tag => Tags.RecordChanged;
        }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class StreamDiffResult(HeaderConsistency header, RecordChange[] changes)
    {
        public HeaderConsistency Header { get; } = header;
        public RecordChange[] Changes { get; } = changes;
    }

    /// <summary>
    /// Reads a stream file: its header line and its record lines (blank lines dropped). An empty
    /// file has no header and raises.
    /// </summary>
    public static Tuple<RecordContracts.StreamHeader, string[]> readFile(string path)
    {
        var lines = File.ReadAllLines(path);
        if (lines.Length == 0)
            throw new InvalidOperationException("Empty stream file: " + path);
        var header = JsonSerializer.Deserialize<RecordContracts.StreamHeader>(lines[0], RecordContracts.recordJsonOptions)
            ?? throw new InvalidOperationException("Missing stream header: " + path);
        return Tuple.Create(header, lines.Skip(1).Where(line => line.Length > 0).ToArray());
    }

    /// <summary>
    /// The record's sort key: per key field of the header, the field's text (a string's value, an
    /// integer zero-padded to eight digits as the writers key numbers (UsagesStream.padded), so that
    /// ordinal order is the numbers' order, any other value's JSON, "" when absent or null).
    /// </summary>
    public static string[] sortKeyOf(RecordContracts.StreamHeader header, string json)
    {
        using var doc = JsonDocument.Parse(json);
        var root = doc.RootElement;
        var key = new string[header.SortKey.Length];
        for (int i = 0; i < key.Length; i++)
        {
            key[i] = root.ValueKind == JsonValueKind.Object && root.TryGetProperty(header.SortKey[i], out var value)
                ? value.ValueKind switch
                {
                    JsonValueKind.String => value.GetString(),
                    JsonValueKind.Null => "",
                    JsonValueKind.Number when value.TryGetInt64(out long number) => number.ToString("D8", CultureInfo.InvariantCulture),
                    _ => value.GetRawText()
                }
                : "";
        }
        return key;
    }

    /// <summary>Ordinal, element by element; a shorter key that is a prefix sorts first.</summary>
    public static int compareKeys(string[] a, string[] b)
    {
        for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
        {
            int c = string.CompareOrdinal(a[i], b[i]);
            if (c != 0)
                return c;
        }
        return a.Length.CompareTo(b.Length);
    }

    public static StreamDiffResult diffFiles(string beforeFile, string afterFile)
    {
        var before = readFile(beforeFile);
        var after = readFile(afterFile);
        return diffParsed(before.Item1, before.Item2, after.Item1, after.Item2);
    }

    static Dictionary<string, (string[] Key, List<string> Rows)> byKey(RecordContracts.StreamHeader header, string[] rows)
    {
        var groups = new Dictionary<string, (string[] Key, List<string> Rows)>(StringComparer.Ordinal);
        foreach (var row in rows)
        {
            var key = sortKeyOf(header, row);
            var id = string.Join('\0', key);
            if (!groups.TryGetValue(id, out var group))
                groups[id] = group = (key, []);
            group.Rows.Add(row);
        }
        return groups;
    }

    /// <summary>
    /// Changes in sort-key order. Under one key, rows equal on both sides cancel out; the rest pair
    /// up in file order as changed, and what is left over is removed or added.
    /// </summary>
    public static StreamDiffResult diffParsed(RecordContracts.StreamHeader beforeHeader, string[] beforeRows, RecordContracts.StreamHeader afterHeader, string[] afterRows)
    {
        var header = new HeaderConsistency(
            !string.Equals(beforeHeader.Stream, afterHeader.Stream, StringComparison.Ordinal),
            beforeHeader.Schema != afterHeader.Schema,
            !beforeHeader.SortKey.SequenceEqual(afterHeader.SortKey, StringComparer.Ordinal),
            beforeHeader.OrderingSemantics != afterHeader.OrderingSemantics);
        var before = byKey(beforeHeader, beforeRows);
        var after = byKey(afterHeader, afterRows);
        var keys = before.Values.Select(g => g.Key).Concat(after.Where(kv => !before.ContainsKey(kv.Key)).Select(kv => kv.Value.Key))
            .OrderBy(k => k, Comparer<string[]>.Create(compareKeys));
        var changes = new List<RecordChange>();
        foreach (var key in keys)
        {
            var id = string.Join('\0', key);
            var removed = before.TryGetValue(id, out var b) ? new List<string>(b.Rows) : [];
            var added = after.TryGetValue(id, out var a) ? new List<string>(a.Rows) : [];
            foreach (var row in removed.ToArray())
                if (added.Remove(row))
                    removed.Remove(row);
            int paired = Math.Min(removed.Count, added.Count);
            for (int i = 0; i < paired; i++)
                changes.Add(new RecordChange.RecordChanged(key, removed[i], added[i]));
            for (int i = paired; i < removed.Count; i++)
                changes.Add(new RecordChange.RecordRemoved(key, removed[i]));
            for (int i = paired; i < added.Count; i++)
                changes.Add(new RecordChange.RecordAdded(key, added[i]));
        }
        return new StreamDiffResult(header, changes.ToArray());
    }
}
