using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>The request page of a report: its controls, actions and code.</summary>
[Serializable]
public sealed class RequestPageIndexNode<c> : AbstractContainerIndexNode<c>
{
    internal FSharpList<PageControlIndexNode<c>> controls;
    internal FSharpList<PageActionIndexNode<c>> actions;
    internal FSharpList<ProcedureIndexNode<c>> procedures;
    internal FSharpList<VariableIndexNode<c>> variables;

    public RequestPageIndexNode(FSharpOption<c> context, Identifier keywordId, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers,
        FSharpList<PageControlIndexNode<c>> controls, FSharpList<PageActionIndexNode<c>> actions, FSharpList<ProcedureIndexNode<c>> procedures, FSharpList<VariableIndexNode<c>> variables)
        : base(IndexNodeType.RequestPage, keywordId, context, properties, triggers)
    {
        this.controls = controls;
        this.actions = actions;
        this.procedures = procedures;
        this.variables = variables;
    }

    public FSharpList<PageControlIndexNode<c>> Controls => controls;
    public FSharpList<PageActionIndexNode<c>> Actions => actions;
    public FSharpList<ProcedureIndexNode<c>> Procedures => procedures;
    public FSharpList<VariableIndexNode<c>> Variables => variables;
}
