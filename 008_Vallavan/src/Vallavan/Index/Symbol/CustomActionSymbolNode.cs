/*
 * Symbol node for a custom page action with a name and properties but no triggers.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A custom action.</summary>
[Serializable]
public sealed partial class CustomActionSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>, IPageActionSymbolNode<c>
{
    /// <summary>
    /// The base stores context, identifier and properties. This node adds nothing.
    /// </summary>
    public CustomActionSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties)
    {
    }
}
