/*
 * Symbol node for a separator among page actions; it takes only context and name and always passes
 * an empty property list to its base.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A separator between actions.</summary>
[Serializable]
public sealed partial class PageActionSeparatorSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>, IPageActionSymbolNode<c>
{
    public PageActionSeparatorSymbolNode(FSharpOption<c> context, Identifier identifier)
        : base(context, identifier, FSharpList<PropertySymbolNode<c>>.Empty)
    {
    }
}
