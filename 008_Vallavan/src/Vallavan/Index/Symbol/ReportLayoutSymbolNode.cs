/*
 * Declares the symbol node for a report layout. It hands its context, identifier and properties
 * straight to the property-only container base, takes no triggers and adds no members of its own.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A layout of a report.</summary>
[Serializable]
public sealed partial class ReportLayoutSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>
{
    public ReportLayoutSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties)
    {
    }
}
