/*
 * Creates a parameter node, storing its resolved type node and its evaluation mode next to the
 * identifier and context, which the base keeps.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ParameterIndexNode<c>
{
    public ParameterIndexNode(FSharpOption<c> context, Identifier identifier, TypeDefinitionIndexNode<c> parameterType, ParameterEvaluation eval)
        : base(IndexNodeType.Parameter, identifier, context)
    {
        this.ParameterType = parameterType;
        this.eval = eval;
    }
}
