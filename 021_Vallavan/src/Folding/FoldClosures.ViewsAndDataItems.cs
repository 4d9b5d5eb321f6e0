/*
 * Supplies the callbacks that a fold over view, analysis-view, report data-item, report-column and
 * property syntax uses to gather PositionalNode sequences. Each callback receives a NodePath
 * context plus the already-folded children, and it either returns their Result sequences or joins
 * them with SeqModule.Append. The syntax values, positions and keyword identifiers passed
 * alongside do not affect the output. Every join keeps its arguments in parameter order, so the
 * first child's nodes are enumerated first. Classes that hold no fields expose one shared static
 * instance, and the Constant classes return a sequence captured at construction. The two Factory
 * classes take their arguments in one call and return a Deferred closure that yields the joined
 * sequence once it is applied to a position array.
 */
namespace Folding
{
    internal static partial class FoldClosures
    {
        /// <summary>
        /// Returns the folded result of a ConcreteViewChange unchanged. The NodePath and position
        /// array only fill out the three-argument shape of OptimizedClosures.FSharpFunc. Because
        /// Invoke is overridden with all three parameters, a caller that has every argument can
        /// pass them at once instead of applying them one at a time.
        /// </summary>
        [System.Serializable]
        internal sealed class SelectViewChangeResult : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal SelectViewChangeResult() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> cvcacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // Hands back the same sequence object held by cvcacc, so any laziness or
                // repeated-enumeration behaviour of that sequence passes straight to the caller.
                return cvcacc.Result;
            }

