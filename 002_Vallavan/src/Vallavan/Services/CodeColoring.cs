/*
 * Builds curried closures that merge fold results over several syntax sections into one sequence
 * of entries, each entry pairing a node path with optional variable declarations, a statement and
 * positions. AccumulationFactory takes the context path, the property fold and three optional
 * section folds in one call. It returns an AccumulationFunction that waits for the analysis-views
 * fold before concatenating everything. ResultSelector ignores every input except the combined
 * fold and returns that fold's Result.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Entries = System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>;
using ProcedureSection = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;

namespace Vallavan.Services
{
    namespace WorkspaceQuery
    {
        public static partial class CodeColoring
        {
            internal sealed partial class AccumulationFactory : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Entries>, FSharpOption<Folder.Folded<PageExtensionLayout, Entries>>, FSharpOption<Folder.Folded<PageExtensionActions, Entries>>, FSharpOption<Folder.Folded<PageExtensionViews, Entries>>, FSharpFunc<FSharpOption<Folder.Folded<PageExtensionAnalysisViews, Entries>>, Entries>>
            {
                /// <summary>
                /// Takes five arguments and returns a one-argument function, so the analysis-views
                /// fold is supplied in a later call. The arguments are only stored in the new
                /// closure here, and nothing is concatenated yet.
                /// </summary>
                public override FSharpFunc<FSharpOption<Folder.Folded<PageExtensionAnalysisViews, Entries>>, Entries> Invoke(NodePath ctx, Folder.Folded<Property, Entries> pacc, FSharpOption<Folder.Folded<PageExtensionLayout, Entries>> pelaccOpt, FSharpOption<Folder.Folded<PageExtensionActions, Entries>> peaaccOpt, FSharpOption<Folder.Folded<PageExtensionViews, Entries>> pvaccOpt)
                    => new AccumulationFunction(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);

                /// <summary>
                /// The factory holds no state, so this one shared instance serves every call.
                /// </summary>
                internal static readonly AccumulationFactory Instance = new AccumulationFactory();
            }

            /// <summary>
            /// Holds the arguments captured by AccumulationFactory.Invoke until the last optional
            /// fold arrives. The fields are public and mutable.
            /// </summary>
            [Serializable]
            internal sealed class AccumulationFunction : FSharpFunc<FSharpOption<Folder.Folded<PageExtensionAnalysisViews, Entries>>, Entries>
            {
                /// <summary>
                /// Back-reference to the factory that created this closure; Invoke does not read
                /// it.
                /// </summary>
                public AccumulationFactory Owner;
                public NodePath ctx;
                public Folder.Folded<Property, Entries> pacc;
                /// <summary>
                /// A null option is F# None and means that section was absent, so it contributes no
                /// entries.
                /// </summary>
                public FSharpOption<Folder.Folded<PageExtensionLayout, Entries>> pelaccOpt;
                public FSharpOption<Folder.Folded<PageExtensionActions, Entries>> peaaccOpt;
                public FSharpOption<Folder.Folded<PageExtensionViews, Entries>> pvaccOpt;

                internal AccumulationFunction(AccumulationFactory owner, NodePath ctx, Folder.Folded<Property, Entries> pacc, FSharpOption<Folder.Folded<PageExtensionLayout, Entries>> pelaccOpt, FSharpOption<Folder.Folded<PageExtensionActions, Entries>> peaaccOpt, FSharpOption<Folder.Folded<PageExtensionViews, Entries>> pvaccOpt)
                {
                    Owner = owner;
                    this.ctx = ctx;
                    this.pacc = pacc;
                    this.pelaccOpt = pelaccOpt;
                    this.peaaccOpt = peaaccOpt;
                    this.pvaccOpt = pvaccOpt;
                }

                /// <summary>
                /// Concatenates in a fixed order: properties, layout, actions, views, then analysis
                /// views, skipping each absent section. For example, suppose properties yield 2
                /// entries, layout is None, actions yield 1, views are None and analysis views
                /// yield 3. The result then yields 6 entries in that order. SeqModule.Append is
                /// lazy, so the inner sequences are enumerated only when the result is.
                /// </summary>
                public override Entries Invoke(FSharpOption<Folder.Folded<PageExtensionAnalysisViews, Entries>> avsaccOpt)
                {
                    Entries properties = pacc.Result;
                    Entries withLayout;
                    // F# represents None as null, so this test is the absence check, and Value is
                    // read only when the option is present.
                    if (pelaccOpt == null)
                    {
                        withLayout = properties;
                    }

                    else
                    {
                        withLayout = SeqModule.Append(properties, pelaccOpt.Value.Result);
                    }

                    Entries withActions;
                    if (peaaccOpt == null)
                    {
                        withActions = withLayout;
                    }

                    else
                    {
                        withActions = SeqModule.Append(withLayout, peaaccOpt.Value.Result);
                    }

                    Entries withViews;
                    if (pvaccOpt == null)
                    {
                        withViews = withActions;
                    }

                    else
                    {
                        withViews = SeqModule.Append(withActions, pvaccOpt.Value.Result);
                    }

                    // Analysis-view entries are appended last and follow all other sections.
                    if (avsaccOpt != null)
                    {
                        return SeqModule.Append(withViews, avsaccOpt.Value.Result);
                    }

                    return withViews;
                }
            }

            /// <summary>
            /// Collapses the callback's context, name, reference and positions away and keeps only
            /// the accumulated entries of the combined section fold.
            /// </summary>
            [Serializable]
            internal sealed class ResultSelector : OptimizedClosures.FSharpFunc<NodePath, string, ObjectReference, Folder.Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, Entries>, ImmutableArray<Position>, Entries>
            {
                internal ResultSelector()
                {
                }

                public override Entries Invoke(NodePath ctx, string name, ObjectReference @ref, Folder.Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, Entries> cbacc, ImmutableArray<Position> p)
                    => cbacc.Result;

                /// <summary>
                /// Stateless, so a single shared instance is enough.
                /// </summary>
                internal static readonly ResultSelector Instance = new ResultSelector();
            }

            [Serializable]
            internal sealed partial class CollectionChainFactory : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Entries>, FSharpOption<Folder.Folded<DataSet, Entries>>, FSharpOption<Folder.Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, ProcedureSection, Identifier, ImmutableArray<Position>>, Entries>>, FSharpOption<Folder.Folded<Rendering, Entries>>, FSharpFunc<FSharpOption<Folder.Folded<Labels, Entries>>, FSharpFunc<Folder.Folded<ProcedureSection, Entries>, Entries>>>
            {
                /// <summary>
                /// Parameterless constructor; the closure captures no values.
                /// </summary>
                internal CollectionChainFactory()
                {
                }
            }
        }
    }
}
