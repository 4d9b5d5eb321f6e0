/*
 * A report layout is indexed as a node that only holds a name and the properties declared on it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A rendering layout of a report with its properties.</summary>
[Serializable]
public sealed class ReportLayoutIndexNode<c> : AbstractMetaContainerIndexNode<c>
{
    /// <summary>
    /// All work is done by the base, which is given the ReportLayout node type, the identifier, the
    /// context and the property list.
    /// </summary>
    public ReportLayoutIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties)
        : base(IndexNodeType.ReportLayout, identifier, context, properties) { }
}
