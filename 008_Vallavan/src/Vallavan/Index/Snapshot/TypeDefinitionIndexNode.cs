/*
 * Wraps a syntax type definition together with its context and the nested type-definition nodes
 * listed as its parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class TypeDefinitionIndexNode<c>
{
    /// <summary>
    /// Has no base call: all three fields are assigned directly, with no null checks on td or
    /// parameters.
    /// </summary>
    public TypeDefinitionIndexNode(FSharpOption<c> context, TypeDefinition td, FSharpList<TypeDefinitionIndexNode<c>> parameters)
    {
        this.context = context;
        this.td = td;
        this.parameters = parameters;
    }

    /// <summary>
    /// Returns the syntax definition exactly as given to the constructor.
    /// </summary>
    public TypeDefinition TypeDefinition => td;

    public FSharpList<TypeDefinitionIndexNode<c>> Parameters => parameters;

    public FSharpOption<c> Context => context;
}
