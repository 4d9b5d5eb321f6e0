using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>
/// A node in the friendly view of a decoded Setting value. FromJson turns the decoded JSON into this
/// tree: map entries become entries, list items become items. VallavanApplicationArea renders it: rows
/// show the leaf values, and lists and maps collapse when they are long: the first few items stay
/// visible as a head, the rest hide behind an overflow control.
/// </summary>
public abstract class SettingNode
{
    private const int CollapseThreshold = 8;
    private const int HeadCount = 5;

    /// <summary>Record maps with at most this many distinct keys render as a table, one column per key.</summary>
    internal const int MaxTableColumns = 4;

    /// <summary>A collection past this many items keeps its shape but cuts off the rest.</summary>
    internal const int MaxCollectionItems = 500;

    /// <summary>An entry map nested past this many entries stays raw JSON: only a record-sized object
    /// earns a row of its own.</summary>
    internal const int MaxNestedItems = 50;

    /// <summary>Strings render short: a value with a screenful of text is not something a row is for.</summary>
    internal const int MaxScalarLength = 500;

    internal abstract bool Contains(string query);

    // The friendly tree: maps become ordered entries, lists become items, JSON-only shapes stay raw.
    // Only a map or a list at the root gets a tree; any other root gives none.
    public static SettingNode? FromJson(JsonElement element, string settingName) => element.ValueKind switch
    {
        JsonValueKind.Object => RootMap(element),
        JsonValueKind.Array => RootList(element, settingName),
        _ => null
    };

    private static SettingNode RootList(JsonElement array, string settingName)
    {
        if (array.GetArrayLength() == 0)
        {
            return new SettingJson("[]");
        }

        var items = new List<SettingNode>();
        // Object items become scalar-only maps. Everything else must be a scalar, or the whole
        // list falls back to JSON.
        foreach (var child in array.EnumerateArray().Take(MaxCollectionItems))
        {
            var node = child.ValueKind == JsonValueKind.Object
                ? NestedMap(child)
                : (SettingNode?)Scalar(child, settingName);
            if (node is null)
            {
                // A single item that is neither a scalar nor a scalar-only map, such as a nested
                // array or a map past 50 entries, turns the whole root list into raw JSON. Items
                // already collected are dropped.
                return new SettingJson(AlSettingDefinitions.FormatJsonCompact(array, MaxTableColumns));
            }

            items.Add(node);
        }

        // Only the first 500 items are decoded. For a 620-item array, 120 are reported as omitted.
        return new SettingList(items, HeadCount, CollapseThreshold, array.GetArrayLength() - items.Count);
    }

    private static SettingNode RootMap(JsonElement obj)
    {
        var entries = obj.EnumerateObject()
            .Take(MaxCollectionItems)
            .Select(p => new SettingMapEntry(p.Name, NestedValue(p.Value, p.Name)))
            .ToList();
        if (entries.Count == 0)
        {
            return new SettingJson("{}");
        }

        // The object is enumerated a second time to count entries past the 500 cut. For 520
        // entries, 20 are omitted.
        var omitted = obj.EnumerateObject().Count() - entries.Count;
        // The table is tried first, and a plain map is the fallback when the entries are not
        // record-shaped.
        return (SettingNode?)TryTable(entries, omitted) ?? new SettingMap(entries, HeadCount, CollapseThreshold, omitted);
    }

    // The record-shaped map: most values records. The records' keys become columns, the entries rows.
    // Scalar entries stay as value rows beside the records.
    private static SettingTable? TryTable(List<SettingMapEntry> entries, int omitted)
    {
        var tables = entries.Select(e => e.Value).OfType<SettingMap>().ToList();
        var scalarCount = entries.Count(e => e.Value is SettingScalar);
        // A table needs at least two records, records making up at least half the entries, and
        // every other entry a scalar. For example, 3 records and 2 scalars out of 5 entries passes
        // (6 >= 5), but 2 records and 3 scalars fails (4 < 5). Any list or raw JSON entry rules
        // the table out.
        if (tables.Count < 2 || tables.Count * 2 < entries.Count || tables.Count + scalarCount != entries.Count)
        {
            return null;
        }

        // Nested maps are built with a head as long as their entry list and never collapse, so
        // Head holds every key of each record. Distinct keeps first-seen order, so the columns
        // follow the order in which keys first appear.
        var columns = tables.SelectMany(r => r.Head.Select(e => e.Key)).Distinct().ToList();
        if (columns.Count > MaxTableColumns)
        {
            return null;
        }

        var rows = entries
            .Select(e => e.Value is SettingMap table
                ? SettingTableRow.ForRecord(e.Key, columns, table)
                : SettingTableRow.ForValue(e.Key, (SettingScalar)e.Value))
            .ToList();
        return new SettingTable(columns, rows, HeadCount, CollapseThreshold, omitted);
    }

