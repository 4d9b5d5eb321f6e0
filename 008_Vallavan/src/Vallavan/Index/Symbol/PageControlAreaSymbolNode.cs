/*
 * Symbol node for a control area of a page layout; it has properties but always an empty trigger
 * list, and it names no content object.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A control area (content, factboxes, ...) of a page layout.</summary>
[Serializable]
public sealed partial class PageControlAreaSymbolNode<c> : AbstractPageControlSymbolNode<c>
{
    public PageControlAreaSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
    }

    /// <summary>
    /// null is how F# represents None.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => null;
}
