/*
 * Gives page action nodes a mutable list of child actions that insertion and removal edit in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>
/// Base of every page action node. Areas and groups hold child actions; the other kinds keep the
/// list empty.
/// </summary>
[Serializable]
[AbstractClass]
public abstract class AbstractPageActionContainerIndexNode<c> : AbstractPageActionIndexNode<c>
{
    /// <summary>
    /// A fresh list per node; Actions hands out this same list, so enumerating it while Insert or
    /// Remove runs throws InvalidOperationException.
    /// </summary>
    internal List<PageActionIndexNode<c>> actions = new List<PageActionIndexNode<c>>();

    /// <summary>
    /// Every constructor reaches this one, so each node gets the PageAction kind and its own empty
    /// applied-changes list.
    /// </summary>
    protected AbstractPageActionContainerIndexNode() { nodeType = IndexNodeType.PageAction; appliedChanges = new List<PageActionChangeIndexNode<c>>(); }

    /// <summary>
    /// Sets the context field after the parameterless setup instead of passing it to a base
    /// constructor.
    /// </summary>
    protected AbstractPageActionContainerIndexNode(FSharpOption<c> context) : this() { this.context = context; }

    protected AbstractPageActionContainerIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties,
        FSharpList<TriggerIndexNode<c>> triggers, FSharpList<PageActionIndexNode<c>> actions) : this(context)
    {
        this.identifier = identifier;
        this.properties = properties;
        this.triggers = triggers;
        // Copies the F# list into the mutable list in its original order.
        this.actions.AddRange(actions);
    }

    public IEnumerable<PageActionIndexNode<c>> Actions => actions;

    /// <summary>
    /// The positioning decides where the action goes, and its result is returned unchanged.
    /// </summary>
    public override bool Insert(ConcretePositioning<PageActionIndexNode<c>> positioning) =>
        positioning.InsertInto(actions);

    /// <summary>
    /// Removes the first equal entry; an action not in the list is ignored.
    /// </summary>
    public override void Remove(PageActionIndexNode<c> action) => actions.Remove(action);
}
