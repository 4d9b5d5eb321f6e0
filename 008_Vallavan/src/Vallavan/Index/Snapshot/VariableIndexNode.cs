/*
 * Indexes a variable: its scope, its type as a type-definition node, and its annotations.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class VariableIndexNode<c>
{
    /// <summary>
    /// The base takes the Variable node type, the identifier and the context. Scope, type and
    /// annotations are stored here as passed.
    /// </summary>
    public VariableIndexNode(FSharpOption<c> context, Identifier identifier, VariableScope variableScope, TypeDefinitionIndexNode<c> typ, FSharpList<AnnotationIndexNode<c>> annos)
        : base(IndexNodeType.Variable, identifier, context)
    {
        this.variableScope = variableScope;
        this.typ = typ;
        this.annos = annos;
    }

    /// <summary>
    /// Only the type is exposed publicly here. Scope and annotations stay in their fields.
    /// </summary>
    public TypeDefinitionIndexNode<c> Type => typ;
}
