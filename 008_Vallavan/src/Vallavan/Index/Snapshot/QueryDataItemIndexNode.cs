/*
 * Models a query data item that refers to a table object and holds its nested columns, filters and
 * data items in one mixed list. The DataItems, Columns and Filters properties split that list on
 * each call using the pickers in ElementPickers. Each picker reads the one element property that
 * an element answers with Some, which is only the property for its own kind.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A query data item: its table and the columns, filters and data items nested in it.</summary>
[Serializable]
public sealed class QueryDataItemIndexNode<c> : AbstractContainerIndexNode<c>, IAbstractQueryElementIndexNode<c>
{
    internal ObjectReference oref;
    /// <summary>
    /// Keeps the nested elements in their declared order, whatever their kind.
    /// </summary>
    internal FSharpList<IAbstractQueryElementIndexNode<c>> subitems;
    internal ImmutableArray<Position> pos;

    public QueryDataItemIndexNode(FSharpOption<c> context, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers,
        Identifier identifier, ObjectReference oref, FSharpList<IAbstractQueryElementIndexNode<c>> subitems, ImmutableArray<Position> pos)
        : base(IndexNodeType.QueryDataItem, identifier, context, properties, triggers)
    {
        this.oref = oref;
        this.subitems = subitems;
        this.pos = pos;
    }

    public ObjectReference ObjectReference => oref;

    /// <summary>
    /// Recomputed on every read, and ListModule.Choose keeps the original order: for subitems
    /// [column A; data item D; filter F; column B], Columns gives [A; B], Filters gives [F] and
    /// DataItems gives [D].
    /// </summary>
    public FSharpList<QueryDataItemIndexNode<c>> DataItems => ListModule.Choose(ElementPickers<c>.DataItem, subitems);

    public FSharpList<QueryColumnIndexNode<c>> Columns => ListModule.Choose(ElementPickers<c>.Column, subitems);

    public FSharpList<QueryFilterIndexNode<c>> Filters => ListModule.Choose(ElementPickers<c>.Filter, subitems);

    /// <summary>
    /// A data item answers only to DataItem, so a parent's DataItems picker keeps it.
    /// </summary>
    public FSharpOption<QueryDataItemIndexNode<c>> DataItem => FSharpOption<QueryDataItemIndexNode<c>>.Some(this);
    public FSharpOption<QueryColumnIndexNode<c>> Column => null;
    public FSharpOption<QueryFilterIndexNode<c>> Filter => null;
}

/// <summary>
/// The pickers are built once per type argument and shared, so the split properties allocate no new
/// functions on each call.
/// </summary>
internal static class ElementPickers<c>
{
    internal static readonly FSharpFunc<IAbstractQueryElementIndexNode<c>, FSharpOption<QueryDataItemIndexNode<c>>> DataItem = FuncConvert.FromFunc((IAbstractQueryElementIndexNode<c> e) => e.DataItem);
    internal static readonly FSharpFunc<IAbstractQueryElementIndexNode<c>, FSharpOption<QueryColumnIndexNode<c>>> Column = FuncConvert.FromFunc((IAbstractQueryElementIndexNode<c> e) => e.Column);
    internal static readonly FSharpFunc<IAbstractQueryElementIndexNode<c>, FSharpOption<QueryFilterIndexNode<c>>> Filter = FuncConvert.FromFunc((IAbstractQueryElementIndexNode<c> e) => e.Filter);
}
