/*
 * Models a container control on a page, keeping its kind, its own action list and a mutable child
 * list; unlike the part and user control nodes, it accepts children through the base InsertChild
 * and removes them by reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A group, repeater, grid or other container control.</summary>
[Serializable]
public sealed class PageGroupControlIndexNode<c> : AbstractPageControlIndexNode<c>
{
    internal PageGroupKind kind;
    internal FSharpList<PageActionIndexNode<c>> actions;

    public PageGroupControlIndexNode(FSharpOption<c> context, PageGroupKind kind, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties,
        FSharpList<TriggerIndexNode<c>> triggers, FSharpList<PageControlIndexNode<c>> controls, FSharpList<PageActionIndexNode<c>> actions)
        : base(identifier, context, properties, triggers)
    {
        this.kind = kind;
        // Copies the F# list into a List so AddControl and RemoveControl can change the children
        // later without touching the list the caller passed in.
        this.children = new List<PageControlIndexNode<c>>(controls);
        this.actions = actions;
    }

    /// <summary>Actions shown on the group (its own action bar).</summary>
    public FSharpList<PageActionIndexNode<c>> Actions => actions;

    public PageGroupKind Kind => kind;

    public override bool AddControl(ConcretePositioning<PageControlIndexNode<c>> cs) => InsertChild(cs);
    public override void RemoveControl(PageControlIndexNode<c> control) => children.Remove(control);
    /// <summary>
    /// Null is how F# represents None, so a group never reports a content object.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => null;
}
