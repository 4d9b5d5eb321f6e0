/*
 * Builds the index node for a report label from its identifier, optional text, optional attributes
 * and its translations.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class ReportLabelIndexNode<c>
{
    /// <summary>
    /// A label never carries properties or triggers: the base always gets two empty lists. Text and
    /// attributes may be None, and translations may be empty.
    /// </summary>
    public ReportLabelIndexNode(FSharpOption<c> context, Identifier identifier, FSharpOption<string> text, FSharpOption<LabelAttributes> attrs, FSharpList<IdentifierEqualsString> translations)
        : base(IndexNodeType.ReportLabel, identifier, context, FSharpList<PropertyIndexNode<c>>.Empty, FSharpList<TriggerIndexNode<c>>.Empty)
    {
        this.text = text;
        this.attrs = attrs;
        this.translations = translations;
    }
}
