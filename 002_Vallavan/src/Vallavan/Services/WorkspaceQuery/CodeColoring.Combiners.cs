/*
 * Assembles the complete set of fold callbacks that turn a parsed syntax tree into sequences of
 * code-coloring tokens, with one callback family per construct kind. Every family is closed over
 * NodePath and IEnumerable<CodeToken> through the aliases below. The single method first builds
 * base statement and expression families, then builds the final ones by reusing a few base fields
 * and adding callbacks that carry the workspace symbol index or the source text. The other ten
 * families are built once, each from static members plus objects seeded with one shared empty
 * token sequence. All twelve finished families go, in a fixed order, into one returned Combiners
 * value.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Collections;

using NodePath = Vallavan.Semantics.NodePath;
using Combiners = Vallavan.Folder.Combiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using StmtCombiners = Vallavan.Folder.StmtCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using ExpCombiners = Vallavan.Folder.ExpCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using CodeCombiners = Vallavan.Folder.CodeCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using PropertyCombiners = Vallavan.Folder.PropertyCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using PageCombiners = Vallavan.Folder.PageCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using ReportCombiners = Vallavan.Folder.ReportCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using TableCombiners = Vallavan.Folder.TableCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using QueryCombiners = Vallavan.Folder.QueryCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using XmlPortCombiners = Vallavan.Folder.XmlPortCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using EnumCombiners = Vallavan.Folder.EnumCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using DotNetCombiners = Vallavan.Folder.DotNetCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;
using ObjectCombiners = Vallavan.Folder.ObjectCombiners<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>
    /// Folders over the syntax tree that produce code coloring tokens.
    /// </summary>
    public static partial class CodeColoring
    {
        /// <summary>
        /// Every call builds and returns a new Combiners value, and nothing in the shown code
        /// caches it between calls. The source string reaches only the SourceTokens callback in the
        /// expression family. The index reaches only IdentifierSymbolFunc, IdentifiedExpressionFunc
        /// and IndexedNumberFunc, which are also expression callbacks. Every family is filled by
        /// positional constructor arguments. If two slots of a family share a parameter type,
        /// swapping them still compiles, so argument order must be kept in step with each family's
        /// constructor.
        /// </summary>
        internal static Combiners combiners(string source, NodePath fragmentNodePath, Index.Symbol.WorkspaceSymbolIndex index)
        {
            // One empty sequence from FSharp.Core serves every argument-taking callback below
            // except the three that take the index and the one that takes the source text. F#
            // sequences built by Seq.empty are immutable, so the callbacks can share this instance
            // without each needing its own. Enumerating it from any of them yields no tokens.
            IEnumerable<CodeToken> empty = SeqModule.Empty<CodeToken>();


            // Base statement family of 22 callbacks, four of them seeded with the shared empty
            // sequence. Only four of its fields are read again: fStmtEmpty, fStmtExp, fCaseEmpty
            // and fCaseElseEmpty, all by stmtCombiners. Because that construction reads these
            // fields, this value must be built first. In the final list each reused field takes
            // the argument position where this list passes ConstantTokensFunction over empty
            // (second), ExpressionResultSelector (fifth), ConstantTokenFunc over empty (tenth) and
            // ConstantTokenClosure over empty (twelfth).
            StmtCombiners baseStmtCombiners =
                new StmtCombiners
                    (
                        StatementPairAppender.Instance,
                        new ConstantTokensFunction(empty),
                        StatementResultSelector.Instance,
                        AssignmentTokenAppender.Instance,
                        ExpressionResultSelector.Instance,
                        ExpressionAndStatementsAppender.Instance,
                        ExpressionStatementAppender.Instance,
                        CaseTokensAppender.Instance,
                        CasePairAppender.Instance,
                        new ConstantTokenFunc(empty),
                        ExprStmtConcat.ExprStmtConcatInstance,
                        new ConstantTokenClosure(empty),
                        StmtResultSelector.StmtResultSelectorInstance,
                        ExprStmtJoin.ExprStmtJoinInstance,
                        StmtExprConcat.StmtExprConcatInstance,
                        ForLoopTokensFactory.ForLoopTokensFactoryInstance,
                        ExprExprStmtConcat.ExprExprStmtConcatInstance,
                        ExprStmtPair.ExprStmtPairInstance,
                        new ConstantPositionedTokens(empty),
                        ExprResultSelector.ExprResultSelectorInstance,
                        new FixedTokenList(empty),
                        StmtResultOnly.StmtResultOnlyInstance
                    );


            // Base expression family of 21 callbacks, eleven of them seeded with the shared empty
            // sequence. Only fExpressionEmpty, fIdentifierSequence and fQualifiedName are read
            // again, by expCombiners, which therefore has to be built after this. Those three
            // fields take the first, second and fifth argument positions in the final list. Here
            // those positions hold ConstantTokens over empty, IdentifierListConcat and
            // IdentifierQualifiedConcat. This value itself is not passed to the returned
            // Combiners.
            ExpCombiners baseExpCombiners =
                new ExpCombiners
                    (
                        new ConstantTokens(empty),
                        IdentifierListConcat.IdentifierListConcatInstance,
                        ExprPairConcat.ExprPairConcatInstance,
                        new IdentifierConstantTokens(empty),
                        IdentifierQualifiedConcat.IdentifierQualifiedConcatInstance,
                        new NameConstantTokens(empty),
                        ExprResultPositioned.ExprResultPositionedInstance,
                        IdentifierExprResult.IdentifierExprResultInstance,
                        new NameFixedTokens(empty),
                        new CapturedStringTokensFunc(empty),
                        new PositionTokensFunc(empty),
                        new IntTokensFunc(empty),
                        UnaryOperatorFold.Instance,
                        BinaryOperatorFold.Instance,
                        ConditionalFold.Instance,
                        ExpressionConcatFold.Instance,
                        ExpressionPairFold.Instance,
                        new NameTokensFunc(empty),
                        new LiteralTokensFunc(empty),
                        new IdentifierTokensFunc(empty),
                        new CapturedPositionTokensFunc(empty)
                    );


            // Declaration-level family of 29 callbacks, passed to the result exactly as built
            // here. Eight are seeded with the shared empty sequence: NodePathTokensFunc,
            // CapturedNodeTokensFunc, OptionalStatementFold, ConstantTokenFunction,
            // InitialTokenFunction, TypeMemberCombiner, OptionValueTokenFunction and
            // ConstantTypeDefinitionTokens. The other 21 come from static Instance members. No
            // callback in this family is given the source text or the symbol index, so it does not
            // vary between calls.
            CodeCombiners codeCombiners =
                new CodeCombiners
                    (
                        new NodePathTokensFunc(empty),
                        DeclarationConcatFold.Instance,
                        AnnotationsFoldFactory.Instance,
                        AccessModifierSelectFold.Instance,
                        DeclarationsConcatFold.Instance,
                        new CapturedNodeTokensFunc(empty),
                        ParameterConcatFold.Instance,
                        ParameterTypeSelectFold.Instance,
                        new OptionalStatementFold(empty),
                        TypeDefinitionTokenSelector.Instance,
                        ProcedureHeaderBuilder.Instance,
                        new ConstantTokenFunction(empty),
                        ProcedureDeclarationAppender.Instance,
                        ProcedureBodyCombiner.Instance,
                        ParameterTokenAppender.Instance,
                        new InitialTokenFunction(empty),
                        EventDeclarationAppender.Instance,
                        EventHandlerTokenSelector.Instance,
                        new TypeMemberCombiner(empty),
                        QualifiedNameTokenSelector.Instance,
                        EnumValueTokenSelector.Instance,
                        new OptionValueTokenFunction(empty),
                        IdentifierListAppender.Instance,
                        DimensionedTypeSelector.Instance,
                        KeyValueTokenAppender.Instance,
                        TypeDefinitionResultSelector.Instance,
                        new ConstantTypeDefinitionTokens(empty),
                        IdentifierResultSelector.Instance,
                        AnnotationTokenAppender.Instance
                    );


            // Property family of 46 positional callbacks, all handed to the result unchanged.
            // Fifteen are constructed over the shared empty sequence. These are the fourteen from
            // NodePathTokenProvider through PropertyObjectReferenceListTokens that take it, plus
            // CalcConditionsAppender near the end. Every other slot uses a static Instance member.
            // As with the other families, neither the source nor the index is passed in here.
            // Inserting or removing an argument shifts every later slot, so edits must follow the
            // constructor's parameter list exactly.
            PropertyCombiners propertyCombiners =
                new PropertyCombiners
                    (
                        new NodePathTokenProvider(empty),
                        PermissionTokenAppender.Instance,
                        new PropertyPermissionInfoConstant(empty),
                        new NodePathTokenSupplier(empty),
                        PropertyTokenAppender.Instance,
                        new PropertyIdentifierConstant(empty),
                        new PropertyStringValueTokens(empty),
                        new PropertyStringValueFallbackTokens(empty),
                        new PropertyStringListTokens(empty),
                        new PropertyLabelFactory(empty),
                        PropertyOptionalIdentifierResultSelector.Instance,
                        new PropertyIdentifierPairTokens(empty),
                        new PropertyQualifiedPairTokens(empty),
                        new PropertyIntegerTokens(empty),
                        new PropertyBooleanTokens(empty),
                        new PropertyObjectReferenceTokens(empty),
                        new PropertyObjectReferenceListTokens(empty),
                        PropertyPermissionResultSelector.Instance,
                        PropertyColoringFactory.Instance,
                        IdentifierColoringFactory.Instance,
                        TableRelationsColoring.Instance,
                        ViewExpressionColoring.Instance,
                        OrderByColoring.Instance,
                        ConditionListColoring.Instance,
                        CalcFormulaColoring.Instance,
                        FieldsColoring.Instance,
                        IdentifierColoring.Instance,
                        MethodHeaderColoringFactory.Instance,
                        PropertyColoring.Instance,
                        TableRelationListColoring.Instance,
                        ConditionFieldColoring.Instance,
                        ConditionListAppendColoring.Instance,
                        FieldConditionColoring.Instance,
                        ExpressionColoring.Instance,
                        FilterExpressionResultSelector.Instance,
                        ContextlessExpressionSelector.Instance,
                        OperatorlessExpressionSelector.Instance,
                        ExpressionTokenSelector.Instance,
                        ExpressionPairAppender.Instance,
                        FilterExpressionPairAppender.Instance,
                        FieldFilterExtraSelector.Instance,
                        DottedIdentifierAppender.Instance,
                        new CalcConditionsAppender(empty),
                        OrderByListAppender.Instance,
                        SortFieldsSelector.Instance,
                        SortedFieldsConditionsAppender.Instance
                    );


            // Page family, the longest list at 63 callbacks. Eight are constructed over the shared
            // empty sequence: InitialTokensProvider, ReturnTokens, ConstantNodeTokens,
            // ConstantIdentifierTokens, ConstantPathTokens, ConstantTokens2, ConstantTokenProvider
            // and ConstantTokenSource. The static member names are not uniform. The first part of
            // the list reads Instance, while from IdentifierPropertyAppender onward most read a
            // class-specific name such as IdentifierPropertyAppenderInstance. Adding or moving a
            // callback therefore means checking each class for its own static member.
            PageCombiners pageCombiners =
                new PageCombiners
                    (
                        new InitialTokensProvider(empty),
                        PageControlPairAppender.Instance,
                        ConcretePageControlSelector.Instance,
                        PageControlSelector.Instance,
                        PropertySelector.Instance,
                        ExpressionPropertyAppender.Instance,
                        PropertyTypeSelector.Instance,
                        TypedPropertySelector.Instance,
                        PropertyReferenceSelector.Instance,
                        PropertyUidSelector.Instance,
                        PageGroupBuilder.Instance,
                        new ReturnTokens(empty),
                        AppendControlAreas.Instance,
                        AppendControlAndProperty.Instance,
                        new ConstantNodeTokens(empty),
                        AppendActions.Instance,
                        PropertyTokens.Instance,
                        new ConstantIdentifierTokens(empty),
                        AppendPropertyAndActions.Instance,
                        AppendIdentifierAndProperty.Instance,
                        PropertyResultTokens.Instance,
                        PropertyPassTokens.Instance,
                        PropertyOutTokens.Instance,
                        ConcreteActionTokens.Instance,
                        new ConstantPathTokens(empty),
                        AppendActionAreas.Instance,
                        AppendActionAndProperty.Instance,
                        AppendOptionalLayout.Instance,
                        AppendPropertyList.Instance,
                        ValueTokens.Instance,
                        AppendAnalysisViews.Instance,
                        ActionAreaTokens.Instance,
                        ControlAreaTokens.Instance,
                        PropertyListTokens.Instance,
                        ViewResultSelector.Instance,
                        PropertyTokenFactory.Instance,
                        PageExtensionTokenFactory.Instance,
                        ConcreteControlChangeSelector.Instance,
                        IdentifierPageControlJoiner.Instance,
                        IdentifierPropertyJoiner.Instance,
                        IdentifierListJoiner.Instance,
                        new ConstantTokens2(empty),
                        ControlChangeConcatenator.Instance,
                        ControlChangeResultSelector.Instance,
                        ActionChangeResultSelector.Instance,
                        IdentifierPageActionJoiner.Instance,
                        IdentifierPropertyAppender.IdentifierPropertyAppenderInstance,
                        IdentifierListAppender2.IdentifierListAppenderInstance,
                        new ConstantTokenProvider(empty),
                        ActionChangeAppender.ActionChangeAppenderInstance,
                        ActionChangeResult.ActionChangeResultInstance,
                        ConcreteViewChangeResult.ConcreteViewChangeResultInstance,
                        OptionalIdentifierViewAppender.OptionalIdentifierViewAppenderInstance,
                        IdentifierPropertyPlainAppender.IdentifierPropertyPlainAppenderInstance,
                        OptionalIdentifierListAppender.OptionalIdentifierListAppenderInstance,
                        new ConstantTokenSource(empty),
                        ViewChangeAppender.ViewChangeAppenderInstance,
                        ViewChangeResult.ViewChangeResultInstance,
                        OptionalIdentifierAnalysisViewAppender.OptionalIdentifierAnalysisViewAppenderInstance,
                        IdentifierPropertyPositionedAppender.IdentifierPropertyPositionedAppenderInstance,
                        OptionalIdentifierKeywordListAppender.OptionalIdentifierKeywordListAppenderInstance,
                        AnalysisViewChangeAppender.AnalysisViewChangeAppenderInstance,
                        AnalysisViewChangeListResult.AnalysisViewChangeListResultInstance
                    );


            // Report family of 25 callbacks. Eight are constructed over the shared empty sequence:
            // ConstantTokenWrapper, ConstantTokenFunc2, ReportTokenConstantFunc,
            // LayoutConstantTokenFunc, LabelConstantTokenFunc, LabelTokenFunc,
            // IdentifierListConstantFunc and EmptyTokenFunc. The rest are read from static members
            // whose names follow no single pattern. For example, TokenSequenceAppender exposes
            // AppendInstance and PositionedTokenFactory exposes PositionedFactoryInstance, so the
            // exact member has to be taken from each class.
            ReportCombiners reportCombiners =
                new ReportCombiners
                    (
                        ReportDataItemsResult.ReportDataItemsResultInstance,
                        new ConstantTokenWrapper(empty),
                        ReportDataItemsAppender.ReportDataItemsAppenderInstance,
                        ReportElementClosureFactory.ReportElementClosureFactoryInstance,
                        new ConstantTokenFunc2(empty),
                        TokenSequenceAppender.AppendInstance,
                        PositionedTokenFactory.PositionedFactoryInstance,
                        new ReportTokenConstantFunc(empty),
                        ReportDataItemAppender.ReportDataItemAppendInstance,
                        ReportElementResultSelector.ReportElementSelectorInstance,
                        ReportLayoutResultSelector.ReportLayoutSelectorInstance,
                        new LayoutConstantTokenFunc(empty),
                        ReportLayoutAppender.ReportLayoutAppendInstance,
                        PropertyResultSelector.PropertySelectorInstance,
                        ReportLabelResultSelector.ReportLabelSelectorInstance,
                        new LabelConstantTokenFunc(empty),
                        ReportLabelAppender.ReportLabelAppendInstance,
                        new LabelTokenFunc(empty),
                        new IdentifierListConstantFunc(empty),
                        IdentifierColumnsAppender.IdentifierColumnsAppendInstance,
                        PositionedDataItemsAppender.PositionedDataItemsAppendInstance,
                        IdentifierPropertyAppender2.IdentifierPropertyAppendInstance,
                        new EmptyTokenFunc(empty),
                        DataSetChangeAppender.DataSetChangeAppendInstance,
                        ConcreteDataSetChangeSelector.ConcreteDataSetChangeSelectorInstance
                    );


            // Table family of 15 callbacks. Only FallbackTokenFunc, FixedSystemFieldColoring and
            // FixedPathColoring are created here over the shared empty sequence. The remaining
            // twelve come from static Instance members, apart from KeyAppender, which uses
            // KeyAppendInstance. No per-call input other than that empty sequence reaches this
            // family, so every call builds an equivalent table family.
            TableCombiners tableCombiners =
                new TableCombiners
                (
                    new FallbackTokenFunc(empty),
                    KeyAppender.KeyAppendInstance,
                    BindingTokenFactory.Instance,
                    KeyColorSelector.Instance,
                    FieldListAppender.Instance,
                    TypeDefinitionAppender.Instance,
                    new FixedSystemFieldColoring(empty),
                    SystemFieldListAppender.Instance,
                    IdentifierPropertyAppender3.Instance,
                    FieldResultSelector.Instance,
                    new FixedPathColoring(empty),
                    FieldGroupAppender.Instance,
                    IndexedIdentifierColorer.Instance,
                    FieldGroupModificationColorer.Instance,
                    FieldGroupSelector.Instance);

            // Query family of 7 callbacks. FixedQueryColoring is the only one constructed here,
            // over the shared empty sequence, in the second position. The other six are static
            // Instance members. The family does not see the source text or the symbol index, so
            // its output depends only on what the fold passes into its callbacks.
            QueryCombiners queryCombiners =
                new QueryCombiners
                (
                    QueryElementSelector.Instance,
                    new FixedQueryColoring(empty),
                    QueryElementAppender.Instance,
                    AbstractQueryElementSelector.Instance,
                    ReferenceTokenBuilder.Instance,
                    FieldTokenJoiner.Instance,
                    NameTokenJoiner.Instance
                );


            // XmlPort family of 9 callbacks. StoredTokenSource, in the second position, is the
            // only one constructed over the shared empty sequence. The other eight are static
            // Instance members. Like most families here it is built the same way on every call and
            // is passed to the result without change.
            XmlPortCombiners xmlPortCombiners =
                new XmlPortCombiners
                    (
                        XmlPortPassThrough.Instance,
                        new StoredTokenSource(empty),
                        XmlPortTokenConcat.Instance,
                        AbstractXmlPortPassThrough.Instance,
                        XmlPortPropertyJoiner.Instance,
                        XmlPortPropertyAppender.Instance,
                        PositionTokenFactory.Instance,
                        PropertyPassThrough.Instance,
                        ExpressionPropertyJoiner.Instance
                    );


            // Enum family, the shortest list here with 3 callbacks. StoredNodeTokens is
            // constructed over the shared empty sequence in the first position.
            // EnumValueTokenJoiner and PropertyIdPassThrough are static Instance members.
            EnumCombiners enumCombiners =
                new EnumCombiners
                    (
                        new StoredNodeTokens(empty),
                        EnumValueTokenJoiner.Instance,
                        PropertyIdPassThrough.Instance
                    );

            // .NET family of 6 callbacks. StoredPathTokens (first) and StoredDeclarationTokens
            // (fourth) are constructed over the shared empty sequence. AssemblyTokenJoiner,
            // PropertyTypeTokenJoiner, DeclarationTokenMerger and AliasedExpressionFactory come
            // from static Instance members.
            DotNetCombiners dotNetCombiners =
                new DotNetCombiners
                    (
                        new StoredPathTokens(empty),
                        AssemblyTokenJoiner.Instance,
                        PropertyTypeTokenJoiner.Instance,
                        new StoredDeclarationTokens(empty),
                        DeclarationTokenMerger.Instance,
                        AliasedExpressionFactory.Instance
                    );


            // Object family of 33 callbacks, and the only family in which every argument is a
            // static Instance member. None is constructed here and none takes the empty sequence,
            // source or index. It is built identically on every call, and only its position in the
            // returned Combiners links it to the other families.
            ObjectCombiners objectCombiners =
                new ObjectCombiners
                (
                    PropertyAndEventAppender.Instance,
                    InterfaceDeclarationFactory.Instance,
                    PropertyAndProcedureAppender.Instance,
                    InterfaceBodyColoring.Instance,
                    PageSectionsFactory.Instance,
                    PropertyBlockColoring.Instance,
                    PageTokenFactory.Instance,
                    ObjectTokenFactory.Instance,
                    ViewTokenFactory.Instance,
                    TokenResultFinisher.Instance,
                    TokenChainStarter.Instance,
                    PageTokenFinisher.Instance,
                    DataSetChangesChainStarter.Instance,
                    ObjectTokenFactory2.Instance,
                    TableTokenFactory.Instance,
                    ColoringBuilder.Instance,
                    ObjectColoringFactory.Instance,
                    ObjectBodyAppender.Instance,
                    QueryColoringSelector.Instance,
                    ProcedureSectionAppender.Instance,
                    XmlPortSelector.Instance,
                    PropertyProcedureEventAppender.Instance,
                    ProcedureResultSelector.Instance,
                    PropertyEnumAppender.Instance,
                    EnumValueColoringFactory.Instance,
                    ColoringOwner.Instance,
                    PropertyResultSelector2.Instance,
                    ObjectReferenceResultSelector.Instance,
                    IdentifiedResultSelector.Instance,
                    IdentifiedPartialApplication.Instance,
                    NamedResultSelector.Instance,
                    AssemblyAppender.Instance,
                    TupleResultSelector.Instance
                );


            // Final statement family, again 22 positional callbacks. The four reused base fields
            // keep their base argument positions, and every other slot is a static Instance
            // member. The objects created per call in this family are therefore only those the
            // reused fields carry from baseStmtCombiners. Replacing one of the reused fields with
            // a new instance would sever that link, and a changed base entry would then no longer
            // reach the result.
            StmtCombiners stmtCombiners =
                new StmtCombiners
                    (
                        StatementPairSequenceFactory.Instance,
                        baseStmtCombiners.fStmtEmpty,
                        StatementSequenceFactory.Instance,
                        AssignmentSequenceFactory.Instance,
                        baseStmtCombiners.fStmtExp,
                        IfStatementTokensFactory.Instance,
                        ExpressionStatementTokensFactory.Instance,
                        CaseStatementTokensFactory.Instance,
                        CasePairTokensFactory.Instance,
                        baseStmtCombiners.fCaseEmpty,
                        CaseLineTokensFactory.Instance,
                        baseStmtCombiners.fCaseElseEmpty,
                        CaseElseTokensFactory.Instance,
                        ExpressionBodyTokensFactory.Instance,
                        StatementConditionTokensFactory.Instance,
                        ForStatementTokensFactory.Instance,
                        RangeStatementTokensFactory.Instance,
                        GuardedStatementTokensFactory.Instance,
                        PositionOnlyTokensFactory.Instance,
                        ExpressionTokensFactory.Instance,
                        KeywordTokenFunc.Instance,
                        StatementTokensFunc.Instance
                    );


            // Final expression family of 21 callbacks, and the only place where the per-call
            // inputs enter. The index is given to the fourth, eighth and twelfth callbacks, and
            // the source text to SourceTokens in the nineteenth slot. The fields taken from
            // baseExpCombiners fill the first, second and fifth slots. All other slots are static
            // Instance members, so the family changes between calls only through those four
            // constructed callbacks and the reused base fields.
            ExpCombiners expCombiners =
                new ExpCombiners
                    (
                        baseExpCombiners.fExpressionEmpty,
                        baseExpCombiners.fIdentifierSequence,
                        BinaryExpressionTokensFunc.Instance,
                        new IdentifierSymbolFunc(index),
                        baseExpCombiners.fQualifiedName,
                        NumericLiteralFunc.Instance,
                        BracketedExpressionFunc.Instance,
                        new IdentifiedExpressionFunc(index),
                        DateTimeLiteralStringFunc.Instance,
                        DateTimeLiteralTextFunc.Instance,
                        BooleanLiteralFunc.Instance,
                        new IndexedNumberFunc(index),
                        UnaryOperatorFunc.Instance,
                        BinaryTokenFactory.Instance,
                        ConditionalTokenFactory.Instance,
                        BracketedTokenFactory.Instance,
                        BracketedTokensFactory.Instance,
                        NumericLiteralTokens.Instance,
                        new SourceTokens(source),
                        DateTimeLiteralTokens.Instance,
                        BooleanLiteralTokens.Instance
                    );


            // The twelve families go in the order statement, expression, code, property, page,
            // report, table, query, XmlPort, enum, .NET and object. That order is bound
            // positionally to the Combiners constructor. Only the final statement and expression
            // families are passed. baseStmtCombiners and baseExpCombiners reach the result solely
            // through the fields read from them above.
            return new Combiners
                (
                    stmtCombiners,
                    expCombiners,
                    codeCombiners,
                    propertyCombiners,
                    pageCombiners,
                    reportCombiners,
                    tableCombiners,
                    queryCombiners,
                    xmlPortCombiners,
                    enumCombiners,
                    dotNetCombiners,
                    objectCombiners
                );
        }
    }
}
