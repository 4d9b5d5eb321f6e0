/*
 * Closures that turn folds over page extensions and reports into a single node path, where each
 * fold exposes a Result. The selectors read those results in a fixed order and keep the first that
 * is Some, so an earlier part always beats a later one. F# optimized closures take at most five
 * arguments, so each combiner with more is split in two. A shared builder instance captures the
 * first five arguments and returns a selector that takes the rest and does the choosing. The
 * remaining closures ignore their context, id, name, reference and positions, and hand back their
 * body fold's result unchanged.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
    internal sealed partial class ExtensionPathResolver : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal ExtensionObjectPathFunc scope;
        internal NodePath ctx;
        internal int id;
        internal string name;
        internal ObjectReference oref;
        /// <summary>
        /// Fold over a page extension's property, its four optional sections and a four-part tuple
        /// of variable declarations, procedure, event and positions. The same tuple serves as the
        /// code part in RenderingPathSelector. Its Result is the only captured value that Invoke
        /// returns.
        /// </summary>
        internal Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> pebacc;

        [DebuggerNonUserCode]
        internal ExtensionPathResolver(ExtensionObjectPathFunc scope, NodePath ctx, int id, string name, ObjectReference oref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> pebacc)
        {
            this.scope = scope;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.oref = oref;
            this.pebacc = pebacc;
        }

        /// <summary>
        /// The positions argument does not affect the outcome: whatever the extension fold
        /// produced, including ValueNone, is returned as it stands.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p)
        {
            return pebacc.Result;
        }
    }

    /// <summary>
    /// First half of the six-argument extension combiner. It takes context, property fold, layout,
    /// actions and views, and returns a FallbackPathSelector that waits for the analysis-views
    /// fold.
    /// </summary>
    [Serializable]
    internal sealed class ExtensionChainBuilder : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>>, FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>>, FSharpOption<Folded<PageExtensionViews, FSharpValueOption<NodePath>>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, FSharpValueOption<NodePath>>>, FSharpValueOption<NodePath>>>
    {
        /// <summary>
        /// Stateless shared instance; all per-call data lives in the FallbackPathSelector each
        /// Invoke creates.
        /// </summary>
        internal static readonly ExtensionChainBuilder Instance = new ExtensionChainBuilder();

        [DebuggerNonUserCode]
        internal ExtensionChainBuilder()
        {
        }

        /// <summary>
        /// A fresh selector is built on every call, so captured folds are never shared between two
        /// combinations.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, FSharpValueOption<NodePath>>>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, FSharpValueOption<NodePath>>> pvaccOpt)
        {
            return new FallbackPathSelector(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
        }
    }

    /// <summary>
    /// Second half of the extension combiner: holds the five captured arguments and picks a path
    /// once the analysis-views fold arrives.
    /// </summary>
    [Serializable]
    internal sealed class FallbackPathSelector : FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, FSharpValueOption<NodePath>>>, FSharpValueOption<NodePath>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ExtensionChainBuilder owner;

        public NodePath ctx;

        public Folded<Property, FSharpValueOption<NodePath>> pacc;

        public FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelaccOpt;

        public FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaaccOpt;

        public FSharpOption<Folded<PageExtensionViews, FSharpValueOption<NodePath>>> pvaccOpt;

        [DebuggerNonUserCode]
        internal FallbackPathSelector(ExtensionChainBuilder owner, NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, FSharpValueOption<NodePath>>> pvaccOpt)
        {
            this.owner = owner;
            this.ctx = ctx;
            this.pacc = pacc;
            this.pelaccOpt = pelaccOpt;
            this.peaaccOpt = peaaccOpt;
            this.pvaccOpt = pvaccOpt;
        }

        public override FSharpValueOption<NodePath> Invoke(FSharpOption<Folded<PageExtensionAnalysisViews, FSharpValueOption<NodePath>>> avsaccOpt)
        {
            // The property fold is mandatory and read first, so a path found in properties takes
            // precedence over every optional section.
            FSharpValueOption<NodePath> result = pacc.Result;

            // Optional folds are F# options, whose None is represented as null, so this check
            // skips a section the extension does not have.
            if (pelaccOpt != null)
            {
                // The section's Result is read whenever the section is present, even after a path
                // has already been chosen. Only the assignment depends on result still being
                // ValueNone.
                FSharpValueOption<NodePath> layoutResult = pelaccOpt.Value.Result;
                if (!result.IsSome)
                {
                    result = layoutResult;
                }
            }

            if (peaaccOpt != null)
            {
                FSharpValueOption<NodePath> actionsResult = peaaccOpt.Value.Result;
                if (!result.IsSome)
                {
                    result = actionsResult;
                }
            }

            // Example: property ValueNone, layout absent, actions Some(a), views Some(v). Result
            // is still ValueNone after the layout check and becomes Some(a) at actions. Views
            // cannot replace it, so Some(a) is returned.
            if (pvaccOpt != null)
            {
                FSharpValueOption<NodePath> viewsResult = pvaccOpt.Value.Result;
                if (!result.IsSome)
                {
                    result = viewsResult;
                }
            }

            if (avsaccOpt != null)
            {
                FSharpValueOption<NodePath> analysisViewsResult = avsaccOpt.Value.Result;
                if (!result.IsSome)
                {
                    result = analysisViewsResult;
                }
            }

            // ValueNone only when the property fold and every present section all yielded
            // ValueNone.
            return result;
        }
    }

    /// <summary>
    /// Five-argument closure whose answer depends only on the combined body fold. Its tuple has the
    /// property and four optional extension sections but no code part.
    /// </summary>
    [Serializable]
    internal sealed class ObjectPathSelector : OptimizedClosures.FSharpFunc<NodePath, string, ObjectReference, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        /// <summary>
        /// Stateless shared instance, reused for every call.
        /// </summary>
        internal static readonly ObjectPathSelector Instance = new ObjectPathSelector();

        [DebuggerNonUserCode]
        internal ObjectPathSelector()
        {
        }

        /// <summary>
        /// Context, name, reference and positions are accepted to fit the closure's signature, but
        /// the body fold's result alone is returned.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, string name, ObjectReference @ref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, FSharpValueOption<NodePath>> cbacc, ImmutableArray<Position> p)
        {
            return cbacc.Result;
        }
    }

    /// <summary>
    /// First half of the seven-argument report combiner. It captures context, property, data set,
    /// request page and rendering folds, and returns a RenderingPathSelector that takes labels and
    /// code.
    /// </summary>
    [Serializable]
    internal sealed class RenderingChainBuilder : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folded<DataSet, FSharpValueOption<NodePath>>>, FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, FSharpValueOption<NodePath>>>, FSharpOption<Folded<Rendering, FSharpValueOption<NodePath>>>, FSharpFunc<FSharpOption<Folded<Labels, FSharpValueOption<NodePath>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>>>
    {
        /// <summary>
        /// Stateless shared instance; per-call data lives in the RenderingPathSelector it creates.
        /// </summary>
        internal static readonly RenderingChainBuilder Instance = new RenderingChainBuilder();

        [DebuggerNonUserCode]
        internal RenderingChainBuilder()
        {
        }

        /// <summary>
        /// The returned selector is a two-argument optimized closure, so labels and code can be
        /// supplied together in one call.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpFunc<FSharpOption<Folded<Labels, FSharpValueOption<NodePath>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>> Invoke(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<DataSet, FSharpValueOption<NodePath>>> dsacc, FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, FSharpValueOption<NodePath>>> rpacc, FSharpOption<Folded<Rendering, FSharpValueOption<NodePath>>> reacc)
        {
            return new RenderingPathSelector(this, ctx, pacc, dsacc, rpacc, reacc);
        }
    }

    /// <summary>
    /// Second half of the report combiner: chooses the first found path among the captured folds,
    /// then labels, then code.
    /// </summary>
    [Serializable]
    internal sealed class RenderingPathSelector : OptimizedClosures.FSharpFunc<FSharpOption<Folded<Labels, FSharpValueOption<NodePath>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RenderingChainBuilder owner;

        public NodePath ctx;

        public Folded<Property, FSharpValueOption<NodePath>> pacc;

        public FSharpOption<Folded<DataSet, FSharpValueOption<NodePath>>> dsacc;

        /// <summary>
        /// Optional fold over a nested tuple with its own property, layout, actions, code,
        /// identifier and positions. Only its combined Result is consulted here.
        /// </summary>
        public FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, FSharpValueOption<NodePath>>> rpacc;

        public FSharpOption<Folded<Rendering, FSharpValueOption<NodePath>>> reacc;

        [DebuggerNonUserCode]
        internal RenderingPathSelector(RenderingChainBuilder owner, NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<DataSet, FSharpValueOption<NodePath>>> dsacc, FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, FSharpValueOption<NodePath>>> rpacc, FSharpOption<Folded<Rendering, FSharpValueOption<NodePath>>> reacc)
        {
            this.owner = owner;
            this.ctx = ctx;
            this.pacc = pacc;
            this.dsacc = dsacc;
            this.rpacc = rpacc;
            this.reacc = reacc;
        }

        public override FSharpValueOption<NodePath> Invoke(FSharpOption<Folded<Labels, FSharpValueOption<NodePath>>> lsacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
        {
            // Precedence runs property, data set, request page, rendering, labels, then code; the
            // property seed means a property path always wins.
            FSharpValueOption<NodePath> result = pacc.Result;

            // A null option means the report has no data set, so that step is skipped and result
            // is left unchanged.
            if (dsacc != null)
            {
                FSharpValueOption<NodePath> dataSetResult = dsacc.Value.Result;
                if (!result.IsSome)
                {
                    result = dataSetResult;
                }
            }

            if (rpacc != null)
            {
                // As with the other sections, the Result is read even when result is already Some,
                // but it is only used if nothing was found before it.
                FSharpValueOption<NodePath> requestPageResult = rpacc.Value.Result;
                if (!result.IsSome)
                {
                    result = requestPageResult;
                }
            }

            if (reacc != null)
            {
                FSharpValueOption<NodePath> renderingResult = reacc.Value.Result;
                if (!result.IsSome)
                {
                    result = renderingResult;
                }
            }

            // Labels arrive with the code fold in this Invoke rather than being captured, yet they
            // still rank ahead of code.
            if (lsacc != null)
            {
                FSharpValueOption<NodePath> labelsResult = lsacc.Value.Result;
                if (!result.IsSome)
                {
                    result = labelsResult;
                }
            }

            // Code is not optional, so its fold needs no null check and acts as the final
            // fallback, returned even when it is ValueNone. Example: if the first five results are
            // ValueNone and code yields Some(c), Some(c) is returned. If the data set had yielded
            // Some(d), d would win even though c was read.
            FSharpValueOption<NodePath> codeResult = cacc.Result;
            return result.IsSome ? result : codeResult;
        }
    }

    [Serializable]
    internal sealed partial class IndexedPathFunction : OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        /// <summary>
        /// No captured state, so the parameterless constructor has nothing to set, and any instance
        /// behaves the same.
        /// </summary>
        [DebuggerNonUserCode]
        internal IndexedPathFunction()
        {
        }

        /// <summary>The report's id, name and positions add nothing: the path found in its body.</summary>
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, int id, string name, Folded<Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> bacc, ImmutableArray<Position> p) => bacc.Result;
    }
}
