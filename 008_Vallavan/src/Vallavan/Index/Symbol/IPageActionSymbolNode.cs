using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>An action of a page: an area, a group, an action, a reference to one or a separator.</summary>
public interface IPageActionSymbolNode<c> : IDeclarationSymbolNode<c>, IPropertyContainerSymbolNode<c>
{
}
