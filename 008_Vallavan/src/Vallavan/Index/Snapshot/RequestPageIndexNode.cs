/*
 * Indexes a report's request page. The base holds the properties and triggers, and this class adds
 * the control areas, action areas, variables and procedures, each exposed through a read-only
 * accessor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>The request page of a report: its layout areas, action areas and code.</summary>
[Serializable]
public sealed class RequestPageIndexNode<c> : AbstractContainerIndexNode<c>
{
    /// <summary>
    /// The four lists are internal, so code in the same assembly can replace them directly. The
    /// public accessors below only read them.
    /// </summary>
    internal FSharpList<PageControlAreaIndexNode<c>> controlAreas;
    internal FSharpList<PageActionAreaIndexNode<c>> actionAreas;
    internal FSharpList<VariableIndexNode<c>> variables;
    internal FSharpList<ProcedureIndexNode<c>> procedures;

    /// <summary>
    /// A request page has no name of its own. The keyword identifier is passed to the base in the
    /// identifier slot, and properties and triggers go to the base rather than to fields here.
    /// </summary>
    public RequestPageIndexNode(FSharpOption<c> context, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers,
        FSharpList<PageControlAreaIndexNode<c>> controlAreas, FSharpList<PageActionAreaIndexNode<c>> actionAreas,
        FSharpList<VariableIndexNode<c>> variables, FSharpList<ProcedureIndexNode<c>> procedures, Identifier keywordId)
        : base(IndexNodeType.RequestPage, keywordId, context, properties, triggers)
    {
        this.controlAreas = controlAreas;
        this.actionAreas = actionAreas;
        this.variables = variables;
        this.procedures = procedures;
    }

    /// <summary>
    /// Each accessor returns the stored list itself. Because F# lists are immutable, callers cannot
    /// change the node through it.
    /// </summary>
    public FSharpList<PageControlAreaIndexNode<c>> ControlAreas => controlAreas;
    public FSharpList<PageActionAreaIndexNode<c>> ActionAreas => actionAreas;
    public FSharpList<VariableIndexNode<c>> Variables => variables;
    public FSharpList<ProcedureIndexNode<c>> Procedures => procedures;
}
