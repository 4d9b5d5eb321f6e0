/*
 * Closures that merge the coloring results of a page extension's sections into one sequence of
 * statement entries, where each entry pairs a node path with optional variable declarations, a
 * statement and positions. ExtensionPipelineStep holds the folded property, layout, actions and
 * views results. When it is given the analysis-views and procedure-section results, it appends
 * them all in a fixed order. PageBindingFactory is a shared curried function that captures a
 * page's context, id, name, reference and folded body, and returns a PageBindingContinuation that
 * yields that body's result.
 */
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using StatementEntries = System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>;
using ProcedureSection = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using PageExtensionBody = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionViews>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionAnalysisViews>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

#nullable enable

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        internal sealed partial class ExtensionPipelineStep : OptimizedClosures.FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, StatementEntries>>, Folded<ProcedureSection, StatementEntries>, StatementEntries>
        {
            /// <summary>
            /// Captures the four earlier section results so the remaining two can be supplied later
            /// in a single call; each option argument may be null, which is how F# represents None.
            /// </summary>
            internal ExtensionPipelineStep(ColoringScope2 factory, NodePath ctx, Folded<Property, StatementEntries> pacc, FSharpOption<Folded<PageExtensionLayout, StatementEntries>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, StatementEntries>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, StatementEntries>> pvaccOpt)
            {
                Factory = factory;
                this.ctx = ctx;
                this.pacc = pacc;
                this.pelaccOpt = pelaccOpt;
                this.peaaccOpt = peaaccOpt;
                this.pvaccOpt = pvaccOpt;
            }

            public override StatementEntries Invoke(FSharpOption<Folded<PageExtensionAnalysisViews, StatementEntries>> peavaccOpt, Folded<ProcedureSection, StatementEntries> cacc)
            {
                // Entries are joined in this order: property, layout, views, actions, analysis
                // views, then procedure section, so views come before actions even though the
                // constructor takes actions first. Each absent optional section is skipped. For
                // example, with only layout present the result is property, then layout, then
                // procedure section.
                StatementEntries withLayout = pelaccOpt == null ? pacc.Result : SeqModule.Append(pacc.Result, pelaccOpt.Value.Result);
                StatementEntries withViews = pvaccOpt == null ? withLayout : SeqModule.Append(withLayout, pvaccOpt.Value.Result);
                StatementEntries withActions = peaaccOpt == null ? withViews : SeqModule.Append(withViews, peaaccOpt.Value.Result);
                StatementEntries withAnalysisViews = peavaccOpt == null ? withActions : SeqModule.Append(withActions, peavaccOpt.Value.Result);
                // The procedure section result is not optional and always ends the sequence.
                return SeqModule.Append(withAnalysisViews, cacc.Result);
            }
        }

        [System.Serializable]
        internal sealed class PageBindingFactory : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<PageExtensionBody, StatementEntries>, FSharpFunc<ImmutableArray<Position>, StatementEntries>>
        {
            internal PageBindingFactory()
            {
            }

            /// <summary>
            /// Takes all five values in one call through the optimized closure base and leaves the
            /// positions argument to the returned continuation.
            /// </summary>
            public override FSharpFunc<ImmutableArray<Position>, StatementEntries> Invoke(NodePath ctx, int id, string name, ObjectReference oref, Folded<PageExtensionBody, StatementEntries> pebacc)
            {
                return new PageBindingContinuation(this, ctx, id, name, oref, pebacc);
            }

            /// <summary>
            /// One shared instance serves every call, since the class has no state of its own.
            /// </summary>
            internal static readonly PageBindingFactory Instance = new PageBindingFactory();
        }

        [System.Serializable]
        internal sealed class PageBindingContinuation : FSharpFunc<ImmutableArray<Position>, StatementEntries>
        {
            public PageBindingFactory factory;
            public NodePath ctx;
            public int id;
            public string name;
            public ObjectReference oref;
            public Folded<PageExtensionBody, StatementEntries> pebacc;

            internal PageBindingContinuation(PageBindingFactory factory, NodePath ctx, int id, string name, ObjectReference oref, Folded<PageExtensionBody, StatementEntries> pebacc)
            {
                this.factory = factory;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.pebacc = pebacc;
            }

            /// <summary>
            /// The result does not depend on the positions passed in: the entries come entirely
            /// from the folded page extension body.
            /// </summary>
            public override StatementEntries Invoke(ImmutableArray<Position> p)
            {
                return pebacc.Result;
            }
        }

        [System.Serializable]
        internal sealed partial class AccumulationFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, StatementEntries>, FSharpOption<Folded<PageExtensionLayout, StatementEntries>>, FSharpOption<Folded<PageExtensionActions, StatementEntries>>, FSharpOption<Folded<PageExtensionViews, StatementEntries>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, StatementEntries>>, StatementEntries>>
        {
            /// <summary>
            /// Holds no state; its base type makes it take the path and four folded results and
            /// return a function that still needs the analysis-views option.
            /// </summary>
            internal AccumulationFactory()
            {
            }
        }
    }
}

#nullable restore
