/*
 * Records a report change that adds columns: the ReportChange node type, identifier and context go
 * to the base, while the column nodes are kept in the given order and read back through Columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class AddReportColumnsChangeIndexNode<c>
{
    public AddReportColumnsChangeIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<ReportColumnIndexNode<c>> columns)
        : base(IndexNodeType.ReportChange, identifier, context)
    {
        this.columns = columns;
    }

    public FSharpList<ReportColumnIndexNode<c>> Columns => columns;
}
