/*
 * Indexes a table relation: the related table and field, together with its condition and filter
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class TableRelationIndexNode<c>
{
    /// <summary>
    /// The node's identifier is the first part of the qualified name. For example, a name made of
    /// identifiers A and B gives A. A default or empty array gives null, which avoids indexing into
    /// it.
    /// </summary>
    public TableRelationIndexNode(FSharpOption<c> context, QualifiedName relatedTableField, FSharpList<ConditionIndexNode<c>> conditions, FSharpList<ConditionIndexNode<c>> filters)
        : base(IndexNodeType.TableRelation, relatedTableField.Identifiers.IsDefaultOrEmpty ? null : relatedTableField.Identifiers[0], context)
    {
        this.relatedTableField = relatedTableField;
        this.conditions = conditions;
        this.filters = filters;
    }
}
