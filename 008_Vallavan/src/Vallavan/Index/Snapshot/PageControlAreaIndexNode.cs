/*
 * Defines a top-level page area node that owns its child controls in a mutable list and adds to it
 * through the base's positioning logic.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A page layout area (content, factboxes…) holding the top-level controls.</summary>
[Serializable]
public sealed class PageControlAreaIndexNode<c> : AbstractPageControlIndexNode<c>
{
    public PageControlAreaIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<PageControlIndexNode<c>> controls)
        : base(identifier, context, properties, FSharpList<TriggerIndexNode<c>>.Empty)
    {
        // Copies the immutable F# list into a mutable List so AddControl and RemoveControl can
        // edit children in place.
        this.children = new List<PageControlIndexNode<c>>(controls);
    }

    public override bool AddControl(ConcretePositioning<PageControlIndexNode<c>> cs) => InsertChild(cs);
    public override void RemoveControl(PageControlIndexNode<c> control) => children.Remove(control);
    /// <summary>
    /// F# represents None as null, so an area never has a content object.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => null;
}
