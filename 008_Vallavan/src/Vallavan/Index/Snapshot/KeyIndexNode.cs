/*
 * Indexes a table key with its field identifiers in the order given, its properties, an optional
 * syntax node and an enabled flag. Keys take no triggers, so an empty trigger list goes to the
 * base.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class KeyIndexNode<c>
{
    public KeyIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<Identifier> fields, FSharpList<PropertyIndexNode<c>> properties, FSharpOption<Key> node, bool enabled)
        : base(IndexNodeType.Key, identifier, context, properties, FSharpList<TriggerIndexNode<c>>.Empty)
    {
        this.fields = fields;
        this.node = node;
        this.enabled = enabled;
    }

    public FSharpList<Identifier> Fields => fields;
}