            /// <summary>
            /// One shared instance is enough because the class captures no state and every call
            /// behaves the same, so no allocation is needed per use.
            /// </summary>
            internal static readonly SelectViewChangeResult SelectViewChangeResultInstance = new SelectViewChangeResult();
        }

        /// <summary>
        /// Joins the optional identifier's folded nodes with the nodes folded from a list of view
        /// tuples (identifier, property, optional PageExtensionLayout, positions). The result is
        /// built from the two Result sequences alone; Positioning and the keyword identifier fill
        /// out the five-argument shape.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendOptionalIdWithViews : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendOptionalIdWithViews() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Positioning p, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> idOptacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> viewacc, Vallavan.Syntax.Identifier keywordId)
            {
                // SeqModule.Append is lazy, so neither input is enumerated here, only when the
                // returned sequence is. For example, if idOptacc.Result yields [n1] and
                // viewacc.Result yields [n2, n3], enumeration produces n1, n2, n3. The library
                // checks both arguments for null, so a null Result raises ArgumentNullException at
                // this call rather than later.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                              idOptacc.Result,
                              viewacc.Result
                              );
            }

            /// <summary>
            /// Shared stateless instance, reused for every application.
            /// </summary>
            internal static readonly AppendOptionalIdWithViews AppendOptionalIdWithViewsInstance = new AppendOptionalIdWithViews();
        }

        /// <summary>
        /// Joins an identifier's folded nodes with a property's, with the identifier first. This is
        /// the two-argument form; AppendIdWithPropertyAt is the same join with an extra position
        /// array.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendIdWithProperty : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendIdWithProperty() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> idacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
            {
                // If either side yields nothing, the result enumerates only the other side's
                // elements, and two empty inputs give an empty sequence.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                      idacc.Result,
                      pacc.Result
                      );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendIdWithProperty AppendIdWithPropertyInstance = new AppendIdWithProperty();
        }

        /// <summary>
        /// Has the same shape and result as AppendOptionalIdWithViews, except that the second
        /// folded value covers a plain F# list of Identifier rather than view tuples.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendOptionalIdWithViewIds : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendOptionalIdWithViewIds() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Positioning p, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> idOptacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> viewacc, Vallavan.Syntax.Identifier keywordId)
            {
                // Identifier nodes come first. Swapping the two arguments would reverse the
                // enumeration order of the two groups for anything that reads them in sequence.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                              idOptacc.Result,
                              viewacc.Result
                              );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendOptionalIdWithViewIds AppendOptionalIdWithViewIdsInstance = new AppendOptionalIdWithViewIds();
        }

        /// <summary>
        /// Captures a fixed node sequence and returns it for any NodePath, which gives the fold a
        /// value that does not depend on its context.
        /// </summary>
        [System.Serializable]
        internal sealed class ConstantPositionalNodes : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This is the sequence that Invoke returns. Invoke reads the field on every call, so
            /// assigning it later changes what later calls return. The attribute hides it from the
            /// debugger's variable view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference exactly as given. Null is not rejected here and would come back
            /// from Invoke unchanged.
            /// </summary>
            internal ConstantPositionalNodes(System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial) { this.initial = initial; }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx)
            {
                // Returns the same object on every call, whatever ctx is, so two callers share one
                // sequence instance.
                return initial;
            }
        }

        /// <summary>
        /// Joins the folded results of two ViewChange values, with the first argument's nodes ahead
        /// of the second's.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendViewChanges : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendViewChanges() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> view1acc, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> view2acc)
            {
                // For example, view1acc.Result = [a, b] and view2acc.Result = [c] enumerate a, b,
                // c. Nothing is read until the result is enumerated.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                      view1acc.Result,
                      view2acc.Result
                      );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendViewChanges AppendViewChangesInstance = new AppendViewChanges();
        }

        /// <summary>
        /// Single-value counterpart of AppendViewChanges: it passes one folded ViewChange result
        /// through untouched.
        /// </summary>
        [System.Serializable]
        internal sealed class ViewChangeResult : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal ViewChangeResult() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> viewacc)
            {
                // No copy or wrapping happens here; the caller receives viewacc's own sequence.
                return viewacc.Result;
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly ViewChangeResult ViewChangeResultInstance = new ViewChangeResult();
        }

        /// <summary>
        /// Joins the optional identifier's nodes with the nodes folded from a list of AnalysisView.
        /// Positioning and the keyword identifier take no part in the result.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendOptionalIdWithAnalysisViews : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisView>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendOptionalIdWithAnalysisViews() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Positioning p, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> idOptAcc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisView>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> avsacc, Vallavan.Syntax.Identifier keywordId)
            {
                // For example, an absent identifier whose folded result is empty, followed by
                // views folding to [v1, v2], yields v1, v2. Null Results fail the library's
                // argument check here.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                              idOptAcc.Result,
                              avsacc.Result
                              );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendOptionalIdWithAnalysisViews AppendOptionalIdWithAnalysisViewsInstance = new AppendOptionalIdWithAnalysisViews();
        }

        /// <summary>
        /// The same identifier-then-property join as AppendIdWithProperty, with an extra position
        /// array that does not change the output.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendIdWithPropertyAt : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendIdWithPropertyAt() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> idacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // Order is identifier nodes then property nodes, matching the two-argument
                // variant, so both forms produce equal sequences for equal folded inputs.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                      idacc.Result,
                      pacc.Result
                      );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendIdWithPropertyAt AppendIdWithPropertyAtInstance = new AppendIdWithPropertyAt();
        }

        /// <summary>
        /// Has the same signature and body as AppendOptionalIdWithViewIds, so the two instances
        /// produce equal sequences for equal inputs.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendOptionalIdWithViewIdList : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendOptionalIdWithViewIdList() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Positioning p, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> idOptAcc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> avsacc, Vallavan.Syntax.Identifier keyword)
            {
                // The optional identifier's nodes lead, followed by the nodes folded from the
                // identifier list.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                              idOptAcc.Result,
                              avsacc.Result
                              );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendOptionalIdWithViewIdList AppendOptionalIdWithViewIdListInstance = new AppendOptionalIdWithViewIdList();
        }

        /// <summary>
        /// Combines one folded AnalysisViewChange with a folded F# list of them into a single
        /// sequence. The single element's nodes come first, then the list's.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendAnalysisViewChanges : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.AnalysisViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisViewChange>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendAnalysisViewChanges() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.AnalysisViewChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> aview1acc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisViewChange>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> aview2acc)
            {
                // For example, aview1acc.Result = [a] with an empty aview2acc.Result gives just a.
                // With [a] and [b, c] it gives a, b, c.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                              aview1acc.Result,
                              aview2acc.Result
                              );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendAnalysisViewChanges AppendAnalysisViewChangesInstance = new AppendAnalysisViewChanges();
        }

        /// <summary>
        /// Passes through the nodes folded from a whole list of AnalysisViewChange without change.
        /// </summary>
        [System.Serializable]
        internal sealed class AnalysisViewChangesResult : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisViewChange>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AnalysisViewChangesResult() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.AnalysisViewChange>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> avsacc)
            {
                // Returns avsacc's own sequence object, not a copy.
                return avsacc.Result;
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AnalysisViewChangesResult AnalysisViewChangesResultInstance = new AnalysisViewChangesResult();
        }

        /// <summary>
        /// Returns the folded nodes of a ReportDataItems value. The position array only fills out
        /// the signature.
        /// </summary>
        [System.Serializable]
        internal sealed class ReportDataItemsResult : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal ReportDataItemsResult() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> dsiacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // The same sequence object stored in dsiacc is returned.
                return dsiacc.Result;
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly ReportDataItemsResult ReportDataItemsResultInstance = new ReportDataItemsResult();
        }

        /// <summary>
        /// Behaves like ConstantPositionalNodes: the captured sequence is returned for every
        /// NodePath.
        /// </summary>
        [System.Serializable]
        internal sealed class ConstantPositionalNodesFunc : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This is the sequence Invoke returns. Assigning it later changes the result of later
            /// calls.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Takes the reference as given, with no null check.
            /// </summary>
            internal ConstantPositionalNodesFunc(System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial) { this.initial = initial; }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx)
            {
                // Returns the same object on every call, whatever the context is.
                return initial;
            }
        }

        /// <summary>
        /// Joins two folded ReportDataItems results, with the first argument's nodes leading.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendReportDataItems : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendReportDataItems() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> dsi1acc, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> dsi2acc)
            {
                // For example, dsi1acc.Result = [d1] and dsi2acc.Result = [d2, d3] enumerate d1,
                // d2, d3.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                      dsi1acc.Result,
                      dsi2acc.Result
                      );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendReportDataItems AppendReportDataItemsInstance = new AppendReportDataItems();
        }

        /// <summary>
        /// Takes the context, identifier, object reference, folded element and folded property in
        /// one five-argument call. It returns a one-argument closure that waits for a position
        /// array, not a finished sequence. Nothing is joined until the returned
        /// ReportDataItemDeferred is invoked.
        /// </summary>
        [System.Serializable]
        internal sealed class ReportDataItemFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
        {
            internal ReportDataItemFactory() { }
            [System.Diagnostics.DebuggerNonUserCode()]
            public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier id, Vallavan.Syntax.ObjectReference tref, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eltacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
            {
                // Allocates a new ReportDataItemDeferred on every call, because each one holds its
                // own arguments. Passing this lets the closure keep a reference to the factory
                // that made it.
                return new ReportDataItemDeferred(this, ctx, id, tref, eltacc, pacc);
            }

            /// <summary>
            /// One factory instance serves all calls, since the per-call state lives in the
            /// Deferred objects it creates.
            /// </summary>
            internal static readonly ReportDataItemFactory ReportDataItemFactoryInstance = new ReportDataItemFactory();
        }

        /// <summary>
        /// Second stage of ReportDataItemFactory. It holds the values given to the factory and,
        /// when applied to a position array, joins the element nodes with the property nodes.
        /// </summary>
        [System.Serializable]
        internal sealed class ReportDataItemDeferred : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// The factory instance that created this closure, set by the constructor.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public ReportDataItemFactory Factory;

            /// <summary>
            /// Path context captured from the factory call.
            /// </summary>
            public Vallavan.Semantics.NodePath ctx;

            /// <summary>
            /// Identifier captured from the factory call; Invoke builds its result without it.
            /// </summary>
            public Vallavan.Syntax.Identifier id;

            /// <summary>
            /// Object reference captured from the factory call; Invoke's output does not draw on
            /// it.
            /// </summary>
            public Vallavan.Syntax.ObjectReference tref;

            /// <summary>
            /// Folded element result; its Result supplies the leading part of Invoke's output.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eltacc;

            /// <summary>
            /// Folded property result; its nodes follow the element's nodes.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;

            /// <summary>
            /// Copies each argument into its field without checking any of them. Null checks on the
            /// two Result sequences happen only when Invoke calls SeqModule.Append.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ReportDataItemDeferred(ReportDataItemFactory _this, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier id, Vallavan.Syntax.ObjectReference tref, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eltacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
            {
                Factory = _this;
                this.ctx = ctx;
                this.id = id;
                this.tref = tref;
                this.eltacc = eltacc;
                this.pacc = pacc;
            }

            /// <summary>
            /// The output comes from eltacc and pacc alone, so applying the same closure to
            /// different position arrays gives equal sequences. For example, eltacc.Result = [e1,
            /// e2] and pacc.Result = [p1] enumerate e1, e2, p1.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return Microsoft.FSharp.Collections.SeqModule.Append(
                      eltacc.Result,
                      pacc.Result
                      );
            }
        }

        /// <summary>
        /// Invoke returns the captured sequence directly for any path. This class postpones no
        /// evaluation beyond whatever the captured sequence itself does, and it behaves the same as
        /// the other two constant classes.
        /// </summary>
        [System.Serializable]
        internal sealed class ConstantPositionalNodesLazy : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This is the sequence Invoke returns, read anew on each call.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference unchanged, with no null check.
            /// </summary>
            internal ConstantPositionalNodesLazy(System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial) { this.initial = initial; }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx)
            {
                // Returns the same instance to every caller, regardless of ctx.
                return initial;
            }
        }

        /// <summary>
        /// Joins two folded ReportColumns results in argument order.
        /// </summary>
        [System.Serializable]
        internal sealed class AppendReportColumns : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportColumns, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ReportColumns, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            internal AppendReportColumns() { }
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportColumns, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> dsi1acc, Vallavan.Folder.Folded<Vallavan.Syntax.ReportColumns, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> dsi2acc)
            {
                // For example, dsi1acc.Result = [c1] and dsi2acc.Result = [] yield only c1. The
                // inputs are not enumerated until the result is.
                return Microsoft.FSharp.Collections.SeqModule.Append(
                      dsi1acc.Result,
                      dsi2acc.Result
                      );
            }

            /// <summary>
            /// Shared stateless instance.
            /// </summary>
            internal static readonly AppendReportColumns AppendReportColumnsInstance = new AppendReportColumns();
        }

        /// <summary>
        /// First stage for a property entry. It takes the context, identifier, folded expression,
        /// folded property and a single Position in one call, and returns a PropertyEntryDeferred
        /// that still needs a position array.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyEntryFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Syntax.Position, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
        {
            internal PropertyEntryFactory() { }
            [System.Diagnostics.DebuggerNonUserCode()]
            public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Syntax.Position epos)
            {
                // Builds a fresh closure per call that holds all five arguments and this factory.
                // No nodes are produced yet.
                return new PropertyEntryDeferred(this, ctx, id, eacc, pacc, epos);
            }

            /// <summary>
            /// One factory instance serves all calls, since per-call values live in the closures it
            /// returns.
            /// </summary>
            internal static readonly PropertyEntryFactory PropertyEntryFactoryInstance = new PropertyEntryFactory();
        }

        [System.Serializable]
        internal sealed partial class PropertyEntryDeferred : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// The factory that created this closure, set by the constructor.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public PropertyEntryFactory Factory;

            /// <summary>
            /// Path context captured from the factory call.
            /// </summary>
            public Vallavan.Semantics.NodePath ctx;

            /// <summary>
            /// Identifier captured from the factory call.
            /// </summary>
            public Vallavan.Syntax.Identifier id;

            /// <summary>
            /// Folded expression whose Result forms the leading part of Invoke's output.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eacc;

            /// <summary>
            /// Folded property whose Result follows the expression nodes.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;

            /// <summary>
            /// The single Position passed to the factory. It is separate from the position array
            /// that Invoke receives.
            /// </summary>
            public Vallavan.Syntax.Position epos;

            /// <summary>
            /// Assigns each argument to its field without validation. A null Result only surfaces
            /// when Invoke appends.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            internal PropertyEntryDeferred(PropertyEntryFactory _this, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Syntax.Position epos)
            {
                Factory = _this;
                this.ctx = ctx;
                this.id = id;
                this.eacc = eacc;
                this.pacc = pacc;
                this.epos = epos;
            }

            /// <summary>
            /// The output is built from eacc and pacc alone, so different position arrays give
            /// equal sequences. For example, eacc.Result = [x] and pacc.Result = [y, z] enumerate
            /// x, y, z.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // The expression nodes first, then the property nodes.
                return Microsoft.FSharp.Collections.SeqModule.Append(eacc.Result, pacc.Result);
            }
        }
    }
}
