/*
 * Indexes a table field with its type definition node, properties, triggers, optional syntax node
 * and field number.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class FieldIndexNode<c>
{
    public FieldIndexNode(FSharpOption<c> context, Identifier identifier, TypeDefinitionIndexNode<c> typeDefinition, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers, FSharpOption<Field> node, int index)
        : base(IndexNodeType.Field, identifier, context, properties, triggers)
    {
        // The field number is stored without any check and is what Number returns, so zero,
        // negative or duplicate numbers are kept as given.
        this.TypeDefinitionNode = typeDefinition;
        this.node = node;
        this.index = index;
    }

    /// <summary>The field number.</summary>
    public int Number => index;
}
