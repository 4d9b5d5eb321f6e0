/*
 * Records a change that adds page actions at a given position.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class AddActionChangeIndexNode<c>
{
    public AddActionChangeIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PageActionIndexNode<c>> actions, Positioning positioning)
        : base(IndexNodeType.ActionChange, identifier, context)
    {
        // The node kind is fixed to ActionChange; the actions and their positioning are kept as
        // given.
        this.actions = actions;
        this.positioning = positioning;
    }
}
