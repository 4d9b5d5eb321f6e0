using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>
/// A report data item: its table, its columns and its nested data items. Nested items form a tree;
/// Parent is set when the tree is registered with the object snapshot.
/// </summary>
[Serializable]
public sealed class ReportDataItemIndexNode<c> : AbstractContainerIndexNode<c>
{
    internal ObjectReference oref;
    internal FSharpList<ReportColumnIndexNode<c>> columns;
    /// <summary>Child data items; report extensions append to it after construction.</summary>
    internal List<ReportDataItemIndexNode<c>> dataItems;
    internal ImmutableArray<Position> pos;

    public ReportDataItemIndexNode(FSharpOption<c> context, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers,
        Identifier identifier, ObjectReference oref, FSharpList<ReportColumnIndexNode<c>> columns, FSharpList<ReportDataItemIndexNode<c>> dataItems, ImmutableArray<Position> pos)
        : base(IndexNodeType.ReportDataItem, identifier, context, properties, triggers)
    {
        this.oref = oref;
        this.columns = columns;
        this.dataItems = new List<ReportDataItemIndexNode<c>>(dataItems);
        this.pos = pos;
    }

    public ReportDataItemParentRef<c> Parent { get; set; } = ReportDataItemParentRef<c>.Object;

    public ObjectReference Table => oref;

    public FSharpList<ReportColumnIndexNode<c>> Columns => columns;

    public IEnumerable<ReportDataItemIndexNode<c>> DataItems => dataItems;

    /// <summary>Depth-first search of the nested data items for a name (ordinal, ignoring case).</summary>
    public FSharpOption<ReportDataItemIndexNode<c>> TryFindDataItem(string name)
    {
        foreach (var child in dataItems)
        {
            if (string.Equals(child.identifier.Name, name, StringComparison.OrdinalIgnoreCase))
                return FSharpOption<ReportDataItemIndexNode<c>>.Some(child);
            var nested = child.TryFindDataItem(name);
            if (nested != null) return nested;
        }
        return null;
    }
}
