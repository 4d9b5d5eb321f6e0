/*
 * Symbol node for an existing page view changed by a page extension, recorded by name only.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A view modified by a page extension.</summary>
[Serializable]
public sealed partial class ModifyPageViewSymbolNode<c> : AbstractDeclarationSymbolNode<c>
{
    /// <summary>
    /// Only context and identifier are kept, with no properties or control changes.
    /// </summary>
    public ModifyPageViewSymbolNode(FSharpOption<c> context, Identifier identifier)
        : base(context, identifier)
    {
    }
}
