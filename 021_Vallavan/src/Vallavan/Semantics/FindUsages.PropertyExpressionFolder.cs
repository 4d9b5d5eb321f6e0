using System;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics;

public static partial class FindUsages
{
    /// <summary>
    /// The expression-property step of the usage fold: takes the property, its name and its folded
    /// expression and leaves the positions to PropertyPositionsCallback.
    /// </summary>
    [Serializable]
    internal sealed class PropertyExpressionFolder : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<Expression, Unit>, Position, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Unit>>
    {
        internal static readonly PropertyExpressionFolder Instance = new();

        public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Unit> Invoke(NodePath ctx, Property node, Identifier k, Folded<Expression, Unit> eacc, Position epos) =>
            new PropertyPositionsCallback(this, ctx, node, k, eacc, epos);
    }

    internal sealed partial class PropertyPositionsCallback
    {
        internal PropertyExpressionFolder Owner;
        internal NodePath ctx;
        internal Property node;
        internal Identifier PropertyName;
        internal Folded<Expression, Unit> eacc;
        internal Position epos;
    }
}
