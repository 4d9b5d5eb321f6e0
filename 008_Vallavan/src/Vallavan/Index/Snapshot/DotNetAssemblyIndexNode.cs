/*
 * Indexes a dotnet assembly as a meta container tagged DotNetAssembly. The type nodes declared in
 * the assembly are kept in the order given.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>An assembly of a dotnet package with the types declared in it.</summary>
[Serializable]
public sealed class DotNetAssemblyIndexNode<c> : AbstractMetaContainerIndexNode<c>
{
    /// <summary>
    /// The field is internal rather than readonly, so code in this assembly can replace the list
    /// after construction; Types always reads the current value.
    /// </summary>
    internal FSharpList<DotNetTypeIndexNode<c>> types;

    public DotNetAssemblyIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<DotNetTypeIndexNode<c>> types)
        : base(IndexNodeType.DotNetAssembly, identifier, context, properties)
    {
        this.types = types;
    }

    public FSharpList<DotNetTypeIndexNode<c>> Types => types;
}