    /// <summary>
    /// A nested value: a map of scalars and a list of scalars keep their shape; everything else
    /// renders as its raw JSON.
    /// </summary>
    private static SettingNode NestedValue(JsonElement value, string key) =>
        value.ValueKind switch
        {
            JsonValueKind.Object => (SettingNode?)NestedMap(value),
            JsonValueKind.Array => NestedList(value, key),
            _ => Scalar(value, key)
        } ?? new SettingJson(AlSettingDefinitions.FormatJsonCompact(value, MaxTableColumns));

    private static SettingList? NestedList(JsonElement array, string key)
    {
        // Lists longer than 50 items stay raw JSON when nested. Only the root list gets the
        // 500-item cut with collapse.
        if (array.GetArrayLength() > MaxNestedItems)
        {
            return null;
        }

        var items = new List<SettingNode>();
        foreach (var child in array.EnumerateArray())
        {
            if (Scalar(child, key) is not { } scalar)
            {
                return null;
            }

            items.Add(scalar);
        }

        // An empty list gives null, so the caller shows it as raw JSON instead of an empty row.
        return items.Count == 0 ? null : new SettingList(items, items.Count, int.MaxValue);
    }

    private static SettingMap? NestedMap(JsonElement obj)
    {
        var entries = new List<SettingMapEntry>();
        foreach (var p in obj.EnumerateObject())
        {
            // The count is checked before adding, so a map with a 51st entry returns null and the
            // whole object stays raw JSON. A non-scalar value does the same.
            if (entries.Count == MaxNestedItems || Scalar(p.Value, p.Name) is not { } scalar)
            {
                return null;
            }

            entries.Add(new SettingMapEntry(p.Name, scalar));
        }

        // An empty map gives null for the same reason: it falls back to raw JSON.
        return entries.Count == 0 ? null : new SettingMap(entries, entries.Count, int.MaxValue);
    }

    private static SettingScalar? Scalar(JsonElement value, string propertyName) => value.ValueKind switch
    {
        JsonValueKind.String => new SettingScalar(Truncate(value.GetString() ?? ""), SettingScalarKind.Text, propertyName),
        JsonValueKind.Number => new SettingScalar(value.GetRawText(), SettingScalarKind.Number, propertyName),
        JsonValueKind.True => new SettingScalar("true", SettingScalarKind.True, propertyName),
        JsonValueKind.False => new SettingScalar("false", SettingScalarKind.False, propertyName),
        JsonValueKind.Null => new SettingScalar("null", SettingScalarKind.Null, propertyName),
        _ => null
    };

    /// <summary>
    /// Text longer than 500 characters keeps its first 500 and gains an ellipsis, so 600 characters
    /// become 501. Search then sees only the shortened text.
    /// </summary>
    private static string Truncate(string text) =>
        text.Length <= MaxScalarLength ? text : text[..MaxScalarLength] + "…";

    internal static bool TextContains(string text, string query) =>
        text.Contains(query, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Search: expand the collapsed part of this tree if it has a hit in there, so the hit is on
    /// screen and VallavanApplicationArea can scroll to it: matches never hide behind the collapse
    /// widget. Trees without a hit keep their shape.
    /// </summary>
    public virtual void ExpandToMatch(string query)
    {
    }
}

/// <summary>A leaf: a string, a number, true, false or null.</summary>
public sealed class SettingScalar(string text, SettingScalarKind kind, string propertyName) : SettingNode
{
    public string Text { get; } = text;
    public SettingScalarKind Kind { get; } = kind;

    /// <summary>The name of the property or setting the value came from.</summary>
    public string PropertyName { get; } = propertyName;

