/*
 * Turns the symbols matched by grammar rules for object bodies, field group changes and query
 * elements into syntax tree values, as actions for the FSharp.Text.Parsing runtime. Each nested
 * class is a stateless FSharpFunc whose Invoke reads the rule's matched symbols with
 * parseState.GetInput, where 1 is the first right-hand-side symbol, then casts or unboxes each
 * value to its node type and builds the result. Most body actions take a procedure section paired
 * with a trigger list, split the pair, and hand the parts to ParserHelper factories. Each class
 * exposes one shared Instance.
 */
using System;
using System.Collections.Immutable;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;

namespace Vallavan.Syntax
{
    using ProcedureSection = System.Tuple<Microsoft.FSharp.Collections.FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>;
    using ProcedureSectionWithTriggers = System.Tuple<System.Tuple<Microsoft.FSharp.Collections.FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, Microsoft.FSharp.Collections.FSharpList<Trigger>>;

    public static partial class Parser
    {
        internal sealed partial class FieldGroupAddLastParser : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads symbols 1, 3, 5 and 8 of the rule. Symbols 1, 7 and 9 are passed to
            /// TokenPositions.Of under the names T_ADDLAST, T_LCURLY and T_RCURLY, so the resulting
            /// FieldGroup modification carries where those three tokens appeared. It is tagged
            /// FieldGroupModification.AddLast.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string keyword = (string)parseState.GetInput(1);
                // UnboxGeneric is the F# unbox, so a value of the wrong type throws here rather
                // than building a bad node.
                Identifier name = UnboxGeneric<Identifier>(parseState.GetInput(3));
                FSharpList<Identifier> fields = UnboxGeneric<FSharpList<Identifier>>(parseState.GetInput(5));
                Property properties = UnboxGeneric<Property>(parseState.GetInput(8));
                return FieldGroup.NewFieldGroupModification(name, FieldGroupModification.AddLast, fields, properties, global::ParserHelper.TokenPositions.Of(1, "T_ADDLAST", 7, "T_LCURLY", 9, "T_RCURLY", parseState));
            }

