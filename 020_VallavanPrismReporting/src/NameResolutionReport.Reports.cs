/*
 * Supplies the report-specific combiners that the name resolution fold calls on each report node,
 * plus the trigger property combiner. Each combiner receives its children already folded into
 * sequences of NameResolutionResult and returns their concatenation through SeqModule.Append.
 * Append joins lazily, so nothing is enumerated until the report is consumed. The node path,
 * identifiers, positioning and positions are accepted only to fit the fold's signatures and are
 * never read. Stateless combiners are shared through a static Instance. The empty-case combiners
 * and the label combiners hold the shared sequence handed to their constructor and return it for
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Prism.Reporting;

/// <summary>
/// The report combiners of the name resolution fold and the trigger property combiner. A report
/// node names nothing by itself: each combiner passes its children's results on, earlier children
/// first, as the query and XML port combiners do.
/// </summary>
public static partial class NameResolutionReport
{
    /// <summary>Joins two data item lists, the first one's results first.</summary>
    [Serializable]
    internal sealed class ReportDataItemsPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportDataItems, IEnumerable<NameResolutionResult>>, Folded<ReportDataItems, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// A single shared instance is enough because the combiner keeps no state, however many
        /// data item pairs the fold visits.
        /// </summary>
        internal static readonly ReportDataItemsPairResolver Instance = new ReportDataItemsPairResolver();

        /// <summary>
        /// Deriving from OptimizedClosures lets the fold pass all three arguments in one call, and
        /// the base class still accepts them one at a time. For example, results [a] and [b, c]
        /// give a, b, c.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportDataItems, IEnumerable<NameResolutionResult>> d1acc, Folded<ReportDataItems, IEnumerable<NameResolutionResult>> d2acc) =>
            SeqModule.Append<NameResolutionResult>(d1acc.Result, d2acc.Result);
    }

    /// <summary>
    /// A data item: its elements' results, then its properties' results. The positions come in a
    /// second call, as for the query data item.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemElementResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<ReportDataItemElement, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
    {
        /// <summary>
        /// Stateless and shared. The identifier and the object reference are not read, so this
        /// combiner adds no results of its own for the data item.
        /// </summary>
        internal static readonly ReportDataItemElementResolver Instance = new ReportDataItemElementResolver();

        /// <summary>
        /// Returns a closure rather than results, because the fold still has to apply the
        /// positions, and only that call yields the joined sequence. Elements [a, b] and properties
        /// [c] give a, b, c.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, Identifier id, ObjectReference tref, Folded<ReportDataItemElement, IEnumerable<NameResolutionResult>> eacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc) =>
            new AppendedResults(eacc.Result, pacc.Result);
    }

    /// <summary>The second, positions-taking call of a curried combiner: the two captured results in order.</summary>
    [Serializable]
    internal sealed class AppendedResults : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Captured at the first call and read only when the positions arrive; the first sequence
        /// always comes before the second.
        /// </summary>
        public IEnumerable<NameResolutionResult> first;
        public IEnumerable<NameResolutionResult> second;

        internal AppendedResults(IEnumerable<NameResolutionResult> first, IEnumerable<NameResolutionResult> second)
        {
            this.first = first;
            this.second = second;
        }

        /// <summary>
        /// The positions are ignored; they only complete the curried call.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> positions) =>
            SeqModule.Append<NameResolutionResult>(first, second);
    }

    /// <summary>No columns: the shared empty results.</summary>
    [Serializable]
    internal sealed class ReportColumnsEmptyResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Every empty column list yields this same object, whatever path it sits at.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal ReportColumnsEmptyResolver(IEnumerable<NameResolutionResult> initial) => this.initial = initial;

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
    }

    /// <summary>Joins two column lists, the first one's results first.</summary>
    [Serializable]
    internal sealed class ReportColumnsResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportColumns, IEnumerable<NameResolutionResult>>, Folded<ReportColumns, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stateless, so one instance serves every pair of column lists.
        /// </summary>
        internal static readonly ReportColumnsResolver Instance = new ReportColumnsResolver();

        /// <summary>
        /// The left list's results come before the right's, so the columns keep their source order
        /// in the report.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportColumns, IEnumerable<NameResolutionResult>> c1acc, Folded<ReportColumns, IEnumerable<NameResolutionResult>> c2acc) =>
            SeqModule.Append<NameResolutionResult>(c1acc.Result, c2acc.Result);
    }

    /// <summary>A column: its source expression's results, then its properties' results.</summary>
    [Serializable]
    internal sealed class ReportExpressionResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, Position, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
    {
        /// <summary>
        /// Shared for the same reason as the other stateless combiners.
        /// </summary>
        internal static readonly ReportExpressionResolver Instance = new ReportExpressionResolver();

        /// <summary>
        /// The column's identifier and its position are not read. Like the data item combiner, it
        /// returns the positions-taking AppendedResults, so a column's results appear only after
        /// that last call.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, Identifier id, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Position position) =>
            new AppendedResults(eacc.Result, pacc.Result);
    }

    /// <summary>No data item elements: the shared empty results.</summary>
    [Serializable]
    internal sealed class ReportDataItemElementEmptyResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Same role as ReportColumnsEmptyResolver's field, for element lists; the path argument is
        /// ignored.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal ReportDataItemElementEmptyResolver(IEnumerable<NameResolutionResult> initial) => this.initial = initial;

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
    }

    /// <summary>Joins two data item element lists, the first one's results first.</summary>
    [Serializable]
    internal sealed class ReportDataItemElementPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportDataItemElement, IEnumerable<NameResolutionResult>>, Folded<ReportDataItemElement, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stateless and shared across every pair of element lists.
        /// </summary>
        internal static readonly ReportDataItemElementPairResolver Instance = new ReportDataItemElementPairResolver();

        /// <summary>
        /// Elements [a] and [b] give a, b; nothing is enumerated here.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportDataItemElement, IEnumerable<NameResolutionResult>> e1acc, Folded<ReportDataItemElement, IEnumerable<NameResolutionResult>> e2acc) =>
            SeqModule.Append<NameResolutionResult>(e1acc.Result, e2acc.Result);
    }

    /// <summary>A data item element: the wrapped element's results.</summary>
    [Serializable]
    internal sealed class ReportElementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportElement, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Shared; it only unwraps, because the wrapped element's own combiner has already produced
        /// the results.
        /// </summary>
        internal static readonly ReportElementResolver Instance = new ReportElementResolver();

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportElement, IEnumerable<NameResolutionResult>> eacc) => eacc.Result;
    }

    /// <summary>The rendering section: its layouts' results.</summary>
    [Serializable]
    internal sealed class ReportLayoutResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLayout, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Shared; the rendering section adds nothing beyond what its layouts resolved.
        /// </summary>
        internal static readonly ReportLayoutResolver Instance = new ReportLayoutResolver();

        /// <summary>
        /// Passes the layouts' sequence on unchanged.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportLayout, IEnumerable<NameResolutionResult>> lacc) => lacc.Result;
    }

    /// <summary>No layouts: the shared empty results.</summary>
    [Serializable]
    internal sealed class ReportLayoutEmptyResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// The shared sequence returned for a rendering section with no layouts.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal ReportLayoutEmptyResolver(IEnumerable<NameResolutionResult> initial) => this.initial = initial;

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
    }

    /// <summary>Joins two layout lists, the first one's results first.</summary>
    [Serializable]
    internal sealed class ReportLayoutPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLayout, IEnumerable<NameResolutionResult>>, Folded<ReportLayout, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stateless and shared; the first layout list's results come first.
        /// </summary>
        internal static readonly ReportLayoutPairResolver Instance = new ReportLayoutPairResolver();

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportLayout, IEnumerable<NameResolutionResult>> l1acc, Folded<ReportLayout, IEnumerable<NameResolutionResult>> l2acc) =>
            SeqModule.Append<NameResolutionResult>(l1acc.Result, l2acc.Result);
    }

    /// <summary>A layout: its properties' results; the layout's name resolves nothing.</summary>
    [Serializable]
    internal sealed class ReportPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Shared; the layout identifier is never read, so a layout contributes only what its
        /// properties resolve.
        /// </summary>
        internal static readonly ReportPropertyResolver Instance = new ReportPropertyResolver();

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier id, Folded<Property, IEnumerable<NameResolutionResult>> pacc) => pacc.Result;
    }

    /// <summary>The labels section: its labels' results.</summary>
    [Serializable]
    internal sealed class ReportLabelResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLabel, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Shared. Unlike the data item and column combiners, it takes the positions in the same
        /// call, and it ignores them.
        /// </summary>
        internal static readonly ReportLabelResolver Instance = new ReportLabelResolver();

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportLabel, IEnumerable<NameResolutionResult>> lacc, ImmutableArray<Position> p) => lacc.Result;
    }

    /// <summary>No labels: the shared empty results.</summary>
    [Serializable]
    internal sealed class ReportLabelEmptyResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Returned for a labels section with no labels, so such a section yields the shared empty
        /// sequence.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal ReportLabelEmptyResolver(IEnumerable<NameResolutionResult> initial) => this.initial = initial;

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
    }

    /// <summary>Joins two label lists, the first one's results first.</summary>
    [Serializable]
    internal sealed class ReportLabelPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLabel, IEnumerable<NameResolutionResult>>, Folded<ReportLabel, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stateless and shared; the first label list's results come first.
        /// </summary>
        internal static readonly ReportLabelPairResolver Instance = new ReportLabelPairResolver();

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportLabel, IEnumerable<NameResolutionResult>> l1acc, Folded<ReportLabel, IEnumerable<NameResolutionResult>> l2acc) =>
            SeqModule.Append<NameResolutionResult>(l1acc.Result, l2acc.Result);
    }

    /// <summary>A label (a name, its text and attributes) names nothing: the shared empty results.</summary>
    [Serializable]
    internal sealed class ReportLabelAttributesResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Returned for every label, whatever its text or attributes, so labels add nothing to the
        /// results.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal ReportLabelAttributesResolver(IEnumerable<NameResolutionResult> initial) => this.initial = initial;

        /// <summary>
        /// Identifier, text, attributes and positions are all ignored.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier id, string text, FSharpOption<LabelAttributes> attributes, ImmutableArray<Position> p) => initial;
    }

    /// <summary>A multi-language label names nothing: the shared empty results.</summary>
    [Serializable]
    internal sealed class ReportIdentifierListResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Every multi-language label returns this shared sequence.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal ReportIdentifierListResolver(IEnumerable<NameResolutionResult> initial) => this.initial = initial;

        /// <summary>
        /// The language and text pairs are not read.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier id, FSharpList<IdentifierEqualsString> texts, ImmutableArray<Position> p) => initial;
    }

    /// <summary>An add-columns change: the anchor's results, then the columns' results.</summary>
    [Serializable]
    internal sealed class ReportColumnIdentifierResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<ReportColumns, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stateless and shared.
        /// </summary>
        internal static readonly ReportColumnIdentifierResolver Instance = new ReportColumnIdentifierResolver();

        /// <summary>
        /// Anchor results [x] and column results [y, z] give x, y, z.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<NameResolutionResult>> iacc, Folded<ReportColumns, IEnumerable<NameResolutionResult>> cacc) =>
            SeqModule.Append<NameResolutionResult>(iacc.Result, cacc.Result);
    }

    /// <summary>An add-data-items change: the anchor's results, then the data items' results.</summary>
    [Serializable]
    internal sealed class ReportPositionResolver : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<ReportDataItems, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stateless and shared; the Positioning argument is never read.
        /// </summary>
        internal static readonly ReportPositionResolver Instance = new ReportPositionResolver();

        /// <summary>
        /// The anchor identifier's results come first, then the added data items' results, whatever
        /// the positioning.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Positioning positioning, Folded<Identifier, IEnumerable<NameResolutionResult>> iacc, Folded<ReportDataItems, IEnumerable<NameResolutionResult>> dacc) =>
            SeqModule.Append<NameResolutionResult>(iacc.Result, dacc.Result);
    }

    /// <summary>A modify change: the target's results, then the properties' results.</summary>
    [Serializable]
    internal sealed class ReportPropertyIdentifierResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stateless and shared.
        /// </summary>
        internal static readonly ReportPropertyIdentifierResolver Instance = new ReportPropertyIdentifierResolver();

        /// <summary>
        /// Target results [t] and property results [p, q] give t, p, q.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<NameResolutionResult>> iacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc) =>
            SeqModule.Append<NameResolutionResult>(iacc.Result, pacc.Result);
    }

    /// <summary>No dataset changes: the shared empty results.</summary>
    [Serializable]
    internal sealed class DataSetChangeEmptyResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Returned for a report with no dataset changes.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal DataSetChangeEmptyResolver(IEnumerable<NameResolutionResult> initial) => this.initial = initial;

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
    }

    /// <summary>Joins two dataset change lists, the first one's results first.</summary>
    [Serializable]
    internal sealed class DataSetChangeResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<DataSetChange, IEnumerable<NameResolutionResult>>, Folded<DataSetChange, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stateless and shared across every pair of change lists.
        /// </summary>
        internal static readonly DataSetChangeResolver Instance = new DataSetChangeResolver();

        /// <summary>
        /// The first list's changes come first, so the changes keep their source order.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<DataSetChange, IEnumerable<NameResolutionResult>> c1acc, Folded<DataSetChange, IEnumerable<NameResolutionResult>> c2acc) =>
            SeqModule.Append<NameResolutionResult>(c1acc.Result, c2acc.Result);
    }

    /// <summary>
    /// A trigger property: the annotations', parameters', return type's and body's results, in
    /// that order, as a procedure's header then body. The return type, the body and the positions
    /// come in later calls.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTriggerResolver : OptimizedClosures.FSharpFunc<NodePath, Property, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>>, Identifier, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>>, FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>>, FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>>>
    {
        /// <summary>
        /// Shared; the state for the later calls lives in the closures it returns, not in this
        /// instance.
        /// </summary>
        internal static readonly PropertyTriggerResolver Instance = new PropertyTriggerResolver();

        /// <summary>
        /// First of the curried calls: annotations and parameters are joined now and handed to
        /// TriggerReturnTypeResults, and the property and trigger name are not read. For example,
        /// annotations [a] and parameters [p], followed by return type [r], body [b] and the
        /// positions, give a, p, r, b.
        /// </summary>
        public override FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>>, FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>> Invoke(NodePath ctx, Property property, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> aacc, Identifier name, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>> pacc) =>
            new TriggerReturnTypeResults(SeqModule.Append<NameResolutionResult>(aacc.Result, pacc.Result));
    }

    /// <summary>The trigger's annotation and parameter results followed by its return type's.</summary>
    [Serializable]
    internal sealed class TriggerReturnTypeResults : FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>>, FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>>
    {
        /// <summary>
        /// Annotation results followed by parameter results, already joined.
        /// </summary>
        public IEnumerable<NameResolutionResult> header;

        internal TriggerReturnTypeResults(IEnumerable<NameResolutionResult> header) => this.header = header;

        /// <summary>
        /// Second call: appends the return type's results and passes the longer prefix on to
        /// TriggerBodyResults.
        /// </summary>
        public override FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>> Invoke(Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>> racc) =>
            new TriggerBodyResults(SeqModule.Append<NameResolutionResult>(header, racc.Result));
    }

    /// <summary>The trigger's header results followed by its body's results.</summary>
    [Serializable]
    internal sealed class TriggerBodyResults : FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
    {
        /// <summary>
        /// Annotation, parameter and return type results, in that order.
        /// </summary>
        public IEnumerable<NameResolutionResult> header;

        internal TriggerBodyResults(IEnumerable<NameResolutionResult> header) => this.header = header;

        /// <summary>
        /// Third call: appends the body's folded result, without reading the variables, statement
        /// or positions inside the tuple. It returns AppendedResults, whose positions call yields
        /// the whole sequence.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>> bacc) =>
            new AppendedResults(header, bacc.Result);
    }
}
