/*
 * Creates a page view node from its properties and its control changes, and starts appliedChanges
 * as an empty, growable list of view changes for the node to collect after construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class PageViewIndexNode<c>
{
    public PageViewIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<PageControlChangeIndexNode<c>> controlChanges)
        : base(IndexNodeType.PageViewIndex, identifier, context, properties)
    {
        this.controlChanges = controlChanges;
        this.appliedChanges = new List<PageViewChangeIndexNode<c>>();
    }
}
