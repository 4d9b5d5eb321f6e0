using System;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
    /// <summary>
    /// The page group step of the local-key lookup: takes the group's context, kind, identifier and
    /// its folded properties and controls, and leaves the actions result to GroupActionsLookup,
    /// which reads the key from here.
    /// </summary>
    [Serializable]
    internal sealed class ya : OptimizedClosures.FSharpFunc<NodePath, PageGroupKind, Identifier, Folded<Property, FSharpValueOption<NodePath>>, Folded<PageControl, FSharpValueOption<NodePath>>, FSharpFunc<Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>>
    {
        public int localKey;

        internal ya(int localKey) => this.localKey = localKey;

        public override FSharpFunc<Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<PageControl, FSharpValueOption<NodePath>> pcacc) =>
            new GroupActionsLookup(localKey, this, ctx, kind, id, pacc, pcacc);
    }
}
