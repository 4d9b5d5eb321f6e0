/*
 * Wraps a syntax Property in an index node, starting with empty condition and table relation lists
 * that the node can fill after construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class PropertyIndexNode<c>
{
    public PropertyIndexNode(FSharpOption<c> context, Identifier identifier, Property node)
        : base(IndexNodeType.Property, identifier, context)
    {
        this.node = node;
        this.conditions = new List<ConditionIndexNode<c>>();
        this.tableRelations = new List<TableRelationIndexNode<c>>();
    }

    public Property Node => node;
}
