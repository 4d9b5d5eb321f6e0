/*
 * Supplies stateless F# closure objects that a fold over page syntax trees calls to combine child
 * results into one FSharpValueOption<NodePath>. Each Folded argument carries a child's
 * already-computed result, and ctx is the current node path, which none of these callbacks reads.
 * Pass-through closures return their single child result unchanged. Combining closures test the
 * FSharpValueOption tag, where 1 means ValueSome and 0 means ValueNone. They return the first
 * ValueSome in argument order, so the earliest child that produced a path wins. qd and qe split a
 * six-argument step into two calls: qd captures the first five arguments and qe receives the
 * remaining two.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath
{
    public static partial class PrismPathHelpers
    {
        /// <summary>
        /// Closure for a node made of an identifier and a property. It ignores ctx and the
        /// identifier and returns whatever the property sub-fold produced.
        /// </summary>
        [Serializable]
        internal sealed class NamedPropertyPassThrough : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
        {
            internal NamedPropertyPassThrough() { }
            /// <summary>
            /// A ValueNone from the property propagates as ValueNone, so this node never produces a
            /// path of its own.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc) => pacc.Result;
            /// <summary>
            /// The closure captures nothing, so one shared instance serves every call. The same
            /// pattern holds for each static readonly field below.
            /// </summary>
            internal static readonly NamedPropertyPassThrough csm = new NamedPropertyPassThrough();
        }

        /// <summary>
        /// Passes the property result through, like NamedPropertyPassThrough, for another node shape with the same
        /// signature.
        /// </summary>
        [Serializable]
        internal sealed class pn : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
        {
            internal pn() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc) => pacc.Result;
            internal static readonly pn csn = new pn();
        }

        /// <summary>
        /// Passes the property result through, like NamedPropertyPassThrough and pn.
        /// </summary>
        [Serializable]
        internal sealed class po : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
        {
            internal po() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc) => pacc.Result;
            internal static readonly po cso = new po();
        }

        /// <summary>
        /// Closure for a concrete page action node. Only the action's folded result matters; the
        /// position array is accepted and ignored.
        /// </summary>
        [Serializable]
        internal sealed class ConcretePageActionPassThrough : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcretePageAction, FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            internal ConcretePageActionPassThrough() { }
            /// <summary>
            /// Returns the action's result as is, including ValueNone.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<ConcretePageAction, FSharpValueOption<NodePath>> cpaacc, System.Collections.Immutable.ImmutableArray<Position> p) => cpaacc.Result;
            internal static readonly ConcretePageActionPassThrough Instance = new ConcretePageActionPassThrough();
        }

        /// <summary>
        /// Unlike the other closures, this one captures state: a fixed result chosen at
        /// construction. It returns that result for every node path it is given.
        /// </summary>
        [Serializable]
        internal sealed class pq : FSharpFunc<NodePath, FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// A public mutable field, so code that reassigns it after construction changes what
            /// later Invoke calls return.
            /// </summary>
            public FSharpValueOption<NodePath> initial;
            internal pq(FSharpValueOption<NodePath> initial) { this.initial = initial; }
            /// <summary>
            /// The ctx argument is discarded, so two different paths yield the same value.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx) => initial;
        }

        /// <summary>
        /// Combines two action-area results so that the left one takes priority.
        /// </summary>
        [Serializable]
        internal sealed class FirstOfActionAreaPair : OptimizedClosures.FSharpFunc<NodePath, Folded<PageActionArea, FSharpValueOption<NodePath>>, Folded<PageActionArea, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
        {
            internal FirstOfActionAreaPair() { }
            /// <summary>
            /// Example: if paa1 is ValueSome(a), the result is a even when paa2 is also
            /// ValueSome(b). If paa1 is ValueNone, paa2 is returned unchanged, whether it holds a
            /// value or not.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<PageActionArea, FSharpValueOption<NodePath>> paa1cc, Folded<PageActionArea, FSharpValueOption<NodePath>> paa2cc)
            {
                var paa1 = paa1cc.Result;
                var paa2 = paa2cc.Result;
                // Tag 1 is ValueSome. The default branch covers ValueNone, and in that case the
                // second result decides.
                switch (paa1.Tag)
                {
                    case 1:
                        return paa1;
                    default:
                        return paa2;
                }
            }
            internal static readonly FirstOfActionAreaPair Instance = new FirstOfActionAreaPair();
        }

        /// <summary>
        /// Closure for a node holding an identifier, a page action and a property, in that order of
        /// priority.
        /// </summary>
        [Serializable]
        internal sealed class pt : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageAction, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            internal pt() { }
            /// <summary>
            /// The identifier and positions are ignored. The action result is preferred over the
            /// property result.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aaid, Folded<PageAction, FSharpValueOption<NodePath>> paacc, Folded<Property, FSharpValueOption<NodePath>> pacc, System.Collections.Immutable.ImmutableArray<Position> _p)
            {
                var paa = paacc.Result;
                var pa = pacc.Result;
                // If the action is ValueNone the property result is returned, so ValueNone from
                // both gives ValueNone.
                switch (paa.Tag)
                {
                    case 1:
                        return paa;
                    default:
                        return pa;
                }
            }
            internal static readonly pt csr = new pt();
        }

        /// <summary>
        /// Closure for a node with an identifier, a property and an optional extension layout. The
        /// property takes priority, then the layout if one exists.
        /// </summary>
        [Serializable]
        internal sealed class pu : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>>, System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            internal pu() { }
            /// <summary>
            /// The layout argument is an F# option of a folded result, so a missing layout and a
            /// layout that found nothing are distinct inputs here.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier vid, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> laccOpt, System.Collections.Immutable.ImmutableArray<Position> p)
            {
                var pa = pacc.Result;
                // F# represents None as null. With no layout, the property result is returned
                // without inspecting its tag.
                if (laccOpt == null) return pa;
                var lacc = laccOpt.Value;
                var la = lacc.Result;
                // Example: property ValueNone with layout ValueSome(x) gives x. Property
                // ValueSome(y) gives y whatever the layout holds.
                switch (pa.Tag)
                {
                    case 1:
                        return pa;
                    default:
                        return la;
                }
            }
            internal static readonly pu css = new pu();
        }

        /// <summary>
        /// Combines the result for one page-view tuple with the result for a list of such tuples.
        /// The single element is preferred.
        /// </summary>
        [Serializable]
        internal sealed class FirstOfPageViewList : OptimizedClosures.FSharpFunc<NodePath, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Position>>, FSharpValueOption<NodePath>>, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Position>>>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
        {
            internal FirstOfPageViewList() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Position>>, FSharpValueOption<NodePath>> pv1acc, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Position>>>, FSharpValueOption<NodePath>> pv2acc)
            {
                var pv1 = pv1acc.Result;
                var pv2 = pv2acc.Result;
                // Applying this at every cons cell of a list yields the leftmost element that
                // produced a path, because an earlier ValueSome always shadows later ones.
                switch (pv1.Tag)
                {
                    case 1:
                        return pv1;
                    default:
                        return pv2;
                }
            }
            internal static readonly FirstOfPageViewList Instance = new FirstOfPageViewList();
        }

        /// <summary>
        /// Closure for a view node with an identifier, a property and positions. It returns the
        /// property result and ignores the other arguments.
        /// </summary>
        [Serializable]
        internal sealed class PropertyOnlyViewPassThrough : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            internal PropertyOnlyViewPassThrough() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier vid, Folded<Property, FSharpValueOption<NodePath>> pacc, System.Collections.Immutable.ImmutableArray<Position> p)
            {
                return pacc.Result;
            }
            internal static readonly PropertyOnlyViewPassThrough Instance = new PropertyOnlyViewPassThrough();
        }

        /// <summary>
        /// Same first-wins rule as FirstOfPageViewList, applied to an analysis view and a list of
        /// analysis views.
        /// </summary>
        [Serializable]
        internal sealed class FirstOfAnalysisViewList : OptimizedClosures.FSharpFunc<NodePath, Folded<AnalysisView, FSharpValueOption<NodePath>>, Folded<FSharpList<AnalysisView>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
        {
            internal FirstOfAnalysisViewList() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<AnalysisView, FSharpValueOption<NodePath>> av1acc, Folded<FSharpList<AnalysisView>, FSharpValueOption<NodePath>> av2acc)
            {
                var av1 = av1acc.Result;
                var av2 = av2acc.Result;
                // Tag 1 (ValueSome) on the single view returns it. Otherwise the list's result,
                // possibly ValueNone, is returned.
                switch (av1.Tag)
                {
                    case 1:
                        return av1;
                    default:
                        return av2;
                }
            }
            internal static readonly FirstOfAnalysisViewList Instance = new FirstOfAnalysisViewList();
        }

        /// <summary>
        /// Unwraps an action area node: its folded result passes through and the positions are
        /// dropped.
        /// </summary>
        [Serializable]
        internal sealed class ActionAreaPassThrough : OptimizedClosures.FSharpFunc<NodePath, Folded<PageActionArea, FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            internal ActionAreaPassThrough() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<PageActionArea, FSharpValueOption<NodePath>> paaacc, System.Collections.Immutable.ImmutableArray<Position> p)
            {
                return paaacc.Result;
            }
            internal static readonly ActionAreaPassThrough Instance = new ActionAreaPassThrough();
        }

        /// <summary>
        /// Unwraps a control area node in the same way as ActionAreaPassThrough.
        /// </summary>
        [Serializable]
        internal sealed class ControlAreaPassThrough : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            internal ControlAreaPassThrough() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<PageControlArea, FSharpValueOption<NodePath>> pcaacc, System.Collections.Immutable.ImmutableArray<Position> p)
            {
                return pcaacc.Result;
            }
            internal static readonly ControlAreaPassThrough Instance = new ControlAreaPassThrough();
        }

        /// <summary>
        /// Wraps a whole page-view list: its folded result, produced by combining elements, is
        /// returned unchanged.
        /// </summary>
        [Serializable]
        internal sealed class PageViewListPassThrough : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Position>>>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
        {
            internal PageViewListPassThrough() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Position>>>, FSharpValueOption<NodePath>> pvlacc)
            {
                return pvlacc.Result;
            }
            internal static readonly PageViewListPassThrough Instance = new PageViewListPassThrough();
        }

        /// <summary>
        /// Wraps a whole analysis-view list, returning the list's combined result unchanged.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewListPassThrough : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<AnalysisView>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
        {
            internal AnalysisViewListPassThrough() { }
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<FSharpList<AnalysisView>, FSharpValueOption<NodePath>> avlacc)
            {
                return avlacc.Result;
            }
            internal static readonly AnalysisViewListPassThrough Instance = new AnalysisViewListPassThrough();
        }

        /// <summary>
        /// First stage of a curried six-argument step. It takes the property, optional layout,
        /// optional actions and declarations results, then returns a function that still expects an
        /// identifier and positions.
        /// </summary>
        [Serializable]
        internal sealed class qd : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>>, FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, FSharpValueOption<NodePath>>, FSharpFunc<Identifier, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>>>
        {
            internal qd() { }
            /// <summary>
            /// Nothing is compared here; all four results are captured so that the choice is made
            /// only when the returned closure is invoked.
            /// </summary>
            public override FSharpFunc<Identifier, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>> Invoke(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc, FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
            {
                // A new qe is allocated on each call because it holds per-node state, unlike the
                // shared singletons.
                return new qe(this, ctx, pacc, placc, paacc, cacc);
            }
            internal static readonly qd cta = new qd();
        }

        /// <summary>
        /// Second stage created by qd. It holds one node's folded children and resolves them into a
        /// single result once given the identifier and positions.
        /// </summary>
        [Serializable]
        internal sealed class qe : OptimizedClosures.FSharpFunc<Identifier, System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Reference back to the creating qd instance; Invoke below never reads it.
            /// </summary>
            public qd parent;
            public NodePath ctx;
            public Folded<Property, FSharpValueOption<NodePath>> pacc;
            public FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc;
            public FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc;
            public Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc;

            internal qe(qd parent, NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc, FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
            {
                this.parent = parent;
                this.ctx = ctx;
                this.pacc = pacc;
                this.placc = placc;
                this.paacc = paacc;
                this.cacc = cacc;
            }

            /// <summary>
            /// Priority order is property, then layout, then actions, then declarations. Example:
            /// property ValueNone, layout absent, actions ValueSome(a) and declarations
            /// ValueSome(d) give a.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(Identifier keywordId, System.Collections.Immutable.ImmutableArray<Position> p)
            {
                // Starts from the property result, and each later source can only fill a
                // ValueNone, never replace a ValueSome.
                FSharpValueOption<NodePath> pacc_ = pacc.Result;
                if (placc != null)
                {
                    var pl = placc.Value;
                    var pacc__ = pl.Result;
                    // A present layout replaces the running result only when that result is still
                    // ValueNone.
                    pacc_ = pacc_.Tag == 1 ? pacc_ : pacc__;
                }
                if (paacc != null)
                {
                    var paa = paacc.Value;
                    var pacc__ = paa.Result;
                    // The actions result gets the same fill-only treatment, so it never overrides
                    // the property or layout.
                    pacc_ = pacc_.Tag == 1 ? pacc_ : pacc__;
                }
                var cacc_ = cacc.Result;
                // The declarations result is the last fallback and is returned even when it is
                // ValueNone.
                return pacc_.Tag == 1 ? pacc_ : cacc_;
            }
        }

        [Serializable]
        internal sealed partial class qf : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>>, FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, FSharpValueOption<NodePath>>, FSharpFunc<Identifier, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>>>
        {
            /// <summary>
            /// Extension-page counterpart of qd: it takes an extension layout and extension actions
            /// in place of layout and actions, and defers to qg for the final two arguments.
            /// </summary>
            internal qf() { }
            public override FSharpFunc<Identifier, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, FSharpValueOption<NodePath>>> Invoke(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelacc, FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
            {
                // Like qd, it builds a fresh closure per call that captures this node's
                // accumulators.
                return new qg(this, ctx, pacc, pelacc, peaacc, cacc);
            }
        }
    }
}
