/*
 * Turns a JSON object that describes a report extension into an AlObject.ReportExtension node.
 * ReportExtensionBuilder walks the object's properties once and hands each known key to a parser
 * method on @this. It then packs the collected pieces into nested tuples. Added columns and added
 * data items are grouped by the name of the item that owns them. The selector classes supply the
 * grouping keys and projections, and the mapper classes turn each group into one DataSetChange.
 * ReportExtensionSupplier does the same kind of property walk for a request page extension.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.SymbolReference;
using Vallavan.SymbolReference.Parser;

namespace AlJsonParsing;

internal static partial class ParserClosures
{
    internal sealed partial class ReportExtensionBuilder : FSharpFunc<Unit, FSharpValueOption<AlObject>>
    {
        /// <summary>
        /// Reads the report extension from element in one pass, then assembles the result. Id, Name
        /// and Target must all appear in the JSON, because their options are read with .Value at
        /// the end and ValueNone there throws. Every other key may be missing and falls back to the
        /// empty or None value set up before the loop.
        /// </summary>
        public override FSharpValueOption<AlObject> Invoke(Unit unitVar0)
        {
            // Keys are matched case-insensitively, so "id", "ID" and "Id" all fill this slot. If a
            // key repeats, the later occurrence overwrites the earlier one.
            FSharpValueOption<int> objectId = FSharpValueOption<int>.ValueNone;
            FSharpValueOption<string> objectName = FSharpValueOption<string>.ValueNone;
            FSharpValueOption<string> targetName = FSharpValueOption<string>.ValueNone;
            FSharpList<VariableDeclarations> variables = ListModule.Empty<VariableDeclarations>();
            Property properties = Property.PropertyEmpty;
            ProcedureDeclaration procedures = ProcedureDeclaration.ProcedureDeclarationEmpty;
            // This tuple has the same shape that ReportExtensionSupplier returns, so the result of
            // ParseRequestPageExtension can be stored here unchanged.
            FSharpValueOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> requestPage = FSharpValueOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>.ValueNone;
            // Data items and columns stay as raw sequences until after the loop, so they can be
            // grouped by owning item in one step.
            FSharpValueOption<IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddDataItem>> dataItems = FSharpValueOption<IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddDataItem>>.ValueNone;
            FSharpValueOption<IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddColumn>> columns = FSharpValueOption<IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddColumn>>.ValueNone;
            FSharpValueOption<Vallavan.Syntax.Rendering> layouts = FSharpValueOption<Vallavan.Syntax.Rendering>.ValueNone;
            FSharpValueOption<Vallavan.Syntax.Labels> labels = FSharpValueOption<Vallavan.Syntax.Labels>.ValueNone;
            foreach (var item in element.EnumerateObject())
            {
                string name = item.Name;
                if (string.Equals("Id", name, StringComparison.OrdinalIgnoreCase))
                {
                    objectId = FSharpValueOption<int>.NewValueSome(item.Value.GetInt32());
                }
                else if (string.Equals("Name", name, StringComparison.OrdinalIgnoreCase))
                {
                    objectName = FSharpValueOption<string>.NewValueSome(item.Value.GetString());
                }
                else if (string.Equals("Properties", name, StringComparison.OrdinalIgnoreCase))
                {
                    // Properties, variables and methods are parsed directly into their final form,
                    // unlike the optional parts, which are wrapped only after the loop.
                    properties = @this.ParseProperties(item.Value);
                }
                else if (string.Equals("Target", name, StringComparison.OrdinalIgnoreCase))
                {
                    targetName = FSharpValueOption<string>.NewValueSome(item.Value.GetString());
                }
                else if (string.Equals("Variables", name, StringComparison.OrdinalIgnoreCase))
                {
                    variables = @this.ParseVariables(item.Value);
                }
                else if (string.Equals("Methods", name, StringComparison.OrdinalIgnoreCase))
                {
                    FSharpList<MethodChoice> source = @this.ParseMethods(item.Value);
                    IEnumerable<MethodChoice> methods = source;
                    // Only the procedure entries chosen by MethodChoice.SelectProcedures are kept
                    // from the parsed methods, and they are folded into a single
                    // ProcedureDeclaration.
                    procedures = Vallavan.Syntax.Extensions.Append(MethodChoice.SelectProcedures(methods));
                }
                else if (string.Equals("DataItems", name, StringComparison.OrdinalIgnoreCase))
                {
                    dataItems = FSharpValueOption<IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddDataItem>>.NewValueSome(@this.ParseDataSetChangeAddDataItems(item.Value));
                }
                else if (string.Equals("Columns", name, StringComparison.OrdinalIgnoreCase))
                {
                    columns = FSharpValueOption<IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddColumn>>.NewValueSome(@this.ParseDataSetAddColumnsChanges(item.Value));
                }
                else if (string.Equals("Layouts", name, StringComparison.OrdinalIgnoreCase))
                {
                    layouts = FSharpValueOption<Vallavan.Syntax.Rendering>.NewValueSome(@this.ParseReportLayouts(item.Value));
                }
                else if (string.Equals("Labels", name, StringComparison.OrdinalIgnoreCase))
                {
                    labels = FSharpValueOption<Vallavan.Syntax.Labels>.NewValueSome(@this.ParseReportLabels(item.Value));
                }
                else if (string.Equals("RequestPage", name, StringComparison.OrdinalIgnoreCase))
                {
                    requestPage = @this.ParseRequestPageExtension(item.Value);
                }
                else
                {
                    // ReferenceSourceFileName is accepted and ignored. Any other unknown key is
                    // passed to unhandledProperty with the "ReportExtension" label, and the loop
                    // then moves on.
                    if (string.Equals("ReferenceSourceFileName", name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    @this.unhandledProperty("ReportExtension", item);
                }
            }

            // A report extension carries no triggers or positions of its own in this code block,
            // so empty values fill those two tuple slots.
            EventDeclaration noTrigger = EventDeclaration.EventDeclarationEmpty;
            ImmutableArray<Position> positions = ImmutableArray<Position>.Empty;
            Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> code = new Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>(variables, procedures, noTrigger, positions);
            // Columns are grouped by their owning item's name, and each group becomes one
            // AddColumns change. For example, columns on owners "Customer", "Customer" and "Item"
            // give two groups, so two changes.
            IEnumerable<DataSetChange> columnChanges = columns.IsSome
                ? SeqModule.Map(new AddColumnsChangeMapper(@this), SeqModule.GroupBy(ColumnNameSelector.NameSelector, columns.Value))
                : SeqModule.Empty<DataSetChange>();
            // Data items are grouped by the name of their owning item in the same way, producing
            // one AddDataItems change per parent.
            IEnumerable<DataSetChange> dataItemChanges = dataItems.IsSome
                ? SeqModule.Map(new AddDataItemsChangeMapper(@this), SeqModule.GroupBy(DataItemNameSelector.Instance, dataItems.Value))
                : SeqModule.Empty<DataSetChange>();
            // Column changes come before data item changes in the combined sequence.
            IEnumerable<DataSetChange> allChanges = SeqModule.Append(columnChanges, dataItemChanges);
            // The DataSetChanges node exists only when at least one change was produced. An F#
            // None is represented by null here.
            FSharpOption<DataSetChanges> changes = SeqModule.IsEmpty(allChanges)
                ? null
                : FSharpOption<DataSetChanges>.Some(DataSetChanges.NewDataSetChanges(Vallavan.Syntax.Extensions.Append(allChanges)));
            // Each value option is converted into an F# option, with null standing for None,
            // because the tuple below expects FSharpOption fields.
            FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> requestPageOption = requestPage.IsSome
                ? FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>.Some(requestPage.Value)
                : null;
            FSharpOption<Vallavan.Syntax.Rendering> layout = layouts.IsSome ? FSharpOption<Vallavan.Syntax.Rendering>.Some(layouts.Value) : null;
            FSharpOption<Vallavan.Syntax.Labels> labelsOption = labels.IsSome ? FSharpOption<Vallavan.Syntax.Labels>.Some(labels.Value) : null;
            // The tuple order is properties, data set changes, request page, layouts, labels,
            // code. The constructor of the report extension node relies on this order.
            Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Vallavan.Syntax.Rendering>, FSharpOption<Vallavan.Syntax.Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> reportExtension = new Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Vallavan.Syntax.Rendering>, FSharpOption<Vallavan.Syntax.Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>(properties, changes, requestPageOption, layout, labelsOption, code);
            // The target name is interned and given an all-zero Position, so this identifier does
            // not point at a place in the JSON.
            Identifier target = new Identifier(Typex_String.Intern(targetName.Value), new Position(0, 0, 0, 0));
            // The target is referenced by name as a Report, through a single-part qualified name.
            // The positions of the whole object come from element.
            return FSharpValueOption<AlObject>.NewValueSome(AlObject.NewReportExtension(objectId.Value, objectName.Value, new Vallavan.Syntax.ObjectReference(Vallavan.Syntax.ObjectType.Report, Vallavan.Syntax.Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(target)))), reportExtension, Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>
    /// Returns the grouping key for added columns: the name of the owning item.
    /// </summary>
    [Serializable]
    internal sealed class ColumnNameSelector : FSharpFunc<Typex_JsonSymbolAstRelatedTypes.AddColumn, string>
    {
        public override string Invoke(Typex_JsonSymbolAstRelatedTypes.AddColumn column)
        {
            return column.owningItem.Name;
        }

        /// <summary>
        /// The selector keeps no state, so one shared instance serves every grouping call.
        /// </summary>
        internal static readonly ColumnNameSelector NameSelector = new ColumnNameSelector();
    }

    [Serializable]
    internal sealed partial class AddColumnsChangeMapper : FSharpFunc<Tuple<string, IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddColumn>>, DataSetChange>
    {
        /// <summary>
        /// This parser is used only for its spanningPositions helper.
        /// </summary>
        public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
        internal AddColumnsChangeMapper(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }

        /// <summary>
        /// Turns one group of columns that share an owning item into a single AddColumns change.
        /// </summary>
        public override Vallavan.Syntax.DataSetChange Invoke(Tuple<string, IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddColumn>> tupledArg)
        {
            IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddColumn> group = tupledArg.Item2;
            ReportColumns reportColumns = Vallavan.Syntax.Extensions.Append(SeqModule.Map(ColumnReportSelector.Instance, group));
            // GroupBy yields only non-empty groups, so Head and Last are safe here. The owning
            // identifier is taken from the first column of the group.
            Identifier owningItem = SeqModule.Head(group).owningItem;
            // The positions span from the first column's positions to the last column's positions
            // within the group.
            ImmutableArray<Position> positions = @this.spanningPositions(SeqModule.Head(group).columnPositions, SeqModule.Last(group).columnPositions);
            return DataSetChange.NewDataSetChange(new ValueTuple<ConcreteDataSetChange, ImmutableArray<Position>>(ConcreteDataSetChange.NewAddColumns(new ValueTuple<Identifier, ReportColumns>(owningItem, reportColumns)), positions));
        }
    }

    /// <summary>
    /// Projects an added column onto the ReportColumn it carries.
    /// </summary>
    [Serializable]
    internal sealed class ColumnReportSelector : FSharpFunc<Typex_JsonSymbolAstRelatedTypes.AddColumn, ReportColumn>
    {
        public override ReportColumn Invoke(Typex_JsonSymbolAstRelatedTypes.AddColumn column)
        {
            return column.ReportColumn;
        }

        internal static readonly ColumnReportSelector Instance = new ColumnReportSelector();
    }

    /// <summary>
    /// Returns the grouping key for added data items: the name of the owning item.
    /// </summary>
    [Serializable]
    internal sealed class DataItemNameSelector : FSharpFunc<Typex_JsonSymbolAstRelatedTypes.AddDataItem, string>
    {
        public override string Invoke(Typex_JsonSymbolAstRelatedTypes.AddDataItem dataItem)
        {
            return dataItem.owningItem.Name;
        }

        internal static readonly DataItemNameSelector Instance = new DataItemNameSelector();
    }

    [Serializable]
    internal sealed partial class AddDataItemsChangeMapper : FSharpFunc<Tuple<string, IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddDataItem>>, DataSetChange>
    {
        public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
        internal AddDataItemsChangeMapper(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }

        /// <summary>
        /// Works like AddColumnsChangeMapper, but builds an AddDataItems change and uses
        /// itemPositions for the span.
        /// </summary>
        public override Vallavan.Syntax.DataSetChange Invoke(Tuple<string, IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddDataItem>> tupledArg)
        {
            IEnumerable<Typex_JsonSymbolAstRelatedTypes.AddDataItem> snd = tupledArg.Item2;
            ReportDataItems reportDataItems = Vallavan.Syntax.Extensions.Append(SeqModule.Map(DataItemReportSelector.Instance, snd));
            Identifier ident = SeqModule.Head(snd).owningItem;
            // Every group of added data items is placed with Positioning.Last relative to its
            // owning item.
            Positioning positioning = Positioning.Last;
            ImmutableArray<Position> positions = @this.spanningPositions(SeqModule.Head(snd).itemPositions, SeqModule.Last(snd).itemPositions);
            return DataSetChange.NewDataSetChange(new ValueTuple<ConcreteDataSetChange, ImmutableArray<Position>>(ConcreteDataSetChange.NewAddDataItems(new ValueTuple<Positioning, Identifier, ReportDataItems>(positioning, ident, reportDataItems)), positions));
        }
    }

    /// <summary>
    /// Projects an added data item onto the ReportDataItem it carries.
    /// </summary>
    [Serializable]
    internal sealed class DataItemReportSelector : FSharpFunc<Typex_JsonSymbolAstRelatedTypes.AddDataItem, ReportDataItem>
    {
        public override ReportDataItem Invoke(Typex_JsonSymbolAstRelatedTypes.AddDataItem dataItem)
        {
            return dataItem.ReportDataItem;
        }

        internal static readonly DataItemReportSelector Instance = new DataItemReportSelector();
    }

    [Serializable]
    internal sealed partial class ReportExtensionSupplier : FSharpFunc<Unit, FSharpValueOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>>
    {
        /// <summary>
        /// The parser that supplies the parse, identifier and unhandled-property helpers used by
        /// Invoke.
        /// </summary>
        public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

        /// <summary>
        /// The JSON object of the request page extension that is being read.
        /// </summary>
        public Vallavan.Basis.JsonPositionedElement element;
        internal ReportExtensionSupplier(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        /// <summary>
        /// Builds the request page part of a report extension: its properties, control changes as
        /// a layout, action changes, variables and procedures, name and positions. Empty change
        /// lists give no layout or actions node, as for a report's request page.
        /// </summary>
        public override FSharpValueOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> Invoke(Unit unitVar0)
        {
            // The name keeps its positions, so the identifier built from it can point back into
            // the JSON.
            FSharpValueOption<JsonPositionedValue<string>> name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
            Property properties = Property.PropertyEmpty;
            FSharpList<VariableDeclarations> variables = FSharpList<VariableDeclarations>.Empty;
            ProcedureDeclaration procedures = ProcedureDeclaration.ProcedureDeclarationEmpty;
            ControlChange controlChanges = ControlChange.ControlChangeEmpty;
            ActionChange actionChanges = ActionChange.ActionChangeEmpty;
            // Id is skipped on purpose. Unknown keys are reported with the "RequestPageExtension"
            // label and, unlike the report loop, no key is silently accepted.
            foreach (var property in element.EnumerateObject())
            {
                string propertyName = property.Name;
                if (string.Equals("Id", propertyName, StringComparison.OrdinalIgnoreCase))
                    continue;
                else if (string.Equals("Name", propertyName, StringComparison.OrdinalIgnoreCase))
                    name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                else if (string.Equals("Properties", propertyName, StringComparison.OrdinalIgnoreCase))
                    properties = @this.ParseProperties(property.Value);
                else if (string.Equals("ControlChanges", propertyName, StringComparison.OrdinalIgnoreCase))
                    controlChanges = @this.ParseControlChanges(property.Value);
                else if (string.Equals("ActionChanges", propertyName, StringComparison.OrdinalIgnoreCase))
                    actionChanges = @this.ParseActionChanges(property.Value);
                else if (string.Equals("Variables", propertyName, StringComparison.OrdinalIgnoreCase))
                    variables = @this.ParseVariables(property.Value);
                else if (string.Equals("Methods", propertyName, StringComparison.OrdinalIgnoreCase))
                    procedures = Vallavan.Syntax.Extensions.ToProcedureDeclarationSequence(Vallavan.SymbolReference.MethodChoice.SelectProcedures(@this.ParseMethods(property.Value)));
                else
                    @this.unhandledProperty("RequestPageExtension", property);
            }
            FSharpOption<PageExtensionLayout> layout = controlChanges.IsControlChangeEmpty ? null : FSharpOption<PageExtensionLayout>.Some(PageExtensionLayout.NewPageExtensionLayout(controlChanges));
            FSharpOption<PageExtensionActions> actions = actionChanges.IsActionChangeEmpty ? null : FSharpOption<PageExtensionActions>.Some(PageExtensionActions.NewPageExtensionActions(actionChanges));
            // A request page extension carries no triggers or member positions here, so empty
            // values fill those slots.
            var members = new Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>(variables, procedures, EventDeclaration.EventDeclarationEmpty, ImmutableArray<Position>.Empty);
            // Without a Name key, an identifier is made from "RequestPage" and the element's start
            // index. This keeps unnamed request pages apart by where they occur in the JSON.
            Identifier id = name.IsSome ? @this.newId(name) : @this.newIdByNameAndIndex("RequestPage", element.Extent.StartIndex);
            return FSharpValueOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>.NewValueSome(
                new Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>(properties, layout, actions, members, id, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
        }
    }
}
