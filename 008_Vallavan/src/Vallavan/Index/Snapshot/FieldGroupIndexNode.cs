/*
 * Indexes a field group from the identifiers of its declared fields and its properties, under the
 * FieldGroup node type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class FieldGroupIndexNode<c>
{
    public FieldGroupIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<Identifier> fields, FSharpList<PropertyIndexNode<c>> properties)
        : base(IndexNodeType.FieldGroup, identifier, context, properties)
    {
        this.fieldIdentifiers = fields;
        // Each node starts its own empty mutable list of identifier and context pairs. Fields
        // returns only the declared identifiers and never these pairs.
        this.extensionFields = new List<Tuple<Identifier, FSharpOption<c>>>();
    }

    public FSharpList<Identifier> Fields => fieldIdentifiers;
}
