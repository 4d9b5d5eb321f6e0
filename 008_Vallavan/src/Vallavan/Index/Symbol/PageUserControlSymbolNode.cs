/*
 * Symbol node for a page user control that stores the object reference of its control add-in and
 * always offers it as the content object.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A user control showing a control add-in.</summary>
[Serializable]
public sealed partial class PageUserControlSymbolNode<c> : AbstractPageControlSymbolNode<c>
{
    internal ObjectReference oref;

    public PageUserControlSymbolNode(FSharpOption<c> context, Identifier identifier, ObjectReference oref, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
        this.oref = oref;
    }

    public ObjectReference ObjectReference => oref;

    /// <summary>
    /// Always Some, unlike areas and groups, which return None.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => FSharpOption<ObjectReference>.Some(oref);
}
