/*
 * Holds the node kind, identifier and optional context shared by index nodes, and exposes them
 * read-only.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public abstract partial class AbstractDeclarationIndexNode<c>
{
    protected AbstractDeclarationIndexNode() { }

    /// <summary>
    /// Leaves kind and identifier at their defaults; the page action and page control nodes built
    /// through it set the kind themselves.
    /// </summary>
    protected AbstractDeclarationIndexNode(FSharpOption<c> context) { this.context = context; }

    protected AbstractDeclarationIndexNode(IndexNodeType nodeType, Identifier identifier, FSharpOption<c> context)
    {
        this.nodeType = nodeType;
        this.identifier = identifier;
        this.context = context;
    }

    public Identifier Identifier => identifier;

    public IndexNodeType IndexNodeType => nodeType;

    public FSharpOption<c> Context => context;
}
