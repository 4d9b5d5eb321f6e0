/*
 * Symbol node for a group of page actions, holding context, name and properties only, and counted
 * among page action nodes through IPageActionSymbolNode<c>.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A group of actions.</summary>
[Serializable]
public sealed partial class PageActionGroupSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>, IPageActionSymbolNode<c>
{
    public PageActionGroupSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties)
    {
    }
}
