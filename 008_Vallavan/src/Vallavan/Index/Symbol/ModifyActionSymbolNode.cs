/*
 * Symbol node for an existing action changed by a page extension, carrying new properties and
 * triggers.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>An action modified by a page extension.</summary>
[Serializable]
public sealed partial class ModifyActionSymbolNode<c> : AbstractContainerSymbolNode<c>
{
    /// <summary>
    /// Everything is handed to the container base. The identifier names the action being modified.
    /// </summary>
    public ModifyActionSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
    }
}
