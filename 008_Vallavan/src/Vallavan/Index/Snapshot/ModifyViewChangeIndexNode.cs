/*
 * Records a change to an existing page view with its properties, tagged with the PageViewIndex
 * type instead of a separate change type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ModifyViewChangeIndexNode<c>
{
    public ModifyViewChangeIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties)
        : base(IndexNodeType.PageViewIndex, identifier, context)
    {
        this.properties = properties;
    }

    public FSharpList<PropertyIndexNode<c>> Properties => properties;
}
