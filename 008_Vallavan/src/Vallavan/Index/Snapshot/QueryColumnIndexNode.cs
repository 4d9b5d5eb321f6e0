/*
 * Models a query column that may read a source field, with no triggers of its own. Its three
 * element properties return Some only for Column, which lets mixed query element lists be split by
 * kind.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A query column with the source field it reads, if any.</summary>
[Serializable]
public sealed class QueryColumnIndexNode<c> : AbstractContainerIndexNode<c>, IAbstractQueryElementIndexNode<c>
{
    internal FSharpOption<Identifier> field;
    internal ImmutableArray<Position> pos;

    public QueryColumnIndexNode(FSharpOption<c> context, FSharpList<PropertyIndexNode<c>> properties, Identifier identifier, FSharpOption<Identifier> field, ImmutableArray<Position> pos)
        : base(IndexNodeType.QueryColumn, identifier, context, properties, FSharpList<TriggerIndexNode<c>>.Empty)
    {
        this.field = field;
        this.pos = pos;
    }

    /// <summary>None for a column computed by a method only.</summary>
    public FSharpOption<Identifier> Field => this.field;

    /// <summary>
    /// Null is F# None; a column answers only to Column, so the data item's Columns picker keeps it
    /// while the DataItems and Filters pickers drop it.
    /// </summary>
    public FSharpOption<QueryDataItemIndexNode<c>> DataItem => null;
    public FSharpOption<QueryColumnIndexNode<c>> Column => FSharpOption<QueryColumnIndexNode<c>>.Some(this);
    public FSharpOption<QueryFilterIndexNode<c>> Filter => null;
}
