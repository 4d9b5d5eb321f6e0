/*
 * Declares the system action symbol node. It is a container of properties and triggers that adds
 * nothing to its base, yet it can stand wherever an IPageActionSymbolNode is expected.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A system action.</summary>
[Serializable]
public sealed partial class SystemActionSymbolNode<c> : AbstractContainerSymbolNode<c>, IPageActionSymbolNode<c>
{
    public SystemActionSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
    }
}