    internal override bool Contains(string query) => TextContains(Text, query);
}

/// <summary>Raw JSON leaf rendered in monospace: uniform shapes too large for a column set, and
/// anything the tree has no row for.</summary>
public sealed class SettingJson(string json) : SettingNode
{
    public string Json { get; } = json;

    internal override bool Contains(string query) => TextContains(Json, query);
}

/// <summary>
/// A bounded collection of setting nodes: a list or a record: that shows its first
/// <see cref="Head"/> items and hides the rest behind an overflow control.
/// </summary>
[INotifyPropertyChanged]
public abstract partial class SettingCollection<TItem> : SettingNode
{
    // Head: the first headCount items. Overflow: everything behind the "show all N" control.
    // OmittedCount is how many items past MaxCollectionItems were never decoded at all.
    private readonly List<TItem> _items;

    private protected SettingCollection(List<TItem> items, int headCount, int collapseThreshold, int omittedCount)
    {
        _items = items;
        OmittedCount = omittedCount;
        (Head, Overflow) = items.Count <= collapseThreshold
            ? ((IReadOnlyList<TItem>)items, [])
            : ((IReadOnlyList<TItem>)items[..headCount], items[headCount..]);
    }

    public IReadOnlyList<TItem> Head { get; }
    public IReadOnlyList<TItem> Overflow { get; }

    /// <summary>The items to show right now: the head while collapsed, everything once expanded.</summary>
    public IReadOnlyList<TItem> Shown => IsExpanded ? _items : Head;

    /// <summary>How many items were decoded.</summary>
    public int Count => Head.Count + Overflow.Count;

    /// <summary>How many items hide behind the overflow control.</summary>
    public int OverflowCount => Overflow.Count;

    public bool HasOverflow => Overflow.Count > 0;

    /// <summary>Items cut from the decode at <see cref="SettingNode.MaxCollectionItems"/>.</summary>
    public int OmittedCount { get; }

    public bool HasOmitted => OmittedCount > 0;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Shown))]
    public partial bool IsExpanded { get; set; }

    /// <summary>
    /// Both parts are searched, so a hit anywhere among the decoded items counts. Items cut at 500
    /// are never searched.
    /// </summary>
    internal override bool Contains(string query) => Head.Any(i => ItemContains(i, query))
                                                     || Overflow.Any(i => ItemContains(i, query));

    // A hit hiding behind the collapse widget pops the collection open, so the hit is on screen.
    public override void ExpandToMatch(string query)
    {
        // Only overflow hits matter, because head items are already on screen. A search never
        // collapses a collection back, so IsExpanded stays true after the query changes.
        if (Overflow.Any(i => ItemContains(i, query)))
        {
            IsExpanded = true;
        }
    }

    private protected abstract bool ItemContains(TItem item, string query);
}

/// <summary>An ordered list of setting values.</summary>
public sealed class SettingList : SettingCollection<SettingNode>
{
    // Compact: every item a short scalar: renders inline, like a cell.
    private const int CompactItemMaxLength = 32;

    internal SettingList(List<SettingNode> items, int headCount, int collapseThreshold, int omittedCount = 0)
        : base(items, headCount, collapseThreshold, omittedCount) =>
        IsCompact = items.All(i => i is SettingScalar { Text.Length: <= CompactItemMaxLength });

    public bool IsCompact { get; }

    private protected override bool ItemContains(SettingNode item, string query) => item.Contains(query);
}

/// <summary>One key/value pair of a <see cref="SettingMap"/>.</summary>
public sealed class SettingMapEntry(string key, SettingNode value)
{
    public string Key { get; } = key;
    public SettingNode Value { get; } = value;
}

/// <summary>An ordered key/value collection kept in source order.</summary>
public sealed class SettingMap(List<SettingMapEntry> entries, int headCount, int collapseThreshold, int omittedCount = 0)
    : SettingCollection<SettingMapEntry>(entries, headCount, collapseThreshold, omittedCount)
{
    /// <summary>
    /// The key is searched as well as the value, so a query can match a property name alone.
    /// </summary>
    private protected override bool ItemContains(SettingMapEntry item, string query) =>
        TextContains(item.Key, query) || item.Value.Contains(query);
}
