/*
 * Fold callbacks, written as F# function objects, that turn the folded pieces of a page, page
 * extension, interface body or property alias into one sequence of positional nodes. Each callback
 * receives accumulators whose Result already holds a child's nodes, and it lazily joins those
 * results in source order with SeqModule.Append. None of the shown results depends on the node
 * path, ids, names or positions passed in. Stateless callbacks are shared through a static
 * Instance. Where the fold supplies arguments in stages, a callback captures the first ones in a
 * second closure that finishes the join once the rest arrive.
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
        /// <summary> Yields the folded property nodes for an aliased property. </summary>
        internal sealed partial class PropertyAliasClosure : FSharpFunc<ImmutableArray<AS.Position>, Nodes> {
            /// <summary>
            /// Invoke reads this at call time, so it must hold the folded property before the
            /// closure is applied.
            /// </summary>
            public FD.Folded<AS.Property, Nodes> pacc;

            /// <summary>
            /// The positions are not consulted. The result is whatever nodes the property fold
            /// produced.
            /// </summary>
            public override Nodes Invoke(ImmutableArray<AS.Position> p) {
                return pacc.Result;
            }
        }

        /// <summary> Property nodes followed by the nodes of the code section. </summary>
        internal sealed class AppendPropertyAndCodeNodes : OptimizedClosures.FSharpFunc<NodePath, FD.Folded<AS.Property, Nodes>, FD.Folded<CodeSection, Nodes>, Nodes> {
            /// <summary>
            /// The constructor is internal, so callers use the shared Instance below. The object
            /// carries no fields.
            /// </summary>
            internal AppendPropertyAndCodeNodes() {
            }

            /// <summary>
            /// Property nodes come first, then the code section. Append is lazy, so neither
            /// sequence is enumerated here.
            /// </summary>
            public override Nodes Invoke(NodePath ctx, FD.Folded<AS.Property, Nodes> pacc, FD.Folded<CodeSection, Nodes> cacc) {
                return SeqModule.Append(pacc.Result, cacc.Result);
            }

            /// <summary>
            /// One shared instance is enough because the closure holds no state.
            /// </summary>
            internal static readonly AppendPropertyAndCodeNodes Instance = new AppendPropertyAndCodeNodes();
        }

        /// <summary> Captures a page body with its interfaces, deferring on the position. </summary>
        internal sealed class BindPageBodyInterfaces : OptimizedClosures.FSharpFunc<NodePath, int, string, FSharpList<AS.ObjectReference>, FD.Folded<Tuple<AS.Property, CodeSection>, Nodes>, FSharpFunc<ImmutableArray<AS.Position>, Nodes>> {
            internal BindPageBodyInterfaces() {
            }

            /// <summary>
            /// Takes five arguments and returns a function of the positions, so the fold can apply
            /// the positions last. The values given here are captured in a PageBodyPartial.
            /// </summary>
            public override FSharpFunc<ImmutableArray<AS.Position>, Nodes> Invoke(NodePath ctx, int id, string name, FSharpList<AS.ObjectReference> interfaces, FD.Folded<Tuple<AS.Property, CodeSection>, Nodes> cbacc) {
                return new PageBodyPartial(this, ctx, id, name, interfaces, cbacc);
            }

            internal static readonly BindPageBodyInterfaces Instance = new BindPageBodyInterfaces();
        }

        internal sealed class PageBodyPartial : FSharpFunc<ImmutableArray<AS.Position>, Nodes> {
            public BindPageBodyInterfaces Owner;
            public NodePath ctx;
            public int id;
            public string name;
            public FSharpList<AS.ObjectReference> interfaces;
            /// <summary>
            /// The folded property-and-code pair. Its Result becomes the page body's nodes.
            /// </summary>
            public FD.Folded<Tuple<AS.Property, CodeSection>, Nodes> cbacc;

            internal PageBodyPartial(BindPageBodyInterfaces owner, NodePath ctx, int id, string name, FSharpList<AS.ObjectReference> interfaces, FD.Folded<Tuple<AS.Property, CodeSection>, Nodes> cbacc) {
                Owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.interfaces = interfaces;
                this.cbacc = cbacc;
            }

            /// <summary>
            /// Returns the captured body nodes for whatever positions are passed in.
            /// </summary>
            public override Nodes Invoke(ImmutableArray<AS.Position> p) {
                return cbacc.Result;
            }
        }

        /// <summary> Property nodes followed by the nodes of a procedure declaration. </summary>
        internal sealed class AppendPropertyAndProcedureNodes : OptimizedClosures.FSharpFunc<NodePath, FD.Folded<AS.Property, Nodes>, FD.Folded<AS.ProcedureDeclaration, Nodes>, Nodes> {
            internal AppendPropertyAndProcedureNodes() {
            }

            public override Nodes Invoke(NodePath ctx, FD.Folded<AS.Property, Nodes> pacc, FD.Folded<AS.ProcedureDeclaration, Nodes> pdacc) {
                // Example: property nodes a, b and procedure nodes c yield the lazy sequence a, b,
                // c.
                return SeqModule.Append(pacc.Result, pdacc.Result);
            }

            internal static readonly AppendPropertyAndProcedureNodes Instance = new AppendPropertyAndProcedureNodes();
        }

        internal sealed class InterfaceBodySelector : OptimizedClosures.FSharpFunc<NodePath, string, FSharpList<AS.ObjectReference>, FD.Folded<Tuple<AS.Property, AS.ProcedureDeclaration>, Nodes>, ImmutableArray<AS.Position>, Nodes> {
            internal InterfaceBodySelector() {
            }

            /// <summary>
            /// The interface body nodes pass through exactly as folded. The extends name, the
            /// reference list and the positions are not used in the result.
            /// </summary>
            public override Nodes Invoke(NodePath ctx, string extends, FSharpList<AS.ObjectReference> name, FD.Folded<Tuple<AS.Property, AS.ProcedureDeclaration>, Nodes> ibacc, ImmutableArray<AS.Position> p) {
                return ibacc.Result;
            }

            internal static readonly InterfaceBodySelector Instance = new InterfaceBodySelector();
        }

        /// <summary> Collects the page sections; the analysis views and the code follow later. </summary>
        internal sealed class PageSectionCombiner : OptimizedClosures.FSharpFunc<NodePath, FD.Folded<AS.Property, Nodes>, FSharpOption<FD.Folded<AS.PageLayout, Nodes>>, FSharpOption<FD.Folded<AS.PageActions, Nodes>>, FSharpOption<FD.Folded<AS.PageViews, Nodes>>, FSharpFunc<FSharpOption<FD.Folded<AS.AnalysisViews, Nodes>>, FSharpFunc<FD.Folded<CodeSection, Nodes>, Nodes>>> {
            internal PageSectionCombiner() {
            }

            /// <summary>
            /// Returns a curried function that takes the analysis views and then the code section.
            /// PageSectionAppender derives from the optimized two-argument closure, so it also
            /// accepts both at once.
            /// </summary>
            public override FSharpFunc<FSharpOption<FD.Folded<AS.AnalysisViews, Nodes>>, FSharpFunc<FD.Folded<CodeSection, Nodes>, Nodes>> Invoke(NodePath ctx, FD.Folded<AS.Property, Nodes> pacc, FSharpOption<FD.Folded<AS.PageLayout, Nodes>> placc, FSharpOption<FD.Folded<AS.PageActions, Nodes>> paacc, FSharpOption<FD.Folded<AS.PageViews, Nodes>> pvacc) {
                return new PageSectionAppender(this, ctx, pacc, placc, paacc, pvacc);
            }

            internal static readonly PageSectionCombiner Instance = new PageSectionCombiner();
        }

        /// <summary> Appends properties, layout, actions, views, analysis views and code, skipping absent sections. </summary>
        internal sealed class PageSectionAppender : OptimizedClosures.FSharpFunc<FSharpOption<FD.Folded<AS.AnalysisViews, Nodes>>, FD.Folded<CodeSection, Nodes>, Nodes> {
            public PageSectionCombiner Owner;
            public NodePath ctx;
            /// <summary>
            /// Properties are always included. The three optional accumulators are F# options, and
            /// None is represented as null at run time.
            /// </summary>
            public FD.Folded<AS.Property, Nodes> pacc;
            public FSharpOption<FD.Folded<AS.PageLayout, Nodes>> placc;
            public FSharpOption<FD.Folded<AS.PageActions, Nodes>> paacc;
            public FSharpOption<FD.Folded<AS.PageViews, Nodes>> pvacc;

            internal PageSectionAppender(PageSectionCombiner owner, NodePath ctx, FD.Folded<AS.Property, Nodes> pacc, FSharpOption<FD.Folded<AS.PageLayout, Nodes>> placc, FSharpOption<FD.Folded<AS.PageActions, Nodes>> paacc, FSharpOption<FD.Folded<AS.PageViews, Nodes>> pvacc) {
                Owner = owner;
                this.ctx = ctx;
                this.pacc = pacc;
                this.placc = placc;
                this.paacc = paacc;
                this.pvacc = pvacc;
            }

            /// <summary>
            /// Sections are joined in a fixed order: properties, layout, actions, views, analysis
            /// views, code. Example: if only layout and views are present, the result is
            /// properties, layout, views, code, and the missing actions and analysis views add
            /// nothing.
            /// </summary>
            public override Nodes Invoke(FSharpOption<FD.Folded<AS.AnalysisViews, Nodes>> avacc, FD.Folded<CodeSection, Nodes> cacc) {
                Nodes nodes = pacc.Result;
                // A null option means the section was absent, so nothing is appended for it. Value
                // is read only after this check.
                if (placc != null)
                    nodes = SeqModule.Append(nodes, placc.Value.Result);
                if (paacc != null)
                    nodes = SeqModule.Append(nodes, paacc.Value.Result);
                if (pvacc != null)
                    nodes = SeqModule.Append(nodes, pvacc.Value.Result);
                if (avacc != null)
                    nodes = SeqModule.Append(nodes, avacc.Value.Result);
                // The code section is not optional and always closes the sequence, even when every
                // optional section is absent.
                return SeqModule.Append(nodes, cacc.Result);
            }
        }

        /// <summary>
        /// Receives the fully folded page body tuple and returns its nodes. The path, id, name and
        /// positions do not change the result.
        /// </summary>
        internal sealed class PageBodySelector : OptimizedClosures.FSharpFunc<NodePath, int, string, FD.Folded<Tuple<AS.Property, FSharpOption<AS.PageLayout>, FSharpOption<AS.PageActions>, FSharpOption<AS.PageViews>, FSharpOption<AS.AnalysisViews>, CodeSection>, Nodes>, ImmutableArray<AS.Position>, Nodes> {
            internal PageBodySelector() {
            }

            public override Nodes Invoke(NodePath ctx, int id, string name, FD.Folded<Tuple<AS.Property, FSharpOption<AS.PageLayout>, FSharpOption<AS.PageActions>, FSharpOption<AS.PageViews>, FSharpOption<AS.AnalysisViews>, CodeSection>, Nodes> pbacc, ImmutableArray<AS.Position> p) {
                return pbacc.Result;
            }

            internal static readonly PageBodySelector Instance = new PageBodySelector();
        }

        /// <summary> Collects the page extension sections; the analysis views and the code follow later. </summary>
        internal sealed class PageExtensionCombiner : OptimizedClosures.FSharpFunc<NodePath, FD.Folded<AS.Property, Nodes>, FSharpOption<FD.Folded<AS.PageExtensionLayout, Nodes>>, FSharpOption<FD.Folded<AS.PageExtensionActions, Nodes>>, FSharpOption<FD.Folded<AS.PageExtensionViews, Nodes>>, FSharpFunc<FSharpOption<FD.Folded<AS.PageExtensionAnalysisViews, Nodes>>, FSharpFunc<FD.Folded<CodeSection, Nodes>, Nodes>>> {
            internal PageExtensionCombiner() {
            }

            /// <summary>
            /// Works like PageSectionCombiner but for page extensions. It captures the path, the
            /// properties and the three optional extension sections in a
            /// PageExtensionSectionAppender, which then takes the extension analysis views and the
            /// code section.
            /// </summary>
            public override FSharpFunc<FSharpOption<FD.Folded<AS.PageExtensionAnalysisViews, Nodes>>, FSharpFunc<FD.Folded<CodeSection, Nodes>, Nodes>> Invoke(NodePath ctx, FD.Folded<AS.Property, Nodes> pacc, FSharpOption<FD.Folded<AS.PageExtensionLayout, Nodes>> pelaccOpt, FSharpOption<FD.Folded<AS.PageExtensionActions, Nodes>> peaaccOpt, FSharpOption<FD.Folded<AS.PageExtensionViews, Nodes>> pvaccOpt) {
                return new PageExtensionSectionAppender(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
            }

            /// <summary>
            /// One shared instance is used because the combiner itself keeps no state between
            /// calls.
            /// </summary>
            internal static readonly PageExtensionCombiner Instance = new PageExtensionCombiner();
        }
    }
}
