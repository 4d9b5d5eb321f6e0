using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>An event declared by a control add-in or a request page.</summary>
[Serializable]
public sealed partial class EventSymbolNode<c> : AbstractDeclarationSymbolNode<c>
{
    public EventSymbolNode(FSharpOption<c> context, Identifier identifier)
        : base(context, identifier)
    {
    }
}
