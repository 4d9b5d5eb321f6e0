/*
 * Collects colored spans during a fold over page actions, properties, extension layouts and
 * analysis views. Each span pairs a NodePath with optional variable declarations, a statement and
 * a position array. Each class is an F# closure whose Invoke gets the NodePath context and the
 * folded results of child nodes. It then either returns one child's Result unchanged or joins two
 * with Seq.append. All classes but ConstantNodeSequence2 are stateless and shared through
 * Instance, and identifiers and positions passed in are ignored, so spans come only from the
 * children.
 */
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;
using ColoredSpans = System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>;
using ColoredSpan = System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        /// <summary>
        /// Returns the property's folded spans for an identifier-labelled property. Deriving from
        /// the three-argument OptimizedClosures base lets the fold call Invoke with all arguments
        /// at once instead of applying them one at a time.
        /// </summary>
        internal sealed class PropertyBodyPicker : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Property, ColoredSpans>, ColoredSpans>
        {
            /// <summary>
            /// The class has no fields, so one instance serves every call.
            /// </summary>
            internal static readonly PropertyBodyPicker Instance = new PropertyBodyPicker();

            internal PropertyBodyPicker()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Identifier aid, Folder.Folded<Property, ColoredSpans> pacc)
            {
                return pacc.Result;
            }
        }

        /// <summary>
        /// Same behavior as PropertyBodyPicker: the context and identifier are dropped and only the
        /// property's spans are kept.
        /// </summary>
        internal sealed class PropertyBodySelector : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Property, ColoredSpans>, ColoredSpans>
        {
            internal static readonly PropertyBodySelector Instance = new PropertyBodySelector();

            internal PropertyBodySelector()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Identifier aid, Folder.Folded<Property, ColoredSpans> pacc)
            {
                return pacc.Result;
            }
        }

        /// <summary>
        /// Returns the concrete page action's folded spans; the trailing position array is not
        /// used.
        /// </summary>
        internal sealed class ConcretePageActionSelector : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<ConcretePageAction, ColoredSpans>, ImmutableArray<Position>, ColoredSpans>
        {
            internal static readonly ConcretePageActionSelector Instance = new ConcretePageActionSelector();

            internal ConcretePageActionSelector()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Folder.Folded<ConcretePageAction, ColoredSpans> cpaacc, ImmutableArray<Position> p)
            {
                return cpaacc.Result;
            }
        }

        /// <summary>
        /// Unlike the other closures, this one carries state: it yields the sequence captured at
        /// construction for any NodePath it is given.
        /// </summary>
        internal sealed class ConstantNodeSequence2 : FSharpFunc<NodePath, ColoredSpans>
        {
            /// <summary>
            /// Public and writable, so whatever sequence is stored here when Invoke runs is what
            /// the fold receives. It is handed out by reference, not copied.
            /// </summary>
            public ColoredSpans initial;

            internal ConstantNodeSequence2(ColoredSpans initial)
            {
                this.initial = initial;
            }

            public override ColoredSpans Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins the folded results of two page action areas.
        /// </summary>
        internal sealed class AppendSequences : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<PageActionArea, ColoredSpans>, Folder.Folded<PageActionArea, ColoredSpans>, ColoredSpans>
        {
            internal static readonly AppendSequences Instance = new AppendSequences();

            internal AppendSequences()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Folder.Folded<PageActionArea, ColoredSpans> paa1cc, Folder.Folded<PageActionArea, ColoredSpans> paa2cc)
            {
                // Seq.append is lazy, so nothing is enumerated here. The first area's spans come
                // out before the second's, keeping argument order.
                return SeqModule.Append<ColoredSpan>(paa1cc.Result, paa2cc.Result);
            }
        }

        /// <summary>
        /// Joins a page action's spans with those of its property for an identifier-labelled node.
        /// </summary>
        internal sealed class AppendPageActionsWithProperty : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<PageAction, ColoredSpans>, Folder.Folded<Property, ColoredSpans>, ImmutableArray<Position>, ColoredSpans>
        {
            internal static readonly AppendPageActionsWithProperty Instance = new AppendPageActionsWithProperty();

            internal AppendPageActionsWithProperty()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Identifier aaid, Folder.Folded<PageAction, ColoredSpans> paacc, Folder.Folded<Property, ColoredSpans> pacc, ImmutableArray<Position> _p)
            {
                // Page action spans come first, then property spans; the identifier and positions
                // play no part.
                return SeqModule.Append<ColoredSpan>(paacc.Result, pacc.Result);
            }
        }

        /// <summary>
        /// Combines a variable's property spans with the spans of an optional page extension
        /// layout.
        /// </summary>
        internal sealed class AppendOptionalLayout2 : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Property, ColoredSpans>, FSharpOption<Folder.Folded<PageExtensionLayout, ColoredSpans>>, ImmutableArray<Position>, ColoredSpans>
        {
            internal static readonly AppendOptionalLayout2 Instance = new AppendOptionalLayout2();

            internal AppendOptionalLayout2()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Identifier vid, Folder.Folded<Property, ColoredSpans> pacc, FSharpOption<Folder.Folded<PageExtensionLayout, ColoredSpans>> laccOpt, ImmutableArray<Position> p)
            {
                ColoredSpans propertySpans = pacc.Result;
                // F# represents None as null, so a null option means there is no layout and only
                // the property spans are returned.
                if (laccOpt == null)
                {
                    return propertySpans;
                }
                // Example: a property folding to 2 spans and a layout folding to 3 gives a lazy
                // sequence of 5, with the property's spans first.
                return SeqModule.Append<ColoredSpan>(propertySpans, laccOpt.Value.Result);
            }
        }

        /// <summary>
        /// The first argument is the fold of one identifier, property, layout and positions tuple,
        /// and the second is the fold of a list of such tuples. This is the head-and-tail step of a
        /// list fold.
        /// </summary>
        internal sealed class AppendPropertyLists : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<System.Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, ColoredSpans>, Folder.Folded<FSharpList<System.Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, ColoredSpans>, ColoredSpans>
        {
            internal static readonly AppendPropertyLists Instance = new AppendPropertyLists();

            internal AppendPropertyLists()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Folder.Folded<System.Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, ColoredSpans> pv1acc, Folder.Folded<FSharpList<System.Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, ColoredSpans> pv2acc)
            {
                // Appending head before tail keeps the spans in list order; an empty tail leaves
                // just the head's spans.
                return SeqModule.Append<ColoredSpan>(pv1acc.Result, pv2acc.Result);
            }
        }

        /// <summary>
        /// Returns the variable's property spans, ignoring the identifier and position array.
        /// </summary>
        internal sealed class VariableBodySelector : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Property, ColoredSpans>, ImmutableArray<Position>, ColoredSpans>
        {
            internal static readonly VariableBodySelector Instance = new VariableBodySelector();

            internal VariableBodySelector()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Identifier vid, Folder.Folded<Property, ColoredSpans> pacc, ImmutableArray<Position> p)
            {
                return pacc.Result;
            }
        }

        /// <summary>
        /// List step for analysis views: one view's spans followed by the folded spans of the
        /// remaining views.
        /// </summary>
        internal sealed class AppendAnalysisViews2 : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<AnalysisView, ColoredSpans>, Folder.Folded<FSharpList<AnalysisView>, ColoredSpans>, ColoredSpans>
        {
            internal static readonly AppendAnalysisViews2 Instance = new AppendAnalysisViews2();

            internal AppendAnalysisViews2()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Folder.Folded<AnalysisView, ColoredSpans> av1acc, Folder.Folded<FSharpList<AnalysisView>, ColoredSpans> av2acc)
            {
                // Head spans come first, so the output follows the view list's order.
                return SeqModule.Append<ColoredSpan>(av1acc.Result, av2acc.Result);
            }
        }

        /// <summary>
        /// Returns the page action area's folded spans; the trailing position array is ignored.
        /// </summary>
        internal sealed class PageActionAreaSelector : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<PageActionArea, ColoredSpans>, ImmutableArray<Position>, ColoredSpans>
        {
            internal static readonly PageActionAreaSelector Instance = new PageActionAreaSelector();

            internal PageActionAreaSelector()
            {
            }

            public override ColoredSpans Invoke(NodePath ctx, Folder.Folded<PageActionArea, ColoredSpans> paaacc, ImmutableArray<Position> p)
            {
                return paaacc.Result;
            }
        }
    }
}
