/*
 * Symbol node for a chart part control that never points to a content object.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A chart part control.</summary>
[Serializable]
public sealed partial class ChartPartControlSymbolNode<c> : AbstractPageControlSymbolNode<c>
{
    public ChartPartControlSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
    }

    /// <summary>
    /// Null is None. Unlike a page part, this control names no object.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => null;
}
