/*
 * Symbol node for a group-like page control that also records which kind of group it is; it
 * carries properties and triggers and never reports a content object.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A group, repeater, grid or other control container.</summary>
[Serializable]
public sealed partial class PageGroupControlSymbolNode<c> : AbstractPageControlSymbolNode<c>
{
    internal PageGroupKind kind;

    public PageGroupControlSymbolNode(FSharpOption<c> context, PageGroupKind kind, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
        this.kind = kind;
    }

    public PageGroupKind Kind => kind;

    /// <summary>
    /// null is F#'s None, so there is no content object.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => null;
}
