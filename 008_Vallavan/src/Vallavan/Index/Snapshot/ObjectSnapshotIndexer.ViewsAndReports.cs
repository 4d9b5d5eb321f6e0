/*
 * Turns folded page-view, analysis-view and report syntax into index nodes for an object snapshot.
 * Most nested classes are F# multi-argument function objects, each with one shared Instance. A
 * fold calls its Invoke with the context C and the Folded values of child elements, where Source
 * carries the syntax value and Result the index results already produced for it. Many Invoke
 * methods pass child Results through the find helpers of ObjectSnapshotIndexer, then return a lazy
 * one-item sequence holding a single new node whose context is Some(ctx). The column and data-set
 * handlers instead return a further function that builds its node once a position array is
 * supplied, and the data-item handler forwards child results unchanged.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public static partial class ObjectSnapshotIndexer {
    /// <summary>
    /// Builds the Add case of a page-view change node from an optional identifier, the folded view
    /// list, a Positioning and a keyword identifier. As an OptimizedClosures.FSharpFunc it lets F#
    /// callers apply all five arguments in one Invoke call rather than through five nested
    /// one-argument closures.
    /// </summary>
    internal sealed class ActionChangeListSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                                   Positioning,
                                                                                   Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                   Folded<FSharpList<System.Tuple<Identifier, Syntax.Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                   Identifier,
                                                                                   IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// The class holds no fields, so one instance serves every call; being a static field of a
        /// generic class, there is one Instance for each type C.
        /// </summary>
        internal static readonly ActionChangeListSearch<C> Instance = new ActionChangeListSearch<C>();

        /// <summary>
        /// idOptacc contributes its Source, the optional identifier, while viewacc contributes its
        /// Result, from which findPageViews draws the views stored in the node.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Positioning p,
                                                                       Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>> idOptacc,
                                                                       Folded<FSharpList<System.Tuple<Identifier, Syntax.Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<ObjectIndexSearchResult<C>>> viewacc,
                                                                       Identifier keywordId) {
            // findPageViews runs once, at the moment Invoke is called and not when the returned
            // sequence is enumerated, so every enumeration reuses this same views value.
            var views = findPageViews<C>(viewacc.Result);
            // Conversion is a C# iterator: its body runs only when the sequence is enumerated, and
            // each new enumeration builds a fresh node, so two passes over the result give two
            // distinct node objects built from the same arguments.
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // Three layers: the AddViewChangeIndexNode is wrapped in the Add case of the
                // page-view change node, which is wrapped in the PageViewChangeIndex case of the
                // search result. ctx goes in as Some, so the node's context is not None.
                yield return ObjectIndexSearchResult<C>.NewPageViewChangeIndex(
                                PageViewChangeIndexNode<C>.NewAdd(new AddViewChangeIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    idOptacc.Source,
                                    views,
                                    p,
                                    keywordId)));
            }

            // The returned sequence holds exactly one result; the children's Result sequences are
            // not concatenated onto it.
            return Conversion();
        }
    }

    /// <summary>
    /// Builds the Move case of a page-view change node. Unlike the Add case it calls no find
    /// helper: the identifier list in viewacc.Source is stored directly, beside the optional
    /// identifier, the Positioning and the keyword identifier.
    /// </summary>
    internal sealed class ExtensionAnalysisViewSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                                        Positioning,
                                                                                        Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                        Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                        Identifier,
                                                                                        IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ExtensionAnalysisViewSearch<C> Instance = new ExtensionAnalysisViewSearch<C>();

        /// <summary>
        /// The Move node takes the arguments in a different order from Invoke: p follows
        /// idOptacc.Source, and the view identifier list comes after p, before keywordId.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Positioning p,
                                                                       Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>> idOptacc,
                                                                       Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>> viewacc,
                                                                       Identifier keywordId) {
            // Since no helper call precedes it, all work here, including reading the two Source
            // values, waits until the sequence is enumerated.
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                yield return ObjectIndexSearchResult<C>.NewPageViewChangeIndex(
                                PageViewChangeIndexNode<C>.NewMove(new MoveViewChangeIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    idOptacc.Source,
                                    p,
                                    viewacc.Source,
                                    keywordId)));
            }

            // One-item sequence, built afresh on each enumeration.
            return Conversion();
        }
    }

    /// <summary>
    /// Builds the Modify case of a page-view change node from a view identifier and that view's
    /// folded properties. It takes three arguments, so it derives from the three-argument
    /// OptimizedClosures base.
    /// </summary>
    internal sealed class ViewChangeListSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                                 Folded<Identifier, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                 Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                 IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ViewChangeListSearch<C> Instance = new ViewChangeListSearch<C>();

        /// <summary>
        /// aidacc supplies the view identifier through Source; pacc supplies the property
        /// children's results through Result.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Folded<Identifier, IEnumerable<ObjectIndexSearchResult<C>>> aidacc,
                                                                       Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc) {
            // Evaluated eagerly in Invoke, so the properties are fixed before the sequence is
            // handed back.
            var properties = findProperties<C>(pacc.Result);
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // The Modify node carries only context, identifier and properties, with no
                // Positioning or keyword identifier, unlike the Add and Move cases.
                yield return ObjectIndexSearchResult<C>.NewPageViewChangeIndex(
                                PageViewChangeIndexNode<C>.NewModify(new ModifyViewChangeIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    aidacc.Source,
                                    properties)));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Builds a plain AnalysisViewIndex node, not a change node, holding the context, the
    /// identifier vid and the properties drawn from pacc.
    /// </summary>
    internal sealed class ReportLayoutSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                               Identifier,
                                                                               Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                               ImmutableArray<Position>,
                                                                               IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ReportLayoutSearch<C> Instance = new ReportLayoutSearch<C>();

        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Identifier vid,
                                                                       Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc,
                                                                       ImmutableArray<Position> p) {
            // Computed once per Invoke and shared by every enumeration of the result.
            var properties = findProperties<C>(pacc.Result);
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // Uses the AnalysisViewIndex case of the search result directly, with no Add, Move
                // or Modify layer between it and the node.
                yield return ObjectIndexSearchResult<C>.NewAnalysisViewIndex(
                                new AnalysisViewIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    vid,
                                    properties));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Builds the Add case of an analysis-view change node. It has the same shape as
    /// ActionChangeListSearch, but the node holds analysis views gathered by findAnalysisViews in
    /// place of page views.
    /// </summary>
    internal sealed class AnalysisViewChangeSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                                     Positioning,
                                                                                     Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                     Folded<FSharpList<AnalysisView>, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                     Identifier,
                                                                                     IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly AnalysisViewChangeSearch<C> Instance = new AnalysisViewChangeSearch<C>();

        /// <summary>
        /// idOptacc contributes its Source, the optional identifier; aviewacc contributes its
        /// Result, the child results from which analysis views are drawn.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Positioning p,
                                                                       Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>> idOptacc,
                                                                       Folded<FSharpList<AnalysisView>, IEnumerable<ObjectIndexSearchResult<C>>> aviewacc,
                                                                       Identifier keywordId) {
            // findAnalysisViews runs eagerly here, once per Invoke, not once per enumeration.
            var aviews = findAnalysisViews<C>(aviewacc.Result);
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // AddAnalysisViewChangeIndexNode wrapped in the Add case of
                // AnalysisViewChangeIndexNode, then in the AnalysisViewChangeIndex result case.
                yield return ObjectIndexSearchResult<C>.NewAnalysisViewChangeIndex(
                                AnalysisViewChangeIndexNode<C>.NewAdd(new AddAnalysisViewChangeIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    idOptacc.Source,
                                    aviews,
                                    p,
                                    keywordId)));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Builds the Move case of an analysis-view change node, the analysis-view counterpart of
    /// ExtensionAnalysisViewSearch: the identifier list in aviewacc.Source is stored directly, with
    /// no helper call.
    /// </summary>
    internal sealed class AnalysisViewChangeListSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                                         Positioning,
                                                                                         Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                         Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                         Identifier,
                                                                                         IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly AnalysisViewChangeListSearch<C> Instance = new AnalysisViewChangeListSearch<C>();

        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Positioning p,
                                                                       Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>> idOptacc,
                                                                       Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<C>>> aviewacc,
                                                                       Identifier keywordId) {
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // As in the page-view Move node, p comes after the optional identifier and before
                // the identifier list, then keywordId last.
                yield return ObjectIndexSearchResult<C>.NewAnalysisViewChangeIndex(
                                AnalysisViewChangeIndexNode<C>.NewMove(new MoveAnalysisViewChangeIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    idOptacc.Source,
                                    p,
                                    aviewacc.Source,
                                    keywordId)));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Builds the Modify case of an analysis-view change node from an identifier and folded
    /// properties. The fourth argument, a position array, is discarded, as its name _ shows.
    /// </summary>
    internal sealed class ExtensionAnalysisSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                                    Folded<Identifier, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                    Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                    ImmutableArray<Position>,
                                                                                    IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ExtensionAnalysisSearch<C> Instance = new ExtensionAnalysisSearch<C>();

        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Folded<Identifier, IEnumerable<ObjectIndexSearchResult<C>>> aidacc,
                                                                       Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc,
                                                                       ImmutableArray<Position> _) {
            // findProperties runs once per Invoke on the property children's results.
            var properties = findProperties<C>(pacc.Result);
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // The Modify node carries context, the identifier from aidacc.Source and the
                // properties, with no position.
                yield return ObjectIndexSearchResult<C>.NewAnalysisViewChangeIndex(
                                AnalysisViewChangeIndexNode<C>.NewModify(new ModifyAnalysisViewChangeIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    aidacc.Source,
                                    properties)));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Adds no node of its own: the caller gets back the results already folded from the report
    /// element's children.
    /// </summary>
    internal sealed class ReportDataItemHandler<C> : OptimizedClosures.FSharpFunc<C,
                                                                                  Folded<ReportElement, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                  IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ReportDataItemHandler<C> Instance = new ReportDataItemHandler<C>();

        /// <summary>
        /// Returns reacc.Result as it is, with no wrapping node; ctx plays no part in the result.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx, Folded<ReportElement, IEnumerable<ObjectIndexSearchResult<C>>> reacc) => reacc.Result;
    }

    /// <summary>
    /// Curried in two stages: this Invoke takes five arguments and returns a ReportColumnIndexFunc,
    /// which waits for the position array. The F# caller can therefore apply the first five
    /// arguments and supply positions later through a one-argument function.
    /// </summary>
    internal sealed class ReportColumnHandler<C> : OptimizedClosures.FSharpFunc<C,
                                                                                Identifier,
                                                                                Folded<Expression, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                Position,
                                                                                FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<C>>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ReportColumnHandler<C> Instance = new ReportColumnHandler<C>();

        /// <summary>
        /// Builds no node yet; each call only captures its five arguments in a new closure object.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<C>>> Invoke(C ctx,
                                                                                                             Identifier id,
                                                                                                             Folded<Expression, IEnumerable<ObjectIndexSearchResult<C>>> eacc,
                                                                                                             Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc,
                                                                                                             Position epos) =>
            new ReportColumnIndexFunc<C>(ctx, id, eacc, pacc, epos);
    }

    /// <summary>
    /// The closure returned by ReportColumnHandler. Its fields hold the captured arguments, and its
    /// Invoke finishes a ReportColumnIndex node.
    /// </summary>
    internal sealed class ReportColumnIndexFunc<C> : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// All five fields are set once in the constructor and never reassigned, so repeated Invoke
        /// calls see the same captured values.
        /// </summary>
        private readonly C ctx;
        private readonly Identifier id;
        private readonly Folded<Expression, IEnumerable<ObjectIndexSearchResult<C>>> eacc;
        private readonly Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc;
        private readonly Position epos;

        /// <summary>
        /// Takes the arguments in the same order ReportColumnHandler.Invoke receives them.
        /// </summary>
        internal ReportColumnIndexFunc(C ctx,
                                       Identifier id,
                                       Folded<Expression, IEnumerable<ObjectIndexSearchResult<C>>> eacc,
                                       Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc,
                                       Position epos) {
            this.ctx = ctx;
            this.id = id;
            this.eacc = eacc;
            this.pacc = pacc;
            this.epos = epos;
        }

        /// <summary>
        /// Each application of this function reruns findProperties on pacc.Result, so applying the
        /// closure twice evaluates the helper twice.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(ImmutableArray<Position> pos) {
            var properties = findProperties<C>(pacc.Result);
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // Node fields in order: context as Some(ctx), identifier, properties, the column
                // expression taken from eacc.Source, then the single position epos captured
                // earlier.
                yield return ObjectIndexSearchResult<C>.NewReportColumnIndex(new ReportColumnIndexNode<C>(
                                FSharpOption<C>.Some(ctx), id, properties, eacc.Source, epos));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Works like ReportColumnHandler: it takes the context, an identifier, an object reference,
    /// the folded data-item elements and the folded properties, and returns a
    /// ReportDataItemIndexFunc that builds a ReportDataItemIndex node once the position array is
    /// given.
    /// </summary>
    internal sealed class DataSetHandler<C> : OptimizedClosures.FSharpFunc<C,
                                                                           Identifier,
                                                                           Syntax.ObjectReference,
                                                                           Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                           Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                           FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<C>>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly DataSetHandler<C> Instance = new DataSetHandler<C>();

        /// <summary>
        /// Only captures the arguments; no helper runs until the returned function is applied.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<C>>> Invoke(C ctx,
                                                                                                             Identifier id,
                                                                                                             Syntax.ObjectReference oref,
                                                                                                             Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<C>>> rdieacc,
                                                                                                             Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc) =>
            new ReportDataItemIndexFunc<C>(ctx, id, oref, rdieacc, pacc);
    }

    /// <summary>
    /// The closure returned by DataSetHandler. Unlike ReportColumnIndexFunc, it stores the position
    /// array it is applied to in the node.
    /// </summary>
    internal sealed class ReportDataItemIndexFunc<C> : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Fields are assigned once in the constructor and read by every Invoke call.
        /// </summary>
        private readonly C ctx;
        private readonly Identifier id;
        private readonly Syntax.ObjectReference oref;
        private readonly Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<C>>> rdieacc;
        private readonly Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc;

        /// <summary>
        /// Takes the arguments in the same order DataSetHandler.Invoke receives them.
        /// </summary>
        internal ReportDataItemIndexFunc(C ctx,
                                         Identifier id,
                                         Syntax.ObjectReference oref,
                                         Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<C>>> rdieacc,
                                         Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc) {
            this.ctx = ctx;
            this.id = id;
            this.oref = oref;
            this.rdieacc = rdieacc;
            this.pacc = pacc;
        }

        /// <summary>
        /// Four collections come from two folded sequences: properties and triggers both from
        /// pacc.Result, and nested data items and columns both from rdieacc.Result. Each helper
        /// receives the same sequence object.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(ImmutableArray<Position> p) {
            var properties = findProperties<C>(pacc.Result);
            // Triggers are drawn from the same property children's results as the properties
            // above.
            var triggers = findTriggers<C>(pacc.Result);
            var rdis = findReportDataItems<C>(rdieacc.Result);
            // Columns come from the same data-item element results as the nested data items.
            var rcs = findReportColumns<C>(rdieacc.Result);

            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // Arguments are positional and follow the node constructor: properties and
                // triggers, identifier and object reference, then columns before nested data
                // items, which is the reverse of the order in which those two were computed, then
                // positions p.
                yield return ObjectIndexSearchResult<C>.NewReportDataItemIndex(
                                new ReportDataItemIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    properties,
                                    triggers,
                                    id,
                                    oref,
                                    rcs,
                                    rdis,
                                    p));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Builds a ReportLayoutIndex node from a layout identifier and the properties drawn from its
    /// folded children.
    /// </summary>
    internal sealed class ReportLayoutHandler<C> : OptimizedClosures.FSharpFunc<C,
                                                                                Identifier,
                                                                                Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ReportLayoutHandler<C> Instance = new ReportLayoutHandler<C>();

        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Identifier lid,
                                                                       Folded<Syntax.Property, IEnumerable<ObjectIndexSearchResult<C>>> pacc) {
            // findProperties runs once per Invoke, before the sequence is returned.
            var properties = findProperties<C>(pacc.Result);
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // The node holds context, layout identifier and properties, and no position.
                yield return ObjectIndexSearchResult<C>.NewReportLayoutIndex(
                                new ReportLayoutIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    lid,
                                    properties));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Builds a ReportLabelIndex node for a label written with text: the text is wrapped as Some,
    /// the optional attributes pass through unchanged, and the identifier-string list is empty. The
    /// position array is discarded.
    /// </summary>
    internal sealed class ReportLabelHandler<C> : OptimizedClosures.FSharpFunc<C,
                                                                               Identifier,
                                                                               string,
                                                                               FSharpOption<LabelAttributes>,
                                                                               ImmutableArray<Position>,
                                                                               IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ReportLabelHandler<C> Instance = new ReportLabelHandler<C>();

        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Identifier lid,
                                                                       string text,
                                                                       FSharpOption<LabelAttributes> attrs,
                                                                       ImmutableArray<Position> _) {
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // ListModule.Empty gives the empty F# list, so this shape of label node holds an
                // empty list, not null, for the identifier-string pairs.
                yield return ObjectIndexSearchResult<C>.NewReportLabelIndex(new ReportLabelIndexNode<C>(
                                                                                FSharpOption<C>.Some(ctx),
                                                                                lid,
                                                                                FSharpOption<string>.Some(text),
                                                                                attrs,
                                                                                ListModule.Empty<IdentifierEqualsString>()));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Builds the other shape of ReportLabelIndex node, which has no text or attributes and only
    /// the list of identifier-string pairs idss. The position array is discarded.
    /// </summary>
    internal sealed class ReportLabelSequenceSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                                      Identifier,
                                                                                      FSharpList<IdentifierEqualsString>,
                                                                                      ImmutableArray<Position>,
                                                                                      IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ReportLabelSequenceSearch<C> Instance = new ReportLabelSequenceSearch<C>();

        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Identifier lid,
                                                                       FSharpList<IdentifierEqualsString> idss,
                                                                       ImmutableArray<Position> _) {
            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // F# represents the None case of an option as null, so the two nulls give the node
                // no text and no attributes; the pairs list is stored as received.
                yield return ObjectIndexSearchResult<C>.NewReportLabelIndex(new ReportLabelIndexNode<C>(
                                                                                FSharpOption<C>.Some(ctx),
                                                                                lid,
                                                                                null,
                                                                                null,
                                                                                idss));
            }

            return Conversion();
        }
    }

    /// <summary>
    /// Builds the AddColumns case of a report change node from the identifier in idacc.Source and
    /// the columns that findReportColumns draws from the folded column results.
    /// </summary>
    internal sealed class ReportDataSetChangeSearch<C> : OptimizedClosures.FSharpFunc<C,
                                                                                      Folded<Identifier, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                      Folded<ReportColumns, IEnumerable<ObjectIndexSearchResult<C>>>,
                                                                                      IEnumerable<ObjectIndexSearchResult<C>>> {
        /// <summary>
        /// Stateless shared instance, one per type C.
        /// </summary>
        internal static readonly ReportDataSetChangeSearch<C> Instance = new ReportDataSetChangeSearch<C>();

        public override IEnumerable<ObjectIndexSearchResult<C>> Invoke(C ctx,
                                                                       Folded<Identifier, IEnumerable<ObjectIndexSearchResult<C>>> idacc,
                                                                       Folded<ReportColumns, IEnumerable<ObjectIndexSearchResult<C>>> frc) {
            // Only frc.Result feeds the helper, and it runs once per Invoke.
            var columns = findReportColumns<C>(frc.Result);

            IEnumerable<ObjectIndexSearchResult<C>> Conversion() {
                // Three layers: AddReportColumnsChangeIndexNode inside the AddColumns case of
                // ReportChangeIndexNode, inside the ReportChangeIndex result case.
                yield return ObjectIndexSearchResult<C>.NewReportChangeIndex(
                                ReportChangeIndexNode<C>.NewAddColumns(new AddReportColumnsChangeIndexNode<C>(
                                    FSharpOption<C>.Some(ctx),
                                    idacc.Source,
                                    columns)));
            }

            // One-item sequence; the child results are not appended to it.
            return Conversion();
        }
    }
}
