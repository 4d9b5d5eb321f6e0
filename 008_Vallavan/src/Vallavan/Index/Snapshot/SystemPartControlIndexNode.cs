/*
 * Indexes a system part control that cannot own child controls or point to a content object.
 * Adding fails, removing does nothing, and the content lookup answers None.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class SystemPartControlIndexNode<c>
{
    /// <summary>
    /// Chains with the system part type and the context, then sets identifier, properties and
    /// triggers.
    /// </summary>
    public SystemPartControlIndexNode(FSharpOption<c> context, Identifier identifier, Identifier systemPartType, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : this(systemPartType, context)
    {
        this.identifier = identifier;
        this.properties = properties;
        this.triggers = triggers;
    }

    /// <summary>
    /// Always reports failure, so any positioned control offered to this node is dropped.
    /// </summary>
    public override bool AddControl(ConcretePositioning<PageControlIndexNode<c>> cs) => false;
    /// <summary>
    /// Does nothing, because this node never holds controls.
    /// </summary>
    public override void RemoveControl(PageControlIndexNode<c> control) { }
    /// <summary>
    /// Returns null, which is how F# represents None.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => null;
}
