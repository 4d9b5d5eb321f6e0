/*
 * Records a report change that adds data items at a Positioning. It shares the ReportChange node
 * type with column additions, so the node type alone does not tell the two apart.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class AddReportDataItemsChangeIndexNode<c>
{
    public AddReportDataItemsChangeIndexNode(FSharpOption<c> context, Identifier identifier, Positioning positioning, FSharpList<ReportDataItemIndexNode<c>> dataItems)
        : base(IndexNodeType.ReportChange, identifier, context)
    {
        this.positioning = positioning;
        this.dataItems = dataItems;
    }
}
