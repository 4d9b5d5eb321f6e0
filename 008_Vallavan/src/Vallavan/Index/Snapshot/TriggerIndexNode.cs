/*
 * Indexes a trigger together with the variables declared in it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A trigger (OnValidate, OnAction…) with the variables it declares.</summary>
[Serializable]
public sealed class TriggerIndexNode<c> : AbstractDeclarationIndexNode<c>
{
    /// <summary>
    /// Internal so that code in the assembly can replace it. It is read through Variables.
    /// </summary>
    internal FSharpList<VariableIndexNode<c>> variables;

    /// <summary>
    /// The base stores the Trigger node type, the identifier and the context. The variable list is
    /// kept as passed and may be empty.
    /// </summary>
    public TriggerIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<VariableIndexNode<c>> variables)
        : base(IndexNodeType.Trigger, identifier, context)
    {
        this.variables = variables;
    }

    public FSharpList<VariableIndexNode<c>> Variables => variables;
}
