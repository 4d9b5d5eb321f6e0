/*
 * Adds the constructor of a page action group node; like an area, it forwards context, identifier,
 * properties and child actions and never has triggers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class PageActionGroupIndexNode<c>
{
    public PageActionGroupIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<PageActionIndexNode<c>> actions)
        : base(context, identifier, properties, FSharpList<TriggerIndexNode<c>>.Empty, actions) { }
}
