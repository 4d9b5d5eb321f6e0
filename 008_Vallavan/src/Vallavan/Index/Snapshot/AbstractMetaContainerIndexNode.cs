/*
 * Adds a property list to a declaration node and joins own and extension properties on each read.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public abstract partial class AbstractMetaContainerIndexNode<c>
{
    protected AbstractMetaContainerIndexNode() { }

    protected AbstractMetaContainerIndexNode(FSharpOption<c> context) : base(context) { }

    protected AbstractMetaContainerIndexNode(IndexNodeType nodeType, Identifier identifier, FSharpOption<c> context, FSharpList<PropertyIndexNode<c>> properties)
        : base(nodeType, identifier, context)
    {
        // Only set here; with the other constructors it stays null and Properties treats it as
        // empty. When extension properties exist, each read builds a new list with own properties
        // first, so two reads are not the same object.
        this.properties = properties;
    }

    /// <summary>The node's own properties followed by those added by extensions.</summary>
    public FSharpList<PropertyIndexNode<c>> Properties =>
        extensionProperties == null || extensionProperties.IsEmpty ? (properties ?? FSharpList<PropertyIndexNode<c>>.Empty)
        : ListModule.Append(properties ?? FSharpList<PropertyIndexNode<c>>.Empty, extensionProperties);
}
