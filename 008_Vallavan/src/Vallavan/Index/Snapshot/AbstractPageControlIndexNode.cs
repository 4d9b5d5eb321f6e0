/*
 * Sets up page control nodes with the PageControl kind, a fresh applied-changes list, and a
 * mutable list of child controls that insertion edits in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public abstract partial class AbstractPageControlIndexNode<c>
{
    /// <summary>Child controls of container controls (areas, groups); empty for leaf controls.</summary>
    internal List<PageControlIndexNode<c>> children = new List<PageControlIndexNode<c>>();

    /// <summary>
    /// The kind is assigned after the base chain, which received none.
    /// </summary>
    protected AbstractPageControlIndexNode(FSharpOption<c> context) : base(context)
    {
        nodeType = IndexNodeType.PageControl;
        appliedChanges = new List<PageControlChangeIndexNode<c>>();
    }

    protected AbstractPageControlIndexNode(Identifier identifier, FSharpOption<c> context, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : base(IndexNodeType.PageControl, identifier, context, properties, triggers)
    {
        // The kind goes to the base here, so only the change list needs creating.
        appliedChanges = new List<PageControlChangeIndexNode<c>>();
    }

    /// <summary>
    /// The live list, not a copy, so insertions through InsertChild show in later enumerations.
    /// </summary>
    public IEnumerable<PageControlIndexNode<c>> Items => children;

    /// <summary>
    /// The positioning decides where the child lands; its result is returned unchanged.
    /// </summary>
    protected bool InsertChild(ConcretePositioning<PageControlIndexNode<c>> cs) =>
        cs.InsertInto(children);
}
