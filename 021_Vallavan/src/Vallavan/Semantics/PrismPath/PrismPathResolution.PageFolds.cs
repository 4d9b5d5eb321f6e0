/*
 * Builds one function object for each kind of page syntax node (object references, page groups,
 * control areas, actions, action areas, views, analysis views and the page itself), and each one
 * turns a node's already folded children into an F# unit result. Every Invoke takes a NodePath
 * context first, followed by the node's own values and the folded accumulators of its children.
 * Some folds return null, which is how compiled F# code represents unit; others return the Result
 * of one child accumulator, so that child's value is carried upward. PageGroupFold and PageFold
 * are curried: they capture their first arguments and return another function that waits for the
 * rest. Apart from PageGroupActionsFold, these types have no fields, so each is shared through its
 * static Instance.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath
{
    [RequireQualifiedAccess, CompilationMapping(SourceConstructFlags.Module)]
    public static partial class PrismPathResolution
    {
        /// <summary>
        /// Folds a property that refers to an object. The context, identifier and object reference
        /// are not read, and the Result of the folded property accumulator is returned unchanged.
        /// Deriving from OptimizedClosures.FSharpFunc with four inputs lets F# callers apply all
        /// arguments in one Invoke call instead of one at a time.
        /// </summary>
        [Serializable]
        internal sealed class PropertyObjectReferenceFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<Property, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyObjectReferenceFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier pid, ObjectReference poref, Folded<Property, Unit> pacc)
            {
                return pacc.Result;
            }

            /// <summary>
            /// The class has no fields, so this single instance can serve every node. The internal
            /// constructor stops code outside the assembly from creating other instances.
            /// </summary>
            internal static readonly PropertyObjectReferenceFold Instance = new PropertyObjectReferenceFold();
        }
        /// <summary>
        /// Has the same signature and body as PropertyObjectReferenceFold, applied to a usage. The
        /// usage identifier and object reference are ignored, and the property accumulator's Result
        /// is passed through.
        /// </summary>
        [Serializable]
        internal sealed class UsageObjectReferenceFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<Property, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal UsageObjectReferenceFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier uid, ObjectReference cid, Folded<Property, Unit> pacc)
            {
                return pacc.Result;
            }

            internal static readonly UsageObjectReferenceFold Instance = new UsageObjectReferenceFold();
        }
        /// <summary>
        /// First step of a curried fold for a page group. The five arguments available up front are
        /// stored in a PageGroupActionsFold, and that closure is returned to be applied later to
        /// the folded actions. The result type FSharpFunc&lt;Folded&lt;PageAction, Unit&gt;,
        /// Unit&gt; is what makes the actions accumulator the final, separately applied argument.
        /// </summary>
        [Serializable]
        internal sealed class PageGroupFold : OptimizedClosures.FSharpFunc<NodePath, PageGroupKind, Identifier, Folded<Property, Unit>, Folded<PageControl, Unit>, FSharpFunc<Folded<PageAction, Unit>, Unit>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PageGroupFold()
            {
            }

            [System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<Folded<PageAction, Unit>, Unit> Invoke(NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, Unit> pacc, Folded<PageControl, Unit> pcacc)
            {
                // A new closure is allocated on every call because it holds arguments specific to
                // this node. For this reason PageGroupFold can be a shared singleton while the
                // closure it returns cannot.
                return new PageGroupActionsFold(this, ctx, kind, id, pacc, pcacc);
            }

            internal static readonly PageGroupFold Instance = new PageGroupFold();
        }
        /// <summary>
        /// Second step of the page group fold. Its public fields hold the values captured by
        /// PageGroupFold.Invoke. Invoke receives the actions accumulator and returns null as unit,
        /// and none of the captured fields or the accumulator affect the result.
        /// </summary>
        [Serializable]
        internal sealed class PageGroupActionsFold : FSharpFunc<Folded<PageAction, Unit>, Unit>
        {
            /// <summary>
            /// Refers back to the fold that created this closure. DebuggerBrowsable Never hides it
            /// from debugger variable windows.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public PageGroupFold parent;
            public NodePath ctx;
            public PageGroupKind kind;
            public Identifier id;
            public Folded<Property, Unit> pacc;
            public Folded<PageControl, Unit> pcacc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PageGroupActionsFold(PageGroupFold parent, NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, Unit> pacc, Folded<PageControl, Unit> pcacc)
            {
                this.parent = parent; this.ctx = ctx; this.kind = kind; this.id = id; this.pacc = pacc; this.pcacc = pcacc;
            }

            public override Unit Invoke(Folded<PageAction, Unit> paacc)
            {
                return null;
            }
        }
        /// <summary>
        /// Fold for an empty sequence of control areas. It receives only the context and returns
        /// null as unit.
        /// </summary>
        [Serializable]
        internal sealed class EmptyControlAreasFold : FSharpFunc<NodePath, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal EmptyControlAreasFold()
            {
            }

            public override Unit Invoke(NodePath ctx)
            {
                return null;
            }

            internal static readonly EmptyControlAreasFold Instance = new EmptyControlAreasFold();
        }
        /// <summary>
        /// Receives two folded control area accumulators and reads neither. It returns null, so
        /// combining any two control area results gives unit.
        /// </summary>
        [Serializable]
        internal sealed class ControlAreasFold : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, Unit>, Folded<PageControlArea, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ControlAreasFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<PageControlArea, Unit> pca1acc, Folded<PageControlArea, Unit> pca2acc)
            {
                return null;
            }

            internal static readonly ControlAreasFold Instance = new ControlAreasFold();
        }
        /// <summary>
        /// Fold for a single control area. It receives the area identifier, the folded controls,
        /// the folded properties and the source positions, reads none of them and returns null.
        /// Unlike the folds that return pacc.Result, it does not pass its children's results on.
        /// </summary>
        [Serializable]
        internal sealed class ControlAreaFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageControl, Unit>, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ControlAreaFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aid, Folded<PageControl, Unit> pcacc, Folded<Property, Unit> pacc, ImmutableArray<Position> _p)
            {
                return null;
            }

            internal static readonly ControlAreaFold Instance = new ControlAreaFold();
        }
        /// <summary>
        /// Fold for an empty sequence of actions. It receives only the context and returns null as
        /// unit.
        /// </summary>
        [Serializable]
        internal sealed class EmptyActionsFold : FSharpFunc<NodePath, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal EmptyActionsFold()
            {
            }

            public override Unit Invoke(NodePath ctx)
            {
                return null;
            }

            internal static readonly EmptyActionsFold Instance = new EmptyActionsFold();
        }
        /// <summary>
        /// Receives two folded action accumulators and returns null without reading either.
        /// </summary>
        [Serializable]
        internal sealed class ActionsFold : OptimizedClosures.FSharpFunc<NodePath, Folded<PageAction, Unit>, Folded<PageAction, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ActionsFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<PageAction, Unit> pa1cc, Folded<PageAction, Unit> pa2cc)
            {
                return null;
            }

            internal static readonly ActionsFold Instance = new ActionsFold();
        }
        /// <summary>
        /// Fold for an action. The action identifier is ignored, and the Result of the folded
        /// properties is the action's result.
        /// </summary>
        [Serializable]
        internal sealed class ActionFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ActionFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aid, Folded<Property, Unit> pacc)
            {
                return pacc.Result;
            }

            internal static readonly ActionFold Instance = new ActionFold();
        }
        /// <summary>
        /// Fold for a separator, which has an identifier but no child accumulators. It returns null
        /// as unit.
        /// </summary>
        [Serializable]
        internal sealed class SeparatorFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SeparatorFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aid)
            {
                return null;
            }

            internal static readonly SeparatorFold Instance = new SeparatorFold();
        }
        /// <summary>
        /// Fold for an action group. Both the folded properties and the folded nested actions are
        /// received, but neither is read, and null is returned.
        /// </summary>
        [Serializable]
        internal sealed class ActionGroupFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, Folded<PageAction, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ActionGroupFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aid, Folded<Property, Unit> pacc, Folded<PageAction, Unit> paacc)
            {
                return null;
            }

            internal static readonly ActionGroupFold Instance = new ActionGroupFold();
        }
        /// <summary>
        /// Fold for an action reference. It takes an accumulator of folded identifiers and one of
        /// folded properties, reads neither and returns null.
        /// </summary>
        [Serializable]
        internal sealed class ActionReferenceFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Identifier, Unit>, Folded<Property, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ActionReferenceFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aid, Folded<Identifier, Unit> ridacc, Folded<Property, Unit> pacc)
            {
                return null;
            }

            internal static readonly ActionReferenceFold Instance = new ActionReferenceFold();
        }
        /// <summary>
        /// Fold for a simple action. It ignores the identifier and returns the folded properties'
        /// Result. SimpleActionFold2 and SimpleActionFold3 below have the same signature and body,
        /// so all three give the same output for the same input.
        /// </summary>
        [Serializable]
        internal sealed class SimpleActionFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SimpleActionFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aid, Folded<Property, Unit> pacc)
            {
                return pacc.Result;
            }

            internal static readonly SimpleActionFold Instance = new SimpleActionFold();
        }
        /// <summary>
        /// Same signature and body as SimpleActionFold: the property accumulator's Result is
        /// returned and the identifier is ignored.
        /// </summary>
        [Serializable]
        internal sealed class SimpleActionFold2 : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SimpleActionFold2()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aid, Folded<Property, Unit> pacc)
            {
                return pacc.Result;
            }

            internal static readonly SimpleActionFold2 Instance = new SimpleActionFold2();
        }
        /// <summary>
        /// Same signature and body as SimpleActionFold and SimpleActionFold2, returning the
        /// property accumulator's Result.
        /// </summary>
        [Serializable]
        internal sealed class SimpleActionFold3 : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SimpleActionFold3()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aid, Folded<Property, Unit> pacc)
            {
                return pacc.Result;
            }

            internal static readonly SimpleActionFold3 Instance = new SimpleActionFold3();
        }
        /// <summary>
        /// Wraps a concrete page action. The positions are not read, and the Result of the folded
        /// concrete action is returned, so whatever the concrete action produced passes through
        /// this level unchanged.
        /// </summary>
        [Serializable]
        internal sealed class ConcreteActionFold : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcretePageAction, Unit>, ImmutableArray<Position>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ConcreteActionFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<ConcretePageAction, Unit> cpaacc, ImmutableArray<Position> p)
            {
                return cpaacc.Result;
            }

            internal static readonly ConcreteActionFold Instance = new ConcreteActionFold();
        }
        /// <summary>
        /// Fold for an empty sequence of action areas. It receives only the context and returns
        /// null as unit.
        /// </summary>
        [Serializable]
        internal sealed class EmptyActionAreasFold : FSharpFunc<NodePath, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal EmptyActionAreasFold()
            {
            }

            public override Unit Invoke(NodePath ctx)
            {
                return null;
            }

            internal static readonly EmptyActionAreasFold Instance = new EmptyActionAreasFold();
        }
        /// <summary>
        /// Receives two folded action area accumulators and returns null without reading either.
        /// </summary>
        [Serializable]
        internal sealed class ActionAreasFold : OptimizedClosures.FSharpFunc<NodePath, Folded<PageActionArea, Unit>, Folded<PageActionArea, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ActionAreasFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<PageActionArea, Unit> paa1cc, Folded<PageActionArea, Unit> paa2cc)
            {
                return null;
            }

            internal static readonly ActionAreasFold Instance = new ActionAreasFold();
        }
        /// <summary>
        /// Fold for a single action area. The identifier, folded actions, folded properties and
        /// positions are all received, none is read, and null is returned.
        /// </summary>
        [Serializable]
        internal sealed class ActionAreaFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageAction, Unit>, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ActionAreaFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier aaid, Folded<PageAction, Unit> paacc, Folded<Property, Unit> pacc, ImmutableArray<Position> _p)
            {
                return null;
            }

            internal static readonly ActionAreaFold Instance = new ActionAreaFold();
        }
        /// <summary>
        /// Fold for a page view, whose layout is an optional F# value. The method returns null as
        /// unit both when a layout accumulator is given and when it is not.
        /// </summary>
        [Serializable]
        internal sealed class PageViewFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, FSharpOption<Folded<PageExtensionLayout, Unit>>, ImmutableArray<Position>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PageViewFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier vid, Folded<Property, Unit> pacc, FSharpOption<Folded<PageExtensionLayout, Unit>> laccOpt, ImmutableArray<Position> p)
            {
                Folded<Property, Unit> fixError = pacc;
                Unit extensionVar = fixError.Result;
                // F# compiles None of an option type to null, so this test is true exactly when
                // the view carries a folded layout.
                bool matchVal = laccOpt is not null;
                if (matchVal)
                {
                    return null;
                }
                return null;
            }

            internal static readonly PageViewFold Instance = new PageViewFold();
        }
        /// <summary>
        /// Receives one folded view tuple (identifier, property, optional layout, positions) and a
        /// folded list of such tuples. It reads neither and returns null.
        /// </summary>
        [Serializable]
        internal sealed class PageViewsFold : OptimizedClosures.FSharpFunc<NodePath, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, Unit>, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PageViewsFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, Unit> pv1acc, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit> pv2acc)
            {
                return null;
            }

            internal static readonly PageViewsFold Instance = new PageViewsFold();
        }
        /// <summary>
        /// Fold for an analysis view. The identifier and positions are ignored, and the Result of
        /// the folded properties is returned.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewFold : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal AnalysisViewFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier vid, Folded<Property, Unit> pacc, ImmutableArray<Position> p)
            {
                return pacc.Result;
            }

            internal static readonly AnalysisViewFold Instance = new AnalysisViewFold();
        }
        /// <summary>
        /// Receives one folded analysis view and a folded list of analysis views. It returns null
        /// without reading either.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewsFold : OptimizedClosures.FSharpFunc<NodePath, Folded<AnalysisView, Unit>, Folded<FSharpList<AnalysisView>, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal AnalysisViewsFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<AnalysisView, Unit> av1acc, Folded<FSharpList<AnalysisView>, Unit> av2acc)
            {
                return null;
            }

            internal static readonly AnalysisViewsFold Instance = new AnalysisViewsFold();
        }
        /// <summary>
        /// Fold for a page's actions section. The positions are ignored, and the Result of the
        /// folded action areas is passed on.
        /// </summary>
        [Serializable]
        internal sealed class PageActionsFold : OptimizedClosures.FSharpFunc<NodePath, Folded<PageActionArea, Unit>, ImmutableArray<Position>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PageActionsFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<PageActionArea, Unit> paaacc, ImmutableArray<Position> p)
            {
                return paaacc.Result;
            }

            internal static readonly PageActionsFold Instance = new PageActionsFold();
        }
        /// <summary>
        /// Fold for a page's layout section. The positions are ignored, and the Result of the
        /// folded control areas is passed on.
        /// </summary>
        [Serializable]
        internal sealed class PageLayoutFold : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, Unit>, ImmutableArray<Position>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PageLayoutFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<PageControlArea, Unit> pcaacc, ImmutableArray<Position> p)
            {
                return pcaacc.Result;
            }

            internal static readonly PageLayoutFold Instance = new PageLayoutFold();
        }
        /// <summary>
        /// Takes the folded list of view tuples and returns that accumulator's Result, adding
        /// nothing at this level.
        /// </summary>
        [Serializable]
        internal sealed class PageViewListFold : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PageViewListFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit> pvlacc)
            {
                return pvlacc.Result;
            }

            internal static readonly PageViewListFold Instance = new PageViewListFold();
        }
        /// <summary>
        /// Takes the folded list of analysis views and returns that accumulator's Result, adding
        /// nothing at this level.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewListFold : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<AnalysisView>, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal AnalysisViewListFold()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<FSharpList<AnalysisView>, Unit> avlacc)
            {
                return avlacc.Result;
            }

            internal static readonly AnalysisViewListFold Instance = new AnalysisViewListFold();
        }
        [Serializable]
        internal sealed partial class PageFold : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, Unit>, FSharpOption<Folded<PageLayout, Unit>>, FSharpOption<Folded<PageActions, Unit>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, Unit>>>
        {
            /// <summary>
            /// Fold for a whole page. Its Invoke takes the context and the accumulators for the
            /// properties, the optional layout, the optional actions and the members.
            /// FuncConvert.FromFunc turns a two-argument lambda into a curried F# function, so the
            /// identifier and the positions are applied as two later, separate calls. The lambda
            /// reads neither of them, and the property, layout and actions accumulators are not
            /// read either.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal PageFold()
            {
            }

            /// <summary>A page: the fold waits for its name and positions, then passes on the members' result.</summary>
            public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, Unit>> Invoke(NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageLayout, Unit>> placc, FSharpOption<Folded<PageActions, Unit>> paacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc) =>
                FuncConvert.FromFunc<Identifier, ImmutableArray<Position>, Unit>((id, p) => cacc.Result);
        }
    }
}
