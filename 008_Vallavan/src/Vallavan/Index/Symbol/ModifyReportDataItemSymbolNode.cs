/*
 * Symbol node for a report data item or column that an extension changes; it adds no state of its
 * own and only hands its context, name, properties and triggers to the container base.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A data item or column modified by a report extension.</summary>
[Serializable]
public sealed partial class ModifyReportDataItemSymbolNode<c> : AbstractContainerSymbolNode<c>
{
    public ModifyReportDataItemSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
    }
}
