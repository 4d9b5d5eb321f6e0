/*
 * Symbol node for a page analysis view, holding a name and properties only.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>An analysis view of a page.</summary>
[Serializable]
public sealed partial class AnalysisViewSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>
{
    /// <summary>
    /// The base does all the work. This node has no triggers or fields of its own.
    /// </summary>
    public AnalysisViewSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties)
    {
    }
}
