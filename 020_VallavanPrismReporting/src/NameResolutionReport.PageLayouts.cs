/*
 * Combines name-resolution results already produced for the parts of page, page-extension,
 * analysis-view and control syntax into one sequence of NameResolutionResult per node. Each
 * resolver is an F# function object that takes a NodePath and one or more Folded values, reads
 * only their Result sequences, and joins them with Seq.append in argument order.
 * PageLayoutResolver and PageExtensionActionsResolver are curried: their five-argument Invoke
 * captures its inputs in a new content resolver, and the joined sequence is built only when that
 * function is applied to an identifier and a position array. Optional parts arrive as FSharpOption
 * values, and a missing one adds no results. Each resolver without fields exposes one shared
 * static Instance.
 */
namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        internal sealed partial class PageExtensionLayoutListResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {

            /// <summary>
            /// Joins the results for one identifier-property-layout-positions tuple with the
            /// results for a list of such tuples. ctx is not read. Seq.append is lazy, so neither
            /// input sequence is enumerated here; both are walked only when the caller enumerates
            /// the returned sequence.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pv1acc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pv2acc)
            {
                // The single tuple's results come first and the list's results follow. For
                // example, inputs yielding [a] and [b, c] produce a, b, c, and swapping the
                // arguments would change the order that consumers of the report see.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(pv1acc.Result, pv2acc.Result);
            }
            /// <summary>
            /// One shared instance is enough because the resolver keeps no fields, so callers can
            /// pass Instance instead of allocating a new object on each use.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.PageExtensionLayoutListResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.PageExtensionLayoutListResolver();
        }
        /// <summary>
        /// Resolver for an analysis view given as an identifier, the folded property and a position
        /// array. Only the property's results reach the output.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Construction is limited to this assembly, and DebuggerNonUserCode lets a Just My
            /// Code debugger step over the constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AnalysisViewResolver()
            {
            }
            /// <summary>
            /// Returns pacc.Result as it is. The identifier vid, the positions p and ctx are not
            /// read, so the view's own identifier adds no NameResolutionResult at this level and
            /// the result does not vary with them.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier vid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return pacc.Result;
            }
            /// <summary>
            /// Stateless, so a single shared instance serves every caller.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.AnalysisViewResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.AnalysisViewResolver();
        }
        /// <summary>
        /// Joins the results for one AnalysisView with the results for a list of AnalysisView
        /// values.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewListResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisView, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AnalysisViewListResolver()
            {
            }
            /// <summary>
            /// ctx is not read, and the join is lazy, as with the layout tuples above.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisView, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> av1acc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> av2acc)
            {
                // The single view's results are enumerated before the list's. For example, [x]
                // followed by an empty list yields only x, because appending an empty sequence
                // adds nothing.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(av1acc.Result, av2acc.Result);
            }
            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.AnalysisViewListResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.AnalysisViewListResolver();
        }
        /// <summary>
        /// Resolver for a PageActionArea paired with a position array. It passes the area's results
        /// through unchanged.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageActionAreaPositionResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageActionAreaPositionResolver()
            {
            }
            /// <summary>
            /// Neither ctx nor p is read, so two areas with equal folded results but different
            /// positions give the same output.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> paaacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the area's sequence directly, without wrapping it in a new sequence.
                return paaacc.Result;
            }
            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.PageActionAreaPositionResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.PageActionAreaPositionResolver();
        }
        /// <summary>
        /// Resolver for a PageControlArea paired with a position array. Like the action-area
        /// resolver, it forwards only the area's results.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageControlAreaPositionResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageControlAreaPositionResolver()
            {
            }
            /// <summary>
            /// ctx and p are not read, and the output is the control area's sequence itself.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pcaacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return pcaacc.Result;
            }
            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.PageControlAreaPositionResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.PageControlAreaPositionResolver();
        }
        /// <summary>
        /// Resolver that receives only a folded list of identifier-property-layout-positions tuples
        /// and returns that list's results, so the enclosing node adds nothing of its own.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageExtensionLayoutPairResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageExtensionLayoutPairResolver()
            {
            }
            /// <summary>
            /// ctx is not read. The tuple list's results, including those joined by
            /// PageExtensionLayoutListResolver, pass through as they are.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pvlacc)
            {
                return pvlacc.Result;
            }
            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.PageExtensionLayoutPairResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.PageExtensionLayoutPairResolver();
        }
        /// <summary>
        /// Resolver that receives only a folded list of AnalysisView values and returns that list's
        /// results, with nothing added.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewOnlyListResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AnalysisViewOnlyListResolver()
            {
            }
            /// <summary>
            /// ctx is not read. The sequence is the one built for the list, for example by
            /// AnalysisViewListResolver.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> avlacc)
            {
                return avlacc.Result;
            }
            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.AnalysisViewOnlyListResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.AnalysisViewOnlyListResolver();
        }
        /// <summary>
        /// First stage of a curried resolver for a page. It takes ctx, property results, optional
        /// page-layout results, optional page-actions results, and results for a tuple of variable
        /// declarations, a procedure declaration, an event declaration and positions. It returns a
        /// function that still expects an Identifier and a position array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageLayoutResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageLayoutResolver()
            {
            }
            /// <summary>
            /// Does no joining itself. It captures all five arguments, plus this resolver, in a new
            /// PageContentResolver, so each call allocates one object that holds that call's
            /// inputs. No sequence is touched until the returned function is applied.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> placc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> paacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> cacc)
            {
                return new global::Vallavan.Prism.Reporting.NameResolutionReport.PageContentResolver(this, ctx, pacc, placc, paacc, cacc);
            }
            /// <summary>
            /// The resolver keeps no fields of its own, since per-call state lives in the
            /// PageContentResolver it creates, so one shared instance suffices.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.PageLayoutResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.PageLayoutResolver();
        }
        /// <summary>
        /// Second stage of the page resolver. It holds the inputs captured by
        /// PageLayoutResolver.Invoke and builds the joined sequence when applied to an identifier
        /// and a position array. The fields are set once in the constructor and then only read.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageContentResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The PageLayoutResolver that created this object, hidden from the debugger's variable
            /// windows. Invoke does not read it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Prism.Reporting.NameResolutionReport.PageLayoutResolver Owner;
            /// <summary>
            /// Node path from the first stage. It is stored but not read by Invoke.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            /// <summary>
            /// Property results. They are always included, and they come first in the output.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pacc;
            /// <summary>
            /// Optional page-layout results. F# represents None as null, so a null value here means
            /// there are no layout results to add.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> placc;
            /// <summary>
            /// Optional page-actions results. They use the same null-for-None representation as the
            /// layout field.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> paacc;
            /// <summary>
            /// Results for the declarations-and-positions tuple. They are always appended, and they
            /// come last.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> cacc;
            /// <summary>
            /// Copies each argument into the matching field. Invoke depends on all of them being
            /// set, and nothing changes them afterwards.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageContentResolver(global::Vallavan.Prism.Reporting.NameResolutionReport.PageLayoutResolver owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> placc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> paacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> cacc)
            {
                Owner = owner;
                this.ctx = ctx;
                this.pacc = pacc;
                this.placc = placc;
                this.paacc = paacc;
                this.cacc = cacc;
            }
            /// <summary>
            /// Builds the page's sequence in a fixed order: property results, then layout results
            /// if present, then actions results if present, then the tuple's results. keywordId and
            /// p are not read. For example, property [a], no layout, actions [b] and tuple [c, d]
            /// yield a, b, c, d.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Syntax.Identifier keywordId, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Starting from the property results puts them ahead of everything else in the
                // output.
                global::System.Collections.Generic.IEnumerable<NameResolutionResult> results = this.pacc.Result;
                // Because None is null for FSharpOption, this null check is the Some test. Reading
                // Value on a null option would throw NullReferenceException.
                if (this.placc != null)
                {
                    // Each append rebinds results to a new lazy sequence that wraps the previous
                    // one. No element is produced yet.
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.placc.Value.Result);
                }
                // This test comes after the layout step, so actions results follow layout results
                // whenever both are present.
                if (this.paacc != null)
                {
                    // Adds the actions results behind whatever has been collected so far.
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.paacc.Value.Result);
                }
                // The tuple's results are appended without any condition, so they are always last.
                // Seq.append does not cache, so each enumeration of the returned sequence walks
                // the captured sequences again.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.cacc.Result);
            }

        }
        /// <summary>
        /// First stage of a curried resolver for a page extension. It has the same shape as
        /// PageLayoutResolver, but takes optional PageExtensionLayout and PageExtensionActions
        /// results in place of page layout and page actions.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageExtensionActionsResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionActions, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageExtensionActionsResolver()
            {
            }
            /// <summary>
            /// Captures its inputs in a new ExtensionContentResolver rather than joining them, so
            /// nothing is enumerated until the returned function is applied to an identifier and
            /// positions.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> pelacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionActions, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> peaacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> cacc)
            {
                return new global::Vallavan.Prism.Reporting.NameResolutionReport.ExtensionContentResolver(this, ctx, pacc, pelacc, peaacc, cacc);
            }
            /// <summary>
            /// Shared instance. Per-call state is held by the ExtensionContentResolver objects it
            /// creates.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.PageExtensionActionsResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.PageExtensionActionsResolver();
        }
        /// <summary>
        /// Second stage of the page-extension resolver. It mirrors PageContentResolver: fields are
        /// set once in the constructor and joined lazily by Invoke.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExtensionContentResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The PageExtensionActionsResolver that created this object, hidden from the debugger.
            /// Invoke does not read it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Prism.Reporting.NameResolutionReport.PageExtensionActionsResolver Owner;
            /// <summary>
            /// Node path from the first stage. It is stored but not read by Invoke.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            /// <summary>
            /// Property results. They are always included, and they come first.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pacc;
            /// <summary>
            /// Optional extension-layout results. A null value is None and adds nothing.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> pelacc;
            /// <summary>
            /// Optional extension-actions results. A null value is None and adds nothing.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionActions, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> peaacc;
            /// <summary>
            /// Results for the declarations-and-positions tuple. They are always appended last.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> cacc;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExtensionContentResolver(global::Vallavan.Prism.Reporting.NameResolutionReport.PageExtensionActionsResolver owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> pelacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionActions, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>> peaacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> cacc)
            {
                Owner = owner;
                this.ctx = ctx;
                this.pacc = pacc;
                this.pelacc = pelacc;
                this.peaacc = peaacc;
                this.cacc = cacc;
            }
            /// <summary>
            /// Order of the output: property results, then extension-layout results if present,
            /// then extension-actions results if present, then the tuple's results. keywordId and p
            /// are not read. For example, property [a], layout [b], no actions and tuple [] yield
            /// a, b.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Syntax.Identifier keywordId, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<NameResolutionResult> results = this.pacc.Result;
                // The null check tests for Some, and it guards the Value read that follows.
                if (this.pelacc != null)
                {
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.pelacc.Value.Result);
                }
                // This check follows the layout step, which keeps actions results behind layout
                // results.
                if (this.peaacc != null)
                {
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.peaacc.Value.Result);
                }
                // The tuple's results are joined last in every case. The result is lazy and is
                // evaluated again on each enumeration.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(results, this.cacc.Result);
            }

        }
        /// <summary>
        /// Resolver for a ConcreteControlChange paired with a position array. It forwards only the
        /// change's results.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConcreteControlChangeResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteControlChange, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ConcreteControlChangeResolver()
            {
            }
            /// <summary>
            /// ctx and p are not read, so the output is the change's sequence itself.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteControlChange, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> cccacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return cccacc.Result;
            }
            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.ConcreteControlChangeResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.ConcreteControlChangeResolver();
        }
        /// <summary>
        /// Resolver for a node made of a Positioning value, an identifier and a PageControl. It
        /// joins the identifier's results with the control's results.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PositionedIdentifierResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Positioning, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControl, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PositionedIdentifierResolver()
            {
            }
            /// <summary>
            /// Neither the Positioning value p nor ctx is read, so the output does not vary with
            /// positioning.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning p, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> aidacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControl, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pcacc)
            {
                // Identifier results come before the control's. For example, [i] and [c1, c2]
                // yield i, c1, c2.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(aidacc.Result, pcacc.Result);
            }
            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.PositionedIdentifierResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.PositionedIdentifierResolver();
        }
        /// <summary>
        /// Resolver for a node made of an identifier and a property. It joins the results of both.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PositionedPropertyResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PositionedPropertyResolver()
            {
            }
            /// <summary>
            /// ctx is not read. Both inputs are already-folded results, and only their Result
            /// sequences are used.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> aidacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> pacc)
            {
                // Identifier results precede property results. If both are empty, the output is an
                // empty sequence.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(aidacc.Result, pacc.Result);
            }
            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.PositionedPropertyResolver Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.PositionedPropertyResolver();
        }
    }

}
