/*
 * Bundles the result-building functions that a fold over report syntax calls for data sets, data
 * items, columns, layouts, labels and data set changes. Each list-like kind has two entries. Its
 * Empty entry builds the result for no children from the context alone. Its Sequence entry
 * combines the results of two folded children of that same kind. Every entry takes the shared
 * context C first and returns the same A, so results from data items, columns and layouts can feed
 * one another. No work is done here; the instance just carries the constructor's functions to the
 * fold.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for report data items, columns, layouts, labels and dataset changes. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ReportCombiners<C, A>
{
    /// <summary>
    /// Receives the folded data items and then the positions, after the context.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ReportDataItems, A>, FSharpFunc<ImmutableArray<Position>, A>>> fDataSet { get; }
    public FSharpFunc<C, A> fReportDataItemsEmpty { get; }
    /// <summary>
    /// Combines two folded data-item groups; no positions are passed to it.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ReportDataItems, A>, FSharpFunc<Folded<ReportDataItems, A>, A>>> fReportDataItemsSequence { get; }
    /// <summary>
    /// The name and the object reference come in unfolded. The nested elements and the property
    /// come with their results, and the positions are applied last.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<ReportDataItemElement, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fReportDataItem { get; }
    public FSharpFunc<C, A> fReportColumnsEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ReportColumns, A>, FSharpFunc<Folded<ReportColumns, A>, A>>> fReportColumnsSequence { get; }
    /// <summary>
    /// This is the only entry that takes a single Position as well as the position array, applied
    /// in that order after the folded property. For example:
    /// fReportColumn.Invoke(c).Invoke(id).Invoke(expr).Invoke(prop).Invoke(pos).Invoke(positions).
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<Position, FSharpFunc<ImmutableArray<Position>, A>>>>>> fReportColumn { get; }
    public FSharpFunc<C, A> fReportDataItemElementEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ReportDataItemElement, A>, FSharpFunc<Folded<ReportDataItemElement, A>, A>>> fReportDataItemElementSequence { get; }
    /// <summary>
    /// Turns one folded report element into a result, with no positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ReportElement, A>, A>> fReportDataItemElement { get; }
    /// <summary>
    /// Takes the folded layouts only; no positions are passed.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ReportLayout, A>, A>> fRendering { get; }
    public FSharpFunc<C, A> fReportLayoutEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ReportLayout, A>, FSharpFunc<Folded<ReportLayout, A>, A>>> fReportLayoutSequence { get; }
    /// <summary>
    /// Takes a raw identifier and a folded property, without positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fReportLayout { get; }
    /// <summary>
    /// Receives the folded labels together with their positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ReportLabel, A>, FSharpFunc<ImmutableArray<Position>, A>>> fLabels { get; }
    public FSharpFunc<C, A> fReportLabelEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ReportLabel, A>, FSharpFunc<Folded<ReportLabel, A>, A>>> fReportLabelSequence { get; }
    /// <summary>
    /// The text and the optional attributes come unfolded, so no result is computed for either
    /// before this call.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<string, FSharpFunc<FSharpOption<LabelAttributes>, FSharpFunc<ImmutableArray<Position>, A>>>>> fReportLabel { get; }
    /// <summary>
    /// Takes the list of identifier/string pairs as a raw F# list, so its items get no results of
    /// their own.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<FSharpList<IdentifierEqualsString>, FSharpFunc<ImmutableArray<Position>, A>>>> fMultilanguageReportLabel { get; }
    /// <summary>
    /// None of the three change entries that follow gets positions. Only fDataSetChange, which
    /// takes a folded concrete change, receives them.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<ReportColumns, A>, A>>> fDataSetAddColumnsChange { get; }
    /// <summary>
    /// The Positioning value is passed raw, ahead of the folded identifier and the folded data
    /// items.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<ReportDataItems, A>, A>>>> fDataSetAddDataItemsChange { get; }
    /// <summary>
    /// Takes a folded identifier and a folded property, without positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>> fDataSetModifyChange { get; }
    public FSharpFunc<C, A> fDataSetChangeEmpty { get; }
    /// <summary>
    /// Merges two folded data set changes of the same type, without positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<DataSetChange, A>, FSharpFunc<Folded<DataSetChange, A>, A>>> fDataSetChangeSequence { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ConcreteDataSetChange, A>, FSharpFunc<ImmutableArray<Position>, A>>> fDataSetChange { get; }

    /// <summary>
    /// Arguments follow the property order above. The Empty entries all share one type, as do
    /// several others, so swapping two of them compiles but builds results for the wrong node kind.
    /// </summary>
    public ReportCombiners(
        FSharpFunc<C, FSharpFunc<Folded<ReportDataItems, A>, FSharpFunc<ImmutableArray<Position>, A>>> fDataSet,
        FSharpFunc<C, A> fReportDataItemsEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ReportDataItems, A>, FSharpFunc<Folded<ReportDataItems, A>, A>>> fReportDataItemsSequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<ReportDataItemElement, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fReportDataItem,
        FSharpFunc<C, A> fReportColumnsEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ReportColumns, A>, FSharpFunc<Folded<ReportColumns, A>, A>>> fReportColumnsSequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<Position, FSharpFunc<ImmutableArray<Position>, A>>>>>> fReportColumn,
        FSharpFunc<C, A> fReportDataItemElementEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ReportDataItemElement, A>, FSharpFunc<Folded<ReportDataItemElement, A>, A>>> fReportDataItemElementSequence,
        FSharpFunc<C, FSharpFunc<Folded<ReportElement, A>, A>> fReportDataItemElement,
        FSharpFunc<C, FSharpFunc<Folded<ReportLayout, A>, A>> fRendering,
        FSharpFunc<C, A> fReportLayoutEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ReportLayout, A>, FSharpFunc<Folded<ReportLayout, A>, A>>> fReportLayoutSequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fReportLayout,
        FSharpFunc<C, FSharpFunc<Folded<ReportLabel, A>, FSharpFunc<ImmutableArray<Position>, A>>> fLabels,
        FSharpFunc<C, A> fReportLabelEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ReportLabel, A>, FSharpFunc<Folded<ReportLabel, A>, A>>> fReportLabelSequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<string, FSharpFunc<FSharpOption<LabelAttributes>, FSharpFunc<ImmutableArray<Position>, A>>>>> fReportLabel,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<FSharpList<IdentifierEqualsString>, FSharpFunc<ImmutableArray<Position>, A>>>> fMultilanguageReportLabel,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<ReportColumns, A>, A>>> fDataSetAddColumnsChange,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<ReportDataItems, A>, A>>>> fDataSetAddDataItemsChange,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>> fDataSetModifyChange,
        FSharpFunc<C, A> fDataSetChangeEmpty,
        FSharpFunc<C, FSharpFunc<Folded<DataSetChange, A>, FSharpFunc<Folded<DataSetChange, A>, A>>> fDataSetChangeSequence,
        FSharpFunc<C, FSharpFunc<Folded<ConcreteDataSetChange, A>, FSharpFunc<ImmutableArray<Position>, A>>> fDataSetChange)
    {
        // Each argument is stored exactly as given; the getter-only properties keep it fixed for
        // the life of the instance.
        this.fDataSet = fDataSet;
        this.fReportDataItemsEmpty = fReportDataItemsEmpty;
        this.fReportDataItemsSequence = fReportDataItemsSequence;
        this.fReportDataItem = fReportDataItem;
        this.fReportColumnsEmpty = fReportColumnsEmpty;
        this.fReportColumnsSequence = fReportColumnsSequence;
        this.fReportColumn = fReportColumn;
        this.fReportDataItemElementEmpty = fReportDataItemElementEmpty;
        this.fReportDataItemElementSequence = fReportDataItemElementSequence;
        this.fReportDataItemElement = fReportDataItemElement;
        this.fRendering = fRendering;
        this.fReportLayoutEmpty = fReportLayoutEmpty;
        this.fReportLayoutSequence = fReportLayoutSequence;
        this.fReportLayout = fReportLayout;
        this.fLabels = fLabels;
        this.fReportLabelEmpty = fReportLabelEmpty;
        this.fReportLabelSequence = fReportLabelSequence;
        this.fReportLabel = fReportLabel;
        this.fMultilanguageReportLabel = fMultilanguageReportLabel;
        this.fDataSetAddColumnsChange = fDataSetAddColumnsChange;
        this.fDataSetAddDataItemsChange = fDataSetAddDataItemsChange;
        this.fDataSetModifyChange = fDataSetModifyChange;
        this.fDataSetChangeEmpty = fDataSetChangeEmpty;
        this.fDataSetChangeSequence = fDataSetChangeSequence;
        this.fDataSetChange = fDataSetChange;
    }
}
