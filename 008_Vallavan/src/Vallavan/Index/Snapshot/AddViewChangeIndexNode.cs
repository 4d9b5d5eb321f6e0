/*
 * Records a page change that adds views. It holds the optional anchor identifier, the view nodes,
 * the positioning and the keyword identifier, and it sets every field in its own constructor
 * instead of passing values to a base constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class AddViewChangeIndexNode<c>
{
    public AddViewChangeIndexNode(FSharpOption<c> context, FSharpOption<Identifier> identifierOpt, FSharpList<PageViewIndexNode<c>> controls, Positioning positioning, Identifier keywordId)
    {
        this.context = context;
        this.identifierOpt = identifierOpt;
        this.controls = controls;
        this.positioning = positioning;
        this.keywordId = keywordId;
    }

    /// <summary>The anchor view the new views are placed before or after; None for first/last.</summary>
    public FSharpOption<Identifier> Identifier => identifierOpt;

    /// <summary>
    /// Returns the context exactly as the caller gave it, so None stays None.
    /// </summary>
    public FSharpOption<c> Context => context;
}
