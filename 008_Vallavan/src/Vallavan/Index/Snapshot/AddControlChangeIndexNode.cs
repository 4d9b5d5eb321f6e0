/*
 * Records a change that adds page controls at a given position.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class AddControlChangeIndexNode<c>
{
    public AddControlChangeIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PageControlIndexNode<c>> controls, Positioning positioning)
        : base(IndexNodeType.ControlChange, identifier, context)
    {
        // The node kind is fixed to ControlChange; the controls and their positioning are kept as
        // given.
        this.controls = controls;
        this.positioning = positioning;
    }
}
