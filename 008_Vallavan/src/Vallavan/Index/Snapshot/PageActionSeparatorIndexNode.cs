/*
 * Adds the constructor of a page action separator, which takes only context and identifier and
 * gives the base empty property, trigger and action lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class PageActionSeparatorIndexNode<c>
{
    public PageActionSeparatorIndexNode(FSharpOption<c> context, Identifier identifier)
        : base(context, identifier, FSharpList<PropertyIndexNode<c>>.Empty, FSharpList<TriggerIndexNode<c>>.Empty, FSharpList<PageActionIndexNode<c>>.Empty) { }
}
