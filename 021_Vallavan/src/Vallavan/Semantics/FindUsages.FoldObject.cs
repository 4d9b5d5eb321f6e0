/*
 * Runs one fold over the AL object in options.ean, starting from the node path `top`, using a
 * combiner set that matches nodePathUnitCombiners except in the slots that are replaced by
 * FindUsages handler objects. Every handler receives the same options, the caller's results list,
 * a qualified reference built from options.eap and the folded object's NameReference, and the
 * integer symbol that options.eaq gives to targetObjectRef. Four handlers also receive the
 * target's ObjectType. Most statements only give an existing combiner set a new name; the
 * constructor calls are the only steps that change behaviour. The method returns nothing, and
 * anything the handlers record ends up in the caller's results list once the fold has finished.
 */
#pragma warning disable CS8981, FS9380

#nullable enable

namespace Vallavan.Semantics {
    using System;
    using System.Collections.Immutable;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Vallavan;
    using Vallavan.Folder;
    using Vallavan.Index;
    using Vallavan.Index.Symbol;
    using Vallavan.Semantics;
    using Vallavan.Syntax;
    using Vallavan.Workspace;

#line (309,8)-(309,17) "Vallavan/Semantics/FindUsages.fs"
    public static partial class FindUsages {
        /// <summary>
        /// Builds the custom combiners and then folds in a single pass. There is no early exit, so
        /// the whole object is visited from `top` whatever the target is. targetObjectRef is never
        /// handed to a handler as it is. Handlers only see its symbol number and its ObjectType, so
        /// two references that yield the same symbol and type are treated the same way. This method
        /// itself never reads results and never adds to it.
        /// </summary>
        internal static void dzt(
            FindUsages.FindUsageOptions options,
            NodePath top,
            Combiners<NodePath, Unit> nodePathUnitCombiners,
            QualifiedObjectReference targetObjectRef,
            global::System.Collections.Generic.List<Link> results) {


#line (311,9)-(311,19) "Vallavan/Semantics/FindUsages.fs"
            // The object read here is also the object that is folded at the end, because both
            // reads take options.ean. That keeps the handlers' qualified reference describing the
            // object that is actually being walked.
            AlObject AlObject1 =
#line (311,24)-(311,31) "Vallavan/Semantics/FindUsages.fs"
                options.ean;
#line (312,9)-(312,19) "Vallavan/Semantics/FindUsages.fs"
            // The name reference of the folded object, not of the target, is what goes into the
            // qualified reference that every handler receives.
            ObjectReference ObjectReference1 =
#line (312,24)-(312,35) "Vallavan/Semantics/FindUsages.fs"
                AlObject1.NameReference;
#line (314,5)-(314,21) "Vallavan/Semantics/FindUsages.fs"
            // Pairs options.eap with the folded object's name reference. This one instance is
            // built once and shared by every handler constructed below, so it describes the
            // context of the usages, not the thing being searched for.
            QualifiedObjectReference QualifiedObjectReference2 = new QualifiedObjectReference(options.eap, ObjectReference1);
#line (315,9)-(315,29) "Vallavan/Semantics/FindUsages.fs"
            // Only the Type of the target's object reference is used after this point. The rest of
            // ObjectReference2 has no further role in this method.
            ObjectReference ObjectReference2 =
#line (315,33)-(315,62) "Vallavan/Semantics/FindUsages.fs"
                targetObjectRef.Object;
#line (315,13)-(315,19) "Vallavan/Semantics/FindUsages.fs"
            // targetObjectType goes only to bqq, ParameterTypeVisitor, bqt and bqp. The other
            // handlers get just the symbol, so any check that depends on the type happens only in
            // those four.
            ObjectType targetObjectType = ObjectReference2.Type;
#line (316,5)-(316,67) "Vallavan/Semantics/FindUsages.fs"
            // Resolved once, before any handler exists, so each handler compares against the same
            // number and the index is not consulted again for the target. ContextFreeObjectSymbol
            // receives the whole qualified target reference, not just its object part.
            int targetNameSymbol = options.eaq.ContextFreeObjectSymbol(targetObjectRef);
#line (318,5)-(319,52) "Vallavan/Semantics/FindUsages.fs"
            // The statement combiners are never rebuilt. Through the chain of renamings below,
            // StmtCombiners23 is still this same value when the final Combiners is assembled, so
            // statements fold exactly as nodePathUnitCombiners defines.
            StmtCombiners<NodePath, Unit> StmtCombiners1 =
                nodePathUnitCombiners.StmtCombiners;
#line (319,5)-(320,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners2 =
                StmtCombiners1;
#line (320,5)-(321,27) "Vallavan/Semantics/FindUsages.fs"
            // Base expression combiners. Every slot is reused except the one that ExpCombiners2
            // replaces.
            ExpCombiners<NodePath, Unit> ExpCombiners1 =
                nodePathUnitCombiners.ExpCombiners;
#line (321,5)-(322,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners3 =
                StmtCombiners2;
#line (322,5)-(323,46) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners4 =
                StmtCombiners3;
#line (326,6)-(362,52) "Vallavan/Semantics/FindUsages.fs"
            // Rebuilds the expression combiners with one change: the slot between fUnaryOp and
            // fConditional is filled by bqv, which is given the shared reference and the target
            // symbol. The constructor is positional, so moving bqv one place in this argument list
            // would put it in a different slot and shift every later argument.
            ExpCombiners<NodePath, Unit> ExpCombiners2 = new ExpCombiners<NodePath, Unit>(ExpCombiners1.fExpressionEmpty, ExpCombiners1.fIdentifierSequence, ExpCombiners1.fExpressionSequence, ExpCombiners1.fIdentifier, ExpCombiners1.fQualifiedName, ExpCombiners1.fBigInt, ExpCombiners1.fBracketedExp, ExpCombiners1.fCall, ExpCombiners1.fDate, ExpCombiners1.fDateTime, ExpCombiners1.fFalse, ExpCombiners1.fInt, ExpCombiners1.fUnaryOp, new FindUsages.bqv(options, results, QualifiedObjectReference2, targetNameSymbol), ExpCombiners1.fConditional, ExpCombiners1.fArrayRef, ExpCombiners1.fIn, ExpCombiners1.fReal, ExpCombiners1.fString, ExpCombiners1.fTime, ExpCombiners1.fTrue);
#line (363,6)-(364,49) "Vallavan/Semantics/FindUsages.fs"
            // These renamings leave the value unchanged. ExpCombiners2 carries through
            // ExpCombiners3 to ExpCombiners19 unchanged, and that is the expression set used in
            // the final Combiners.
            StmtCombiners<NodePath, Unit> StmtCombiners5 =
                StmtCombiners4;
#line (364,6)-(365,48) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners6 =
                StmtCombiners5;
#line (365,6)-(366,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners3 =
                ExpCombiners2;
#line (366,6)-(367,44) "Vallavan/Semantics/FindUsages.fs"
            // Base code combiners, which CodeCombiners2 rebuilds next.
            CodeCombiners<NodePath, Unit> CodeCombiners1 =
                nodePathUnitCombiners.CodeCombiners;
#line (367,6)-(368,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners4 =
                ExpCombiners3;
#line (368,6)-(369,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners7 =
                StmtCombiners6;
#line (369,6)-(370,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners8 =
                StmtCombiners7;
#line (370,6)-(371,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners9 =
                StmtCombiners8;
#line (371,6)-(372,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners5 =
                ExpCombiners4;
#line (374,7)-(459,12) "Vallavan/Semantics/FindUsages.fs"
            // Replaces three code slots: the one after fVariableDeclarationSequence with bqq, the
            // one after fParameterDeclarationSequence with ParameterTypeVisitor, and the one after
            // fReturnType with bqt. All three are given targetObjectType as well as the symbol.
            // Every other slot reuses CodeCombiners1, and this set flows through to
            // CodeCombiners15.
            CodeCombiners<NodePath, Unit> CodeCombiners2 = new CodeCombiners<NodePath, Unit>(CodeCombiners1.fVariableDeclarationEmpty, CodeCombiners1.fVariableDeclarationSequence, new FindUsages.bqq(options, results, QualifiedObjectReference2, targetObjectType, targetNameSymbol), CodeCombiners1.fVariableDeclarations, CodeCombiners1.fVariableDeclarationsList, CodeCombiners1.fParameterDeclarationEmpty, CodeCombiners1.fParameterDeclarationSequence, new FindUsages.ParameterTypeVisitor(options, results, QualifiedObjectReference2, targetObjectType, targetNameSymbol), CodeCombiners1.fProcedureBody, CodeCombiners1.fReturnType, new FindUsages.bqt(options, results, QualifiedObjectReference2, targetObjectType, targetNameSymbol), CodeCombiners1.fProcedureDeclarationEmpty, CodeCombiners1.fProcedureDeclarationSequence, CodeCombiners1.fProcedureDeclaration, CodeCombiners1.fEventHeader, CodeCombiners1.fEventDeclarationEmpty, CodeCombiners1.fEventDeclarationSequence, CodeCombiners1.fEventDeclaration, CodeCombiners1.fCode, CodeCombiners1.fTypeDotNet, CodeCombiners1.fTypeOption, CodeCombiners1.fOptionValue, CodeCombiners1.fOptionValues, CodeCombiners1.fTypeArray, CodeCombiners1.fTypeDictionary, CodeCombiners1.fTypeList, CodeCombiners1.fTypeDefault, CodeCombiners1.fAnnotation, CodeCombiners1.fAnnotations);
#line (460,7)-(462,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners6 =
                ExpCombiners5;
#line (462,7)-(463,48) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners10 =
                StmtCombiners9;
#line (463,7)-(464,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners11 =
                StmtCombiners10;
#line (464,7)-(465,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners7 =
                ExpCombiners6;
#line (465,7)-(466,49) "Vallavan/Semantics/FindUsages.fs"
            // Renaming only. CodeCombiners2 is still the code set in effect.
            CodeCombiners<NodePath, Unit> CodeCombiners3 =
                CodeCombiners2;
#line (466,7)-(468,44) "Vallavan/Semantics/FindUsages.fs"
            // Base property combiners, rebuilt next with the largest number of replaced slots of
            // any family except objects.
            PropertyCombiners<NodePath, Unit> PropertyCombiners1 =
                nodePathUnitCombiners.PropertyCombiners;
#line (468,7)-(469,27) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners4 =
                CodeCombiners3;
#line (469,7)-(470,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners8 =
                ExpCombiners7;
#line (470,7)-(471,48) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners12 =
                StmtCombiners11;
#line (471,7)-(472,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners13 =
                StmtCombiners12;
#line (472,7)-(473,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners9 =
                ExpCombiners8;
#line (473,7)-(474,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners5 =
                CodeCombiners4;
#line (474,7)-(475,31) "Vallavan/Semantics/FindUsages.fs"
            // Base page combiners. They are fetched here but only rebuilt after the property set.
            PageCombiners<NodePath, Unit> PageCombiners1 =
                nodePathUnitCombiners.PageCombiners;
#line (476,7)-(496,71) "Vallavan/Semantics/FindUsages.fs"
            // Replaces seven property slots: PermissionPropertyHandler after fPermissionSequence,
            // bqp after fMultiLanguageProperty (the only one here that gets targetObjectType),
            // ObjectReferencePropertyHandler and ObjectReferenceListPropertyHandler in the two
            // slots after fBooleanProperty, TableRelationTargetHandler after
            // fLiteralOrEnumLiteralProperty, and CalcFormulaTableHandler after fLinkProperty. The
            // argument order must match the constructor, or a handler would sit in the wrong slot.
            PropertyCombiners<NodePath, Unit> PropertyCombiners2 = new PropertyCombiners<NodePath, Unit>(PropertyCombiners1.fPermissionEmpty, PropertyCombiners1.fPermissionSequence, new FindUsages.PermissionPropertyHandler(options, results, QualifiedObjectReference2, targetNameSymbol), PropertyCombiners1.fPropertyEmpty, PropertyCombiners1.fPropertySequence, PropertyCombiners1.fPropertyNull, PropertyCombiners1.fStringProperty, PropertyCombiners1.fEnumLiteralProperty, PropertyCombiners1.fEnumLiteralsProperty, PropertyCombiners1.fLabelProperty, PropertyCombiners1.fOptionValuesProperty, PropertyCombiners1.fMultiLanguageProperty, new FindUsages.bqp(options, results, QualifiedObjectReference2, targetObjectType, targetNameSymbol), PropertyCombiners1.fIntProperty, PropertyCombiners1.fBooleanProperty, new FindUsages.ObjectReferencePropertyHandler(options, results, QualifiedObjectReference2, targetNameSymbol), new FindUsages.ObjectReferenceListPropertyHandler(options, results, QualifiedObjectReference2, targetNameSymbol), PropertyCombiners1.fPermissionProperty, PropertyCombiners1.fExpressionProperty, PropertyCombiners1.fLiteralOrEnumLiteralProperty, new FindUsages.TableRelationTargetHandler(options, results, QualifiedObjectReference2, targetNameSymbol), PropertyCombiners1.fViewProperty, PropertyCombiners1.fOrderByProperty, PropertyCombiners1.fLinkProperty, new FindUsages.CalcFormulaTableHandler(options, results, QualifiedObjectReference2, targetNameSymbol), PropertyCombiners1.fFieldListProperty, PropertyCombiners1.fPageFieldReferenceProperty, PropertyCombiners1.fTrigger, PropertyCombiners1.fProperties, PropertyCombiners1.fTableRelationList, PropertyCombiners1.fTableRelation, PropertyCombiners1.fConditionList, PropertyCombiners1.fCondition, PropertyCombiners1.fConditionExpressionConst, PropertyCombiners1.fConditionExpressionFilter, PropertyCombiners1.fAtomicFilterExpression, PropertyCombiners1.fUnaryFilterExpression, PropertyCombiners1.fRangeFromFilterExpression, PropertyCombiners1.fSimpleBinaryFilterExpression, PropertyCombiners1.fCompositeBinaryFilterExpression, PropertyCombiners1.fConditionExpressionField, PropertyCombiners1.fConditionExpressionDataItemField, PropertyCombiners1.fCalcFormula, PropertyCombiners1.fOrderByExpressionList, PropertyCombiners1.fOrderByExpression, PropertyCombiners1.fViewExpression);
#line (497,7)-(499,27) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners6 =
                CodeCombiners5;
#line (499,7)-(500,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners10 =
                ExpCombiners9;
#line (500,7)-(501,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners14 =
                StmtCombiners13;
#line (501,7)-(502,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners15 =
                StmtCombiners14;
#line (502,7)-(503,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners11 =
                ExpCombiners10;
#line (503,7)-(504,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners7 =
                CodeCombiners6;
#line (504,7)-(505,44) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners3 =
                PropertyCombiners2;
#line (505,7)-(506,31) "Vallavan/Semantics/FindUsages.fs"
            // Renaming only. PageCombiners1 is unchanged until PageCombiners3 replaces one slot.
            PageCombiners<NodePath, Unit> PageCombiners2 =
                PageCombiners1;
#line (506,7)-(507,37) "Vallavan/Semantics/FindUsages.fs"
            // Base report combiners, rebuilt as ReportCombiners3.
            ReportCombiners<NodePath, Unit> ReportCombiners1 =
                nodePathUnitCombiners.ReportCombiners;
#line (508,7)-(536,71) "Vallavan/Semantics/FindUsages.fs"
            // Swaps a single page slot, the one after fSystemPartControl, for PageControlFinder.
            // The other sixty-odd page entries are reused from the base set, and PageCombiners3 is
            // what reaches the final Combiners as PageCombiners10.
            PageCombiners<NodePath, Unit> PageCombiners3 = new PageCombiners<NodePath, Unit>(PageCombiners2.fPageControlEmpty, PageCombiners2.fPageControlSequence, PageCombiners2.fPageControl, PageCombiners2.fPageControls, PageCombiners2.fLabelControl, PageCombiners2.fFieldControl, PageCombiners2.fChartPartControl, PageCombiners2.fSystemPartControl, new FindUsages.PageControlFinder(options, results, QualifiedObjectReference2, targetNameSymbol), PageCombiners2.fUserControl, PageCombiners2.fPageGroupControl, PageCombiners2.fPageControlAreaEmpty, PageCombiners2.fPageControlAreaSequence, PageCombiners2.fPageControlArea, PageCombiners2.fPageActionEmpty, PageCombiners2.fPageActionSequence, PageCombiners2.fRealPageAction, PageCombiners2.fActionSeparator, PageCombiners2.fPageActionGroup, PageCombiners2.fActionRef, PageCombiners2.fCustomAction, PageCombiners2.fSystemAction, PageCombiners2.fFileUploadAction, PageCombiners2.fPageAction, PageCombiners2.fPageActionAreaEmpty, PageCombiners2.fPageActionAreaSequence, PageCombiners2.fPageActionArea, PageCombiners2.fPageView, PageCombiners2.fPageViewList, PageCombiners2.fAnalysisView, PageCombiners2.fAnalysisViewList, PageCombiners2.fPageActions, PageCombiners2.fPageLayout, PageCombiners2.fPageViews, PageCombiners2.fAnalysisViews, PageCombiners2.fRequestPage, PageCombiners2.fRequestPageExtension, PageCombiners2.fControlChange, PageCombiners2.fControlAddChange, PageCombiners2.fControlModifyChange, PageCombiners2.fControlMoveChange, PageCombiners2.fControlChangeEmpty, PageCombiners2.fControlChangeSequence, PageCombiners2.fPageExtensionLayout, PageCombiners2.fActionChange, PageCombiners2.fActionAddChange, PageCombiners2.fActionModifyChange, PageCombiners2.fActionMoveChange, PageCombiners2.fActionChangeEmpty, PageCombiners2.fActionChangeSequence, PageCombiners2.fPageExtensionActions, PageCombiners2.fViewChange, PageCombiners2.fViewAddChange, PageCombiners2.fViewModifyChange, PageCombiners2.fViewMoveChange, PageCombiners2.fViewChangeEmpty, PageCombiners2.fViewChangeSequence, PageCombiners2.fPageExtensionViews, PageCombiners2.fAnalysisViewAddChange, PageCombiners2.fAnalysisViewModifyChange, PageCombiners2.fAnalysisViewMoveChange, PageCombiners2.fAnalysisViewChangeList, PageCombiners2.fPageExtensionAnalysisViews);
#line (537,7)-(539,27) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners4 =
                PropertyCombiners3;
#line (539,7)-(540,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners8 =
                CodeCombiners7;
#line (540,7)-(541,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners12 =
                ExpCombiners11;
#line (541,7)-(542,48) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners16 =
                StmtCombiners15;
#line (542,7)-(543,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners17 =
                StmtCombiners16;
#line (543,7)-(544,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners13 =
                ExpCombiners12;
#line (544,7)-(545,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners9 =
                CodeCombiners8;
#line (545,7)-(546,44) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners5 =
                PropertyCombiners4;
#line (546,7)-(547,31) "Vallavan/Semantics/FindUsages.fs"
            PageCombiners<NodePath, Unit> PageCombiners4 =
                PageCombiners3;
#line (547,7)-(548,37) "Vallavan/Semantics/FindUsages.fs"
            // Renaming only. The report set has not been changed yet at this point.
            ReportCombiners<NodePath, Unit> ReportCombiners2 =
                ReportCombiners1;
#line (548,7)-(576,45) "Vallavan/Semantics/FindUsages.fs"
            // Replaces only the slot after fReportDataItemsSequence with bqw, given the shared
            // reference and the symbol. All other report slots come from ReportCombiners2, and
            // this set travels unchanged to ReportCombiners8.
            ReportCombiners<NodePath, Unit> ReportCombiners3 = new ReportCombiners<NodePath, Unit>(ReportCombiners2.fDataSet, ReportCombiners2.fReportDataItemsEmpty, ReportCombiners2.fReportDataItemsSequence, new FindUsages.bqw(options, results, QualifiedObjectReference2, targetNameSymbol), ReportCombiners2.fReportColumnsEmpty, ReportCombiners2.fReportColumnsSequence, ReportCombiners2.fReportColumn, ReportCombiners2.fReportDataItemElementEmpty, ReportCombiners2.fReportDataItemElementSequence, ReportCombiners2.fReportDataItemElement, ReportCombiners2.fRendering, ReportCombiners2.fReportLayoutEmpty, ReportCombiners2.fReportLayoutSequence, ReportCombiners2.fReportLayout, ReportCombiners2.fLabels, ReportCombiners2.fReportLabelEmpty, ReportCombiners2.fReportLabelSequence, ReportCombiners2.fReportLabel, ReportCombiners2.fMultilanguageReportLabel, ReportCombiners2.fDataSetAddColumnsChange, ReportCombiners2.fDataSetAddDataItemsChange, ReportCombiners2.fDataSetModifyChange, ReportCombiners2.fDataSetChangeEmpty, ReportCombiners2.fDataSetChangeSequence, ReportCombiners2.fDataSetChange);
#line (577,7)-(579,27) "Vallavan/Semantics/FindUsages.fs"
            PageCombiners<NodePath, Unit> PageCombiners5 =
                PageCombiners4;
#line (579,7)-(580,44) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners6 =
                PropertyCombiners5;
#line (580,7)-(581,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners10 =
                CodeCombiners9;
#line (581,7)-(582,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners14 =
                ExpCombiners13;
#line (582,7)-(583,48) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners18 =
                StmtCombiners17;
#line (583,7)-(584,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners19 =
                StmtCombiners18;
#line (584,7)-(585,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners15 =
                ExpCombiners14;
#line (585,7)-(586,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners11 =
                CodeCombiners10;
#line (586,7)-(587,44) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners7 =
                PropertyCombiners6;
#line (587,7)-(588,31) "Vallavan/Semantics/FindUsages.fs"
            PageCombiners<NodePath, Unit> PageCombiners6 =
                PageCombiners5;
#line (588,7)-(589,37) "Vallavan/Semantics/FindUsages.fs"
            ReportCombiners<NodePath, Unit> ReportCombiners4 =
                ReportCombiners3;
#line (589,7)-(590,33) "Vallavan/Semantics/FindUsages.fs"
            // Base table combiners, rebuilt next.
            TableCombiners<NodePath, Unit> TableCombiners1 =
                nodePathUnitCombiners.TableCombiners;
#line (591,7)-(616,69) "Vallavan/Semantics/FindUsages.fs"
            // Replaces only the slot after fFieldSequence with FieldFinder. Keys, system fields,
            // field groups and modifications keep their base combiners.
            TableCombiners<NodePath, Unit> TableCombiners2 = new TableCombiners<NodePath, Unit>(TableCombiners1.fKeyEmpty, TableCombiners1.fKeySequence, TableCombiners1.fKey, TableCombiners1.fKeys, TableCombiners1.fFieldSequence, new FindUsages.FieldFinder(options, results, QualifiedObjectReference2, targetNameSymbol), TableCombiners1.fSystemField, TableCombiners1.fSystemFields, TableCombiners1.fFieldModification, TableCombiners1.fFields, TableCombiners1.fFieldGroupEmpty, TableCombiners1.fFieldGroupSequence, TableCombiners1.fFieldGroup, TableCombiners1.fFieldGroupModification, TableCombiners1.fFieldGroups);
#line (617,7)-(619,27) "Vallavan/Semantics/FindUsages.fs"
            ReportCombiners<NodePath, Unit> ReportCombiners5 =
                ReportCombiners4;
#line (619,7)-(620,31) "Vallavan/Semantics/FindUsages.fs"
            PageCombiners<NodePath, Unit> PageCombiners7 =
                PageCombiners6;
#line (620,7)-(621,44) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners8 =
                PropertyCombiners7;
#line (621,7)-(622,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners12 =
                CodeCombiners11;
#line (622,7)-(623,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners16 =
                ExpCombiners15;
#line (623,7)-(624,48) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners20 =
                StmtCombiners19;
#line (624,7)-(625,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners21 =
                StmtCombiners20;
#line (625,7)-(626,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners17 =
                ExpCombiners16;
#line (626,7)-(627,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners13 =
                CodeCombiners12;
#line (627,7)-(628,44) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners9 =
                PropertyCombiners8;
#line (628,7)-(629,31) "Vallavan/Semantics/FindUsages.fs"
            PageCombiners<NodePath, Unit> PageCombiners8 =
                PageCombiners7;
#line (629,7)-(630,37) "Vallavan/Semantics/FindUsages.fs"
            ReportCombiners<NodePath, Unit> ReportCombiners6 =
                ReportCombiners5;
#line (630,7)-(631,43) "Vallavan/Semantics/FindUsages.fs"
            // Renaming only. TableCombiners2 is the table set that ends up as TableCombiners5.
            TableCombiners<NodePath, Unit> TableCombiners3 =
                TableCombiners2;
#line (631,7)-(632,33) "Vallavan/Semantics/FindUsages.fs"
            // Base query combiners. Only one slot is replaced below.
            QueryCombiners<NodePath, Unit> QueryCombiners1 =
                nodePathUnitCombiners.QueryCombiners;
#line (633,7)-(657,68) "Vallavan/Semantics/FindUsages.fs"
            // Replaces the slot after fElement with bqy. The element, column and filter combiners
            // keep their base behaviour, and QueryCombiners2 ends up as QueryCombiners3.
            QueryCombiners<NodePath, Unit> QueryCombiners2 = new QueryCombiners<NodePath, Unit>(QueryCombiners1.fElements, QueryCombiners1.fElementEmpty, QueryCombiners1.fElementSequence, QueryCombiners1.fElement, new FindUsages.bqy(options, results, QualifiedObjectReference2, targetNameSymbol), QueryCombiners1.fQueryColumn, QueryCombiners1.fQueryFilter);
#line (658,7)-(660,27) "Vallavan/Semantics/FindUsages.fs"
            TableCombiners<NodePath, Unit> TableCombiners4 =
                TableCombiners3;
#line (660,7)-(661,37) "Vallavan/Semantics/FindUsages.fs"
            ReportCombiners<NodePath, Unit> ReportCombiners7 =
                ReportCombiners6;
#line (661,7)-(662,31) "Vallavan/Semantics/FindUsages.fs"
            PageCombiners<NodePath, Unit> PageCombiners9 =
                PageCombiners8;
#line (662,7)-(663,44) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners10 =
                PropertyCombiners9;
#line (663,7)-(664,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners14 =
                CodeCombiners13;
#line (664,7)-(665,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners18 =
                ExpCombiners17;
#line (665,7)-(666,48) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners22 =
                StmtCombiners21;
#line (666,7)-(667,49) "Vallavan/Semantics/FindUsages.fs"
            StmtCombiners<NodePath, Unit> StmtCombiners23 =
                StmtCombiners22;
#line (667,7)-(668,27) "Vallavan/Semantics/FindUsages.fs"
            ExpCombiners<NodePath, Unit> ExpCombiners19 =
                ExpCombiners18;
#line (668,7)-(669,44) "Vallavan/Semantics/FindUsages.fs"
            CodeCombiners<NodePath, Unit> CodeCombiners15 =
                CodeCombiners14;
#line (669,7)-(670,44) "Vallavan/Semantics/FindUsages.fs"
            PropertyCombiners<NodePath, Unit> PropertyCombiners11 =
                PropertyCombiners10;
#line (670,7)-(671,31) "Vallavan/Semantics/FindUsages.fs"
            PageCombiners<NodePath, Unit> PageCombiners10 =
                PageCombiners9;
#line (671,7)-(672,37) "Vallavan/Semantics/FindUsages.fs"
            ReportCombiners<NodePath, Unit> ReportCombiners8 =
                ReportCombiners7;
#line (672,7)-(673,43) "Vallavan/Semantics/FindUsages.fs"
            TableCombiners<NodePath, Unit> TableCombiners5 =
                TableCombiners4;
#line (673,7)-(674,34) "Vallavan/Semantics/FindUsages.fs"
            // Renaming only. The query set is already final here.
            QueryCombiners<NodePath, Unit> QueryCombiners3 =
                QueryCombiners2;
#line (674,7)-(675,34) "Vallavan/Semantics/FindUsages.fs"
            // Base XmlPort combiners, used directly by XmlPortCombiners2 without any renaming in
            // between.
            XmlPortCombiners<NodePath, Unit> XmlPortCombiners1 =
                nodePathUnitCombiners.XmlPortCombiners;
#line (676,7)-(702,71) "Vallavan/Semantics/FindUsages.fs"
            // Replaces the slot after fNode with XmlPortFinder. XmlPortCombiners2 goes straight
            // into the final Combiners.
            XmlPortCombiners<NodePath, Unit> XmlPortCombiners2 = new XmlPortCombiners<NodePath, Unit>(XmlPortCombiners1.fSchema, XmlPortCombiners1.fNodeEmpty, XmlPortCombiners1.fNodeSequence, XmlPortCombiners1.fNode, new FindUsages.XmlPortFinder(options, results, QualifiedObjectReference2, targetNameSymbol), XmlPortCombiners1.fTextElement, XmlPortCombiners1.fFieldElement, XmlPortCombiners1.fTextAttribute, XmlPortCombiners1.fFieldAttribute);
#line (703,7)-(704,31) "Vallavan/Semantics/FindUsages.fs"
            // Enum combiners pass through untouched, so no handler is installed for enum bodies
            // through this family. Enum objects are handled only at the object level.
            EnumCombiners<NodePath, Unit> EnumCombiners1 =
                nodePathUnitCombiners.EnumCombiners;
#line (704,7)-(705,35) "Vallavan/Semantics/FindUsages.fs"
            // Base object combiners, rebuilt next with the handlers that run at the object level.
            ObjectCombiners<NodePath, Unit> ObjectCombiners1 =
                nodePathUnitCombiners.ObjectCombiners;
#line (705,7)-(706,33) "Vallavan/Semantics/FindUsages.fs"
            // .NET combiners pass through untouched and are placed unchanged in the final
            // Combiners.
            DotNetCombiners<NodePath, Unit> DotNetCombiners1 =
                nodePathUnitCombiners.DotNetCombiners;
#line (75,7)-(308,16) "Vallavan/Semantics/FindUsages.fs"
            // Object-level slots are replaced by CodeunitFinder, InterfaceFinder,
            // PageExtensionFinder, PageCustomizationFinder, ReportExtensionFinder,
            // TableExtensionFinder, EnumFinder, EnumExtensionFinder, ProfileExtensionFinder and
            // PermissionSetExtensionFinder. Each one sits directly after the base entry named in
            // the same position of this list. None of these handlers gets targetObjectType, and
            // the body, page, report, table, query, XmlPort, control add-in, profile, permission
            // set, entitlement and .NET entries reuse ObjectCombiners1.
            ObjectCombiners<NodePath, Unit> ObjectCombiners2 = new ObjectCombiners<NodePath, Unit>(ObjectCombiners1.fCodeunitBody, new FindUsages.CodeunitFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fInterfaceBody, new FindUsages.InterfaceFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fPageBody, ObjectCombiners1.fPage, ObjectCombiners1.fPageExtensionBody, new FindUsages.PageExtensionFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fPageCustomizationBody, new FindUsages.PageCustomizationFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fReportBody, ObjectCombiners1.fReport, ObjectCombiners1.fReportExtensionBody, new FindUsages.ReportExtensionFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fTableBody, ObjectCombiners1.fTable, new FindUsages.TableExtensionFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fQueryBody, ObjectCombiners1.fQuery, ObjectCombiners1.fXmlPortBody, ObjectCombiners1.fXmlPort, ObjectCombiners1.fControlAddInBody, ObjectCombiners1.fControlAddIn, ObjectCombiners1.fEnumBody, new FindUsages.EnumFinder(options, results, QualifiedObjectReference2, targetNameSymbol), new FindUsages.EnumExtensionFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fProfile, new FindUsages.ProfileExtensionFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fPermissionSet, new FindUsages.PermissionSetExtensionFinder(options, results, QualifiedObjectReference2, targetNameSymbol), ObjectCombiners1.fEntitlement, ObjectCombiners1.fDotNetBody, ObjectCombiners1.fDotNet);
#line (1,1)-(377,31) "Vallavan/Semantics/FindUsages.fs"
            // Assembles the twelve families in the constructor's fixed order. The statement, enum
            // and .NET sets equal those of nodePathUnitCombiners. The others are the rebuilt sets
            // reached through the renaming chains: ExpCombiners2, CodeCombiners2,
            // PropertyCombiners2, PageCombiners3, ReportCombiners3, TableCombiners2,
            // QueryCombiners2, XmlPortCombiners2 and ObjectCombiners2.
            Combiners<NodePath, Unit> Combiners1 = new Combiners<NodePath, Unit>(StmtCombiners23, ExpCombiners19, CodeCombiners15, PropertyCombiners11, PageCombiners10, ReportCombiners8, TableCombiners5, QueryCombiners3, XmlPortCombiners2, EnumCombiners1, DotNetCombiners1, ObjectCombiners2);
#line (1,1)-(377,31) "Vallavan/Semantics/FindUsages.fs"
#line hidden
#line (376,7)-(376,11) "Vallavan/Semantics/FindUsages.fs"
            // Same options.ean as at the start, so the object being folded is the one whose
            // NameReference went into QualifiedObjectReference2.
            AlObject AlObject2 = options.ean;
#line (376,12)-(376,16) "Vallavan/Semantics/FindUsages.fs"
            // The fold starts from the caller's path, not from a fresh root. Node paths reported
            // during the fold are therefore relative to whatever `top` already holds.
            NodePath NodePath1 = top;
#line (376,17)-(376,40) "Vallavan/Semantics/FindUsages.fs"
            // The same index that produced targetNameSymbol also goes to the context builder, so
            // symbols seen during the fold and the target symbol come from one index.
            WorkspaceSymbolIndex WorkspaceSymbolIndex1 = options.eaq;
#line (376,41)-(376,65) "Vallavan/Semantics/FindUsages.fs"
            // Some(index) rather than None, so the context builder always has an index to use
            // here.
            FSharpOption<WorkspaceSymbolIndex> FSharpOption1 = FSharpOption<WorkspaceSymbolIndex>.Some(WorkspaceSymbolIndex1);
#line (376,44)-(376,132) "Vallavan/Semantics/FindUsages.fs"
            // The four flags and the trailing null are positional arguments of
            // NodePathContextBuilderOptions. Changing their order changes which option each one
            // sets.
            NodePathContextBuilder.NodePathContextBuilderOptions NodePathContextBuilderOptions1 = new NodePathContextBuilder.NodePathContextBuilderOptions(true, false, false, true, FSharpOption1, null);
#line (376,9)-(376,133) "Vallavan/Semantics/FindUsages.fs"
            // The context builder that is built from these options is passed to the fold along
            // with the path and combiners.
            IPathedNodeContextBuilder<NodePath> IPathedNodeContextBuilder1 = NodePathContextBuilder.enm(NodePathContextBuilderOptions1);
#line (376,140)-(376,154) "Vallavan/Semantics/FindUsages.fs"
            // The recursion control named FullyRecursive is passed, so the fold's descent is not
            // limited from this call.
            RecursionControl RecursionControl1 = RecursionControlModule.FullyRecursive;
#line (376,157)-(376,170) "Vallavan/Semantics/FindUsages.fs"
            // SystemFields.None is passed as the list of system fields for the fold.
            FSharpList<SystemField> SystemFields1 = SystemFields.None;
#line (376,172)-(376,175) "Vallavan/Semantics/FindUsages.fs"
            // The fold state is Unit, and FSharp.Core represents the unit value as null, hence
            // null!. Every combiner here is typed on Unit, so nothing is returned or accumulated
            // through the state; results travel only through the shared list.
            Unit Unit1 = null!;
#line (376,1)-(376,193) "Vallavan/Semantics/FindUsages.fs"
            // The single call that does the work. The handlers placed in Combiners1 fire as the
            // fold reaches the matching node kinds, and the Unit that comes back is discarded. Any
            // exception from a handler or the index would escape from here with results already
            // partly filled.
            Folder.FoldAlObject<NodePath, Unit>(AlObject2, NodePath1, IPathedNodeContextBuilder1, RecursionControl1, SystemFields1, Unit1, Combiners1);
#line hidden
        }
    }

}

#pragma warning restore CS8981, FS9380
