/*
 * Builds a query filter on a named field, with no triggers. It answers only to the Filter element
 * property, so a parent data item's Filters picker keeps it and the other pickers drop it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class QueryFilterIndexNode<c>
{
    public QueryFilterIndexNode(FSharpOption<c> context, FSharpList<PropertyIndexNode<c>> properties, Identifier identifier, Identifier field)
        : base(IndexNodeType.QueryFilter, identifier, context, properties, FSharpList<TriggerIndexNode<c>>.Empty)
    {
        this.@field = field;
    }

    public FSharpOption<QueryDataItemIndexNode<c>> DataItem => null;
    public FSharpOption<QueryColumnIndexNode<c>> Column => null;
    public FSharpOption<QueryFilterIndexNode<c>> Filter => FSharpOption<QueryFilterIndexNode<c>>.Some(this);
}
