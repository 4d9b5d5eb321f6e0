/*
 * Indexes an analysis view of a page as a meta container tagged AnalysisViewIndex. The identifier,
 * context and property list go straight to the base, and the class adds nothing of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>An analysis view of a page with its properties.</summary>
[Serializable]
public sealed class AnalysisViewIndexNode<c> : AbstractMetaContainerIndexNode<c>
{
    public AnalysisViewIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties)
        : base(IndexNodeType.AnalysisViewIndex, identifier, context, properties) { }
}
