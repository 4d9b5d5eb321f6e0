/*
 * Builds an action node by handing context, identifier, properties, triggers and nested actions
 * straight to the base constructor; this part adds no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class PageRealActionIndexNode<c>
{
    public PageRealActionIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers, FSharpList<PageActionIndexNode<c>> actions)
        : base(context, identifier, properties, triggers, actions) { }
}
