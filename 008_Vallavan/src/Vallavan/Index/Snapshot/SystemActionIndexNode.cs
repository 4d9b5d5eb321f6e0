/*
 * Builds a system action node from its context, identifier, properties and triggers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class SystemActionIndexNode<c>
{
    /// <summary>
    /// Chains to another constructor with 0 and the context. Identifier, properties and triggers
    /// are only assigned after that constructor returns, so values set here replace any it may have
    /// set.
    /// </summary>
    public SystemActionIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : this(0, context)
    {
        this.identifier = identifier;
        this.properties = properties;
        this.triggers = triggers;
    }
}
