/*
 * Indexes a label control of a page. It carries only properties and triggers, and it never holds
 * child controls or a content object.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A label control of a page.</summary>
[Serializable]
public sealed class LabelControlIndexNode<c> : AbstractPageControlIndexNode<c>
{
    public LabelControlIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : base(identifier, context, properties, triggers) { }

    /// <summary>
    /// Returning false tells the caller the insertion was refused; no child is ever added, and the
    /// positioning is left unused.
    /// </summary>
    public override bool AddControl(ConcretePositioning<PageControlIndexNode<c>> cs) => false;
    public override void RemoveControl(PageControlIndexNode<c> control) { }
    /// <summary>
    /// Null is the F# None value, so a label control reports no content object.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => null;
}
