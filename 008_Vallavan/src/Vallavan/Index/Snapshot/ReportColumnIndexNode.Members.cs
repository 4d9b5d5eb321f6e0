/*
 * Builds a report column node, with no triggers, that records its source expression and that
 * expression's position, and keeps its identifier in id as well as handing it to the base.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public partial class ReportColumnIndexNode<TContext>
{
    public ReportColumnIndexNode(FSharpOption<TContext> context, Identifier identifier, FSharpList<PropertyIndexNode<TContext>> properties, Expression sourceExpression, Position sourceExpressionPosition)
        : base(IndexNodeType.ReportColumn, identifier, context, properties, FSharpList<TriggerIndexNode<TContext>>.Empty)
    {
        this.id = identifier;
        this.sourceExpression = sourceExpression;
        this.sourceExpressionPosition = sourceExpressionPosition;
    }
}
