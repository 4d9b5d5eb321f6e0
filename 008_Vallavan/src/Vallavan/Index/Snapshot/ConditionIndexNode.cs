/*
 * Indexes a condition on a field. The field identifier doubles as the node identifier under the
 * Condition type, and the ConditionExpression value is stored beside it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ConditionIndexNode<c>
{
    public ConditionIndexNode(FSharpOption<c> context, Identifier field, ConditionExpression value)
        : base(IndexNodeType.Condition, field, context)
    {
        this.@field = field;
        this.value = value;
    }
}
