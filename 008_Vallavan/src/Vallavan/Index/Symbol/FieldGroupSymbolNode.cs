/*
 * Symbol node for a table field group: the names of its member fields plus its properties.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A field group of a table.</summary>
[Serializable]
public sealed partial class FieldGroupSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>
{
    /// <summary>
    /// The field names in declaration order. They are names only, so each must be resolved against
    /// the table.
    /// </summary>
    internal FSharpList<Identifier> fields;

    /// <summary>
    /// Name, context and properties go to the base. The field list is kept as passed and may be
    /// empty.
    /// </summary>
    public FieldGroupSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<Identifier> fields, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties)
    {
        this.fields = fields;
    }

    public FSharpList<Identifier> Fields => fields;
}
