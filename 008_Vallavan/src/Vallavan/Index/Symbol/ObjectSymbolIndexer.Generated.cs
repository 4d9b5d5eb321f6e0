/*
 * Builds the symbol index of a single source object by folding its syntax tree once and collecting
 * search results. The fold uses a full set of combiners: defaults from `ContextSeqCombiners`, with
 * chosen slots replaced by search objects built from `options`. Code, property, page, report,
 * table, query, XmlPort, enum and DotNet combiners are rebuilt this way, while statement,
 * expression and object combiners are used unchanged. Two pieces of state are shared: a mutable
 * flag handed only to the code-level search, and an identifier dictionary filled before the fold
 * and read by the DotNet container factory. After the fold, each result passes through a mapper
 * and is returned together with the flag.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer {
    /// <summary>
    /// Builds the symbol index for options.SourceObject by folding it once with a set of combiners.
    /// Each combiner produces a sequence of search results for one kind of syntax element. It
    /// returns the mapped results together with a flag that records whether an object reference
    /// escapes.
    /// </summary>
    public static ObjectSymbolIndexResult index(Options options) {
        // F# reference cell shared with `CodeSearch` as the escape flag; it starts false and its
        // `contents` is read only after the fold call returns.
        var hasObjectEscapeRef = new FSharpRef<bool>(false);

        // The declared type spells out the curried shape this property slot needs: container
        // level, then property, then identifier, then positions, giving a result sequence.
        // `PropertyIndexSearchFunction` has to fit that shape to be assigned here.
        FSharpFunc<ContainerLevel, FSharpFunc<Property, FSharpFunc<Identifier,
                FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>>> varFilter =
            new PropertyIndexSearchFunction(options);

        // The default combiners are seeded with `ContainerLevel.Top`, the same level the fold
        // later starts from. Every slot not replaced below keeps the default behaviour taken from
        // this value.
        var seesCE = Folder.SuperCombiner.ContextSeqCombiners<ContainerLevel, ObjectIndexSearchResult<SymbolContext>>(ContainerLevel.Top);

        // The same three type-function instances are shared by many searches below.
        // `controlTypeFuncs` goes to page, report, table and XmlPort searches; the other two reach
        // only `ContainerSearchFunction` and `PageExtensionLayoutSearch`.
        FSharpTypeFunc controlTypeFuncs = ControlTypeFuncs.Instance;
        FSharpTypeFunc actionTypeFuncs = ActionTypeFuncs.Instance;
        FSharpTypeFunc eventResultFactory = EventResultFactory.Instance;

        // Keys are compared by reference identity via `HashIdentity.Reference`, not by structural
        // equality. Two equal-looking `Identifier` values taken from different nodes are therefore
        // separate entries.
        var identifierLookup = new Dictionary<Identifier, Identifier>(HashIdentity.Reference<Identifier>());

        AlObject sourceObject = options.SourceObject;
        // The dictionary is filled only for DotNet objects. For every other object kind it reaches
        // `ContainerIndexFactory` empty, at least as far as this method goes.
        if (sourceObject.Tag == AlObject.Tags.DotNet) {
            // Runs before the fold, so the lookup is complete when `ContainerIndexFactory` uses it
            // during the DotNet part of the fold.
            listConversion(identifierLookup, sourceObject, null);
        }

        // CodeCombiners
        var codeDefaults = seesCE.CodeCombiners;
        // Arguments are positional and must stay in the constructor's slot order. Each
        // `codeDefaults` member keeps the default for its syntax element. Each `new ...(options)`
        // replaces one slot with a search that produces results for that element; `CodeSearch`
        // also receives the escape flag.
        var codeCombiners = new Folder.CodeCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            codeDefaults.fVariableDeclarationEmpty,
            codeDefaults.fVariableDeclarationSequence,
            new SymbolContextSource(options),
            codeDefaults.fVariableDeclarations,
            codeDefaults.fVariableDeclarationsList,
            codeDefaults.fParameterDeclarationEmpty,
            codeDefaults.fParameterDeclarationSequence,
            new ParameterDeclarationSearch(options),
            codeDefaults.fProcedureBody,
            new ProcedureHeaderSearch(options),
            codeDefaults.fProcedureHeader,
            codeDefaults.fProcedureDeclarationEmpty,
            codeDefaults.fProcedureDeclarationSequence,
            new ProcedureDeclarationSearch(options),
            codeDefaults.fEventHeader,
            codeDefaults.fEventDeclarationEmpty,
            codeDefaults.fEventDeclarationSequence,
            new EventDeclarationSearch(options),
            codeDefaults.fCode,
            new CodeSearch(options, hasObjectEscapeRef),
            new OptionValueSearch(options),
            codeDefaults.fOptionValue,
            codeDefaults.fOptionValues,
            new ArrayTypeIndexFunction(options),
            new KeyValueIndexFunction(options),
            new TypeDefinitionPairSearch(options),
            new AnnotationSearch(options),
            codeDefaults.fAnnotation,
            codeDefaults.fAnnotations);

        // PropertyCombiners
        var propertyDefaults = seesCE.PropertyCombiners;
        // `varFilter` fills the slot that follows `fPropertySequence`. The other replaced slots
        // take dispatchers or closures bound to `options`, and the remaining property, condition,
        // filter and order-by slots keep their defaults.
        var propertyCombiners = new Folder.PropertyCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            propertyDefaults.fPermissionEmpty,
            propertyDefaults.fPermissionSequence,
            propertyDefaults.fPermission,
            propertyDefaults.fPropertyEmpty,
            propertyDefaults.fPropertySequence,
            varFilter,
            new MethodIndexDispatcher(options),
            new FieldClassIndexDispatcher(options),
            new DefaultIndexDispatcher(options),
            new AttributesClosureFactory(options),
            new OptionMembersIndexDispatcher(options),
            propertyDefaults.fMultiLanguageProperty,
            propertyDefaults.fInterfaceImplementationsProperty,
            new IntegerIndexDispatcher(options),
            new PropertyBoolSearch(options),
            new PropertyObjectReferenceSearch(options),
            propertyDefaults.fObjectReferencesProperty,
            new PermissionIndexDispatcher(options),
            new ExpressionSearchClosure(options),
            new PositionClosureFactory(options),
            new TableRelationIndexDispatcher(options),
            propertyDefaults.fViewProperty,
            propertyDefaults.fOrderByProperty,
            propertyDefaults.fLinkProperty,
            new CalcFormulaIndexDispatcher(options),
            propertyDefaults.fFieldListProperty,
            propertyDefaults.fPageFieldReferenceProperty,
            new ParameterSearchClosure(options),
            propertyDefaults.fProperties,
            propertyDefaults.fTableRelationList,
            propertyDefaults.fTableRelation,
            propertyDefaults.fConditionList,
            propertyDefaults.fCondition,
            propertyDefaults.fConditionExpressionConst,
            propertyDefaults.fConditionExpressionFilter,
            propertyDefaults.fAtomicFilterExpression,
            propertyDefaults.fUnaryFilterExpression,
            propertyDefaults.fRangeFromFilterExpression,
            propertyDefaults.fSimpleBinaryFilterExpression,
            propertyDefaults.fCompositeBinaryFilterExpression,
            propertyDefaults.fConditionExpressionField,
            propertyDefaults.fConditionExpressionDataItemField,
            propertyDefaults.fCalcFormula,
            propertyDefaults.fOrderByExpressionList,
            propertyDefaults.fOrderByExpression,
            propertyDefaults.fViewExpression);

        // PageCombiners
        var pageDefaults = seesCE.PageCombiners;
        // Page combiners mix three kinds of argument: shared mapper singletons
        // (`Concrete...Mapper.Instance`), defaults, and searches bound to `options`. Most control
        // and action searches also get `controlTypeFuncs`. Because there are many adjacent slots,
        // moving one argument can silently change which element a search handles.
        var pageCombiners = new Folder.PageCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            pageDefaults.fPageControlEmpty,
            pageDefaults.fPageControlSequence,
            ConcretePageControlMapper.Instance,
            pageDefaults.fPageControls,
            new LabelControlSearch(options, controlTypeFuncs),
            new FieldExpressionSearch(options, controlTypeFuncs),
            new ChartSearchFactory(options, controlTypeFuncs),
            new PageControlPropertyPairSearch(options, controlTypeFuncs),
            new ObjectReferenceSearchFactory(options),
            new PageControlReferencePropertySearch(options, controlTypeFuncs),
            new PageGroupClosure(options, controlTypeFuncs),
            pageDefaults.fPageControlAreaEmpty,
            pageDefaults.fPageControlAreaSequence,
            new PageControlAreaSearch(options),
            pageDefaults.fPageActionEmpty,
            pageDefaults.fPageActionSequence,
            new IdentifierPropertySearchFunction(options, controlTypeFuncs),
            new PageIdentifierSearch(options),
            new ActionGroupFactory(options),
            new ActionRefFactory(options),
            new CustomActionFactory(options),
            new PageActionIdentifierSearch(options, controlTypeFuncs),
            new PageControlIdentifierSearch(options, controlTypeFuncs),
            ConcretePageActionMapper.Instance,
            pageDefaults.fPageActionAreaEmpty,
            pageDefaults.fPageActionAreaSequence,
            new PageActionAreaFactory(options),
            new PageViewFactory(options),
            pageDefaults.fPageViewList,
            new AnalysisViewIndexFunc(options),
            pageDefaults.fAnalysisViewList,
            pageDefaults.fPageActions,
            pageDefaults.fPageLayout,
            pageDefaults.fPageViews,
            pageDefaults.fAnalysisViews,
            new ContainerSearchFunction(options, controlTypeFuncs, actionTypeFuncs, eventResultFactory),
            new PageExtensionLayoutSearch(options, controlTypeFuncs, actionTypeFuncs, eventResultFactory),
            ConcreteControlChangeMapper.Instance,
            pageDefaults.fControlAddChange,
            new ControlAddChangeSearch(options, controlTypeFuncs),
            pageDefaults.fControlMoveChange,
            pageDefaults.fControlChangeEmpty,
            pageDefaults.fControlChangeSequence,
            pageDefaults.fPageExtensionLayout,
            ConcreteActionChangeMapper.Instance,
            pageDefaults.fActionAddChange,
            new ActionAddChangeSearch(options, controlTypeFuncs),
            pageDefaults.fActionMoveChange,
            pageDefaults.fActionChangeEmpty,
            pageDefaults.fActionChangeSequence,
            pageDefaults.fPageExtensionActions,
            ConcreteViewChangeMapper.Instance,
            pageDefaults.fViewAddChange,
            new ModifyPageViewIndexFunc(options),
            pageDefaults.fViewMoveChange,
            pageDefaults.fViewChangeEmpty,
            pageDefaults.fViewChangeSequence,
            pageDefaults.fPageExtensionViews,
            pageDefaults.fAnalysisViewAddChange,
            new AnalysisViewAddChangeSearch(options),
            pageDefaults.fAnalysisViewMoveChange,
            pageDefaults.fAnalysisViewChangeList,
            pageDefaults.fPageExtensionAnalysisViews);

        // ReportCombiners
        var reportDefaults = seesCE.ReportCombiners;
        // Only the data item, column, layout and dataset-change slots are replaced here. The
        // labels, rendering and the other report slots keep their defaults.
        var reportCombiners = new Folder.ReportCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            reportDefaults.fDataSet,
            reportDefaults.fReportDataItemsEmpty,
            reportDefaults.fReportDataItemsSequence,
            new ReportDataItemIndexFactory(options, controlTypeFuncs),
            reportDefaults.fReportColumnsEmpty,
            reportDefaults.fReportColumnsSequence,
            new ExpressionIndexFactory(options),
            reportDefaults.fReportDataItemElementEmpty,
            reportDefaults.fReportDataItemElementSequence,
            reportDefaults.fReportDataItemElement,
            reportDefaults.fRendering,
            reportDefaults.fReportLayoutEmpty,
            reportDefaults.fReportLayoutSequence,
            new ReportLayoutResultFunc(options),
            reportDefaults.fLabels,
            reportDefaults.fReportLabelEmpty,
            reportDefaults.fReportLabelSequence,
            reportDefaults.fReportLabel,
            reportDefaults.fMultilanguageReportLabel,
            reportDefaults.fDataSetAddColumnsChange,
            reportDefaults.fDataSetAddDataItemsChange,
            new DataSetChangeSearch(options, controlTypeFuncs),
            reportDefaults.fDataSetChangeEmpty,
            reportDefaults.fDataSetChangeSequence,
            ConcreteDataSetChangeMapper.Instance);

        // TableCombiners
        var tableDefaults = seesCE.TableCombiners;
        // Keys, fields, field modifications and field groups get search factories, and fields and
        // modified fields also receive `controlTypeFuncs`. System fields keep their defaults.
        var tableCombiners = new Folder.TableCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            tableDefaults.fKeyEmpty,
            tableDefaults.fKeySequence,
            new KeyIndexFactory(options),
            tableDefaults.fKeys,
            tableDefaults.fFieldSequence,
            new FieldIndexFactory(options, controlTypeFuncs),
            tableDefaults.fSystemField,
            tableDefaults.fSystemFields,
            new ModifyFieldSearch(options, controlTypeFuncs),
            tableDefaults.fFields,
            tableDefaults.fFieldGroupEmpty,
            tableDefaults.fFieldGroupSequence,
            new FieldGroupSearch(options),
            tableDefaults.fFieldGroupModification,
            tableDefaults.fFieldGroups);

        // QueryCombiners
        var queryDefaults = seesCE.QueryCombiners;
        // `FieldSearchFunction` and `FilterSearchFunction` are called with `options` to get
        // delegates. `FuncConvert.FromFunc` turns those into F# functions so they fit the combiner
        // slots.
        var queryCombiners = new Folder.QueryCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            queryDefaults.fElements,
            queryDefaults.fElementEmpty,
            queryDefaults.fElementSequence,
            queryDefaults.fElement,
            new ObjectReferenceSearchFactory2(options),
            FuncConvert.FromFunc(FieldSearchFunction(options)),
            FuncConvert.FromFunc(FilterSearchFunction(options)));

        // XmlPortCombiners
        var xmlPortDefaults = seesCE.XmlPortCombiners;
        // The two search methods are converted the same way as in the query combiners.
        // `PositionRangeMapper.Instance` is a shared singleton, while the other searches are built
        // per call from `options` and `controlTypeFuncs`.
        var xmlPortCombiners = new Folder.XmlPortCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            xmlPortDefaults.fSchema,
            xmlPortDefaults.fNodeEmpty,
            xmlPortDefaults.fNodeSequence,
            PositionRangeMapper.Instance,
            FuncConvert.FromFunc(XmlPortNodeIdentifierSearch(options, controlTypeFuncs)),
            FuncConvert.FromFunc(TriggerSearchFunction2(options, controlTypeFuncs)),
            new PositionSearchFactory(options, controlTypeFuncs),
            new AttributeSearchFactory(options, controlTypeFuncs),
            new IndexSearchFactory(options, controlTypeFuncs));

        // EnumCombiners
        var enumDefaults = seesCE.EnumCombiners;
        // Only the enum value element is searched; empty and sequence handling keep their
        // defaults.
        var enumCombiners = new Folder.EnumCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            enumDefaults.fEnumValueEmpty,
            enumDefaults.fEnumValueSequence,
            new EnumValueSearch2(options));

        // DotNetCombiners
        var dotNetDefaults = seesCE.DotNetCombiners;
        // `ContainerIndexFactory` is the only consumer of `identifierLookup`, which was filled
        // above for DotNet objects.
        var dotNetCombiners = new Folder.DotNetCombiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            dotNetDefaults.fDotNetAssemblyEmpty,
            dotNetDefaults.fDotNetAssemblySequence,
            dotNetDefaults.fDotNetAssembly,
            dotNetDefaults.fDotNetTypeDeclarationEmpty,
            dotNetDefaults.fDotNetTypeDeclarationSequence,
            new ContainerIndexFactory(options, identifierLookup));

        // Gathers every group into one combiner set for the fold. Statement, expression and object
        // combiners are passed straight from `seesCE`, so those parts of the tree use default
        // handling.
        var combiners = new Folder.Combiners<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            seesCE.StmtCombiners,
            seesCE.ExpCombiners,
            codeCombiners,
            propertyCombiners,
            pageCombiners,
            reportCombiners,
            tableCombiners,
            queryCombiners,
            xmlPortCombiners,
            enumCombiners,
            dotNetCombiners,
            seesCE.ObjectCombiners);

        // Applied to each result once the fold is done; the input and output result types are the
        // same.
        FSharpFunc<ObjectIndexSearchResult<SymbolContext>, ObjectIndexSearchResult<SymbolContext>> resultMapper = ObjectResultMapper.Instance;

        // Starts the fold at `ContainerLevel.Top` with an empty sequence as the accumulator.
        // `containerLevelContextBuilder` is passed as the context builder, and `NoAl` and
        // `SystemFields.None` as further fold arguments.
        var accumulatingCombiners = Folder.Folder.FoldAlObject<ContainerLevel, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>(
            options.SourceObject, ContainerLevel.Top, containerLevelContextBuilder, Folder.RecursionControlModule.NoAl,
            SystemFields.None, SeqModule.Empty<ObjectIndexSearchResult<SymbolContext>>(), combiners);
        // `Seq.map` is lazy, so `resultMapper` runs when the caller enumerates the results. The
        // flag's `contents` is copied here, once the fold call has returned.
        return new ObjectSymbolIndexResult(
            SeqModule.Map<ObjectIndexSearchResult<SymbolContext>, ObjectIndexSearchResult<SymbolContext>>(resultMapper, accumulatingCombiners),
            hasObjectEscapeRef.contents);
    }
}
