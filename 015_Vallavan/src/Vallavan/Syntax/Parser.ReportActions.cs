/*
 * Supplies the semantic actions that a table-driven parser built on FSharp.Text.Parsing runs when
 * it reduces grammar rules for report data sets, columns, request pages, renderings, labels and
 * data-set changes. Each action is a stateless FSharpFunc. Its Invoke reads the values already
 * produced for the rule's right-hand-side symbols through parseState.GetInput, counting from 1,
 * casts them to the expected syntax types and returns the new node boxed as object. Lists of data
 * items, elements, layouts, labels and changes are built by three kinds of action working
 * together: an Empty value, a wrapper that lifts one element, and a Sequence action that pairs the
 * list so far with the next element. Several sections are returned as F# Some, and some actions
 * return null, which is how F# represents None at run time.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Syntax;
using static ParserHelper;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        #pragma warning disable
        /// <summary>
        /// Reduces a data-set section. Symbol 1 is read as a string and symbol 3 carries the
        /// ReportDataItems already built for the body. The DataSet is created with an empty
        /// position array, so no token positions are recorded for the section itself, and the
        /// result is boxed as Some.
        /// </summary>
        [System.Serializable]
        internal sealed class BuildDataSetAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The attribute marks the constructor as non-user code, so debuggers step over it; the
            /// constructor does nothing beyond calling the FSharpFunc base, and every action below
            /// repeats this shape.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BuildDataSetAction() : base() { }
            /// <summary>
            /// The parser calls Invoke at reduction time; GetInput(n) returns the boxed value of
            /// the n-th symbol on the rule's right-hand side, counting from 1.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var objectType = (string)(object)parseState.GetInput(1);
                // UnboxGeneric converts the boxed symbol value to ReportDataItems; if symbol 3
                // held a value of another type, this cast would fail at run time.
                var reportDataItems = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItems>(parseState.GetInput(3));
                DataSet dataSet = DataSet.NewDataSet((reportDataItems, ImmutableArray<Position>.Empty));
                return FSharpOption<DataSet>.Some(dataSet);
            }
            /// <summary>
            /// The class has no instance fields, so one shared instance can serve every reduction
            /// of this rule; each action below exposes its instance the same way.
            /// </summary>
            internal static readonly BuildDataSetAction Instance = new BuildDataSetAction();
        }

        /// <summary>
        /// Produces the shared empty ReportDataItems case without reading any symbol from the parse
        /// state.
        /// </summary>
        [System.Serializable]
        internal sealed class EmptyDataItemsAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EmptyDataItemsAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return ReportDataItems.ReportDataItemsEmpty;
            }
            internal static readonly EmptyDataItemsAction Instance = new EmptyDataItemsAction();
        }

        /// <summary>
        /// Extends a data-items list: symbol 1 is the list built so far and symbol 2 an entry
        /// already wrapped as ReportDataItems, for example by SingleDataItemAction. Because the
        /// accumulated list is always the left operand, reading items a, b and c after the empty
        /// case nests as Sequence(Sequence(Sequence(Empty, a), b), c), so code walking the tree
        /// recovers source order by recursing on the left first.
        /// </summary>
        [System.Serializable]
        internal sealed class DataItemsSequenceAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataItemsSequenceAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var reportDataItems = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItems>(parseState.GetInput(1));
                var reportDataItem = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItems>(parseState.GetInput(2));
                return ReportDataItems.NewReportDataItemsSequence((reportDataItems, reportDataItem));
            }
            internal static readonly DataItemsSequenceAction Instance = new DataItemsSequenceAction();
        }

        /// <summary>
        /// Lifts a single ReportDataItem from symbol 1 into the ReportDataItems union, so it can
        /// serve as the right operand of a sequence.
        /// </summary>
        [System.Serializable]
        internal sealed class SingleDataItemAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SingleDataItemAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var reportDataItem = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItem>(parseState.GetInput(1));
                return ReportDataItems.NewReportDataItem(reportDataItem);
            }
            internal static readonly SingleDataItemAction Instance = new SingleDataItemAction();
        }

        /// <summary>
        /// Reduces a data-item declaration. It reads the name from symbol 3, the table reference
        /// from symbol 5, properties from symbol 8, nested elements from symbol 9 and triggers from
        /// symbol 10, then hands them with the token positions to
        /// ParserHelper.CreateReportDataItem, which builds the node.
        /// </summary>
        [System.Serializable]
        internal sealed class DataItemDeclarationAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataItemDeclarationAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var objectType = (string)(object)parseState.GetInput(1);
                var name = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                // This is a direct cast rather than UnboxGeneric, so symbol 5 must already hold a
                // Reference.
                var dataItemTable = (Reference)(object)parseState.GetInput(5);
                var properties = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(8));
                var dataItemElements = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItemElement>(parseState.GetInput(9));
                var triggers = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Trigger>>(parseState.GetInput(10));
                // The raw reference is tagged with ObjectType.Table, so every data item built here
                // refers to its source as a table.
                var dataItemTable_ = new ObjectReference(ObjectType.Table, dataItemTable);
                // Positions are gathered for symbols 1, 7 and 11, each paired with a token name;
                // symbols 7 and 11 bracket the properties, elements and triggers read from symbols
                // 8 to 10.
                var positions = TokenPositions.Of(1, "T_DATAITEM", 7, "T_LCURLY", 11, "T_RCURLY", parseState);
                return ParserHelper.CreateReportDataItem(name, dataItemTable_, properties, dataItemElements, triggers, positions);
            }
            internal static readonly DataItemDeclarationAction Instance = new DataItemDeclarationAction();
        }

        /// <summary>
        /// Reduces a column declaration into a ReportColumn that holds the name from symbol 3, the
        /// source expression from symbol 5, properties from symbol 8 and two kinds of position
        /// data.
        /// </summary>
        [System.Serializable]
        internal sealed class ColumnDeclarationAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ColumnDeclarationAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var reportColumnType = (string)(object)parseState.GetInput(1);
                var name = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                var sourceExpression = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(5));
                var properties = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(8));
                Identifier tmp0 = name;
                Expression tmp1 = sourceExpression;
                Identifier tmp2 = tmp0;
                // Block.head takes the first entry of the positions gathered for symbol 5, so the
                // column records one position for its source expression, kept apart from the list
                // of positions for symbols 1, 7 and 9 passed last.
                return new ReportColumn(tmp2, tmp1, Block.head<Position>(TokenPositions.Of(5, "expression", parseState)), properties, TokenPositions.Of(1, "T_COLUMN", 7, "T_LCURLY", 9, "T_RCURLY", parseState));
            }
            internal static readonly ColumnDeclarationAction Instance = new ColumnDeclarationAction();
        }

        /// <summary>
        /// Produces the shared empty ReportDataItemElement case without reading any symbol.
        /// </summary>
        [System.Serializable]
        internal sealed class EmptyDataItemElementAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EmptyDataItemElementAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return ReportDataItemElement.ReportDataItemElementEmpty;
            }
            internal static readonly EmptyDataItemElementAction Instance = new EmptyDataItemElementAction();
        }

        /// <summary>
        /// Appends an element to a data-item element list, with the accumulated list from symbol 1
        /// on the left and the new element from symbol 2 on the right, so elements nest to the left
        /// just as data items do.
        /// </summary>
        [System.Serializable]
        internal sealed class DataItemElementSequenceAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataItemElementSequenceAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var dataItemElements = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItemElement>(parseState.GetInput(1));
                var dataItemElement = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItemElement>(parseState.GetInput(2));
                return ReportDataItemElement.NewReportDataItemElementSequence((dataItemElements, dataItemElement));
            }
            internal static readonly DataItemElementSequenceAction Instance = new DataItemElementSequenceAction();
        }

        /// <summary>
        /// Wraps a ReportElement from symbol 1 as a ReportDataItemElement, which lets columns and
        /// nested data items both appear in a data item's element list.
        /// </summary>
        [System.Serializable]
        internal sealed class DataItemElementFromReportElementAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataItemElementFromReportElementAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var dataItemElement = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportElement>(parseState.GetInput(1));
                return ReportDataItemElement.NewReportDataItemElement(dataItemElement);
            }
            internal static readonly DataItemElementFromReportElementAction Instance = new DataItemElementFromReportElementAction();
        }

        /// <summary>
        /// Turns the ReportColumn from symbol 1 into the Column case of ReportElement.
        /// </summary>
        [System.Serializable]
        internal sealed class ColumnReportElementAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ColumnReportElementAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var column = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportColumn>(parseState.GetInput(1));
                return ReportElement.NewColumn(column);
            }
            internal static readonly ColumnReportElementAction Instance = new ColumnReportElementAction();
        }

        /// <summary>
        /// Turns the ReportDataItem from symbol 1 into the DataItem case of ReportElement; together
        /// with DataItemElementFromReportElementAction this lets a data item contain further data
        /// items.
        /// </summary>
        [System.Serializable]
        internal sealed class DataItemReportElementAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataItemReportElementAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var dataItem = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItem>(parseState.GetInput(1));
                return ReportElement.NewDataItem(dataItem);
            }
            internal static readonly DataItemReportElementAction Instance = new DataItemReportElementAction();
        }

        /// <summary>
        /// Returns null without reading the parse state; for an option-typed value, null is the
        /// run-time form of None.
        /// </summary>
        [System.Serializable]
        internal sealed class NullResultAction2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NullResultAction2() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return null;
            }
            internal static readonly NullResultAction2 Instance = new NullResultAction2();
        }

        /// <summary>
        /// Reduces a request-page section. Symbol 1 supplies the name text, symbol 3 the
        /// properties, symbols 4 and 5 the layout and actions options, and symbol 6 a pair whose
        /// first part is a tuple of variable declarations, procedure, event and positions and whose
        /// second part is the trigger list.
        /// </summary>
        [System.Serializable]
        internal sealed class RequestPageAction2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal RequestPageAction2() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var name = (string)(object)parseState.GetInput(1);
                var properties = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(3));
                // These are direct casts to options; a null value in either symbol reads as None,
                // meaning that part of the request page was absent.
                var layoutProperties = (FSharpOption<PageLayout>)(object)parseState.GetInput(4);
                var pageActions = (FSharpOption<PageActions>)(object)parseState.GetInput(5);
                // The pair is split below so that triggers and the declaration tuple reach
                // CreateRequestPage as separate arguments.
                var item5 = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Tuple<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpList<Trigger>>>(parseState.GetInput(6));
                var triggers1 = item5.Item2;
                var tuple = item5.Item1;
                // The identifier takes both its text and its position from symbol 1, with the
                // position recorded under the name keyword.
                var objectIdentifier = new Identifier(name, TokenPosition.Of(1, "keyword", parseState));
                var positions = TokenPositions.Of(1, "T_REQUESTPAGE", 2, "T_LCURLY", 7, "T_RCURLY", parseState);
                // CreateRequestPage returns a six-part tuple of properties, layout, actions,
                // declarations, identifier and positions, which is wrapped in Some as the
                // section's value.
                return FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>.Some(ParserHelper.CreateRequestPage(properties, layoutProperties, pageActions, tuple, triggers1, objectIdentifier, positions));
            }
            internal static readonly RequestPageAction2 Instance = new RequestPageAction2();
        }

        /// <summary>
        /// Returns null, the run-time form of None for an option value, without reading the parse
        /// state.
        /// </summary>
        [System.Serializable]
        internal sealed class NullPageAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NullPageAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return null;
            }
            internal static readonly NullPageAction Instance = new NullPageAction();
        }

        /// <summary>
        /// Reduces a rendering section: the layout list from symbol 3 becomes a Rendering, returned
        /// as Some, while the text in symbol 1 is read but does not go into the result.
        /// </summary>
        [System.Serializable]
        internal sealed class RenderingAction2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal RenderingAction2() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var rendering_ = (string)(object)parseState.GetInput(1);
                var reportLayout = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportLayout>(parseState.GetInput(3));
                var rendering = Rendering.NewRendering(reportLayout);
                return FSharpOption<Rendering>.Some(rendering);
            }
            internal static readonly RenderingAction2 Instance = new RenderingAction2();
        }

        /// <summary>
        /// Produces the shared empty ReportLayout case without reading any symbol.
        /// </summary>
        [System.Serializable]
        internal sealed class EmptyLayoutAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EmptyLayoutAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return ReportLayout.ReportLayoutEmpty;
            }
            internal static readonly EmptyLayoutAction Instance = new EmptyLayoutAction();
        }

        /// <summary>
        /// Appends the layout in symbol 2 to the accumulated layouts in symbol 1, so layouts nest
        /// to the left like the other sequence actions.
        /// </summary>
        [System.Serializable]
        internal sealed class LayoutSequenceAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LayoutSequenceAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var reportLayout = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportLayout>(parseState.GetInput(1));
                var reportLayout_ = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportLayout>(parseState.GetInput(2));
                return ReportLayout.NewReportLayoutSequence((reportLayout, reportLayout_));
            }
            internal static readonly LayoutSequenceAction Instance = new LayoutSequenceAction();
        }

        /// <summary>
        /// Builds one layout entry from the name in symbol 3 and the properties in symbol 6; no
        /// token positions are stored for it.
        /// </summary>
        [System.Serializable]
        internal sealed class LayoutDeclarationAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LayoutDeclarationAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var reportLayoutType = (string)(object)parseState.GetInput(1);
                var name = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                var properties = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(6));
                return ReportLayout.NewReportLayout((name, properties));
            }
            internal static readonly LayoutDeclarationAction Instance = new LayoutDeclarationAction();
        }

        /// <summary>
        /// Returns null, read as None when the target value is an option, without touching the
        /// parse state.
        /// </summary>
        [System.Serializable]
        internal sealed class NullLabelsAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NullLabelsAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return null;
            }
            internal static readonly NullLabelsAction Instance = new NullLabelsAction();
        }

        /// <summary>
        /// Reduces a labels section: the label list from symbol 3 becomes Labels with an empty
        /// position array and is returned as Some.
        /// </summary>
        [System.Serializable]
        internal sealed class LabelsAction2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LabelsAction2() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var objectType = (string)(object)parseState.GetInput(1);
                var reportLabel = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportLabel>(parseState.GetInput(3));
                var labels = Labels.NewLabels((reportLabel, ImmutableArray<Position>.Empty));
                return FSharpOption<Labels>.Some(labels);
            }
            internal static readonly LabelsAction2 Instance = new LabelsAction2();
        }

        /// <summary>
        /// Produces the shared empty ReportLabel case without reading any symbol.
        /// </summary>
        [System.Serializable]
        internal sealed class EmptyLabelAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EmptyLabelAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return ReportLabel.ReportLabelEmpty;
            }
            internal static readonly EmptyLabelAction Instance = new EmptyLabelAction();
        }

        /// <summary>
        /// Appends the label in symbol 2 to the accumulated labels in symbol 1, with the same left
        /// nesting as the other lists.
        /// </summary>
        [System.Serializable]
        internal sealed class LabelSequenceAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LabelSequenceAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var reportLabel = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportLabel>(parseState.GetInput(1));
                var reportLabel_ = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportLabel>(parseState.GetInput(2));
                return ReportLabel.NewReportLabelSequence((reportLabel, reportLabel_));
            }
            internal static readonly LabelSequenceAction Instance = new LabelSequenceAction();
        }

        /// <summary>
        /// Builds a multilanguage label from the name in symbol 3 and the list of
        /// identifier-equals-string pairs in symbol 5, with positions for symbol 1 and for the
        /// parentheses at symbols 2 and 6 that enclose that list.
        /// </summary>
        [System.Serializable]
        internal sealed class MultilanguageLabelAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal MultilanguageLabelAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var reportLabelType = (string)(object)parseState.GetInput(1);
                var name = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                var multilanguageReportLabel = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<IdentifierEqualsString>>(parseState.GetInput(5));
                var positions = TokenPositions.Of(1, "T_LABEL", 2, "T_LPAR", 6, "T_RPAR", parseState);
                return ReportLabel.NewMultilanguageReportLabel((name, multilanguageReportLabel, positions));
            }
            internal static readonly MultilanguageLabelAction Instance = new MultilanguageLabelAction();
        }

        /// <summary>
        /// Builds a plain label from the name in symbol 1 and the caption string in symbol 3, with
        /// positions for symbols 1 and 4.
        /// </summary>
        [System.Serializable]
        internal sealed class LabelDeclarationAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LabelDeclarationAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var name = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1));
                var caption = (string)(object)parseState.GetInput(3);
                var positions = TokenPositions.Of(1, "CodeIdentifier", 4, "T_SEMICOLON", parseState);
                // The null cast supplies None for the label attributes, since this rule carries no
                // attribute list.
                return ReportLabel.NewReportLabel((name, caption, (FSharpOption<LabelAttributes>)null, positions));
            }
            internal static readonly LabelDeclarationAction Instance = new LabelDeclarationAction();
        }

        /// <summary>
        /// Works like LabelDeclarationAction, but also reads a property list from symbol 5. The
        /// terminating semicolon's position is taken from symbol 6 instead of symbol 4, because the
        /// attribute list occupies two extra places.
        /// </summary>
        [System.Serializable]
        internal sealed class LabelWithAttributesAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LabelWithAttributesAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var name = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1));
                var caption = (string)(object)parseState.GetInput(3);
                var properties = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Property>>(parseState.GetInput(5));
                // Extensions.ToLabelAttributes turns the raw property list into the optional
                // attributes value stored on the label.
                var labelAttributes = Extensions.ToLabelAttributes(properties);
                var positions = TokenPositions.Of(1, "CodeIdentifier", 6, "T_SEMICOLON", parseState);
                return ReportLabel.NewReportLabel((name, caption, labelAttributes, positions));
            }
            internal static readonly LabelWithAttributesAction Instance = new LabelWithAttributesAction();
        }

        /// <summary>
        /// Returns null, the run-time form of None for an option value, without reading any symbol.
        /// </summary>
        [System.Serializable]
        internal sealed class NullChangeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NullChangeAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return null;
            }
            internal static readonly NullChangeAction Instance = new NullChangeAction();
        }

        /// <summary>
        /// Reduces a data-set-changes section: the change list in symbol 3 is wrapped in
        /// DataSetChanges and returned as Some.
        /// </summary>
        [System.Serializable]
        internal sealed class DataSetChangesAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataSetChangesAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var dataSetChanges_ = (string)(object)parseState.GetInput(1);
                var dataSetChange = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<DataSetChange>(parseState.GetInput(3));
                var dataSetChanges = DataSetChanges.NewDataSetChanges(dataSetChange);
                return FSharpOption<DataSetChanges>.Some(dataSetChanges);
            }
            internal static readonly DataSetChangesAction Instance = new DataSetChangesAction();
        }

        /// <summary>
        /// Produces the shared empty DataSetChange case without reading any symbol.
        /// </summary>
        [System.Serializable]
        internal sealed class EmptyDataSetChangeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EmptyDataSetChangeAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return DataSetChange.DataSetChangeEmpty;
            }
            internal static readonly EmptyDataSetChangeAction Instance = new EmptyDataSetChangeAction();
        }

        /// <summary>
        /// Appends the change in symbol 2 to the accumulated changes in symbol 1, nesting to the
        /// left like the other sequence actions.
        /// </summary>
        [System.Serializable]
        internal sealed class DataSetChangeSequenceAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataSetChangeSequenceAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var dataSetChanges = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<DataSetChange>(parseState.GetInput(1));
                var dataSetChange = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<DataSetChange>(parseState.GetInput(2));
                return DataSetChange.NewDataSetChangeSequence((dataSetChanges, dataSetChange));
            }
            internal static readonly DataSetChangeSequenceAction Instance = new DataSetChangeSequenceAction();
        }

        /// <summary>
        /// Pairs the ConcreteDataSetChange from symbol 1 with the positions gathered for that
        /// symbol, making it one entry of a DataSetChange list.
        /// </summary>
        [System.Serializable]
        internal sealed class ConcreteChangeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConcreteChangeAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var dataSetChanges = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ConcreteDataSetChange>(parseState.GetInput(1));
                var positions = TokenPositions.Of(1, "ConcreteDataSetChange", parseState);
                return DataSetChange.NewDataSetChange((dataSetChanges, positions));
            }
            internal static readonly ConcreteChangeAction Instance = new ConcreteChangeAction();
        }

        /// <summary>
        /// Describes adding columns to an existing data item: symbol 3 names the target item and
        /// symbol 6 holds the columns. Only the identifier is stored, and this action does not
        /// check that the named item exists.
        /// </summary>
        [System.Serializable]
        internal sealed class AddColumnsAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AddColumnsAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var textConst = (string)(object)parseState.GetInput(1);
                var reportDataItem = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                var dataItemColumns = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportColumns>(parseState.GetInput(6));
                return ConcreteDataSetChange.NewAddColumns((reportDataItem, dataItemColumns));
            }
            internal static readonly AddColumnsAction Instance = new AddColumnsAction();
        }

        /// <summary>
        /// Describes inserting the data items in symbol 6 after the item named in symbol 3; it
        /// differs from AddDataItemsBeforeAction only in the Positioning value it stores.
        /// </summary>
        [System.Serializable]
        internal sealed class AddDataItemsAfterAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AddDataItemsAfterAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var textConst = (string)(object)parseState.GetInput(1);
                var reportDataItem = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                var dataItems = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItems>(parseState.GetInput(6));
                return ConcreteDataSetChange.NewAddDataItems((Positioning.After, reportDataItem, dataItems));
            }
            internal static readonly AddDataItemsAfterAction Instance = new AddDataItemsAfterAction();
        }

        /// <summary>
        /// Mirrors AddDataItemsAfterAction but stores Positioning.Before, so the items in symbol 6
        /// are placed ahead of the item named in symbol 3.
        /// </summary>
        [System.Serializable]
        internal sealed class AddDataItemsBeforeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AddDataItemsBeforeAction() : base() { }
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var textConst = (string)(object)parseState.GetInput(1);
                var reportDataItem = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                var dataItems = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ReportDataItems>(parseState.GetInput(6));
                return ConcreteDataSetChange.NewAddDataItems((Positioning.Before, reportDataItem, dataItems));
            }
            internal static readonly AddDataItemsBeforeAction Instance = new AddDataItemsBeforeAction();
        }
        #pragma warning restore
    }
}
