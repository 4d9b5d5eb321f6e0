/*
 * Symbol node for an existing table field changed by a table extension, recording only the
 * triggers it adds.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A field modified by a table extension.</summary>
[Serializable]
public sealed partial class ModifyFieldSymbolNode<c> : AbstractContainerSymbolNode<c>
{
    /// <summary>
    /// The base always receives an empty property list, so TryGetProperty on this node always
    /// returns None.
    /// </summary>
    public ModifyFieldSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, FSharpList<PropertySymbolNode<c>>.Empty, triggers)
    {
    }
}
