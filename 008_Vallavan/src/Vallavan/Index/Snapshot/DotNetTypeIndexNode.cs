/*
 * Indexes a .NET type from a dotnet package. It stores the expression that names the type and an
 * optional alias beside the properties, under the DotNetType node type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A .NET type declared in a dotnet package, with its optional AL alias.</summary>
[Serializable]
public sealed class DotNetTypeIndexNode<c> : AbstractMetaContainerIndexNode<c>
{
    internal Expression exp;
    internal FSharpOption<Identifier> alias;

    public DotNetTypeIndexNode(FSharpOption<c> context, Identifier identifier, Expression exp, FSharpOption<Identifier> alias, FSharpList<PropertyIndexNode<c>> properties)
        : base(IndexNodeType.DotNetType, identifier, context, properties)
    {
        this.exp = exp;
        this.alias = alias;
    }

    /// <summary>
    /// Alias returns the option as stored, so it is None when the declaration gave no alias.
    /// </summary>
    public FSharpOption<Identifier> Alias => alias;
}
