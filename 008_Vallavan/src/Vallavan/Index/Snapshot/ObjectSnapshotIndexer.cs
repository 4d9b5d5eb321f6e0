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
        public static IEnumerable<ObjectIndexSearchResult<TContext>> index<TContext>(Options<TContext> options)
        {
            // The explicit curried type makes the handler convert to the F# function shape the
            // property combiner expects for an assignment: context, property, identifier and the
            // positions where it occurs, returning that node's results.
            FSharpFunc<TContext, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<TContext>>>>>> fPropertyAssignment =
                PropertyIndexHandler<TContext>.Handler;

            // Every slot not replaced below keeps the behaviour of these context-sequence
            // defaults. options.Combiners2 is the same value passed to the fold, so the defaults
            // and the fold work from one combiner set.
            var defaults = SuperCombiner.ContextSeqCombiners<TContext, ObjectIndexSearchResult<TContext>>(options.Combiners2);

            #region code

            var code = defaults.CodeCombiners;
            // The arguments are positional and several neighbours share one delegate type, so
            // moving a handler one slot up or down still compiles but wires it to the wrong syntax
            // node. Keep the order exactly as the constructor declares it.
            var codeCombiners = new CodeCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                code.fVariableDeclarationEmpty,
                code.fVariableDeclarationSequence,
                VariableDeclarationSequenceHandler<TContext>.Handler,
                code.fVariableDeclarations,
                code.fVariableDeclarationsList,
                code.fParameterDeclarationEmpty,
                code.fParameterDeclarationSequence,
                ParameterDeclarationSequenceHandler<TContext>.Handler,
                code.fProcedureBody,
                ProcedureBodyHandler<TContext>.Handler,
                code.fProcedureHeader,
                code.fProcedureDeclarationEmpty,
                code.fProcedureDeclarationSequence,
                EventHeaderHandler<TContext>.Handler,
                code.fEventHeader,
                code.fEventDeclarationEmpty,
                code.fEventDeclarationSequence,
                EventDeclarationHandler<TContext>.Handler,
                code.fCode,
                CodeHandler<TContext>.Handler,
                OptionValueHandler<TContext>.Handler,
                code.fOptionValue,
                code.fOptionValues,
                OptionValuesHandler<TContext>.Handler,
                AnnotationHandler<TContext>.Handler,
                OptionNameSearch<TContext>.Handler,
                OptionSequenceSearch<TContext>.Handler,
                ProcedureHeaderHandler<TContext>.Handler,
                code.fAnnotations);

            #endregion

            #region properties

            var property = defaults.PropertyCombiners;
            // Positional like the code combiners: defaults and handlers are interleaved, and a
            // swap between two filter or search slots of the same signature would not be caught by
            // the compiler.
            var propertyCombiners = new PropertyCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                property.fPermissionEmpty,
                property.fPermissionSequence,
                property.fPermission,
                property.fPropertyEmpty,
                property.fPropertySequence,
                fPropertyAssignment,
                PermissionHandler<TContext>.Handler,
                PermissionSequenceHandler<TContext>.Handler,
                PropertyEmptyHandler<TContext>.Handler,
                PropertySequenceHandler<TContext>.Handler,
                TableRelationHandler<TContext>.Handler,
                ConditionListHandler<TContext>.Handler,
                FilterExpressionHandler<TContext>.Handler,
                ConstFilterHandler<TContext>.Handler,
                FilterFieldHandler<TContext>.Handler,
                RangeFilterHandler<TContext>.Handler,
                BinaryFilterHandler<TContext>.Handler,
                CompositeFilterHandler<TContext>.Handler,
                ConditionSearch<TContext>.Handler,
                ConditionExpressionSearch<TContext>.Handler,
                OrderByHandler<TContext>.Handler,
                FilterSearch<TContext>.Handler,
                ViewSearch<TContext>.Handler,
                TableRelationSearch<TContext>.Handler,
                ConditionListSearch<TContext>.Handler,
                AtomicFilterSearch<TContext>.Handler,
                UnaryFilterSearch<TContext>.Handler,
                OrderByExpressionSearch<TContext>.Handler,
                property.fProperties,
                property.fTableRelationList,
                ConditionFieldSearch<TContext>.Handler,
                property.fConditionList,
                CalcFormulaSearch<TContext>.Handler,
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

            var page = defaults.PageCombiners;
            // Page and page-extension nodes mix defaults for empty, sequence and list nodes with
            // snapshot handlers for controls, actions, views, layouts and extension changes.
            // Argument order must match the constructor.
            var pageCombiners = new PageCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                page.fPageControlEmpty,
                page.fPageControlSequence,
                page.fPageControl,
                page.fPageControls,
                PageControlHandler<TContext>.Handler,
                PageControlAreaHandler<TContext>.Handler,
                PageActionHandler<TContext>.Handler,
                PageActionAreaHandler<TContext>.Handler,
                PageViewHandler<TContext>.Handler,
                PageLayoutHandler<TContext>.Handler,
                PageExtensionHandler<TContext>.Handler,
                page.fPageControlAreaEmpty,
                page.fPageControlAreaSequence,
                PageSearch<TContext>.Handler,
                page.fPageActionEmpty,
                page.fPageActionSequence,
                PageExtensionSearch<TContext>.Handler,
                PageViewsSearch<TContext>.Handler,
                AnalysisViewSearch<TContext>.Handler,
                ActionChangeSearch<TContext>.Handler,
                ViewChangeSearch<TContext>.Handler,
                ControlChangeSearch<TContext>.Handler,
                PageFilterSearch<TContext>.Handler,
                page.fPageAction,
                page.fPageActionAreaEmpty,
                page.fPageActionAreaSequence,
                PageLabelSearch<TContext>.Handler,
                DataItemSearch<TContext>.Handler,
                page.fPageViewList,
                ReportLayoutSearch<TContext>.Handler,
                page.fAnalysisViewList,
                page.fPageActions,
                page.fPageLayout,
                page.fPageViews,
                page.fAnalysisViews,
                ReportSearch<TContext>.Handler,
                DataSetSearch<TContext>.Handler,
                page.fControlChange,
                ControlChangeSetSearch<TContext>.Handler,
                ActionChangeSetSearch<TContext>.Handler,
                ViewChangeSetSearch<TContext>.Handler,
                page.fControlChangeEmpty,
                page.fControlChangeSequence,
                page.fPageExtensionLayout,
                page.fActionChange,
                ExtensionLayoutSearch<TContext>.Handler,
                ExtensionActionSearch<TContext>.Handler,
                ExtensionViewSearch<TContext>.Handler,
                page.fActionChangeEmpty,
                page.fActionChangeSequence,
                page.fPageExtensionActions,
                page.fViewChange,
                ActionChangeListSearch<TContext>.Handler,
                ViewChangeListSearch<TContext>.Handler,
                ExtensionAnalysisViewSearch<TContext>.Handler,
                page.fViewChangeEmpty,
                page.fViewChangeSequence,
                page.fPageExtensionViews,
                AnalysisViewChangeSearch<TContext>.Handler,
                ExtensionAnalysisSearch<TContext>.Handler,
                AnalysisViewChangeListSearch<TContext>.Handler,
                page.fAnalysisViewChangeList,
                page.fPageExtensionAnalysisViews);

            #endregion

            #region reports

            var report = defaults.ReportCombiners;
            // Data sets, columns, data items, layouts, labels and data-set changes get snapshot
            // handlers; the empty and sequence cases stay on the defaults.
            var reportCombiners = new ReportCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                report.fDataSet,
                report.fReportDataItemsEmpty,
                report.fReportDataItemsSequence,
                DataSetHandler<TContext>.Handler,
                report.fReportColumnsEmpty,
                report.fReportColumnsSequence,
                ReportColumnHandler<TContext>.Handler,
                report.fReportDataItemElementEmpty,
                report.fReportDataItemElementSequence,
                ReportDataItemHandler<TContext>.Handler,
                report.fRendering,
                report.fReportLayoutEmpty,
                report.fReportLayoutSequence,
                ReportLayoutHandler<TContext>.Handler,
                report.fLabels,
                report.fReportLabelEmpty,
                report.fReportLabelSequence,
                ReportLabelHandler<TContext>.Handler,
                ReportLabelSequenceSearch<TContext>.Handler,
                ReportDataSetChangeSearch<TContext>.Handler,
                DataSetChangeSequenceSearch<TContext>.Handler,
                DataSetChangeSearch<TContext>.Handler,
                report.fDataSetChangeEmpty,
                report.fDataSetChangeSequence,
                report.fDataSetChange);

            #endregion

            #region tables

            var table = defaults.TableCombiners;
            // Keys, system fields, fields and field groups are indexed by snapshot handlers; the
            // list and sequence folding of them comes from the defaults.
            var tableCombiners = new TableCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                table.fKeyEmpty,
                table.fKeySequence,
                KeyHandler<TContext>.Handler,
                table.fKeys,
                table.fFieldSequence,
                SystemFieldHandler<TContext>.Handler,
                FieldHandler<TContext>.Handler,
                table.fSystemFields,
                FieldGroupHandler<TContext>.Handler,
                table.fFields,
                table.fFieldGroupEmpty,
                table.fFieldGroupSequence,
                FieldGroupSearch<TContext>.Handler,
                FieldGroupsSearch<TContext>.Handler,
                table.fFieldGroups);

            #endregion

            #region query / xmlport / enum / dotnet

            var query = defaults.QueryCombiners;
            // Elements keep the default structural folding; element, query element and query
            // filter nodes go to snapshot handlers.
            var queryCombiners = new QueryCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                query.fElements,
                query.fElementEmpty,
                query.fElementSequence,
                query.fElement,
                ElementHandler<TContext>.Handler,
                QueryElementHandler<TContext>.Handler,
                QueryFilterHandler<TContext>.Handler);

            var xmlPort = defaults.XmlPortCombiners;
            // Schema and node structure keep the defaults, while nodes, schemas, node sequences,
            // attributes and text use snapshot handlers.
            var xmlPortCombiners = new XmlPortCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                xmlPort.fSchema,
                xmlPort.fNodeEmpty,
                xmlPort.fNodeSequence,
                xmlPort.fNode,
                XmlNodeHandler<TContext>.Handler,
                XmlSchemaHandler<TContext>.Handler,
                XmlNodeSequenceHandler<TContext>.Handler,
                XmlAttributeHandler<TContext>.Handler,
                XmlTextHandler<TContext>.Handler);

            var enumeration = defaults.EnumCombiners;
            // Only enum values get a snapshot handler; empty and sequence nodes stay on the
            // defaults.
            var enumCombiners = new EnumCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                enumeration.fEnumValueEmpty,
                enumeration.fEnumValueSequence,
                EnumValueHandler<TContext>.Handler);

            var dotNet = defaults.DotNetCombiners;
            // Assemblies and type declarations are indexed by snapshot handlers; the empty and
            // sequence cases stay on the defaults.
            var dotNetCombiners = new DotNetCombiners<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                dotNet.fDotNetAssemblyEmpty,
                dotNet.fDotNetAssemblySequence,
                DotNetAssemblyHandler<TContext>.Handler,
                dotNet.fDotNetTypeDeclarationEmpty,
                dotNet.fDotNetTypeDeclarationSequence,
                DotNetTypeHandler<TContext>.Handler);

            #endregion

            // Statement, expression and object combiners stay entirely on the defaults; only the
            // nine groups built above carry snapshot handlers. The group order follows the
            // Combiners constructor.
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

            // The fold walks options.Source with the assembled folder; results from every handler
            // are merged into one lazy sequence, and the empty sequence passed here is the seed,
            // so a snapshot with no matching objects yields an empty result rather than null.
            return Vallavan.Folder.Folder.fold<TContext, IEnumerable<ObjectIndexSearchResult<TContext>>>(
                options.Source,
                options.Combiners2,
                options.Filter2,
                NoAl,
                options.Scope,
                SeqModule.Empty<ObjectIndexSearchResult<TContext>>(),
                folder);
        }
    }
}
