/*
 * Records a move of existing page actions under the ActionChange type. The identifiers to move are
 * kept in the given order with the Positioning that says where they go.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class MoveActionChangeIndexNode<c>
{
    public MoveActionChangeIndexNode(FSharpOption<c> context, Identifier identifier, Positioning positioning, FSharpList<Identifier> identifiers)
        : base(IndexNodeType.ActionChange, identifier, context)
    {
        this.positioning = positioning;
        this.identifiers = identifiers;
    }
}
