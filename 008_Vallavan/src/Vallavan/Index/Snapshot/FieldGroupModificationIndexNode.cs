/*
 * Records a change to an existing field group. It holds the identifiers of the fields to add,
 * exposed as FieldsToAdd, and properties under the FieldGroupModification type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class FieldGroupModificationIndexNode<c>
{
    public FieldGroupModificationIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<Identifier> fieldsToAdd, FSharpList<PropertyIndexNode<c>> properties)
        : base(IndexNodeType.FieldGroupModification, identifier, context, properties)
    {
        // The identifier is kept in this class's own field as well as passed to the base
        // constructor.
        this.identifier = identifier;
        this.fieldsToAddIds = fieldsToAdd;
    }

    public FSharpList<Identifier> FieldsToAdd => fieldsToAddIds;
}
