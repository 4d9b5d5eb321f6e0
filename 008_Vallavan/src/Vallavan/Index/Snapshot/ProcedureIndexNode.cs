/*
 * Holds the index data for one procedure: its scope, parameters, local variables, annotations,
 * optional return type and syntax node, source positions and a header tuple. IsGlobal derives a
 * flag from the scope's union tag alone.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

[Serializable]
public sealed partial class ProcedureIndexNode<TContext> : AbstractDeclarationIndexNode<TContext>
{
  internal FSharpList<VariableIndexNode<TContext>> variables;
  internal ProcedureScope scope;
  internal FSharpOption<ReturnTypeIndexNode<TContext>> returnType;
  internal ImmutableArray<Position> positions;
  internal FSharpList<ParameterIndexNode<TContext>> parameters;
  internal FSharpOption<ProcedureDeclaration> node;
  internal Tuple<FSharpList<Annotation>, ProcedureScope, Identifier,
                 ParameterDeclaration, FSharpOption<ReturnType>,
                 ImmutableArray<Position>> header;
  internal FSharpList<AnnotationIndexNode<TContext>> annotations;
  public bool IsGlobal
  {
    get
    {
      // Only the union cases with tags 1, 2 and 3 count as global; tag 0 and any other tag fall
      // through to false.
      switch (this.scope.Tag)
      {
        case 1:
        case 2:
        case 3:
          return true;
      }
      return false;
    }
  }
}
