/*
 * Symbol node for a page action that carries triggers as well as properties, passing both to the
 * container base and counting as a page action node.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>An action.</summary>
[Serializable]
public sealed partial class PageRealActionSymbolNode<c> : AbstractContainerSymbolNode<c>, IPageActionSymbolNode<c>
{
    public PageRealActionSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
    }
}
