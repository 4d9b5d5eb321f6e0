/*
 * Symbol node for a page action that refers to another action by name and carries its own
 * properties.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A reference to another action of the page.</summary>
[Serializable]
public sealed partial class ActionRefSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>, IPageActionSymbolNode<c>
{
    /// <summary>
    /// Holds only the name of the referred action, not a node, so it has to be looked up elsewhere.
    /// </summary>
    internal Identifier action;

    /// <summary>
    /// Name, context and properties go to the base. Only the referred action's name is stored here.
    /// </summary>
    public ActionRefSymbolNode(FSharpOption<c> context, Identifier identifier, Identifier action, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties)
    {
        this.action = action;
    }

    /// <summary>The action referred to.</summary>
    public Identifier Action => action;
}
