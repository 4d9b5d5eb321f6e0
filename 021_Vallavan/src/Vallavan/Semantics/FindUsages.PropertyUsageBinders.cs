/*
 * Supplies the function objects that a usage-finding fold calls at property-related and
 * page-related syntax nodes. Each one takes a NodePath and the accumulators already built for the
 * node's children. Each returns either null, the runtime form of F#'s unit value, or the Result of
 * one child accumulator, so these nodes add nothing of their own to the fold's outcome. Where a
 * function's result is itself a function, the binder saves its first group of arguments in a
 * continuation object, and that object's Invoke receives the remaining ones. The stateless types
 * are shared through a static Instance field.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using Vallavan.Syntax;
using static Vallavan.Folder.Common;

namespace Vallavan.Semantics
{
    public static partial class FindUsages
    {
        internal sealed partial class PropertyUsageInvoker : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, Folded<DotNetTypeDeclaration, Unit>, ImmutableArray<Position>, Unit>
        {
            /// <summary>
            /// One shared instance is enough because the class has no fields and its result does
            /// not depend on any call.
            /// </summary>
            internal static readonly PropertyUsageInvoker Instance = new PropertyUsageInvoker();

            /// <summary>
            /// All five arguments are ignored, including the property and type accumulators and the
            /// positions, and null (unit) is returned.
            /// </summary>
            public override Unit Invoke(NodePath ctx, Identifier id, Folded<Property, Unit> pacc, Folded<DotNetTypeDeclaration, Unit> tacc, ImmutableArray<Position> p) => null;
        }

        /// <summary>
        /// Maps any NodePath to unit, so a node folded with this function contributes nothing
        /// beyond unit.
        /// </summary>
        [Serializable]
        internal sealed class NullUnitFolder : FSharpFunc<NodePath, Unit>
        {
            internal NullUnitFolder()
            {
            }

            public override Unit Invoke(NodePath ctx)
            {
                // In F#, unit is represented as null at runtime, so returning null is the unit
                // result the FSharpFunc signature requires.
                return null;
            }

            internal static readonly NullUnitFolder Instance = new NullUnitFolder();
        }

        /// <summary>
        /// Merges two type-declaration accumulators by discarding both, because each carries only a
        /// Unit result and there is nothing to combine.
        /// </summary>
        [Serializable]
        internal sealed class TypeAccumulatorMerge : OptimizedClosures.FSharpFunc<NodePath, Folded<DotNetTypeDeclaration, Unit>, Folded<DotNetTypeDeclaration, Unit>, Unit>
        {
            internal TypeAccumulatorMerge()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<DotNetTypeDeclaration, Unit> t1acc, Folded<DotNetTypeDeclaration, Unit> t2acc)
            {
                // Neither t1acc nor t2acc is read, so the result stays unit whatever order the two
                // are passed in.
                return null;
            }

            internal static readonly TypeAccumulatorMerge Instance = new TypeAccumulatorMerge();
        }

        /// <summary>
        /// This is a curried function. The first call takes the context, identifier, expression,
        /// optional alias and property accumulator, and returns a function that still waits for the
        /// positions.
        /// </summary>
        [Serializable]
        internal sealed class PropertyUsageBinder : OptimizedClosures.FSharpFunc<NodePath, Identifier, Expression, FSharpOption<Identifier>, Folded<Property, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
        {
            internal PropertyUsageBinder()
            {
            }

            public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, Identifier id, Expression exp, FSharpOption<Identifier> alias, Folded<Property, Unit> pacc)
            {
                // Each call allocates a fresh continuation holding these five arguments, so two
                // partial applications never share captured state. The binder passes itself as the
                // first argument.
                return new PropertyUsageContinuation(this, ctx, id, exp, alias, pacc);
            }

            internal static readonly PropertyUsageBinder Instance = new PropertyUsageBinder();
        }

        /// <summary>
        /// Holds the arguments of the first stage of PropertyUsageBinder until the positions
        /// argument arrives.
        /// </summary>
        [Serializable]
        internal sealed class PropertyUsageContinuation : FSharpFunc<ImmutableArray<Position>, Unit>
        {
            /// <summary>
            /// Refers back to the binder that created this continuation. Invoke does not read it.
            /// </summary>
            public PropertyUsageBinder Binder;
            public NodePath ctx;
            public Identifier id;
            public Expression exp;
            /// <summary>
            /// An FSharpOption, so no alias is F#'s None rather than an empty identifier.
            /// </summary>
            public FSharpOption<Identifier> alias;
            public Folded<Property, Unit> pacc;

            internal PropertyUsageContinuation(PropertyUsageBinder binder, NodePath ctx, Identifier id, Expression exp, FSharpOption<Identifier> alias, Folded<Property, Unit> pacc)
            {
                Binder = binder;
                this.ctx = ctx;
                this.id = id;
                this.exp = exp;
                this.alias = alias;
                this.pacc = pacc;
            }

            /// <summary>
            /// Finishes the curried call begun in PropertyUsageBinder.Invoke once the positions are
            /// supplied.
            /// </summary>
            public override Unit Invoke(ImmutableArray<Position> p)
            {
                // The outcome is exactly the property accumulator's Result. For example, with p
                // holding three positions or none, the return value is the same pacc.Result.
                return pacc.Result;
            }
        }

        /// <summary>
        /// Accepts a property accumulator and an accumulator over a tuple of variable declaration
        /// lists, a procedure, an event and positions, then drops both.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureAccumulatorIgnore : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, Unit>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>
        {
            internal ProcedureAccumulatorIgnore()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<Property, Unit> pacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
            {
                // Neither pacc nor cacc is read, so nothing from the procedure, event or variables
                // reaches the caller.
                return null;
            }

            internal static readonly ProcedureAccumulatorIgnore Instance = new ProcedureAccumulatorIgnore();
        }

        /// <summary>
        /// The first stage takes an integer id, a name, the list of interface references and an
        /// accumulator pairing a property with the procedure tuple. The returned function takes the
        /// positions.
        /// </summary>
        [Serializable]
        internal sealed class InterfaceUsageBinder : OptimizedClosures.FSharpFunc<NodePath, int, string, FSharpList<ObjectReference>, Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
        {
            internal InterfaceUsageBinder()
            {
            }

            public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, int id, string name, FSharpList<ObjectReference> interfaces, Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> cbacc)
            {
                // As with PropertyUsageBinder, a new continuation captures every first-stage
                // argument, along with this binder.
                return new InterfaceUsageContinuation(this, ctx, id, name, interfaces, cbacc);
            }

            internal static readonly InterfaceUsageBinder Instance = new InterfaceUsageBinder();
        }

        /// <summary>
        /// Keeps the interface-node arguments between the two stages of InterfaceUsageBinder.
        /// </summary>
        [Serializable]
        internal sealed class InterfaceUsageContinuation : FSharpFunc<ImmutableArray<Position>, Unit>
        {
            public InterfaceUsageBinder Binder;
            public NodePath ctx;
            public int id;
            public string name;
            public FSharpList<ObjectReference> interfaces;
            public Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> cbacc;

            internal InterfaceUsageContinuation(InterfaceUsageBinder binder, NodePath ctx, int id, string name, FSharpList<ObjectReference> interfaces, Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> cbacc)
            {
                Binder = binder;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.interfaces = interfaces;
                this.cbacc = cbacc;
            }

            /// <summary>
            /// Completes the interface-node fold once positions are supplied. The positions
            /// argument is not read.
            /// </summary>
            public override Unit Invoke(ImmutableArray<Position> p)
            {
                // Passes on the combined accumulator's Result unchanged, so the interface node's
                // outcome is whatever its property-and-procedure child produced.
                return cbacc.Result;
            }
        }

        /// <summary>
        /// Joins a property accumulator with a procedure-declaration accumulator by discarding both
        /// and yielding unit.
        /// </summary>
        [Serializable]
        internal sealed class PropertyProcedureMerge : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, Unit>, Folded<ProcedureDeclaration, Unit>, Unit>
        {
            internal PropertyProcedureMerge()
            {
            }

            public override Unit Invoke(NodePath ctx, Folded<Property, Unit> pacc, Folded<ProcedureDeclaration, Unit> pdacc)
            {
                return null;
            }

            internal static readonly PropertyProcedureMerge Instance = new PropertyProcedureMerge();
        }

        /// <summary>
        /// Folds a node that has an extends name, a list of object references, an accumulator
        /// pairing a property with a procedure, and positions.
        /// </summary>
        [Serializable]
        internal sealed class ExtendsNameFolder : OptimizedClosures.FSharpFunc<NodePath, string, FSharpList<ObjectReference>, Folded<Tuple<Property, ProcedureDeclaration>, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExtendsNameFolder()
            {
            }

            public override Unit Invoke(NodePath ctx, string extends, FSharpList<ObjectReference> name, Folded<Tuple<Property, ProcedureDeclaration>, Unit> ibacc, ImmutableArray<Position> p)
            {
                // Only ibacc is used. The extends string, the reference list and the positions do
                // not change the result.
                return ibacc.Result;
            }

            internal static readonly ExtendsNameFolder Instance = new ExtendsNameFolder();
        }

        /// <summary>
        /// A three-stage curried function. The first stage takes the context, the property
        /// accumulator and optional layout, actions and views accumulators. The next takes the
        /// optional analysis views, and the last takes the code accumulator.
        /// </summary>
        [Serializable]
        internal sealed class PageViewsBinder : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, Unit>, FSharpOption<Folded<PageLayout, Unit>>, FSharpOption<Folded<PageActions, Unit>>, FSharpOption<Folded<PageViews, Unit>>, FSharpFunc<FSharpOption<Folded<AnalysisViews, Unit>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>>>
        {
            internal PageViewsBinder()
            {
            }

            public override FSharpFunc<FSharpOption<Folded<AnalysisViews, Unit>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>> Invoke(NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageLayout, Unit>> placc, FSharpOption<Folded<PageActions, Unit>> paacc, FSharpOption<Folded<PageViews, Unit>> pvacc)
            {
                // The three optional page sections are captured as given. An absent section stays
                // None and is not replaced by a default.
                return new PageViewsContinuation(this, ctx, pacc, placc, paacc, pvacc);
            }

            internal static readonly PageViewsBinder Instance = new PageViewsBinder();
        }

        /// <summary>
        /// Receives the last two stages of PageViewsBinder together through a two-argument Invoke,
        /// because it derives from the optimized two-argument closure type.
        /// </summary>
        [Serializable]
        internal sealed class PageViewsContinuation : OptimizedClosures.FSharpFunc<FSharpOption<Folded<AnalysisViews, Unit>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>
        {
            public PageViewsBinder Binder;
            public NodePath ctx;
            public Folded<Property, Unit> pacc;
            public FSharpOption<Folded<PageLayout, Unit>> placc;
            public FSharpOption<Folded<PageActions, Unit>> paacc;
            public FSharpOption<Folded<PageViews, Unit>> pvacc;

            internal PageViewsContinuation(PageViewsBinder binder, NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageLayout, Unit>> placc, FSharpOption<Folded<PageActions, Unit>> paacc, FSharpOption<Folded<PageViews, Unit>> pvacc)
            {
                Binder = binder;
                this.ctx = ctx;
                this.pacc = pacc;
                this.placc = placc;
                this.paacc = paacc;
                this.pvacc = pvacc;
            }

            /// <summary>
            /// Returns unit whatever avacc and cacc hold, so none of the captured page sections
            /// affect the result.
            /// </summary>
            public override Unit Invoke(FSharpOption<Folded<AnalysisViews, Unit>> avacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
            {
                return null;
            }
        }

        /// <summary>
        /// Selects the result for a page block from its id, name, positions and a six-part
        /// accumulator covering the property, optional layout, actions, views and analysis views,
        /// and the code tuple.
        /// </summary>
        [Serializable]
        internal sealed class PageBlockResultSelector : OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit>, ImmutableArray<Position>, Unit>
        {
            internal PageBlockResultSelector()
            {
            }

            public override Unit Invoke(NodePath ctx, int id, string name, Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> pbacc, ImmutableArray<Position> p)
            {
                // Only pbacc's Result is returned, so the id, name and positions do not affect the
                // outcome.
                return pbacc.Result;
            }

            internal static readonly PageBlockResultSelector Instance = new PageBlockResultSelector();
        }

        /// <summary>
        /// Follows the same three-stage shape as PageViewsBinder, using the page-extension versions
        /// of the layout, actions, views and analysis views.
        /// </summary>
        [Serializable]
        internal sealed class PageExtensionViewsBinder : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, Unit>, FSharpOption<Folded<PageExtensionLayout, Unit>>, FSharpOption<Folded<PageExtensionActions, Unit>>, FSharpOption<Folded<PageExtensionViews, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>>>
        {
            internal PageExtensionViewsBinder()
            {
            }

            public override FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>> Invoke(NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageExtensionLayout, Unit>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, Unit>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, Unit>> pvaccOpt)
            {
                // The Opt-suffixed arguments are FSharpOption values, captured as received by the
                // new continuation.
                return new PageExtensionViewsContinuation(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
            }

            internal static readonly PageExtensionViewsBinder Instance = new PageExtensionViewsBinder();
        }

        /// <summary>
        /// Keeps the page-extension arguments until the analysis views and code accumulator arrive
        /// together in one Invoke.
        /// </summary>
        [Serializable]
        internal sealed class PageExtensionViewsContinuation : OptimizedClosures.FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>
        {
            public PageExtensionViewsBinder Binder;
            public NodePath ctx;
            public Folded<Property, Unit> pacc;
            public FSharpOption<Folded<PageExtensionLayout, Unit>> pelaccOpt;
            public FSharpOption<Folded<PageExtensionActions, Unit>> peaaccOpt;
            public FSharpOption<Folded<PageExtensionViews, Unit>> pvaccOpt;

            internal PageExtensionViewsContinuation(PageExtensionViewsBinder binder, NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageExtensionLayout, Unit>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, Unit>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, Unit>> pvaccOpt)
            {
                Binder = binder;
                this.ctx = ctx;
                this.pacc = pacc;
                this.pelaccOpt = pelaccOpt;
                this.peaaccOpt = peaaccOpt;
                this.pvaccOpt = pvaccOpt;
            }

            public override Unit Invoke(FSharpOption<Folded<PageExtensionAnalysisViews, Unit>> peavaccOpt, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
            {
                // Returns unit without reading peavaccOpt, cacc or any captured field.
                return null;
            }
        }
    }
}
