/*
 * Records a move of analysis views with an optional anchor identifier, the positioning, the
 * identifiers to move and the keyword identifier. It sets every field in its own constructor
 * instead of passing values to a base constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class MoveAnalysisViewChangeIndexNode<c>
{
    public MoveAnalysisViewChangeIndexNode(FSharpOption<c> context, FSharpOption<Identifier> identifierOpt, Positioning positioning, FSharpList<Identifier> identifiers, Identifier keywordId)
    {
        this.context = context;
        this.identifierOpt = identifierOpt;
        this.positioning = positioning;
        this.identifiers = identifiers;
        this.keywordId = keywordId;
    }

    /// <summary>
    /// Identifier returns the optional anchor, not keywordId; the two are separate values.
    /// </summary>
    public FSharpOption<Identifier> Identifier => identifierOpt;

    public FSharpOption<c> Context => context;
}
