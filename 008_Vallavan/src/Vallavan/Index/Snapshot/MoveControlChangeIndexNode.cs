/*
 * Records a move of existing page controls under the ControlChange type, keeping the identifiers
 * to move in order with the Positioning that places them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class MoveControlChangeIndexNode<c>
{
    public MoveControlChangeIndexNode(FSharpOption<c> context, Identifier identifier, Positioning positioning, FSharpList<Identifier> identifiers)
        : base(IndexNodeType.ControlChange, identifier, context)
    {
        this.positioning = positioning;
        this.identifiers = identifiers;
    }
}
