/*
 * Indexes one enum value as a container with its properties and an empty trigger list, and keeps
 * the declared number that Ordinal returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>One value of an enum with its declared ordinal.</summary>
[Serializable]
public sealed class EnumValueIndexNode<c> : AbstractContainerIndexNode<c>
{
    /// <summary>
    /// The number is stored as declared with no range check, so zero, negative or duplicate
    /// ordinals pass through unchanged.
    /// </summary>
    internal int num;

    public EnumValueIndexNode(FSharpOption<c> context, int num, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties)
        : base(IndexNodeType.EnumValue, identifier, context, properties, FSharpList<TriggerIndexNode<c>>.Empty)
    {
        this.num = num;
    }

    public int Ordinal => num;
}
