/*
 * Supplies the page-related steps of a fold that gathers name resolution results from a syntax
 * tree. Each class is an F# function object. The fold passes it the NodePath of the current node
 * and the already-folded results of its children, and Invoke returns a NameResolutionResult
 * sequence by reading each child's Result and joining them with SeqModule.Append in argument
 * order. Identifiers, object references and Position arrays passed to these Invoke bodies are
 * never read, so the steps only forward what child folds found. Stateless steps are shared through
 * a static Instance, while list steps store the sequence to return for an empty list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

#nullable enable

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
    internal sealed partial class PageControlExpressionResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, Position, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Single shared instance, so the fold can reuse one object for every call instead of
        /// allocating per node.
        /// </summary>
        internal static readonly PageControlExpressionResolver Instance = new PageControlExpressionResolver();
    }

    /// <summary>
    /// Step for a node with two identifiers and properties, where neither identifier adds results
    /// of its own.
    /// </summary>
    [Serializable]
    internal sealed class PageIdentifierPairResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageIdentifierPairResolver Instance = new PageIdentifierPairResolver();

        internal PageIdentifierPairResolver() { }

        /// <summary>
        /// Returns the property results unchanged and ignores ctx, pid and typ, so an empty
        /// property sequence gives an empty result.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier pid, Identifier typ, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return pacc.Result; }
    }

    /// <summary>
    /// Same signature and body as PageIdentifierPairResolver: only the folded property results pass
    /// through.
    /// </summary>
    [Serializable]
    internal sealed class PageIdentifierPairListResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageIdentifierPairListResolver Instance = new PageIdentifierPairListResolver();

        internal PageIdentifierPairListResolver() { }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier pid, Identifier typ, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return pacc.Result; }
    }

    /// <summary>
    /// The ObjectReference argument is not resolved by this step; only the property results flow
    /// out.
    /// </summary>
    [Serializable]
    internal sealed class PageObjectReferenceResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageObjectReferenceResolver Instance = new PageObjectReferenceResolver();

        internal PageObjectReferenceResolver() { }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier pid, ObjectReference poref, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return pacc.Result; }
    }

    /// <summary>
    /// Same shape as PageObjectReferenceResolver, with uid and cid ignored and only property
    /// results returned.
    /// </summary>
    [Serializable]
    internal sealed class PageIdentifierObjectResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageIdentifierObjectResolver Instance = new PageIdentifierObjectResolver();

        internal PageIdentifierObjectResolver() { }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier uid, ObjectReference cid, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return pacc.Result; }
    }

    /// <summary>
    /// Its result is itself a function that waits for the folded page actions. A group therefore
    /// resolves in two calls: the first captures properties and controls, and the returned
    /// PageGroupPartialResolver completes once the actions are folded.
    /// </summary>
    [Serializable]
    internal sealed class PageGroupResolver : OptimizedClosures.FSharpFunc<NodePath, PageGroupKind, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, Folded<PageControl, IEnumerable<NameResolutionResult>>, FSharpFunc<Folded<PageAction, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>>
    {
        internal static readonly PageGroupResolver Instance = new PageGroupResolver();

        internal PageGroupResolver() { }

        /// <summary>
        /// Computes nothing yet and copies every argument into a new PageGroupPartialResolver. The
        /// second call must follow before any results exist.
        /// </summary>
        public override FSharpFunc<Folded<PageAction, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Folded<PageControl, IEnumerable<NameResolutionResult>> pcacc) { return new PageGroupPartialResolver(this, ctx, kind, id, pacc, pcacc); }
    }

    /// <summary>
    /// Holds the arguments of PageGroupResolver's first call until the folded actions arrive.
    /// </summary>
    [Serializable]
    internal sealed class PageGroupPartialResolver : FSharpFunc<Folded<PageAction, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Back-reference to the resolver that created this object; Invoke never reads it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public PageGroupResolver Owner;
        /// <summary>
        /// Captured context, kind and identifier are stored with the other arguments but are not
        /// used when building the result.
        /// </summary>
        public NodePath ctx;
        public PageGroupKind kind;
        public Identifier id;
        /// <summary>
        /// Folded property results, placed first in the final sequence.
        /// </summary>
        public Folded<Property, IEnumerable<NameResolutionResult>> pacc;
        /// <summary>
        /// Folded control results, placed between properties and actions.
        /// </summary>
        public Folded<PageControl, IEnumerable<NameResolutionResult>> pcacc;

        internal PageGroupPartialResolver(PageGroupResolver owner, NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Folded<PageControl, IEnumerable<NameResolutionResult>> pcacc)
        {
            this.Owner = owner; this.ctx = ctx; this.kind = kind; this.id = id; this.pacc = pacc; this.pcacc = pcacc;
        }

        /// <summary>
        /// Finishes the group resolution started by PageGroupResolver.Invoke, using the captured
        /// property and control results.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(Folded<PageAction, IEnumerable<NameResolutionResult>> paacc)
        {
            Folded<Property, IEnumerable<NameResolutionResult>> properties = this.pacc;
            Folded<PageControl, IEnumerable<NameResolutionResult>> controls = this.pcacc;
            // Order is properties, then controls, then actions. For example, property results
            // [p1], control results [c1, c2] and action results [] give [p1, c1, c2]. Append is
            // lazy, so the child sequences are enumerated only when the caller enumerates this
            // one.
            return SeqModule.Append(SeqModule.Append(properties.Result, controls.Result), paacc.Result);
        }
    }

    /// <summary>
    /// Empty-list step for control areas: yields a fixed sequence no matter which path it is called
    /// with.
    /// </summary>
    [Serializable]
    internal sealed class PageControlAreaListResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerable<NameResolutionResult> initial;

        /// <summary>
        /// The given sequence is stored as-is and is the value of every later Invoke.
        /// </summary>
        internal PageControlAreaListResolver(IEnumerable<NameResolutionResult> initial) { this.initial = initial; }

        /// <summary>
        /// ctx is ignored; the stored sequence is returned on every call.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) { return this.initial; }
    }

    /// <summary>
    /// Joins the results of two folded control areas, keeping the first before the second.
    /// </summary>
    [Serializable]
    internal sealed class PageControlAreaResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, IEnumerable<NameResolutionResult>>, Folded<PageControlArea, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageControlAreaResolver Instance = new PageControlAreaResolver();

        internal PageControlAreaResolver() { }

        /// <summary>
        /// If pca1acc yields [a] and pca2acc yields [b, c], the returned sequence enumerates [a, b,
        /// c].
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<PageControlArea, IEnumerable<NameResolutionResult>> pca1acc, Folded<PageControlArea, IEnumerable<NameResolutionResult>> pca2acc) { return SeqModule.Append(pca1acc.Result, pca2acc.Result); }
    }

    /// <summary>
    /// Step for a control identified by aid that has nested controls and properties.
    /// </summary>
    [Serializable]
    internal sealed class PageControlIdentifierResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageControl, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageControlIdentifierResolver Instance = new PageControlIdentifierResolver();

        internal PageControlIdentifierResolver() { }

        /// <summary>
        /// Nested control results come before property results. The identifier and the positions in
        /// _p contribute nothing.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aid, Folded<PageControl, IEnumerable<NameResolutionResult>> pcacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc, ImmutableArray<Position> _p) { return SeqModule.Append(pcacc.Result, pacc.Result); }
    }

    /// <summary>
    /// Empty-list step for page actions, returning the sequence supplied at construction.
    /// </summary>
    [Serializable]
    internal sealed class PageActionListResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerable<NameResolutionResult> initial;

        internal PageActionListResolver(IEnumerable<NameResolutionResult> initial) { this.initial = initial; }

        /// <summary>
        /// Ignores ctx and returns the stored sequence on each call.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) { return this.initial; }
    }

    /// <summary>
    /// Joins two folded page actions, first then second.
    /// </summary>
    [Serializable]
    internal sealed class PageActionResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<PageAction, IEnumerable<NameResolutionResult>>, Folded<PageAction, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionResolver Instance = new PageActionResolver();

        internal PageActionResolver() { }

        /// <summary>
        /// Lazy concatenation: nothing from pa2cc is enumerated until pa1cc's results are
        /// exhausted.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<PageAction, IEnumerable<NameResolutionResult>> pa1cc, Folded<PageAction, IEnumerable<NameResolutionResult>> pa2cc) { return SeqModule.Append(pa1cc.Result, pa2cc.Result); }
    }

    [Serializable]
    internal sealed class PageActionPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionPropertyResolver Instance = new PageActionPropertyResolver();

        internal PageActionPropertyResolver() { }

        /// <summary>
        /// Forwards only the property results; aid is not looked up.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return pacc.Result; }
    }

    /// <summary>
    /// Takes no folded children. An action known only by its identifier resolves to the sequence
    /// captured when this object was built.
    /// </summary>
    [Serializable]
    internal sealed class PageActionIdentifierResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, IEnumerable<NameResolutionResult>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerable<NameResolutionResult> initial;

        /// <summary>
        /// The stored sequence becomes the result for every identifier passed to Invoke.
        /// </summary>
        internal PageActionIdentifierResolver(IEnumerable<NameResolutionResult> initial) { this.initial = initial; }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aid) { return this.initial; }
    }

    /// <summary>
    /// Step for an action that has both properties and nested actions.
    /// </summary>
    [Serializable]
    internal sealed class PageActionIdentifierPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, Folded<PageAction, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionIdentifierPropertyResolver Instance = new PageActionIdentifierPropertyResolver();

        internal PageActionIdentifierPropertyResolver() { }

        /// <summary>
        /// Property results precede nested action results, e.g. [p] and [a1, a2] give [p, a1, a2].
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Folded<PageAction, IEnumerable<NameResolutionResult>> paacc) { return SeqModule.Append(pacc.Result, paacc.Result); }
    }

    /// <summary>
    /// Step for an action whose folded children include a separate Identifier fold, ridacc, in
    /// addition to properties.
    /// </summary>
    [Serializable]
    internal sealed class PageActionNameResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionNameResolver Instance = new PageActionNameResolver();

        internal PageActionNameResolver() { }

        /// <summary>
        /// Results folded from ridacc are placed before property results; aid itself is not read.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aid, Folded<Identifier, IEnumerable<NameResolutionResult>> ridacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return SeqModule.Append(ridacc.Result, pacc.Result); }
    }

    [Serializable]
    internal sealed class PageActionPropertyOnlyResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionPropertyOnlyResolver Instance = new PageActionPropertyOnlyResolver();

        internal PageActionPropertyOnlyResolver() { }

        /// <summary>
        /// Same body as PageActionPropertyResolver: only property results pass through.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return pacc.Result; }
    }

    [Serializable]
    internal sealed class PageActionListPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionListPropertyResolver Instance = new PageActionListPropertyResolver();

        internal PageActionListPropertyResolver() { }

        /// <summary>
        /// Forwards only the property results of the action list entry named by aid.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return pacc.Result; }
    }

    [Serializable]
    internal sealed class PageActionDetailResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionDetailResolver Instance = new PageActionDetailResolver();

        internal PageActionDetailResolver() { }

        /// <summary>
        /// Returns the property results unchanged, with aid ignored.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<NameResolutionResult>> pacc) { return pacc.Result; }
    }

    /// <summary>
    /// Wraps a concrete action, whose own fold has already produced the results.
    /// </summary>
    [Serializable]
    internal sealed class ConcretePageActionResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcretePageAction, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly ConcretePageActionResolver Instance = new ConcretePageActionResolver();

        internal ConcretePageActionResolver() { }

        /// <summary>
        /// Returns the concrete action's folded result directly; the positions in p are not read.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ConcretePageAction, IEnumerable<NameResolutionResult>> cpaacc, ImmutableArray<Position> p) { return cpaacc.Result; }
    }

    /// <summary>
    /// Empty-list step for action areas, returning the sequence supplied at construction.
    /// </summary>
    [Serializable]
    internal sealed class PageActionAreaListResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerable<NameResolutionResult> initial;

        internal PageActionAreaListResolver(IEnumerable<NameResolutionResult> initial) { this.initial = initial; }

        /// <summary>
        /// Returns the stored sequence whatever the path.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) { return this.initial; }
    }

    /// <summary>
    /// Joins the results of two folded action areas in argument order.
    /// </summary>
    [Serializable]
    internal sealed class PageActionAreaResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<PageActionArea, IEnumerable<NameResolutionResult>>, Folded<PageActionArea, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionAreaResolver Instance = new PageActionAreaResolver();

        internal PageActionAreaResolver() { }

        /// <summary>
        /// If paa1cc yields nothing and paa2cc yields [r], the result enumerates [r].
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<PageActionArea, IEnumerable<NameResolutionResult>> paa1cc, Folded<PageActionArea, IEnumerable<NameResolutionResult>> paa2cc) { return SeqModule.Append(paa1cc.Result, paa2cc.Result); }
    }

    /// <summary>
    /// Step for an action area identified by aaid that holds actions and properties.
    /// </summary>
    [Serializable]
    internal sealed class PageActionIdentifierEntryResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageAction, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageActionIdentifierEntryResolver Instance = new PageActionIdentifierEntryResolver();

        internal PageActionIdentifierEntryResolver() { }

        /// <summary>
        /// Action results come before property results; the identifier and positions do not
        /// contribute.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier aaid, Folded<PageAction, IEnumerable<NameResolutionResult>> paacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc, ImmutableArray<Position> _p) { return SeqModule.Append(paacc.Result, pacc.Result); }
    }

    /// <summary>
    /// Step for a page extension node whose layout is optional, so it may add layout results or
    /// only forward property results.
    /// </summary>
    [Serializable]
    internal sealed class PageExtensionLayoutResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal static readonly PageExtensionLayoutResolver Instance = new PageExtensionLayoutResolver();

        internal PageExtensionLayoutResolver() { }

        /// <summary>
        /// Starts from the property results and appends the layout's results only when a layout was
        /// folded.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier vid, Folded<Property, IEnumerable<NameResolutionResult>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>>> laccOpt, ImmutableArray<Position> p)
        {
            IEnumerable<NameResolutionResult> results = pacc.Result;
            // FSharpOption represents None as null, so a non-null option means a layout is
            // present.
            if (laccOpt != null)
            {
                Folded<PageExtensionLayout, IEnumerable<NameResolutionResult>> layout = laccOpt.Value;
                // Property results come first, followed by the layout results, e.g. [p] and [l1]
                // give [p, l1].
                return SeqModule.Append(results, layout.Result);
            }
            else
            {
                // Without a layout the result is exactly the property sequence.
                return results;
            }
        }
    }

    [Serializable]
    internal sealed partial class PageExtensionLayoutListResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Parameterless constructor for the step that folds a list of tuples of identifier,
        /// property, optional layout and positions.
        /// </summary>
        internal PageExtensionLayoutListResolver() { }
    }
}
