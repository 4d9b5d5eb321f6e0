using System;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Semantics
{
    public static partial class LinkContextSearch
    {
        /// <summary>
        /// The path of the node a link's local key falls on in its object's positional tree; none
        /// when no node of the object holds that position.
        /// </summary>
        public static FSharpOption<NodePath> nodePath(Link link, Guid module, AlObject alObject, int objectSymbol, WorkspaceSymbolIndex symbols, ILogger logger)
        {
            var root = PositionalNode.BuildTree(module, objectSymbol, alObject, symbols);
            foreach (var resolution in positionalNodes(root, new[] { link }, logger))
            {
                return FSharpOption<NodePath>.Some(resolution.Node.Path);
            }
            return null;
        }
    }
}
