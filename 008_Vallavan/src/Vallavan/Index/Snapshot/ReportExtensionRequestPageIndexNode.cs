/*
 * Builds the index node for a report extension's request page from its context, triggers, control
 * and action changes, variables and procedures, using the keyword identifier as the node's name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ReportExtensionRequestPageIndexNode<c>
{
    /// <summary>
    /// The base gets only the node type, the keyword identifier and the context, so no property
    /// list reaches it. The keyword identifier is also kept in this node's own field, and the five
    /// lists are stored as passed, without copying or checks.
    /// </summary>
    public ReportExtensionRequestPageIndexNode(FSharpOption<c> context, FSharpList<TriggerIndexNode<c>> triggers,
        FSharpList<PageControlChangeIndexNode<c>> controlChanges, FSharpList<PageActionChangeIndexNode<c>> actionChanges,
        FSharpList<VariableIndexNode<c>> variables, FSharpList<ProcedureIndexNode<c>> procedures, Identifier keywordId)
        : base(IndexNodeType.ReportExtensionRequestPageIndex, keywordId, context)
    {
        this.keywordId = keywordId;
        this.triggers = triggers;
        this.controlChanges = controlChanges;
        this.actionChanges = actionChanges;
        this.variables = variables;
        this.procedures = procedures;
    }
}
