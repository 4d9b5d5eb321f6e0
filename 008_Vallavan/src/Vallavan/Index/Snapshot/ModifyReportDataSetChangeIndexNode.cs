/*
 * Records a change to a report data set. The properties go to the base under the ReportChange
 * type, while the triggers are kept here and exposed through Triggers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ModifyReportDataSetChangeIndexNode<c>
{
    public ModifyReportDataSetChangeIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : base(IndexNodeType.ReportChange, identifier, context, properties)
    {
        this.triggers = triggers;
    }

    public FSharpList<TriggerIndexNode<c>> Triggers => triggers;
}
