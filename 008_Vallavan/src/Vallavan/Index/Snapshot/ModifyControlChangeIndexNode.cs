/*
 * Records a change to an existing page control under the ControlChange type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ModifyControlChangeIndexNode<c>
{
    /// <summary>
    /// The base takes only type, identifier and context, so the properties and triggers live solely
    /// in this class's fields.
    /// </summary>
    public ModifyControlChangeIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : base(IndexNodeType.ControlChange, identifier, context)
    {
        this.properties = properties;
        this.triggers = triggers;
    }

    public FSharpList<PropertyIndexNode<c>> Properties => properties;

    public FSharpList<TriggerIndexNode<c>> Triggers => triggers;
}
