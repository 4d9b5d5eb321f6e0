/*
 * Records a change to an existing field. Properties and triggers go to the base under the
 * FieldModification type, and the optional syntax node of the field is kept alongside.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class FieldModificationIndexNode<c>
{
    public FieldModificationIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers, FSharpOption<Field> node)
        : base(IndexNodeType.FieldModification, identifier, context, properties, triggers)
    {
        // The trigger list is also stored in this class, and both places hold the same list
        // reference.
        this.triggers = triggers;
        this.node = node;
    }
}
