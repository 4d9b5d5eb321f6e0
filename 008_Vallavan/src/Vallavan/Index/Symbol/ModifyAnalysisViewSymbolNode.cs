/*
 * Symbol node for an existing analysis view changed by a page extension, recorded by name only.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>An analysis view modified by a page extension.</summary>
[Serializable]
public sealed partial class ModifyAnalysisViewSymbolNode<c> : AbstractDeclarationSymbolNode<c>
{
    /// <summary>
    /// Only context and identifier are kept, with no properties or triggers.
    /// </summary>
    public ModifyAnalysisViewSymbolNode(FSharpOption<c> context, Identifier identifier)
        : base(context, identifier)
    {
    }
}
