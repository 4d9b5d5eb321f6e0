/*
 * Builds a page part control that points at another object through poref. It has no triggers and
 * takes no children, so AddControl always answers false and RemoveControl does nothing.
 * TryGetContentObject always yields Some poref.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class PagePartControlIndexNode<c>
{
    public PagePartControlIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, ObjectReference poref)
        : base(identifier, context, properties, FSharpList<TriggerIndexNode<c>>.Empty)
    {
        this.poref = poref;
    }

    public override bool AddControl(ConcretePositioning<PageControlIndexNode<c>> cs) => false;
    public override void RemoveControl(PageControlIndexNode<c> control) { }
    public override FSharpOption<ObjectReference> TryGetContentObject => FSharpOption<ObjectReference>.Some(poref);
}
