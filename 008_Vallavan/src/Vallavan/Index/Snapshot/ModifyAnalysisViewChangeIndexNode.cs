/*
 * Records a change to an existing analysis view with its properties. It uses the AnalysisViewIndex
 * node type, the same type a defined analysis view carries, so the type alone does not separate
 * the two.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ModifyAnalysisViewChangeIndexNode<c>
{
    public ModifyAnalysisViewChangeIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties)
        : base(IndexNodeType.AnalysisViewIndex, identifier, context)
    {
        this.properties = properties;
    }

    public FSharpList<PropertyIndexNode<c>> Properties => properties;
}
