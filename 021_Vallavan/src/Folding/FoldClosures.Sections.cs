/*
 * Holds two closures used while folding syntax into positional nodes: one that completes a page
 * extension once its last sections are ready, and one that lazily builds a procedure's node.
 * PageExtensionSectionAppender is created with the properties and the optional layout, actions and
 * views accumulators. It is then invoked with the analysis-views and code accumulators, so the
 * earlier sections must be supplied first. ProcedureNodesGenerator captures its accumulators and
 * positions and produces nothing until it is invoked with unit.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using AS = Vallavan.Syntax;
using FD = Vallavan.Folder;

namespace Folding
{
    using Nodes = IEnumerable<PositionalNode>;
    using CodeSection = Tuple<FSharpList<AS.VariableDeclarations>, AS.ProcedureDeclaration, AS.EventDeclaration, ImmutableArray<AS.Position>>;

    internal static partial class FoldClosures
    {
        /// <summary>
        /// Second stage of the page extension fold: holds the folded sections until the analysis
        /// views and the code arrive, then joins them (see SemanticsModule.FoldLayoutActionAndOrViewsAccPvacc).
        /// </summary>
        [Serializable]
        internal sealed class PageExtensionSectionAppender : OptimizedClosures.FSharpFunc<FSharpOption<FD.Folded<AS.PageExtensionAnalysisViews, Nodes>>, FD.Folded<CodeSection, Nodes>, Nodes>
        {
            public PageExtensionCombiner Owner;
            public NodePath ctx;
            public FD.Folded<AS.Property, Nodes> pacc;
            /// <summary>
            /// Each optional section is null when absent, because F# represents None as null;
            /// Invoke tests for this before reading Value.
            /// </summary>
            public FSharpOption<FD.Folded<AS.PageExtensionLayout, Nodes>> pelaccOpt;
            public FSharpOption<FD.Folded<AS.PageExtensionActions, Nodes>> peaaccOpt;
            public FSharpOption<FD.Folded<AS.PageExtensionViews, Nodes>> pvaccOpt;

            internal PageExtensionSectionAppender(PageExtensionCombiner owner, NodePath ctx, FD.Folded<AS.Property, Nodes> pacc, FSharpOption<FD.Folded<AS.PageExtensionLayout, Nodes>> pelaccOpt, FSharpOption<FD.Folded<AS.PageExtensionActions, Nodes>> peaaccOpt, FSharpOption<FD.Folded<AS.PageExtensionViews, Nodes>> pvaccOpt)
            {
                Owner = owner;
                this.ctx = ctx;
                this.pacc = pacc;
                this.pelaccOpt = pelaccOpt;
                this.peaaccOpt = peaaccOpt;
                this.pvaccOpt = pvaccOpt;
            }

            /// <summary>Properties, layout, actions, views, analysis views, then the code; absent sections add nothing.</summary>
            public override Nodes Invoke(FSharpOption<FD.Folded<AS.PageExtensionAnalysisViews, Nodes>> avaccOpt, FD.Folded<CodeSection, Nodes> cacc)
            {
                // Properties are not optional, so they always lead the result.
                Nodes nodes = pacc.Result;
                // Present sections are appended lazily in turn. Properties [p], no layout, actions
                // [a], no views, analysis views [v] and code [c] give p, a, v, c.
                if (pelaccOpt != null) nodes = SeqModule.Append(nodes, pelaccOpt.Value.Result);
                if (peaaccOpt != null) nodes = SeqModule.Append(nodes, peaaccOpt.Value.Result);
                if (pvaccOpt != null) nodes = SeqModule.Append(nodes, pvaccOpt.Value.Result);
                if (avaccOpt != null) nodes = SeqModule.Append(nodes, avaccOpt.Value.Result);
                // Code nodes close the sequence whether or not any optional section was present.
                return SeqModule.Append(nodes, cacc.Result);
            }
        }

        /// <summary>
        /// The delayed body of a procedure's node: one node at the procedure's path spanning its
        /// positions, holding the annotation, parameter and return type nodes in source order.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureNodesGenerator : FSharpFunc<Unit, Nodes>
        {
            /// <summary>
            /// The path at which SpanningNodes places the procedure's node.
            /// </summary>
            public NodePath ctx;
            public FD.Folded<FSharpList<AS.Annotation>, Nodes> annos;
            public AS.ProcedureScope ps;
            public FD.Folded<AS.ParameterDeclaration, Nodes> pdacc;
            public FD.Folded<FSharpOption<AS.ReturnType>, Nodes> rtoacc;
            /// <summary>
            /// The source positions that the spanning node covers.
            /// </summary>
            public ImmutableArray<AS.Position> p;

            internal ProcedureNodesGenerator(NodePath ctx, FD.Folded<FSharpList<AS.Annotation>, Nodes> annos, AS.ProcedureScope ps, FD.Folded<AS.ParameterDeclaration, Nodes> pdacc, FD.Folded<FSharpOption<AS.ReturnType>, Nodes> rtoacc, ImmutableArray<AS.Position> p)
            {
                this.ctx = ctx;
                this.annos = annos;
                this.ps = ps;
                this.pdacc = pdacc;
                this.rtoacc = rtoacc;
                this.p = p;
            }

            /// <summary>
            /// Annotations, then parameters, then the return type are joined lazily and handed to
            /// SpanningNodes with ctx and p. Nothing is built until this is invoked, and every
            /// invocation builds the node again.
            /// </summary>
            public override Nodes Invoke(Unit _) =>
                global::Helpers.PositionFolder.SpanningNodes(ctx, p, SeqModule.Append(SeqModule.Append(annos.Result, pdacc.Result), rtoacc.Result));
        }
    }
}
