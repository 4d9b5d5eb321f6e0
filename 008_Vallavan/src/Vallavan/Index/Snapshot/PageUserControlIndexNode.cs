/*
 * Builds a control node that points at another control object through controlObjectRef. It never
 * takes children, so AddControl always returns false and RemoveControl is a no-op. Its content
 * object is always Some of that reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class PageUserControlIndexNode<c>
{
    public PageUserControlIndexNode(FSharpOption<c> context, Identifier identifier, ObjectReference controlObjectRef, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : base(identifier, context, properties, triggers)
    {
        this.controlObjectRef = controlObjectRef;
    }

    public override bool AddControl(ConcretePositioning<PageControlIndexNode<c>> cs) => false;
    public override void RemoveControl(PageControlIndexNode<c> control) { }
    public override FSharpOption<ObjectReference> TryGetContentObject => FSharpOption<ObjectReference>.Some(controlObjectRef);
}
