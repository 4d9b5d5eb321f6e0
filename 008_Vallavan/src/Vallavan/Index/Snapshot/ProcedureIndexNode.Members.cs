/*
 * Builds a procedure node from a parsed header tuple plus its already built annotations,
 * parameters, return type and variables. The base receives the identifier from the header's third
 * item, and scope is read from its second item, so both always agree with the stored header.
 * TryTypeDefinition yields null, which F# reads as None, when returnType is None, and otherwise
 * Some of that return type's td.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Collections.Immutable;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ProcedureIndexNode<TContext>
{
    /// <summary>The type node of the return value; None for a procedure that returns nothing.</summary>
    public FSharpOption<TypeDefinitionIndexNode<TContext>> TryTypeDefinition =>
        returnType == null ? null : FSharpOption<TypeDefinitionIndexNode<TContext>>.Some(returnType.Value.td);

    public FSharpList<VariableIndexNode<TContext>> Variables => variables;

    public FSharpList<ParameterIndexNode<TContext>> Parameters => parameters;

    public ProcedureIndexNode(FSharpOption<TContext> context,
        Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> header,
        FSharpList<AnnotationIndexNode<TContext>> annotations, FSharpList<ParameterIndexNode<TContext>> parameters,
        FSharpOption<ReturnTypeIndexNode<TContext>> returnType, FSharpList<VariableIndexNode<TContext>> variables,
        FSharpOption<ProcedureDeclaration> node, ImmutableArray<Position> positions)
        : base(IndexNodeType.Procedure, header.Item3, context)
    {
        this.header = header;
        // Scope is taken from the tuple rather than passed in separately, so it can never disagree
        // with header.
        this.scope = header.Item2;
        this.annotations = annotations;
        this.parameters = parameters;
        this.returnType = returnType;
        this.variables = variables;
        this.node = node;
        this.positions = positions;
    }
}
