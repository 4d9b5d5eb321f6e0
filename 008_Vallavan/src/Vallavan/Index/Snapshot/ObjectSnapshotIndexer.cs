/*
 * Builds a full set of fold combiners that produce object index search results, then runs one fold
 * over a source object with them. It starts from the context-sequence defaults for the options'
 * context and rebuilds each syntax-area record (code, properties, pages, reports, tables, queries,
 * XMLports, enums, .NET). Each rebuilt record passes most default members through unchanged and
 * puts handler or search singletons into selected slots. Statement, expression and object
 * combiners are reused as they are. The assembled combiners, values read from the options and an
 * empty result sequence go to Folder.fold, and its output is returned directly.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Index;
using Vallavan.Syntax;
using static Vallavan.Folder.RecursionControlModule;

namespace Vallavan.Index.Snapshot
{
    /// <summary>
    /// Folds a snapshot into index search results.  It starts from the
    /// context-sequence combiners and replaces selected handlers with
    /// snapshot-specific ones.
    /// </summary>
    public static partial class ObjectSnapshotIndexer
    {
        /// <summary>
        /// Reads SourceObject, Context, ContextBuilder and IncludeSystemFields from options and
        /// keeps no state between calls. Every call builds new combiner records, but the handlers
        /// placed in them are static Instance or named static members, so calls share those
        /// objects. The sequence returned is whatever Folder.fold yields, with no further filtering
        /// here.
        /// </summary>
        public static IEnumerable<ObjectIndexSearchResult<TContext>> index<TContext>(Options<TContext> options)
        {
            // The local is declared with its full curried F# function type: context, then
            // Property, Identifier and an ImmutableArray of Position, yielding results. This
            // assignment therefore only compiles while PropertyIndexHandler's Instance is usable
            // as that function type. The local is used once, as the sixth argument of
            // PropertyCombiners below.
            FSharpFunc<TContext, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<TContext>>>>>> fPropertyAssignment =
                PropertyIndexHandler<TContext>.Instance;

            // Every slot not replaced below keeps the behaviour of these context-sequence
            // defaults. options.Context is the same value passed to the fold, so the defaults
            // and the fold work from one combiner set.
            var defaults = SuperCombiner.ContextSeqCombiners<TContext, ObjectIndexSearchResult<TContext>>(options.Context);

            #region code

            // CodeCombiners takes its members positionally, so each argument's place decides which
            // member it fills. Arguments read from code keep the default behaviour, and the
            // Instance arguments are the snapshot-specific replacements. For example, the third
            // argument, VariableDeclarationSequenceHandler, sits between
            // code.fVariableDeclarationSequence and code.fVariableDeclarations. Moving, adding or
            // dropping an argument shifts every later slot.
            var code = defaults.CodeCombiners;
            var codeCombiners = new CodeCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                code.fVariableDeclarationEmpty,
                code.fVariableDeclarationSequence,
                VariableDeclarationSequenceHandler<TContext>.Instance,
                code.fVariableDeclarations,
                code.fVariableDeclarationsList,
                code.fParameterDeclarationEmpty,
                code.fParameterDeclarationSequence,
                ParameterDeclarationSequenceHandler<TContext>.Instance,
                code.fProcedureBody,
                ProcedureBodyHandler<TContext>.Instance,
                code.fProcedureHeader,
                code.fProcedureDeclarationEmpty,
                code.fProcedureDeclarationSequence,
                EventHeaderHandler<TContext>.Instance,
                code.fEventHeader,
                code.fEventDeclarationEmpty,
                code.fEventDeclarationSequence,
                EventDeclarationHandler<TContext>.Instance,
                code.fCode,
                CodeHandler<TContext>.Instance,
                OptionValueHandler<TContext>.Instance,
                code.fOptionValue,
                code.fOptionValues,
                OptionValuesHandler<TContext>.Instance,
                AnnotationHandler<TContext>.Instance,
                OptionNameSearch<TContext>.Instance,
                OptionSequenceSearch<TContext>.Instance,
                ProcedureHeaderHandler<TContext>.Instance,
                code.fAnnotations);

            #endregion

            #region properties

            // Same rebuild for property combiners: the default members for permissions, property
            // lists, table relations, condition lists, filter expressions, calc formulas and
            // order-by pass through. Handler and search singletons fill the other slots. Several
            // searches are taken from differently named static members rather than Instance, such
            // as ConditionFoldSearchInstance on TableRelationSearch and
            // IdentifierFoldSearchInstance on AtomicFilterSearch. Their member name, not just the
            // type, selects the object placed in that slot.
            var property = defaults.PropertyCombiners;
            var propertyCombiners = new PropertyCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                property.fPermissionEmpty,
                property.fPermissionSequence,
                property.fPermission,
                property.fPropertyEmpty,
                property.fPropertySequence,
                fPropertyAssignment,
                PermissionHandler<TContext>.Instance,
                PermissionSequenceHandler<TContext>.Instance,
                PropertyEmptyHandler<TContext>.Instance,
                PropertySequenceHandler<TContext>.Instance,
                TableRelationHandler<TContext>.Instance,
                ConditionListHandler<TContext>.Instance,
                FilterExpressionHandler<TContext>.Instance,
                ConstFilterHandler<TContext>.Instance,
                FilterFieldHandler<TContext>.Instance,
                RangeFilterHandler<TContext>.Instance,
                BinaryFilterHandler<TContext>.Instance,
                CompositeFilterHandler<TContext>.Instance,
                ConditionSearch<TContext>.Instance,
                ConditionExpressionSearch<TContext>.Instance,
                OrderByHandler<TContext>.Instance,
                FilterSearch<TContext>.Instance,
                ViewSearch<TContext>.Instance,
                TableRelationSearch<TContext>.ConditionFoldSearchInstance,
                ConditionListSearch<TContext>.CalcFormulaFoldSearchInstance,
                AtomicFilterSearch<TContext>.IdentifierFoldSearchInstance,
                UnaryFilterSearch<TContext>.SingleIdentifierFoldSearchInstance,
                OrderByExpressionSearch<TContext>.Instance,
                property.fProperties,
                property.fTableRelationList,
                ConditionFieldSearch<TContext>.Instance,
                property.fConditionList,
                CalcFormulaSearch<TContext>.Instance,
                property.fConditionExpressionConst,
                property.fConditionExpressionFilter,
                property.fAtomicFilterExpression,
                property.fUnaryFilterExpression,
                property.fRangeFromFilterExpression,
                property.fSimpleBinaryFilterExpression,
                property.fCompositeBinaryFilterExpression,
                property.fConditionExpressionField,
                property.fConditionExpressionDataItemField,
                property.fCalcFormula,
                property.fOrderByExpressionList,
                property.fOrderByExpression,
                property.fViewExpression);

            #endregion

            #region pages

            // Page combiners mix default members for controls, control areas, actions, action
            // areas, views, layouts and the change lists with page, extension, view, change and
            // data item handlers and searches. Argument order follows the PageCombiners
            // constructor and not any grouping by topic. That is why report-related entries such
            // as ReportLayoutSearch, ReportSearch and DataSetSearch appear inside this record.
            var page = defaults.PageCombiners;
            var pageCombiners = new PageCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                page.fPageControlEmpty,
                page.fPageControlSequence,
                page.fPageControl,
                page.fPageControls,
                PageControlHandler<TContext>.Instance,
                PageControlAreaHandler<TContext>.Instance,
                PageActionHandler<TContext>.Instance,
                PageActionAreaHandler<TContext>.Instance,
                PageViewHandler<TContext>.Instance,
                PageLayoutHandler<TContext>.Instance,
                PageExtensionHandler<TContext>.Instance,
                page.fPageControlAreaEmpty,
                page.fPageControlAreaSequence,
                PageSearch<TContext>.Instance,
                page.fPageActionEmpty,
                page.fPageActionSequence,
                PageExtensionSearch<TContext>.Instance,
                PageViewsSearch<TContext>.Instance,
                AnalysisViewSearch<TContext>.Instance,
                ActionChangeSearch<TContext>.Instance,
                ViewChangeSearch<TContext>.Instance,
                ControlChangeSearch<TContext>.Instance,
                PageFilterSearch<TContext>.Instance,
                page.fPageAction,
                page.fPageActionAreaEmpty,
                page.fPageActionAreaSequence,
                PageLabelSearch<TContext>.Instance,
                DataItemSearch<TContext>.Instance,
                page.fPageViewList,
                ReportLayoutSearch<TContext>.Instance,
                page.fAnalysisViewList,
                page.fPageActions,
                page.fPageLayout,
                page.fPageViews,
                page.fAnalysisViews,
                ReportSearch<TContext>.Instance,
                DataSetSearch<TContext>.Instance,
                page.fControlChange,
                ControlChangeSetSearch<TContext>.Instance,
                ActionChangeSetSearch<TContext>.Instance,
                ViewChangeSetSearch<TContext>.Instance,
                page.fControlChangeEmpty,
                page.fControlChangeSequence,
                page.fPageExtensionLayout,
                page.fActionChange,
                ExtensionLayoutSearch<TContext>.Instance,
                ExtensionActionSearch<TContext>.Instance,
                ExtensionViewSearch<TContext>.Instance,
                page.fActionChangeEmpty,
                page.fActionChangeSequence,
                page.fPageExtensionActions,
                page.fViewChange,
                ActionChangeListSearch<TContext>.Instance,
                ViewChangeListSearch<TContext>.Instance,
                ExtensionAnalysisViewSearch<TContext>.Instance,
                page.fViewChangeEmpty,
                page.fViewChangeSequence,
                page.fPageExtensionViews,
                AnalysisViewChangeSearch<TContext>.Instance,
                ExtensionAnalysisSearch<TContext>.Instance,
                AnalysisViewChangeListSearch<TContext>.Instance,
                page.fAnalysisViewChangeList,
                page.fPageExtensionAnalysisViews);

            #endregion

            #region reports

            // Report combiners keep the default members for data sets, data items, columns,
            // rendering, layouts, labels and data set changes. Handler and search singletons fill
            // the remaining slots for data sets, columns, data items, layouts, labels and data set
            // change sequences.
            var report = defaults.ReportCombiners;
            var reportCombiners = new ReportCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                report.fDataSet,
                report.fReportDataItemsEmpty,
                report.fReportDataItemsSequence,
                DataSetHandler<TContext>.Instance,
                report.fReportColumnsEmpty,
                report.fReportColumnsSequence,
                ReportColumnHandler<TContext>.Instance,
                report.fReportDataItemElementEmpty,
                report.fReportDataItemElementSequence,
                ReportDataItemHandler<TContext>.Instance,
                report.fRendering,
                report.fReportLayoutEmpty,
                report.fReportLayoutSequence,
                ReportLayoutHandler<TContext>.Instance,
                report.fLabels,
                report.fReportLabelEmpty,
                report.fReportLabelSequence,
                ReportLabelHandler<TContext>.Instance,
                ReportLabelSequenceSearch<TContext>.Instance,
                ReportDataSetChangeSearch<TContext>.Instance,
                DataSetChangeSequenceSearch<TContext>.Instance,
                DataSetChangeSearch<TContext>.Instance,
                report.fDataSetChangeEmpty,
                report.fDataSetChangeSequence,
                report.fDataSetChange);

            #endregion

            #region tables

            // Table combiners keep the default members for keys, fields, system fields and field
            // groups. They use handler and search singletons for keys, system fields, fields and
            // field groups. Whether system fields are visited at all is decided by
            // IncludeSystemFields, which goes to the fold call and not to this record.
            var table = defaults.TableCombiners;
            var tableCombiners = new TableCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                table.fKeyEmpty,
                table.fKeySequence,
                KeyHandler<TContext>.Instance,
                table.fKeys,
                table.fFieldSequence,
                SystemFieldHandler<TContext>.Instance,
                FieldHandler<TContext>.Instance,
                table.fSystemFields,
                FieldGroupHandler<TContext>.Instance,
                table.fFields,
                table.fFieldGroupEmpty,
                table.fFieldGroupSequence,
                FieldGroupSearch<TContext>.Instance,
                FieldGroupsSearch<TContext>.Instance,
                table.fFieldGroups);

            #endregion

            #region query / xmlport / enum / dotnet

            // Query combiners keep the four default element members and add handlers for elements,
            // query elements and query filters.
            var query = defaults.QueryCombiners;
            var queryCombiners = new QueryCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                query.fElements,
                query.fElementEmpty,
                query.fElementSequence,
                query.fElement,
                ElementHandler<TContext>.Instance,
                QueryElementHandler<TContext>.Instance,
                QueryFilterHandler<TContext>.Instance);

            // XMLport combiners keep the default schema and node members. Handlers fill the node,
            // schema, node sequence, attribute and text slots.
            var xmlPort = defaults.XmlPortCombiners;
            var xmlPortCombiners = new XmlPortCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                xmlPort.fSchema,
                xmlPort.fNodeEmpty,
                xmlPort.fNodeSequence,
                xmlPort.fNode,
                XmlNodeHandler<TContext>.Instance,
                XmlSchemaHandler<TContext>.Instance,
                XmlNodeSequenceHandler<TContext>.Instance,
                XmlAttributeHandler<TContext>.Instance,
                XmlTextHandler<TContext>.Instance);

            // Only one enum slot, EnumValueHandler, is replaced; the empty and sequence members
            // come from the defaults.
            var enumeration = defaults.EnumCombiners;
            var enumCombiners = new EnumCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                enumeration.fEnumValueEmpty,
                enumeration.fEnumValueSequence,
                EnumValueHandler<TContext>.Instance);

            // .NET combiners keep the default empty and sequence members for assemblies and type
            // declarations. They put handlers in the assembly and type slots.
            var dotNet = defaults.DotNetCombiners;
            var dotNetCombiners = new DotNetCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                dotNet.fDotNetAssemblyEmpty,
                dotNet.fDotNetAssemblySequence,
                DotNetAssemblyHandler<TContext>.Instance,
                dotNet.fDotNetTypeDeclarationEmpty,
                dotNet.fDotNetTypeDeclarationSequence,
                DotNetTypeHandler<TContext>.Instance);

            #endregion

            // Statement, expression and object combiners come straight from defaults, so those
            // parts of the syntax use the context-sequence behaviour. The other nine groups are
            // the records rebuilt above. Combiners is also positional, so each record must stay in
            // its place in this argument list.
            var folder = new Combiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                defaults.StmtCombiners,
                defaults.ExpCombiners,
                codeCombiners,
                propertyCombiners,
                pageCombiners,
                reportCombiners,
                tableCombiners,
                queryCombiners,
                xmlPortCombiners,
                enumCombiners,
                dotNetCombiners,
                defaults.ObjectCombiners);

            // Everything the fold needs, apart from the combiners, comes from options: the source
            // object, the context, the context builder and whether system fields are included.
            // NoAl comes from the statically imported RecursionControlModule. SeqModule.Empty
            // supplies an empty sequence of results as the value handed to the fold next to the
            // combiners. options.Context is the same value that produced defaults, so the fold and
            // the combiners work from one context.
            return Vallavan.Folder.Folder.fold<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                options.SourceObject,
                options.Context,
                options.ContextBuilder,
                NoAl,
                options.IncludeSystemFields,
                SeqModule.Empty<ObjectIndexSearchResult<TContext>>(),
                folder);
        }
    }
}
