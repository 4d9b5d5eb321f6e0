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
}
