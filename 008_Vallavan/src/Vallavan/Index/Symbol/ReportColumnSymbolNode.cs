/*
 * Declares the symbol node for a report column. It passes context, identifier, properties and
 * triggers to the shared container base and keeps the expression the column takes its value from,
 * which SourceExpression exposes unchanged.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A column of a report data item.</summary>
[Serializable]
public sealed partial class ReportColumnSymbolNode<c> : AbstractContainerSymbolNode<c>
{
    internal Expression sourceExpression;

    public ReportColumnSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, Expression sourceExpression)
        : base(context, identifier, properties, triggers)
    {
        this.sourceExpression = sourceExpression;
    }

    public Expression SourceExpression => sourceExpression;
}