            /// <summary>
            /// Invoke reads only its argument and keeps no fields, so one shared instance is enough
            /// for every reduction.
            /// </summary>
            internal static readonly FieldGroupAddLastParser Instance = new FieldGroupAddLastParser();
        }

        /// <summary>
        /// Action for rules whose value is nothing; Invoke ignores the parse state and returns
        /// null.
        /// </summary>
        [Serializable]
        internal sealed class NullResultParser : FSharpFunc<IParseState, object>
        {
            internal NullResultParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                return null;
            }

            internal static readonly NullResultParser Instance = new NullResultParser();
        }

        /// <summary>
        /// Lifts the integer at symbol 1 into Some, giving an optional int value.
        /// </summary>
        [Serializable]
        internal sealed class OptionalIntParser : FSharpFunc<IParseState, object>
        {
            internal OptionalIntParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Unboxing a boxed value to int throws InvalidCastException if symbol 1 holds a
                // boxed value of another type, and NullReferenceException if it holds null.
                int value = (int)parseState.GetInput(1);
                return FSharpOption<int>.Some(value);
            }

            internal static readonly OptionalIntParser Instance = new OptionalIntParser();
        }

        /// <summary>
        /// Yields the properties, once combined with the triggers, paired with the whole procedure
        /// section, so variables, events and positions pass through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTriggersParser : FSharpFunc<IParseState, object>
        {
            internal PropertyTriggersParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                ProcedureSectionWithTriggers section = UnboxGeneric<ProcedureSectionWithTriggers>(parseState.GetInput(2));
                FSharpList<Trigger> triggers = section.Item2;
                ProcedureSection procedures = section.Item1;
                // PropertiesAndTriggers is handed both the property value from symbol 1 and the
                // trigger list split off symbol 2, and its result becomes the first tuple item.
                Property property = global::ParserHelper.PropertiesAndTriggers(properties, triggers);
                return new Tuple<Property, ProcedureSection>(property, procedures);
            }

            internal static readonly PropertyTriggersParser Instance = new PropertyTriggersParser();
        }

        /// <summary>
        /// Like PropertyTriggersParser, but only the procedure declaration (Item2 of the section)
        /// goes into the result; the section's variable declarations, event declaration and
        /// positions are dropped.
        /// </summary>
        [Serializable]
        internal sealed class PropertyProcedureParser : FSharpFunc<IParseState, object>
        {
            internal PropertyProcedureParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                ProcedureSectionWithTriggers section = UnboxGeneric<ProcedureSectionWithTriggers>(parseState.GetInput(2));
                FSharpList<Trigger> triggers = section.Item2;
                ProcedureSection procedures = section.Item1;
                return new Tuple<Property, ProcedureDeclaration>(global::ParserHelper.PropertiesAndTriggers(properties, triggers), procedures.Item2);
            }

            internal static readonly PropertyProcedureParser Instance = new PropertyProcedureParser();
        }

        /// <summary>
        /// Builds a table body from five symbols in fixed order: properties, fields, optional keys,
        /// optional field groups, then the procedure section with triggers.
        /// </summary>
        [Serializable]
        internal sealed class TableBodyParser : FSharpFunc<IParseState, object>
        {
            internal TableBodyParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                Fields fields = (Fields)parseState.GetInput(2);
                // An F# None is null at runtime, so this plain cast lets an absent option through
                // unchanged instead of throwing; the same holds for each option cast in this file.
                FSharpOption<Keys> keys = (FSharpOption<Keys>)parseState.GetInput(3);
                FSharpOption<FieldGroups> fieldGroups = (FSharpOption<FieldGroups>)parseState.GetInput(4);
                ProcedureSectionWithTriggers section = UnboxGeneric<ProcedureSectionWithTriggers>(parseState.GetInput(5));
                FSharpList<Trigger> triggers = section.Item2;
                ProcedureSection procedures = section.Item1;
                // Procedures and triggers go to CreateTableBody as separate arguments, in that
                // order.
                return global::ParserHelper.CreateTableBody(properties, fields, keys, fieldGroups, procedures, triggers);
            }

            internal static readonly TableBodyParser Instance = new TableBodyParser();
        }

        /// <summary>
        /// Builds a page body from properties, four optional sections (layout, actions, views,
        /// analysis views) at symbols 2 to 5, and the procedure section with triggers at symbol 6.
        /// </summary>
        [Serializable]
        internal sealed class PageBodyParser : FSharpFunc<IParseState, object>
        {
            internal PageBodyParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                FSharpOption<PageLayout> layout = (FSharpOption<PageLayout>)parseState.GetInput(2);
                FSharpOption<PageActions> actions = (FSharpOption<PageActions>)parseState.GetInput(3);
                FSharpOption<PageViews> views = (FSharpOption<PageViews>)parseState.GetInput(4);
                FSharpOption<AnalysisViews> analysisViews = (FSharpOption<AnalysisViews>)parseState.GetInput(5);
                ProcedureSectionWithTriggers section = UnboxGeneric<ProcedureSectionWithTriggers>(parseState.GetInput(6));
                FSharpList<Trigger> triggers = section.Item2;
                ProcedureSection procedures = section.Item1;
                return global::ParserHelper.CreatePageBody(properties, layout, actions, views, analysisViews, procedures, triggers);
            }

            internal static readonly PageBodyParser Instance = new PageBodyParser();
        }

        /// <summary>
        /// Same symbol layout as PageBodyParser, but every optional section uses its page extension
        /// type and the result comes from CreatePageExtensionBody.
        /// </summary>
        [Serializable]
        internal sealed class PageExtensionBodyParser : FSharpFunc<IParseState, object>
        {
            internal PageExtensionBodyParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                FSharpOption<PageExtensionLayout> layout = (FSharpOption<PageExtensionLayout>)parseState.GetInput(2);
                FSharpOption<PageExtensionActions> actions = (FSharpOption<PageExtensionActions>)parseState.GetInput(3);
                FSharpOption<PageExtensionViews> views = (FSharpOption<PageExtensionViews>)parseState.GetInput(4);
                FSharpOption<PageExtensionAnalysisViews> analysisViews = (FSharpOption<PageExtensionAnalysisViews>)parseState.GetInput(5);
                ProcedureSectionWithTriggers section = UnboxGeneric<ProcedureSectionWithTriggers>(parseState.GetInput(6));
                FSharpList<Trigger> triggers = section.Item2;
                ProcedureSection procedures = section.Item1;
                return global::ParserHelper.CreatePageExtensionBody(properties, layout, actions, views, analysisViews, procedures, triggers);
            }

            internal static readonly PageExtensionBodyParser Instance = new PageExtensionBodyParser();
        }

        /// <summary>
        /// Reads the same five leading symbols as PageExtensionBodyParser but builds no body: it
        /// returns them as a five-item tuple, with no procedure section involved.
        /// </summary>
        [Serializable]
        internal sealed class PageExtensionTupleParser : FSharpFunc<IParseState, object>
        {
            internal PageExtensionTupleParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                FSharpOption<PageExtensionLayout> layout = (FSharpOption<PageExtensionLayout>)parseState.GetInput(2);
                FSharpOption<PageExtensionActions> actions = (FSharpOption<PageExtensionActions>)parseState.GetInput(3);
                FSharpOption<PageExtensionViews> views = (FSharpOption<PageExtensionViews>)parseState.GetInput(4);
                FSharpOption<PageExtensionAnalysisViews> analysisViews = (FSharpOption<PageExtensionAnalysisViews>)parseState.GetInput(5);
                return new Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>(properties, layout, actions, views, analysisViews);
            }

            internal static readonly PageExtensionTupleParser Instance = new PageExtensionTupleParser();
        }

        /// <summary>
        /// Builds a report body from properties, an optional data set, an optional request page,
        /// optional rendering and labels, and the procedure section with triggers at symbol 6.
        /// </summary>
        [Serializable]
        internal sealed class ReportBodyParser : FSharpFunc<IParseState, object>
        {
            internal ReportBodyParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                FSharpOption<DataSet> dataSet = (FSharpOption<DataSet>)parseState.GetInput(2);
                // The request page arrives already assembled as one option of a six-item tuple:
                // properties, optional page layout, optional page actions, a procedure section, an
                // identifier and positions. It is passed on whole to CreateReportBody.
                FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, ProcedureSection, Identifier, ImmutableArray<Position>>> requestPage = (FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, ProcedureSection, Identifier, ImmutableArray<Position>>>)parseState.GetInput(3);
                FSharpOption<Rendering> rendering = (FSharpOption<Rendering>)parseState.GetInput(4);
                FSharpOption<Labels> labels = (FSharpOption<Labels>)parseState.GetInput(5);
                ProcedureSectionWithTriggers section = UnboxGeneric<ProcedureSectionWithTriggers>(parseState.GetInput(6));
                FSharpList<Trigger> triggers = section.Item2;
                ProcedureSection procedures = section.Item1;
                return global::ParserHelper.CreateReportBody(properties, dataSet, requestPage, rendering, labels, procedures, triggers);
            }

            internal static readonly ReportBodyParser Instance = new ReportBodyParser();
        }

        /// <summary>
        /// Same symbol layout as ReportBodyParser, with data set changes in place of the data set
        /// and a request page tuple that uses the page extension layout and actions types.
        /// </summary>
        [Serializable]
        internal sealed class ReportExtensionBodyParser : FSharpFunc<IParseState, object>
        {
            internal ReportExtensionBodyParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                FSharpOption<DataSetChanges> dataSetChanges = (FSharpOption<DataSetChanges>)parseState.GetInput(2);
                FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, ProcedureSection, Identifier, ImmutableArray<Position>>> requestPage = (FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, ProcedureSection, Identifier, ImmutableArray<Position>>>)parseState.GetInput(3);
                FSharpOption<Rendering> rendering = (FSharpOption<Rendering>)parseState.GetInput(4);
                FSharpOption<Labels> labels = (FSharpOption<Labels>)parseState.GetInput(5);
                ProcedureSectionWithTriggers section = UnboxGeneric<ProcedureSectionWithTriggers>(parseState.GetInput(6));
                FSharpList<Trigger> triggers = section.Item2;
                ProcedureSection procedures = section.Item1;
                return global::ParserHelper.CreateReportExtensionBody(properties, dataSetChanges, requestPage, rendering, labels, procedures, triggers);
            }

            internal static readonly ReportExtensionBodyParser Instance = new ReportExtensionBodyParser();
        }

        /// <summary>
        /// Returns a triple of properties (combined with the triggers through
        /// PropertiesAndTriggers), the query elements from symbol 2, and the procedure section
        /// without its triggers.
        /// </summary>
        [Serializable]
        internal sealed class QueryElementsParser : FSharpFunc<IParseState, object>
        {
            internal QueryElementsParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                Property properties = UnboxGeneric<Property>(parseState.GetInput(1));
                QueryElements elements = (QueryElements)parseState.GetInput(2);
                ProcedureSectionWithTriggers section = UnboxGeneric<ProcedureSectionWithTriggers>(parseState.GetInput(3));
                FSharpList<Trigger> triggers = section.Item2;
                ProcedureSection procedures = section.Item1;
                return new Tuple<Property, QueryElements, ProcedureSection>(global::ParserHelper.PropertiesAndTriggers(properties, triggers), elements, procedures);
            }

            internal static readonly QueryElementsParser Instance = new QueryElementsParser();
        }

        /// <summary>
        /// Wraps the single query element at symbol 3 as a QueryElements value. Its positions are
        /// always empty here, unlike the sequence action, which records where its first element
        /// appeared.
        /// </summary>
        [Serializable]
        internal sealed class SingleQueryElementsParser : FSharpFunc<IParseState, object>
        {
            internal SingleQueryElementsParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string keyword = (string)parseState.GetInput(1);
                QueryElement element = UnboxGeneric<QueryElement>(parseState.GetInput(3));
                return QueryElements.NewQueryElements((element, ImmutableArray<Position>.Empty));
            }

            internal static readonly SingleQueryElementsParser Instance = new SingleQueryElementsParser();
        }

        /// <summary>
        /// Action for rules with no query element; it returns the shared QueryElementEmpty case.
        /// </summary>
        [Serializable]
        internal sealed class EmptyQueryElementParser : FSharpFunc<IParseState, object>
        {
            internal EmptyQueryElementParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                return QueryElement.QueryElementEmpty;
            }

            internal static readonly EmptyQueryElementParser Instance = new EmptyQueryElementParser();
        }

        /// <summary>
        /// Chains one element onto the rest: symbol 1 is wrapped as a QueryElement with its own
        /// position, then paired with symbol 2 as a sequence. For example, if symbol 2 was built by
        /// this action from B over an empty element, a list A then B gives Sequence(Element(A),
        /// Sequence(Element(B), Empty)).
        /// </summary>
        [Serializable]
        internal sealed class QueryElementSequenceParser : FSharpFunc<IParseState, object>
        {
            internal QueryElementSequenceParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                AbstractQueryElement first = UnboxGeneric<AbstractQueryElement>(parseState.GetInput(1));
                QueryElement rest = UnboxGeneric<QueryElement>(parseState.GetInput(2));
                // Records the source span of symbol 1 under the name AbstractQueryElement, so each
                // element in a sequence keeps its own position.
                ImmutableArray<Position> positions = global::ParserHelper.TokenPositions.Of(1, "AbstractQueryElement", parseState);
                return QueryElement.NewQueryElementSequence((QueryElement.NewQueryElement((first, positions)), rest));
            }

            internal static readonly QueryElementSequenceParser Instance = new QueryElementSequenceParser();
        }

        /// <summary>
        /// Builds a data item from the name at symbol 3, the table reference at symbol 5, the
        /// properties at symbol 8 and the nested query elements at symbol 9.
        /// </summary>
        [Serializable]
        internal sealed class QueryDataItemParser : FSharpFunc<IParseState, object>
        {
            internal QueryDataItemParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string keyword = (string)parseState.GetInput(1);
                Identifier name = UnboxGeneric<Identifier>(parseState.GetInput(3));
                Reference tableReference = (Reference)parseState.GetInput(5);
                Property properties = UnboxGeneric<Property>(parseState.GetInput(8));
                QueryElement children = UnboxGeneric<QueryElement>(parseState.GetInput(9));
                // The reference read from symbol 5 is always tagged as a table object, whatever
                // the rule matched.
                ObjectReference table = new ObjectReference(ObjectType.Table, tableReference);
                return AbstractQueryElement.NewQueryDataItem((name, table, children, properties));
            }

            internal static readonly QueryDataItemParser Instance = new QueryDataItemParser();
        }

        /// <summary>
        /// Builds a column whose second identifier, from symbol 5, is stored as Some; its
        /// properties are read from symbol 8.
        /// </summary>
        [Serializable]
        internal sealed class QueryColumnWithAliasParser : FSharpFunc<IParseState, object>
        {
            internal QueryColumnWithAliasParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string keyword = (string)parseState.GetInput(1);
                Identifier name = UnboxGeneric<Identifier>(parseState.GetInput(3));
                Identifier source = UnboxGeneric<Identifier>(parseState.GetInput(5));
                Property properties = UnboxGeneric<Property>(parseState.GetInput(8));
                return AbstractQueryElement.NewQueryColumn((name, FSharpOption<Identifier>.Some(source), properties));
            }

            internal static readonly QueryColumnWithAliasParser Instance = new QueryColumnWithAliasParser();
        }

        /// <summary>
        /// Builds a column with no second identifier, so the option is None. Its rule has two fewer
        /// symbols before the properties, which sit at symbol 6 instead of 8.
        /// </summary>
        [Serializable]
        internal sealed class QueryColumnParser : FSharpFunc<IParseState, object>
        {
            internal QueryColumnParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string keyword = (string)parseState.GetInput(1);
                Identifier name = UnboxGeneric<Identifier>(parseState.GetInput(3));
                Property properties = UnboxGeneric<Property>(parseState.GetInput(6));
                return AbstractQueryElement.NewQueryColumn((name, FSharpOption<Identifier>.None, properties));
            }

            internal static readonly QueryColumnParser Instance = new QueryColumnParser();
        }

        /// <summary>
        /// Builds a filter from the name at symbol 3, the identifier at symbol 5 and the properties
        /// at symbol 8. Unlike a column, the second identifier is required and is stored directly
        /// rather than as an option.
        /// </summary>
        [Serializable]
        internal sealed class QueryFilterParser : FSharpFunc<IParseState, object>
        {
            internal QueryFilterParser()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string keyword = (string)parseState.GetInput(1);
                Identifier name = UnboxGeneric<Identifier>(parseState.GetInput(3));
                Identifier source = UnboxGeneric<Identifier>(parseState.GetInput(5));
                Property properties = UnboxGeneric<Property>(parseState.GetInput(8));
                return AbstractQueryElement.NewQueryFilter((name, source, properties));
            }

            internal static readonly QueryFilterParser Instance = new QueryFilterParser();
        }

        [Serializable]
        internal sealed partial class PlaceholderParser : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Internal parameterless constructor, matching the other action classes.
            /// </summary>
            internal PlaceholderParser()
            {
            }
        }
    }
}
