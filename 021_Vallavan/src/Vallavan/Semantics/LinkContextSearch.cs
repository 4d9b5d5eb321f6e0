using System;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics
{
    public static partial class LinkContextSearch
    {
        /// <summary>
        /// The path of the node a link's local key falls on: a reference or call in the object's
        /// positional tree, else the declaration whose identifier holds the key, else the object's
        /// top when the key lies within its span; none when the object does not hold the key.
        /// </summary>
        public static FSharpOption<NodePath> nodePath(Link link, Guid module, AlObject alObject, int objectSymbol, WorkspaceSymbolIndex symbols, ILogger logger)
        {
            var root = PositionalNode.BuildTree(module, objectSymbol, alObject, symbols);
            PositionalNode found = null;
            foreach (var resolution in positionalNodes(root, new[] { link }, logger))
            {
                found = resolution.Node;
            }
            if (found != null && !ReferenceEquals(found, root))
                return FSharpOption<NodePath>.Some(found.Path);
            var declaration = PrismPath.PrismPathHelpers.tryNodePath(objectSymbol, link.LocalKey.Value, new ModuleItem<AlObject>(module, alObject));
            if (declaration.IsSome)
                return FSharpOption<NodePath>.Some(declaration.Item);
            return found == null ? null : FSharpOption<NodePath>.Some(found.Path);
        }
    }
}
