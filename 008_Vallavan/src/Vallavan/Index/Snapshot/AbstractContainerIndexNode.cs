/*
 * Adds trigger lists to a node that already has properties, and exposes its own triggers plus
 * those from extensions as one list.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public abstract partial class AbstractContainerIndexNode<c>
{
    protected AbstractContainerIndexNode() { }

    protected AbstractContainerIndexNode(FSharpOption<c> context) : base(context) { }

    protected AbstractContainerIndexNode(IndexNodeType nodeType, Identifier identifier, FSharpOption<c> context,
        FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : base(nodeType, identifier, context, properties)
    {
        // Only this constructor sets the own triggers; with the others they stay null, which
        // Triggers reads as empty. With extensions it appends on each read, e.g. own [a; b] and
        // extension [c] give [a; b; c].
        this.triggers = triggers;
    }

    /// <summary>The node's own triggers followed by those added by extensions.</summary>
    public FSharpList<TriggerIndexNode<c>> Triggers =>
        extensionTriggers == null || extensionTriggers.IsEmpty ? (triggers ?? FSharpList<TriggerIndexNode<c>>.Empty)
        : ListModule.Append(triggers ?? FSharpList<TriggerIndexNode<c>>.Empty, extensionTriggers);
}
