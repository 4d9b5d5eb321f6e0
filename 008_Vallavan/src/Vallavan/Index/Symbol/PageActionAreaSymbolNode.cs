/*
 * Symbol node for a page action area; it holds only context, name and properties, with no
 * triggers, and counts as a page action node.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>An action area of a page.</summary>
[Serializable]
public sealed partial class PageActionAreaSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>, IPageActionSymbolNode<c>
{
    public PageActionAreaSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties)
    {
    }
}
