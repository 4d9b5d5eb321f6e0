using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A trigger of an object or of one of its fields, controls, actions or data items.</summary>
[Serializable]
public sealed partial class TriggerSymbolNode<c> : AbstractDeclarationSymbolNode<c>
{
    public TriggerSymbolNode(FSharpOption<c> context, Identifier identifier)
        : base(context, identifier)
    {
    }
}
