/*
 * Collects the object-level dependencies of one AL syntax object into a list the caller supplies,
 * by running the generic folder over it with a customised set of combiners. BuildResults starts
 * from the default context/unit combiners and puts handler closures into selected slots. It then
 * reassembles the combiner record and folds the object fully recursively. The folder calls each
 * handler when it reaches that handler's kind of node, and the handler appends zero or more
 * ObjectDependencyResult values. The only state the handlers and their continuations share is the
 * same results list, so entries appear in visit order and none are merged or removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

#nullable enable

namespace Vallavan.Index
{
    /// <summary>
    /// Walks an AL object with the folder and reports every object-level dependency it
    /// mentions as an <see cref="ObjectDependencyResult"/>. Results are appended to the
    /// list in the order the folder visits the nodes.
    /// </summary>
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess()]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class ObjectDependencyIndexer
    {
        /// <summary>
        /// Context builder used while folding an object; the context is the list of
        /// identifiers collected by <see cref="AssignmentTargetCollector"/>.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static Folder.ContextBuilder.ContextBuilder<FSharpList<Identifier>> contextBuilder {
            // FoldAlObject receives this as its context builder, so it decides how the identifier
            // list seen by every handler changes from node to node. BinaryOperatorHandler hands
            // that list to CollectIdentifierReference, which joins it to the right-hand identifier
            // of a scope access to form an object name. Choosing a different builder therefore
            // changes which qualified names are looked up for Type::Name expressions.
            get { return global::App.NameResolution.DependencyContextBuilders.TrailingMemberNamesContext; }
        }

        /// <summary>
        /// Internal variant of the context builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static Folder.ContextBuilder.ContextBuilder<FSharpList<Identifier>> InternalContextBuilder {
            get { return global::App.NameResolution.DependencyContextBuilders.UnchangedContext; }
        }

        /// <summary>
        /// Folds all nodes of an AL object, adding the <see cref="ObjectDependencyResult"/>
        /// values found to <paramref name="results"/>.
        /// <param name="source">The AL object to be indexed.</param>
        /// <param name="results">The list the results are added to.</param>
        /// </summary>
        internal static void BuildResults(AlObject source, List<ObjectDependencyResult> results) {
            // The indexed object's own name reference. Only BinaryOperatorHandler receives it, so
            // that a Page.Run(0, ...) call can be reported against the object that contains the
            // call rather than against a call target.
            ObjectReference nameRef = source.NameReference;
            // Default combiners for a list-of-identifiers context and a Unit result, seeded with
            // the empty list. Every slot not replaced below keeps its default combiner, so only
            // the replaced slots append results. Each group is copied out, rebuilt with some
            // handlers swapped in, and put back together further down.
            Folder.Combiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> combiners = Folder.SuperCombiner.ContextUnitCombiners<FSharpList<Identifier>>(FSharpList<Identifier>.Empty);
            // Statement combiners pass through unchanged, so statement nodes add no result of
            // their own here.
            Folder.StmtCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> decls = combiners.StmtCombiners;
            Folder.ExpCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> expFolders = combiners.ExpCombiners;
            // Rebuilds the expression combiners positionally. Every default is copied, and
            // BinaryOperatorHandler goes into the slot between fUnaryOp and fConditional. The
            // constructor arguments are positional and several share a delegate shape. Moving a
            // handler one place would attach it to another node kind or stop the call compiling,
            // so keep the order exactly as the record declares it.
            Folder.ExpCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> _expFolders = new Folder.ExpCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(expFolders.fExpressionEmpty, expFolders.fIdentifierSequence, expFolders.fExpressionSequence, expFolders.fIdentifier, expFolders.fQualifiedName, expFolders.fBigInt, expFolders.fBracketedExp, expFolders.fCall, expFolders.fDate, expFolders.fDateTime, expFolders.fFalse, expFolders.fInt, expFolders.fUnaryOp, new ObjectDependencyIndexer.BinaryOperatorHandler(results, nameRef), expFolders.fConditional, expFolders.fArrayRef, expFolders.fIn, expFolders.fReal, expFolders.fString, expFolders.fTime, expFolders.fTrue);
            Folder.CodeCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> cuDefs = combiners.CodeCombiners;
            // Four code slots are replaced: variable declarations, parameter declarations,
            // procedure headers, and the slot after fProcedureDeclarationSequence.
            // EventSubscriberHandler sits in that last slot and receives the whole procedure
            // declaration, so it can read its annotations. All four handlers append to the same
            // results list.
            Folder.CodeCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> cuDefs1 = new Folder.CodeCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(cuDefs.fVariableDeclarationEmpty, cuDefs.fVariableDeclarationSequence, new ObjectDependencyIndexer.VariableDeclarationHandler(results), cuDefs.fVariableDeclarations, cuDefs.fVariableDeclarationsList, cuDefs.fParameterDeclarationEmpty, cuDefs.fParameterDeclarationSequence, new ObjectDependencyIndexer.ParameterDeclarationHandler(results), cuDefs.fProcedureBody, cuDefs.fReturnType, new ObjectDependencyIndexer.ProcedureDeclarationHandler(results), cuDefs.fProcedureDeclarationEmpty, cuDefs.fProcedureDeclarationSequence, new ObjectDependencyIndexer.EventSubscriberHandler(results), cuDefs.fEventHeader, cuDefs.fEventDeclarationEmpty, cuDefs.fEventDeclarationSequence, cuDefs.fEventDeclaration, cuDefs.fCode, cuDefs.fTypeDotNet, cuDefs.fTypeOption, cuDefs.fOptionValue, cuDefs.fOptionValues, cuDefs.fTypeArray, cuDefs.fTypeDictionary, cuDefs.fTypeList, cuDefs.fTypeDefault, cuDefs.fAnnotation, cuDefs.fAnnotations);
            Folder.PropertyCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> properties = combiners.PropertyCombiners;
            // Six property slots are replaced: permissions, interface-implementation lists, single
            // object references, object-reference lists, table relations and calc formulas.
            // SourceTableHandler and CustomizationsHandler sit in the generic object-reference
            // slots. They add their extra, more specific kind only when the property name matches,
            // so other object-reference properties still produce the generic result.
            Folder.PropertyCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> propertyCombiners = new Folder.PropertyCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(properties.fPermissionEmpty, properties.fPermissionSequence, new ObjectDependencyIndexer.PermissionHandler(results), properties.fPropertyEmpty, properties.fPropertySequence, properties.fPropertyNull, properties.fStringProperty, properties.fEnumLiteralProperty, properties.fEnumLiteralsProperty, properties.fLabelProperty, properties.fOptionValuesProperty, properties.fMultiLanguageProperty, new ObjectDependencyIndexer.InterfaceImplementationHandler(results), properties.fIntProperty, properties.fBooleanProperty, new ObjectDependencyIndexer.SourceTableHandler(results), new ObjectDependencyIndexer.CustomizationsHandler(results), properties.fPermissionProperty, properties.fExpressionProperty, properties.fLiteralOrEnumLiteralProperty, new ObjectDependencyIndexer.TableRelationHandler(results), properties.fViewProperty, properties.fOrderByProperty, properties.fLinkProperty, new ObjectDependencyIndexer.CalcFormulaHandler(results), properties.fFieldListProperty, properties.fPageFieldReferenceProperty, properties.fTrigger, properties.fProperties, properties.fTableRelationList, properties.fTableRelation, properties.fConditionList, properties.fCondition, properties.fConditionExpressionConst, properties.fConditionExpressionFilter, properties.fAtomicFilterExpression, properties.fUnaryFilterExpression, properties.fRangeFromFilterExpression, properties.fSimpleBinaryFilterExpression, properties.fCompositeBinaryFilterExpression, properties.fConditionExpressionField, properties.fConditionExpressionDataItemField, properties.fCalcFormula, properties.fOrderByExpressionList, properties.fOrderByExpression, properties.fViewExpression);
            Folder.PageCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> pages = combiners.PageCombiners;
            // Only two page slots change: the one right after fSystemPartControl (PagePartHandler)
            // and the one after it (ControlAddInHandler). Both receive a ready object reference
            // from the folder and record it without further checks. Every action, view and
            // extension-change slot keeps its default.
            Folder.PageCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> pageCombiners = new Folder.PageCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(pages.fPageControlEmpty, pages.fPageControlSequence, pages.fPageControl, pages.fPageControls, pages.fLabelControl, pages.fFieldControl, pages.fChartPartControl, pages.fSystemPartControl, new ObjectDependencyIndexer.PagePartHandler(results), new ObjectDependencyIndexer.ControlAddInHandler(results), pages.fPageGroupControl, pages.fPageControlAreaEmpty, pages.fPageControlAreaSequence, pages.fPageControlArea, pages.fPageActionEmpty, pages.fPageActionSequence, pages.fRealPageAction, pages.fActionSeparator, pages.fPageActionGroup, pages.fActionRef, pages.fCustomAction, pages.fSystemAction, pages.fFileUploadAction, pages.fPageAction, pages.fPageActionAreaEmpty, pages.fPageActionAreaSequence, pages.fPageActionArea, pages.fPageView, pages.fPageViewList, pages.fAnalysisView, pages.fAnalysisViewList, pages.fPageActions, pages.fPageLayout, pages.fPageViews, pages.fAnalysisViews, pages.fRequestPage, pages.fRequestPageExtension, pages.fControlChange, pages.fControlAddChange, pages.fControlModifyChange, pages.fControlMoveChange, pages.fControlChangeEmpty, pages.fControlChangeSequence, pages.fPageExtensionLayout, pages.fActionChange, pages.fActionAddChange, pages.fActionModifyChange, pages.fActionMoveChange, pages.fActionChangeEmpty, pages.fActionChangeSequence, pages.fPageExtensionActions, pages.fViewChange, pages.fViewAddChange, pages.fViewModifyChange, pages.fViewMoveChange, pages.fViewChangeEmpty, pages.fViewChangeSequence, pages.fPageExtensionViews, pages.fAnalysisViewAddChange, pages.fAnalysisViewModifyChange, pages.fAnalysisViewMoveChange, pages.fAnalysisViewChangeList, pages.fPageExtensionAnalysisViews);
            Folder.ReportCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> reports = combiners.ReportCombiners;
            // In report combiners only the data item slot, the fourth argument, is replaced.
            // Columns, layouts, labels and dataset changes keep their defaults and add nothing
            // directly.
            Folder.ReportCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> reportCombiners = new Folder.ReportCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(reports.fDataSet, reports.fReportDataItemsEmpty, reports.fReportDataItemsSequence, new ObjectDependencyIndexer.ReportDataItemHandler(results), reports.fReportColumnsEmpty, reports.fReportColumnsSequence, reports.fReportColumn, reports.fReportDataItemElementEmpty, reports.fReportDataItemElementSequence, reports.fReportDataItemElement, reports.fRendering, reports.fReportLayoutEmpty, reports.fReportLayoutSequence, reports.fReportLayout, reports.fLabels, reports.fReportLabelEmpty, reports.fReportLabelSequence, reports.fReportLabel, reports.fMultilanguageReportLabel, reports.fDataSetAddColumnsChange, reports.fDataSetAddDataItemsChange, reports.fDataSetModifyChange, reports.fDataSetChangeEmpty, reports.fDataSetChangeSequence, reports.fDataSetChange);
            Folder.TableCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> tables = combiners.TableCombiners;
            // In table combiners only the slot after fFieldSequence is replaced, so each table
            // field's type is inspected. Keys, field groups and field modifications keep their
            // defaults.
            Folder.TableCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> tableCombiners = new Folder.TableCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(tables.fKeyEmpty, tables.fKeySequence, tables.fKey, tables.fKeys, tables.fFieldSequence, new ObjectDependencyIndexer.TableFieldHandler(results), tables.fSystemField, tables.fSystemFields, tables.fFieldModification, tables.fFields, tables.fFieldGroupEmpty, tables.fFieldGroupSequence, tables.fFieldGroup, tables.fFieldGroupModification, tables.fFieldGroups);
            Folder.QueryCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> queries = combiners.QueryCombiners;
            // Query combiners replace the slot after fElement. Every query data item then reports
            // its table, while columns and filters keep their defaults.
            Folder.QueryCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> queryCombiners = new Folder.QueryCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(queries.fElements, queries.fElementEmpty, queries.fElementSequence, queries.fElement, new ObjectDependencyIndexer.QueryElementHandler(results), queries.fQueryColumn, queries.fQueryFilter);
            Folder.XmlPortCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> xmlPorts = combiners.XmlPortCombiners;
            // XmlPort combiners replace the slot after fNode, so table elements report their
            // table. Text and field elements or attributes keep their defaults.
            Folder.XmlPortCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> xmlPortCombiners = new Folder.XmlPortCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(xmlPorts.fSchema, xmlPorts.fNodeEmpty, xmlPorts.fNodeSequence, xmlPorts.fNode, new ObjectDependencyIndexer.XmlPortNodeHandler(results), xmlPorts.fTextElement, xmlPorts.fFieldElement, xmlPorts.fTextAttribute, xmlPorts.fFieldAttribute);
            Folder.ObjectCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> objects = combiners.ObjectCombiners;
            // Ten object-level slots are replaced. They record implemented interfaces, extended
            // interfaces and extended objects of several kinds, plus customised pages. The
            // remaining body and object slots, such as fPage, fTable or fQuery, keep their
            // defaults. Handlers placed here see the whole object header, not individual members.
            Folder.ObjectCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> objectCombiners = new Folder.ObjectCombiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(objects.fCodeunitBody, new ObjectDependencyIndexer.ImplementationHandler(results), objects.fInterfaceBody, new ObjectDependencyIndexer.InterfaceExtensionHandler(results), objects.fPageBody, objects.fPage, objects.fPageExtensionBody, new ObjectDependencyIndexer.PageExtensionHandler(results), objects.fPageCustomizationBody, new ObjectDependencyIndexer.CustomizationHandler(results), objects.fReportBody, objects.fReport, objects.fReportExtensionBody, new ObjectDependencyIndexer.DataSetHandler(results), objects.fTableBody, objects.fTable, new ObjectDependencyIndexer.ExtensionTableHandler(results), objects.fQueryBody, objects.fQuery, objects.fXmlPortBody, objects.fXmlPort, objects.fControlAddInBody, objects.fControlAddIn, objects.fEnumBody, new ObjectDependencyIndexer.EnumValueHandler(results), new ObjectDependencyIndexer.EnumExtensionHandler(results), objects.fProfile, new ObjectDependencyIndexer.ExtensionHandler(results), objects.fPermissionSet, new ObjectDependencyIndexer.ObjectExtensionHandler(results), objects.fEntitlement, objects.fDotNetBody, objects.fDotNet);
            // Reassembles the full combiner record, with the enum and .NET combiners taken
            // straight from the defaults. The argument order again follows the record's
            // constructor, and a slip here would swap whole combiner groups.
            Folder.Combiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit> matchValue = new Folder.Combiners<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(decls, _expFolders, cuDefs1, propertyCombiners, pageCombiners, reportCombiners, tableCombiners, queryCombiners, xmlPortCombiners, combiners.EnumCombiners, combiners.DotNetCombiners, objectCombiners);
            // Runs the fold. The initial context is the empty list and recursion is full, so
            // nested nodes are visited. No system fields are supplied. The Unit result is
            // discarded because everything of interest was appended to results as a side effect.
            // Calling BuildResults twice with the same list appends a second copy of every result.
            Folder.Folder.FoldAlObject<FSharpList<Identifier>, Microsoft.FSharp.Core.Unit>(source, FSharpList<Identifier>.Empty, contextBuilder, Folder.RecursionControlModule.FullyRecursive, SystemFields.None, null, matchValue);
        }

        /// <summary>
        /// Handles <c>Type::Name</c>: when the left identifier is a built-in object type
        /// (<c>Page</c>, <c>Codeunit</c>, …) and the right side an identifier, records a
        /// <c>CodeObjectName</c> dependency on the named object; otherwise records a
        /// potential enum reference.
        /// </summary>
        internal static void CollectIdentifierReference(List<ObjectDependencyResult> results, FSharpList<Identifier> ctx, Folder.Folded<Expression, Microsoft.FSharp.Core.Unit> e2acc, Expression matchValue, Microsoft.FSharp.Core.Unit unitVar) {
            // BinaryOperatorHandler only calls this after checking that the left operand is an
            // identifier, so the cast holds. matchValue is that left operand, and e2acc carries
            // the folded right operand.
            Identifier sfn = ((Expression.Identifier)matchValue).Item;
            // Asks whether the left name is a built-in object type keyword. The returned data type
            // then decides how a name of that type resolves to an object reference.
            FSharpOption<DataType> option = Vallavan.Syntax.BuiltInFunction.TryObjectDataType(sfn);
            // Any other left name, for example a user enum or a variable, is reported only by its
            // name as a possible enum reference. The right side is not inspected, so Color::Red
            // adds a PotentialEnumReference for Color and nothing else.
            if (option == null) {
                results.Add(ObjectDependencyResult.NewPotentialEnumReference(sfn.Name));
                return;
            }

            DataType sfns = option.Value;
            Expression expression_1 = e2acc.Source;
            FSharpValueOption<Identifier> fnFromValue;
            // Only a bare identifier on the right can name an object. Every other expression shape
            // becomes ValueNone, and the method returns without a result.
            if (expression_1.Tag == Expression.Tags.Identifier) {
                Expression.Identifier _variableName = (Expression.Identifier)expression_1;
                fnFromValue = FSharpValueOption<Identifier>.NewValueSome(_variableName.Item);
            } else {
                fnFromValue = FSharpValueOption<Identifier>.ValueNone;
            }

            if (fnFromValue.IsNone) {
                return;
            }

            Identifier fromValue = fnFromValue.Item;
            // The qualified name is the right-hand identifier followed by the context identifiers
            // in list order. With an empty context, Page::X becomes the one-part name [X]. With
            // context [b, a], it becomes [X, b, a]. ImmutableArray.CreateRange copies the F# list
            // into the array the name holds.
            QualifiedName objectName = new QualifiedName(ImmutableArray.CreateRange(FSharpList<Identifier>.Cons(fromValue, ctx)));
            // Resolution is left to the data type. If it cannot map the name to an object
            // reference, nothing is recorded and no potential enum reference is added either.
            FSharpValueOption<ObjectReference> opt = sfns.TryGetObjectNameReference(objectName);
            if (opt.IsNone) {
                return;
            }

            ObjectReference objectRef = opt.Item;
            // Recorded as a syntactic graph node with kind CodeObjectName, no field and no
            // property name.
            results.Add(ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(objectRef), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.CodeObjectName), FSharpValueOption<string>.ValueNone));
        }

        /// <summary>
        /// Handles <c>Type.Method(id, …)</c> on a built-in object type whose first argument
        /// is an integer literal: a positive id records a <c>CodeObjectId</c> dependency,
        /// <c>Page.Run(0, …)</c> records the object as using a page run with id 0.
        /// </summary>
        internal static void CollectCallReference(List<ObjectDependencyResult> results, ObjectReference nameRef, DataType sfns, Expression matchValue, Microsoft.FSharp.Core.Unit unitVar) {
            // The caller checked the Call tag before calling. Item.Item2 is the argument
            // expression that EnumerateArguments walks to produce the individual arguments.
            Expression.Call call = (Expression.Call)matchValue;
            Expression _arg5 = call.Item.Item2;
            // Only the first argument is looked at; an empty argument list gives None.
            FSharpOption<Expression> matchValue_1 = SeqModule.TryHead<Expression>(Vallavan.Syntax.Extensions.EnumerateArguments(_arg5));
            // The method stops when there is no first argument or when it is not an integer
            // literal. A variable or any computed id gives no result, because the target cannot be
            // read from the syntax alone.
            if (matchValue_1 == null || matchValue_1.Value.Tag != Expression.Tags.Integer) {
                return;
            }

            // Item1 of the integer literal is its int value. That value is all that is used,
            // whatever else the literal node carries.
            int objectId = ((Expression.Integer)matchValue_1.Value).Item.Item1;
            // Zero and negative ids never resolve to an object. Only id 0 on a type whose name
            // equals PAGE, ignoring case, is reported, and it is reported against nameRef, the
            // calling object, not against a target. Page.Run(0, rec) adds ObjectsUsingPageRun0 for
            // the current object. Codeunit.Run(0) and Page.Run(-1) add nothing.
            if (objectId <= 0) {
                if (objectId == 0 && string.Equals("PAGE", sfns.Name, StringComparison.OrdinalIgnoreCase)) {
                    results.Add(ObjectDependencyResult.NewObjectsUsingPageRun0(nameRef));
                }

                return;
            }

            // Positive ids are resolved through the data type. Codeunit.Run(50100) becomes a
            // CodeObjectId dependency on whatever reference the type returns for 50100, or nothing
            // if it returns none.
            FSharpValueOption<ObjectReference> opt = sfns.TryGetObjectIdReference(objectId);
            if (opt.IsNone) {
                return;
            }

            ObjectReference objectRef = opt.Item;
            results.Add(ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(objectRef), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.CodeObjectId), FSharpValueOption<string>.ValueNone));
        }

        /// <summary>
        /// Context update for an expression: a member access whose right side is an
        /// identifier adds that identifier to the context, a scope access keeps the
        /// context, anything else clears it.
        /// </summary>
        internal sealed class AssignmentTargetCollector : OptimizedClosures.FSharpFunc<Expression, FSharpList<Identifier>, FSharpList<Identifier>>
        {
            /// <summary>
            /// Shared instance. The closure holds no fields, so one object serves every call.
            /// </summary>
            internal static readonly ObjectDependencyIndexer.AssignmentTargetCollector Instance = new ObjectDependencyIndexer.AssignmentTargetCollector();

            internal AssignmentTargetCollector() { }

            /// <summary>
            /// Returns the context for exp, given the current identifier list ids. With ids [b], a
            /// member access whose right side is c gives [c, b]. A scope access returns ids
            /// unchanged. A call, a literal, any other operator or any non-binary expression
            /// returns the empty list.
            /// </summary>
            public override FSharpList<Identifier> Invoke(Expression exp, FSharpList<Identifier> ids) {
                if (exp.Tag == Expression.Tags.BinaryOp) {
                    Expression.BinaryOp _binaryOp = (Expression.BinaryOp)exp;
                    BinaryOperator binaryOperator = _binaryOp.Item.Item2;
                    switch (binaryOperator) {
                        // Scope access keeps the context as it is, so names collected before a ::
                        // are still available to the node that follows.
                        case BinaryOperator.DoubleColon: {
                                return ids;
                            }

                        // Member access prepends its right-hand identifier, so the most recent
                        // member is at the head of the list.
                        case BinaryOperator.Dot: {
                                Expression e2_1 = _binaryOp.Item.Item3;
                                if (e2_1.Tag == Expression.Tags.Identifier) {
                                    Expression.Identifier _variableName = (Expression.Identifier)e2_1;
                                    return FSharpList<Identifier>.Cons(_variableName.Item, ids);
                                }

                                // A member access whose right side is not an identifier leaves the
                                // switch. Like every other expression, it then clears the context.
                                break;
                            }
                    }
                }

                return FSharpList<Identifier>.Empty;
            }
        }

        /// <summary>
        /// Records a dependency on the object named by an object-reference property, plus a
        /// <c>SourceTableProperty</c> dependency when the property is <c>SourceTable</c>.
        /// </summary>
        internal sealed class SourceTableHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Property, Identifier, Vallavan.Syntax.ObjectReference, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The list shared with BuildResults and all the other handlers; this class only
            /// appends to it.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal SourceTableHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Property node, Identifier id, Vallavan.Syntax.ObjectReference oref,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                // Every object-reference property gives an ObjectReferenceProperty dependency.
                // Unlike most results here, it carries the property name as its second value, so a
                // consumer can tell which property the reference came from.
                results.Add(ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(oref), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.ObjectReferenceProperty), FSharpValueOption<string>.NewValueSome(id.Name)));
                // SourceTable, compared ignoring case, adds a second dependency on the same object
                // with kind SourceTableProperty. A page with SourceTable = Customer therefore
                // appends two results, the generic one first.
                if (string.Equals(id.Name, "SourceTable", StringComparison.OrdinalIgnoreCase)) {
                    results.Add(ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(oref), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.SourceTableProperty), FSharpValueOption<string>.NewValueSome(id.Name)));
                    // In F#, Unit's only value is represented by null, so returning null! is the
                    // ordinary unit result. Every handler below returns it the same way.
                    return null!;
                }

                return null!;
            }
        }

        /// <summary>
        /// Records a dependency on each object of an object-reference list property, plus a
        /// <c>PageCustomizationProperty</c> dependency when the property is
        /// <c>Customizations</c>.
        /// </summary>
        internal sealed class CustomizationsHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Property, Identifier, FSharpList<Vallavan.Syntax.ObjectReference>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal CustomizationsHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Property node, Identifier id, FSharpList<Vallavan.Syntax.ObjectReference> orefs,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                // Walks the F# list by head and tail. TailOrNull is null only for the empty list,
                // so the body runs once per element and an empty list records nothing. The same
                // loop shape is used by every list-walking handler below.
                FSharpList<Vallavan.Syntax.ObjectReference> list = orefs;
                FSharpList<Vallavan.Syntax.ObjectReference> _tail = list.TailOrNull;
                while (_tail != null) {
                    Vallavan.Syntax.ObjectReference h = list.HeadOrDefault;
                    // Unlike SourceTableHandler, this result leaves the property name empty
                    // (ValueNone), so results from list properties cannot be told apart by
                    // property name.
                    results.Add(ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(h), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.ObjectReferenceProperty), FSharpValueOption<string>.ValueNone));
                    string s = id.Name;
                    // The name test is repeated for each element. Under Customizations, each
                    // listed object gets both ObjectReferenceProperty and
                    // PageCustomizationProperty, next to each other in the list; under any other
                    // name it gets only the first.
                    bool b = string.Equals("Customizations", s, StringComparison.OrdinalIgnoreCase);
                    if (b) {
                        results.Add(ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(h), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.PageCustomizationProperty), FSharpValueOption<string>.ValueNone));
                    }

                    list = _tail;
                    _tail = list.TailOrNull;
                }

                return null!;
            }
        }

        /// <summary>
        /// Records each related table field of a <c>TableRelation</c> property.
        /// </summary>
        internal sealed class TableRelationHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Property, Identifier, Folder.Folded<FSharpList<TableRelation>, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal TableRelationHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Property node, Identifier k, Folder.Folded<FSharpList<TableRelation>, Microsoft.FSharp.Core.Unit> trsacc,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                // Source holds the original list of relations behind the folded value. Each
                // relation adds one TableRelation result holding its related table field, in list
                // order. A property with three relations adds three results, and a table named
                // twice is reported twice.
                FSharpList<TableRelation> _this = trsacc.Source;
                FSharpList<TableRelation> _tail = _this.TailOrNull;
                while (_tail != null) {
                    TableRelation _arg1 = _this.HeadOrDefault;
                    ObjectDependencyResult _result = ObjectDependencyResult.NewTableRelation(_arg1.RelatedTableField);
                    results.Add(_result);
                    _this = _tail;
                    _tail = _this.TailOrNull;
                }

                return null!;
            }
        }

        /// <summary>
        /// Records a dependency on the table a <c>CalcFormula</c> property refers to.
        /// </summary>
        internal sealed class CalcFormulaHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Property, Identifier, Folder.Folded<CalcFormula, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal CalcFormulaHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Property node, Identifier k, Folder.Folded<CalcFormula, Microsoft.FSharp.Core.Unit> cfacc,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                // The formula's table is always taken by name and wrapped as a Table reference,
                // whatever the kind of formula. The result kind is CalcFormulaProperty, with no
                // field.
                QualifiedName nameRef = cfacc.Source.Table;
                ObjectReference _result = new ObjectReference(ObjectType.Table, Reference.NewNameReference(nameRef));
                results.Add(ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_result), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.CalcFormulaProperty), FSharpValueOption<string>.ValueNone));
                return null!;
            }
        }

        /// <summary>
        /// Records a dependency on the object of a permission entry that names one.
        /// </summary>
        internal sealed class PermissionHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Property, PermissionInfo, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal PermissionHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Property node, PermissionInfo pi,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                // Not every permission entry names an object. When the extension returns None, the
                // entry adds nothing; otherwise one PermissionProperty dependency is appended.
                FSharpOption<ObjectReference> _objRef = Vallavan.Syntax.Extensions.TryGetPermissionObject(pi);
                if (_objRef != null) {
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_objRef.Value), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.PermissionProperty), FSharpValueOption<string>.ValueNone);
                    results.Add(_result);
                    return null!;
                }

                return null!;
            }
        }

        /// <summary>
        /// For each interface-to-implementation mapping of a property, records a dependency
        /// on the interface and one on the implementing codeunit.
        /// </summary>
        internal sealed class InterfaceImplementationHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Property, Identifier, FSharpList<QualifiedNameEqualsQualifiedName>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal InterfaceImplementationHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Property node, Identifier id,
                FSharpList<QualifiedNameEqualsQualifiedName> implementations, System.Collections.Immutable.ImmutableArray<Position> p) {
                // For each pair, Left is wrapped by name as an Interface reference and Right as a
                // Codeunit reference. Both get kind InterfaceImplementationProperty. A property
                // with two pairs therefore adds four results in the order interface, codeunit,
                // interface, codeunit.
                FSharpList<QualifiedNameEqualsQualifiedName> list = implementations;
                FSharpList<QualifiedNameEqualsQualifiedName> _tail = list.TailOrNull;
                while (_tail != null) {
                    QualifiedNameEqualsQualifiedName h = list.HeadOrDefault;
                    ObjectReference _arg1 = new ObjectReference(ObjectType.Interface, Reference.NewNameReference(h.Left));
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_arg1), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.InterfaceImplementationProperty), FSharpValueOption<string>.ValueNone);
                    results.Add(_result);
                    ObjectReference _arg1_1 = new ObjectReference(ObjectType.Codeunit, Reference.NewNameReference(h.Right));
                    ObjectDependencyResult _result_1 = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_arg1_1), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.InterfaceImplementationProperty), FSharpValueOption<string>.ValueNone);
                    results.Add(_result_1);
                    list = _tail;
                    _tail = list.TailOrNull;
                }

                return null!;
            }
        }

        /// <summary>
        /// Variable declaration: records the object the declared type refers to, or the
        /// .NET type name, as a <c>Variable</c> dependency.
        /// </summary>
        internal sealed class VariableDeclarationHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Folder.Folded<FSharpList<Annotation>, Microsoft.FSharp.Core.Unit>, Identifier, Folder.Folded<TypeDefinition, Microsoft.FSharp.Core.Unit>, VariableScope, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler; it is passed on to each
            /// continuation this class creates.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal VariableDeclarationHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            /// <summary>
            /// The folder applies this in two steps. This first step only captures the five leading
            /// arguments in a VariableDeclarationApplier; nothing is recorded until the position
            /// array is supplied to that continuation.
            /// </summary>
            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, Folder.Folded<FSharpList<Annotation>, Microsoft.FSharp.Core.Unit> annos, Identifier id, Folder.Folded<TypeDefinition, Microsoft.FSharp.Core.Unit> tdacc, VariableScope globl) {
                return new ObjectDependencyIndexer.VariableDeclarationApplier(results, this, ctx, annos, id, tdacc, globl);
            }
        }

        /// <summary>Inner continuation of <see cref="VariableDeclarationHandler"/>.</summary>
        internal sealed class VariableDeclarationApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the handler that created this continuation. Invoke appends through
            /// owner.results, which is the same list instance as the results field, because the
            /// handler passes its own field in.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.VariableDeclarationHandler owner;
            public FSharpList<Identifier> ctx;
            public Folder.Folded<FSharpList<Annotation>, Microsoft.FSharp.Core.Unit> annos;
            public Identifier id;
            public Folder.Folded<TypeDefinition, Microsoft.FSharp.Core.Unit> tdacc;
            public VariableScope globl;

            internal VariableDeclarationApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.VariableDeclarationHandler owner, FSharpList<Identifier> ctx, Folder.Folded<FSharpList<Annotation>, Microsoft.FSharp.Core.Unit> annos, Identifier id, Folder.Folded<TypeDefinition, Microsoft.FSharp.Core.Unit> tdacc, VariableScope globl) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.annos = annos;
                this.id = id;
                this.tdacc = tdacc;
                this.globl = globl;
            }

            /// <summary>
            /// The type definition decides the result. An object reference takes precedence and
            /// gives a Variable dependency on that object. Only when there is no object reference
            /// is a .NET type name tried, which adds a DotNetType result with kind Variable. A type
            /// with neither adds nothing.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                TypeDefinition _arg1_1 = this.tdacc.Source;
                FSharpOption<ObjectReference> _objRef = Vallavan.Syntax.Extensions.TryGetObjectReference(_arg1_1);
                if (_objRef != null) {
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_objRef.Value), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Variable), FSharpValueOption<string>.ValueNone);
                    this.owner.results.Add(_result);
                    return null!;
                }

                // Reached only when the type has no object reference, so a declaration never
                // yields both an object and a .NET result.
                FSharpOption<QualifiedName> _qName = Vallavan.Syntax.Extensions.TryGetDotNetTypeName(_arg1_1);
                if (_qName != null) {
                    ObjectDependencyResult _result_1 = ObjectDependencyResult.NewDotNetType(_qName.Value, ObjectDependencyKind.Variable);
                    this.owner.results.Add(_result_1);
                    return null!;
                }

                return null!;
            }
        }

        /// <summary>
        /// Parameter declaration: records the object the declared type refers to, or the
        /// .NET type name, as a <c>Parameter</c> dependency.
        /// </summary>
        internal sealed class ParameterDeclarationHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, ParameterEvaluation, Identifier, Folder.Folded<TypeDefinition, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal ParameterDeclarationHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, ParameterEvaluation pe, Identifier id, Folder.Folded<TypeDefinition, Microsoft.FSharp.Core.Unit> tdacc,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                // Same precedence as for variables: object reference first, then .NET type name,
                // else nothing. The kind is always Parameter. The ParameterEvaluation value does
                // not change the kind.
                TypeDefinition _arg1 = tdacc.Source;
                FSharpOption<ObjectReference> _objRef = Vallavan.Syntax.Extensions.TryGetObjectReference(_arg1);
                if (_objRef != null) {
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_objRef.Value), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Parameter), FSharpValueOption<string>.ValueNone);
                    results.Add(_result);
                    return null!;
                }

                FSharpOption<QualifiedName> _qName = Vallavan.Syntax.Extensions.TryGetDotNetTypeName(_arg1);
                if (_qName != null) {
                    ObjectDependencyResult _result_1 = ObjectDependencyResult.NewDotNetType(_qName.Value, ObjectDependencyKind.Parameter);
                    results.Add(_result_1);
                    return null!;
                }

                return null!;
            }
        }

        /// <summary>
        /// Procedure header: records the object or .NET type of the return type, with a
        /// dependency kind chosen by the procedure's scope.
        /// </summary>
        internal sealed class ProcedureDeclarationHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Folder.Folded<FSharpList<Annotation>, Microsoft.FSharp.Core.Unit>, ProcedureScope, Identifier, Folder.Folded<ParameterDeclaration, Microsoft.FSharp.Core.Unit>, FSharpFunc<Folder.Folded<FSharpOption<ReturnType>, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>>
        {
            /// <summary>
            /// Same shared results list as every other handler, handed on to each
            /// ReturnTypeApplier.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal ProcedureDeclarationHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<Folder.Folded<FSharpOption<ReturnType>, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>> Invoke(FSharpList<Identifier> ctx, Folder.Folded<FSharpList<Annotation>, Microsoft.FSharp.Core.Unit> annos, ProcedureScope ps, Identifier id, Folder.Folded<ParameterDeclaration, Microsoft.FSharp.Core.Unit> pdacc) {
                // First step of the folder's curried call. It captures the header parts, and the
                // returned ReturnTypeApplier later takes the folded return type and the positions
                // together.
                return new ObjectDependencyIndexer.ReturnTypeApplier(results, this, ctx, annos, ps, id, pdacc);
            }
        }

        /// <summary>Inner continuation of <see cref="ProcedureDeclarationHandler"/>.</summary>
        internal sealed class ReturnTypeApplier : OptimizedClosures.FSharpFunc<Folder.Folded<FSharpOption<ReturnType>, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; results appended through owner.results land in the
            /// same list as the results field.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.ProcedureDeclarationHandler owner;
            public FSharpList<Identifier> ctx;
            public Folder.Folded<FSharpList<Annotation>, Microsoft.FSharp.Core.Unit> annos;
            public ProcedureScope ps;
            public Identifier id;
            public Folder.Folded<ParameterDeclaration, Microsoft.FSharp.Core.Unit> pdacc;

            internal ReturnTypeApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.ProcedureDeclarationHandler owner, FSharpList<Identifier> ctx, Folder.Folded<FSharpList<Annotation>, Microsoft.FSharp.Core.Unit> annos, ProcedureScope ps, Identifier id, Folder.Folded<ParameterDeclaration, Microsoft.FSharp.Core.Unit> pdacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.annos = annos;
                this.ps = ps;
                this.id = id;
                this.pdacc = pdacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Folder.Folded<FSharpOption<ReturnType>, Microsoft.FSharp.Core.Unit> rtoacc, System.Collections.Immutable.ImmutableArray<Position> p) {
                FSharpOption<ReturnType> matchValue = rtoacc.Source;
                // A procedure without a return type adds nothing.
                if (matchValue == null) {
                    return null!;
                } else {
                    ReturnType rt = matchValue.Value;
                    ObjectDependencyKind kind;
                    ProcedureScope _arg1 = this.ps;
                    // The scope tag picks the kind. Local, Internal and Protected each map to
                    // their own ReturnType kind, and any other tag maps to ReturnTypeGlobal. The
                    // same kind is used whether the return type turns out to be an object or a
                    // .NET type.
                    switch (_arg1.Tag) {
                        case ProcedureScope.Tags.Local:
                            kind = ObjectDependencyKind.ReturnTypeLocal;
                            break;
                        case ProcedureScope.Tags.Internal:
                            kind = ObjectDependencyKind.ReturnTypeInternal;
                            break;
                        case ProcedureScope.Tags.Protected:
                            kind = ObjectDependencyKind.ReturnTypeProtected;
                            break;
                        default:
                            kind = ObjectDependencyKind.ReturnTypeGlobal;
                            break;
                    }

                    // The return type is first turned into a type definition. The same precedence
                    // as for variables then applies: object reference first, then .NET type name,
                    // else nothing.
                    TypeDefinition _arg2 = Vallavan.Syntax.Extensions.ReturnTypeDefinition(rt);
                    FSharpOption<ObjectReference> _objRef = Vallavan.Syntax.Extensions.TryGetObjectReference(_arg2);
                    if (_objRef != null) {
                        ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_objRef.Value), FSharpValueOption<string>.ValueNone, kind), FSharpValueOption<string>.ValueNone);
                        this.owner.results.Add(_result);
                        return null!;
                    }

                    FSharpOption<QualifiedName> _qName = Vallavan.Syntax.Extensions.TryGetDotNetTypeName(_arg2);
                    if (_qName != null) {
                        ObjectDependencyResult _result_1 = ObjectDependencyResult.NewDotNetType(_qName.Value, kind);
                        this.owner.results.Add(_result_1);
                        return null!;
                    }

                    return null!;
                }
            }
        }

        /// <summary>
        /// Procedure declaration: for every <c>EventSubscriber</c> annotation that parses,
        /// records a dependency on the publishing object. Table and page publishers get a
        /// kind derived from the trigger event and the subscribed field; other publishers
        /// get <c>AnyEventSubscription</c>.
        /// </summary>
        internal sealed class EventSubscriberHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, ProcedureDeclaration, Folder.Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, System.Collections.Immutable.ImmutableArray<Position>>, Microsoft.FSharp.Core.Unit>, FSharpOption<Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, System.Collections.Immutable.ImmutableArray<Position>>, Microsoft.FSharp.Core.Unit>>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal EventSubscriberHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, ProcedureDeclaration node, Folder.Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, System.Collections.Immutable.ImmutableArray<Position>>, Microsoft.FSharp.Core.Unit> phacc, FSharpOption<Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, System.Collections.Immutable.ImmutableArray<Position>>, Microsoft.FSharp.Core.Unit>> pbacc, System.Collections.Immutable.ImmutableArray<Position> p) {
                // Annotations are read from the procedure node itself, not from the folded header.
                // They are checked in list order, so a procedure with two EventSubscriber
                // annotations adds two results.
                FSharpList<Annotation> list = Vallavan.Syntax.Extensions.ProcedureAnnotations(node);
                FSharpList<Annotation> _tail = list.TailOrNull;
                while (_tail != null) {
                    Annotation _arg1 = list.HeadOrDefault;
                    Identifier _id = _arg1.Identifier;
                    // Only annotations named EventSubscriber, ignoring case, are considered. If
                    // TrySubscribedEvent returns None, that one annotation is skipped and the loop
                    // moves on to the next.
                    if (string.Equals(_id.Name, "EventSubscriber", StringComparison.OrdinalIgnoreCase)) {
                        FSharpOption<Vallavan.Syntax.Extensions.EventSubscriberReference> matchValue = Vallavan.Syntax.Extensions.TrySubscribedEvent(_arg1);
                        if (matchValue != null) {
                            Vallavan.Syntax.Extensions.EventSubscriberReference _eventSubRef = matchValue.Value;
                            // The publisher's object type decides how the dependency kind is
                            // derived. Only Table and Page look at the event name.
                            ObjectType _this = _eventSubRef.ObjectReference.Type;
                            switch (_this) {
                                case ObjectType.Table: {
                                        // For table publishers the event name is parsed as a
                                        // database trigger event. The parse may fail, and the
                                        // option itself, not an event, goes to the mapping helper.
                                        // That means an unrecognised event name still yields a
                                        // dependency rather than being dropped.
                                        FSharpValueOption<DatabaseTriggerEvent> trigEvent = Typex_DatabaseTriggerEvent.TryParseEvent(_eventSubRef.Identifier.Name);
                                        // If the annotation names a field, its name is stored on
                                        // the dependency as the field value; otherwise the field
                                        // stays ValueNone.
                                        FSharpOption<Identifier> _self = _eventSubRef.Field;
                                        FSharpValueOption<string> field;
                                        if (_self != null) {
                                            field = FSharpValueOption<string>.NewValueSome(_self.Value.Name);
                                        } else {
                                            field = FSharpValueOption<string>.ValueNone;
                                        }

                                        ObjectReference _arg2_1 = _eventSubRef.ObjectReference;
                                        ObjectDependencyKind _arg3 = ObjectDependencyUtils.databaseTriggerEventOptionToObjectDependencyType(trigEvent);
                                        ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_arg2_1), field, _arg3), FSharpValueOption<string>.ValueNone);
                                        this.results.Add(_result);
                                        break;
                                    }

                                case ObjectType.Page: {
                                        // Page publishers are parsed with TryParseEarlyEvent and
                                        // use the page mapping helper. The option is passed
                                        // through as in the table branch, and field handling is
                                        // the same.
                                        FSharpValueOption<PageTriggerEvent> trigEvent = Typex_PageTriggerEvent.TryParseEarlyEvent(_eventSubRef.Identifier.Name);
                                        FSharpOption<Identifier> _self = _eventSubRef.Field;
                                        FSharpValueOption<string> field;
                                        if (_self != null) {
                                            field = FSharpValueOption<string>.NewValueSome(_self.Value.Name);
                                        } else {
                                            field = FSharpValueOption<string>.ValueNone;
                                        }

                                        ObjectReference _arg2_1 = _eventSubRef.ObjectReference;
                                        ObjectDependencyKind _arg3 = ObjectDependencyUtils.pageTriggerEventOptionToObjectDependencyType(trigEvent);
                                        ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_arg2_1), field, _arg3), FSharpValueOption<string>.ValueNone);
                                        this.results.Add(_result);
                                        break;
                                    }

                                // Publishers of every other object type get AnyEventSubscription
                                // with no field, whatever the event name or field in the
                                // annotation.
                                default: {
                                        ObjectReference _arg2_1 = _eventSubRef.ObjectReference;
                                        ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_arg2_1), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.AnyEventSubscription), FSharpValueOption<string>.ValueNone);
                                        this.results.Add(_result);
                                        break;
                                    }
                            }
                        }
                    }

                    list = _tail;
                    _tail = list.TailOrNull;
                }

                return null!;
            }
        }

        /// <summary>
        /// Binary operator: handles scope access (<c>Type::Name</c>), member calls on
        /// built-in object types (<c>Page.Run(id)</c>) and interface tests and casts
        /// (<c>is</c>/<c>as</c>), which record a <c>CodeObjectName</c> dependency on the
        /// interface named by the right operand.
        /// </summary>
        internal sealed class BinaryOperatorHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Folder.Folded<Expression, Microsoft.FSharp.Core.Unit>, BinaryOperator, Folder.Folded<Expression, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// The indexed object's own reference, passed to CollectCallReference for the
            /// page-run-with-id-0 case.
            /// </summary>
            public ObjectReference nameRef;

            internal BinaryOperatorHandler(List<ObjectDependencyResult> results, ObjectReference nameRef) {
                this.results = results;
                this.nameRef = nameRef;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Folder.Folded<Expression, Microsoft.FSharp.Core.Unit> e1acc, BinaryOperator op, Folder.Folded<Expression, Microsoft.FSharp.Core.Unit> e2acc,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                switch (op) {
                    // A scope access is inspected only when its left operand is a plain
                    // identifier. CollectIdentifierReference also receives the current context, so
                    // a name built from earlier member accesses can be resolved.
                    case BinaryOperator.DoubleColon: {
                            Expression exp_1 = e1acc.Source;
                            if (exp_1.Tag == Expression.Tags.Identifier) {
                                ObjectDependencyIndexer.CollectIdentifierReference(results, ctx, e2acc, exp_1, null!);
                                return null!;
                            }

                            return null!;
                        }

                    // A member access counts only when the left identifier is a built-in object
                    // type and the right side is a call, as in Page.Run(21). A property access on
                    // a type, or any call on a variable, adds nothing.
                    case BinaryOperator.Dot: {
                            Expression exp_1 = e1acc.Source;
                            if (exp_1.Tag == Expression.Tags.Identifier) {
                                Expression.Identifier _variableName = (Expression.Identifier)exp_1;
                                Identifier sfn = _variableName.Item;
                                FSharpOption<DataType> option = Vallavan.Syntax.BuiltInFunction.TryObjectDataType(sfn);
                                if (option != null) {
                                    DataType sfns = option.Value;
                                    Expression expression = e2acc.Source;
                                    if (expression.Tag == Expression.Tags.Call) {
                                        ObjectDependencyIndexer.CollectCallReference(results, nameRef, sfns, expression, null!);
                                        return null!;
                                    }

                                    return null!;
                                }

                                return null!;
                            }

                            return null!;
                        }

                    // is and as record the right operand as an interface named by its dotted
                    // identifiers in order, so x is A.B gives an Interface reference named [A, B].
                    // The left operand is not examined, and the kind is CodeObjectName.
                    case BinaryOperator.Is:
                    case BinaryOperator.As: {
                            IEnumerable<Identifier> _arg1 = Vallavan.Syntax.Extensions.DottedNameIdentifiers(e2acc.Source);
                            QualifiedName _arg2 = new QualifiedName(ImmutableArray.CreateRange(_arg1));
                            ObjectReference _arg2_1 = new ObjectReference(ObjectType.Interface, Reference.NewNameReference(_arg2));
                            ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_arg2_1), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.CodeObjectName), FSharpValueOption<string>.ValueNone);
                            results.Add(_result);
                            return null!;
                        }

                    // Every other operator adds nothing.
                    default:
                        return null!;
                }
            }
        }

        /// <summary>
        /// Report data item: records a dependency on the data item's table.
        /// </summary>
        internal sealed class ReportDataItemHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Identifier, Vallavan.Syntax.ObjectReference, Folder.Folded<ReportDataItemElement, Microsoft.FSharp.Core.Unit>, Folder.Folded<Property, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal ReportDataItemHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, Identifier dii, Vallavan.Syntax.ObjectReference tref, Folder.Folded<ReportDataItemElement, Microsoft.FSharp.Core.Unit> rdieacc, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc) {
                // Captures the data item name, its table reference and the folded children. The
                // result is appended only when the returned continuation receives the positions.
                return new ObjectDependencyIndexer.ReportDataItemApplier(results, this, ctx, dii, tref, rdieacc, pacc);
            }
        }

        /// <summary>Inner continuation of <see cref="ReportDataItemHandler"/>.</summary>
        internal sealed class ReportDataItemApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.ReportDataItemHandler owner;
            public FSharpList<Identifier> ctx;
            public Identifier dii;
            public Vallavan.Syntax.ObjectReference tref;
            public Folder.Folded<ReportDataItemElement, Microsoft.FSharp.Core.Unit> rdieacc;
            public Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc;

            internal ReportDataItemApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.ReportDataItemHandler owner, FSharpList<Identifier> ctx, Identifier dii, Vallavan.Syntax.ObjectReference tref, Folder.Folded<ReportDataItemElement, Microsoft.FSharp.Core.Unit> rdieacc, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.dii = dii;
                this.tref = tref;
                this.rdieacc = rdieacc;
                this.pacc = pacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                // The table reference comes straight from the folder and is recorded with kind
                // ReportDataItem and no field. The data item name and its folded elements and
                // properties do not affect the result.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(this.tref), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.ReportDataItem), FSharpValueOption<string>.ValueNone);
                this.owner.results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// Query data item: records a dependency on the data item's table.
        /// </summary>
        internal sealed class QueryElementHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Identifier, Vallavan.Syntax.ObjectReference, Folder.Folded<QueryElement, Microsoft.FSharp.Core.Unit>, Folder.Folded<Property, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal QueryElementHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, Identifier id, Vallavan.Syntax.ObjectReference tref, Folder.Folded<QueryElement, Microsoft.FSharp.Core.Unit> qeacc, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc) {
                // Defers the work to QueryElementApplier, which runs once the positions are
                // supplied.
                return new ObjectDependencyIndexer.QueryElementApplier(results, this, ctx, id, tref, qeacc, pacc);
            }
        }

        /// <summary>Inner continuation of <see cref="QueryElementHandler"/>.</summary>
        internal sealed class QueryElementApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.QueryElementHandler owner;
            public FSharpList<Identifier> ctx;
            public Identifier id;
            public Vallavan.Syntax.ObjectReference tref;
            public Folder.Folded<QueryElement, Microsoft.FSharp.Core.Unit> qeacc;
            public Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc;

            internal QueryElementApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.QueryElementHandler owner, FSharpList<Identifier> ctx, Identifier id, Vallavan.Syntax.ObjectReference tref, Folder.Folded<QueryElement, Microsoft.FSharp.Core.Unit> qeacc, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.tref = tref;
                this.qeacc = qeacc;
                this.pacc = pacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> __arg1) {
                // Records the data item's table with kind QueryDataItem and no field. The element
                // name, the folded element and the properties play no part.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(this.tref), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.QueryDataItem), FSharpValueOption<string>.ValueNone);
                this.owner.results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// XmlPort table element: records a dependency on the table it references.
        /// </summary>
        internal sealed class XmlPortNodeHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Identifier, Vallavan.Syntax.ObjectReference, Folder.Folded<XmlPortNode, Microsoft.FSharp.Core.Unit>, Folder.Folded<Property, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal XmlPortNodeHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Identifier name, Vallavan.Syntax.ObjectReference table, Folder.Folded<XmlPortNode, Microsoft.FSharp.Core.Unit> nacc, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc) {
                // Called once for each table element. The element name and its folded children do
                // not change the result, which is always kind XmlPortTableElement on the given
                // table.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(table), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.XmlPortTableElement), FSharpValueOption<string>.ValueNone);
                results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// Table field: records a dependency on the object the field's type refers to.
        /// </summary>
        internal sealed class TableFieldHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Tuple<int, Identifier, TypeDefinition>, Folder.Folded<TypeDefinition, Microsoft.FSharp.Core.Unit>, Folder.Folded<Property, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal TableFieldHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Tuple<int, Identifier, TypeDefinition> fh, Folder.Folded<TypeDefinition, Microsoft.FSharp.Core.Unit> tdacc, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                // Only object references count here. Unlike variables and parameters, a field
                // whose type has a .NET type name adds nothing. The field header tuple and the
                // properties are not used to build the result.
                TypeDefinition _arg1_1 = tdacc.Source;
                FSharpOption<ObjectReference> _objRef = Vallavan.Syntax.Extensions.TryGetObjectReference(_arg1_1);
                if (_objRef != null) {
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_objRef.Value), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Field), FSharpValueOption<string>.ValueNone);
                    results.Add(_result);
                    return null!;
                }

                return null!;
            }
        }

        /// <summary>
        /// Page part control: records a dependency on the page the part shows.
        /// </summary>
        internal sealed class PagePartHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Identifier, Vallavan.Syntax.ObjectReference, Folder.Folded<Property, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal PagePartHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Identifier id, Vallavan.Syntax.ObjectReference partRef, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc) {
                // The part's page reference is recorded as given, with kind PagePart; the part's
                // name is not kept on the result.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(partRef), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.PagePart), FSharpValueOption<string>.ValueNone);
                results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// User control on a page: records a dependency on the control add-in it uses.
        /// </summary>
        internal sealed class ControlAddInHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, Identifier, Vallavan.Syntax.ObjectReference, Folder.Folded<Property, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal ControlAddInHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, Identifier uid, Vallavan.Syntax.ObjectReference cid, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> pacc) {
                {
                    // The control add-in reference is recorded with kind ControlAddIn; the
                    // control's own name is not kept on the result.
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(cid), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.ControlAddIn), FSharpValueOption<string>.ValueNone);
                    results.Add(_result);
                    return null!;
                }
            }
        }

        /// <summary>
        /// Table extension: records an <c>Extension</c> dependency on the extended table.
        /// </summary>
        internal sealed class ExtensionTableHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, int, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal ExtensionTableHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folder.Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> tbacc) {
                // Captures the extension header and folded body; the continuation records the
                // dependency when the positions arrive.
                return new ObjectDependencyIndexer.ExtensionTableApplier(results, this, ctx, id, name, bid, tbacc);
            }
        }

        /// <summary>Inner continuation of <see cref="ExtensionTableHandler"/>.</summary>
        internal sealed class ExtensionTableApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.ExtensionTableHandler owner;
            public FSharpList<Identifier> ctx;
            public int id;
            public string name;
            public Vallavan.Syntax.ObjectReference bid;
            public Folder.Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> tbacc;

            internal ExtensionTableApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.ExtensionTableHandler owner, FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folder.Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> tbacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.bid = bid;
                this.tbacc = tbacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                // The extended table, bid, is recorded with kind Extension. The extension's own
                // id, its name and the folded fields, keys and code do not affect the result.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(this.bid), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Extension), FSharpValueOption<string>.ValueNone);
                this.owner.results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// Page extension: records an <c>Extension</c> dependency on the extended page.
        /// </summary>
        internal sealed class PageExtensionHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, int, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal PageExtensionHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference pid, Folder.Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> pebacc) {
                // Defers the work to PageExtensionApplier, which runs once the positions are
                // supplied.
                return new ObjectDependencyIndexer.PageExtensionApplier(results, this, ctx, id, name, pid, pebacc);
            }
        }

        /// <summary>Inner continuation of <see cref="PageExtensionHandler"/>.</summary>
        internal sealed class PageExtensionApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.PageExtensionHandler owner;
            public FSharpList<Identifier> ctx;
            public int id;
            public string name;
            public Vallavan.Syntax.ObjectReference pid;
            public Folder.Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> pebacc;

            internal PageExtensionApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.PageExtensionHandler owner, FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference pid, Folder.Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> pebacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.pid = pid;
                this.pebacc = pebacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                // The extended page, pid, is recorded with kind Extension. Layout, action and view
                // changes inside the extension are not examined here.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(this.pid), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Extension), FSharpValueOption<string>.ValueNone);
                this.owner.results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// Page customization: records a <c>Customization</c> dependency on the customized
        /// page.
        /// </summary>
        internal sealed class CustomizationHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal CustomizationHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, string name, Vallavan.Syntax.ObjectReference pid, Folder.Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, Microsoft.FSharp.Core.Unit> pcbacc,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                {
                    // The customised page is recorded with kind Customization, which is separate
                    // from the Extension kind used for page extensions.
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(pid), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Customization), FSharpValueOption<string>.ValueNone);
                    results.Add(_result);
                    return null!;
                }
            }
        }

        /// <summary>
        /// Enum: records each implemented interface as an <c>Implementation</c> dependency.
        /// </summary>
        internal sealed class EnumValueHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, int, string, FSharpList<Vallavan.Syntax.ObjectReference>, Folder.Folded<Tuple<Property, EnumValue>, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal EnumValueHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, int id, string name,
                FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Folder.Folded<Tuple<Property, EnumValue>, Microsoft.FSharp.Core.Unit> ebacc) {
                // Captures the enum header, including the list of implemented interfaces; the
                // continuation walks that list once the positions arrive.
                return new ObjectDependencyIndexer.EnumValueApplier(results, this, ctx, id, name, interfaces, ebacc);
            }
        }

        /// <summary>Inner continuation of <see cref="EnumValueHandler"/>.</summary>
        internal sealed class EnumValueApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.EnumValueHandler owner;
            public FSharpList<Identifier> ctx;
            public int id;
            public string name;
            public FSharpList<Vallavan.Syntax.ObjectReference> interfaces;
            public Folder.Folded<Tuple<Property, EnumValue>, Microsoft.FSharp.Core.Unit> ebacc;

            internal EnumValueApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.EnumValueHandler owner, FSharpList<Identifier> ctx, int id, string name, FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Folder.Folded<Tuple<Property, EnumValue>, Microsoft.FSharp.Core.Unit> ebacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.interfaces = interfaces;
                this.ebacc = ebacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                // Each interface in the enum header adds one Implementation result, in list order.
                // An enum that implements no interface adds nothing.
                FSharpList<Vallavan.Syntax.ObjectReference> list = this.interfaces;
                FSharpList<Vallavan.Syntax.ObjectReference> _tail = list.TailOrNull;
                while (_tail != null) {
                    ObjectReference _arg1 = list.HeadOrDefault;
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_arg1), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Implementation), FSharpValueOption<string>.ValueNone);
                    this.owner.results.Add(_result);
                    list = _tail;
                    _tail = list.TailOrNull;
                }

                return null!;
            }
        }

        /// <summary>
        /// Enum extension: records an <c>Extension</c> dependency on the extended enum.
        /// </summary>
        internal sealed class EnumExtensionHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, int, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Tuple<Property, EnumValue>, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal EnumExtensionHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference bid,
                Folder.Folded<Tuple<Property, EnumValue>, Microsoft.FSharp.Core.Unit> ebacc) {
                // Defers the work to EnumExtensionApplier, which runs once the positions are
                // supplied.
                return new ObjectDependencyIndexer.EnumExtensionApplier(results, this, ctx, id, name, bid, ebacc);
            }
        }

        /// <summary>Inner continuation of <see cref="EnumExtensionHandler"/>.</summary>
        internal sealed class EnumExtensionApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.EnumExtensionHandler owner;
            public FSharpList<Identifier> ctx;
            public int id;
            public string name;
            public Vallavan.Syntax.ObjectReference bid;
            public Folder.Folded<Tuple<Property, EnumValue>, Microsoft.FSharp.Core.Unit> ebacc;

            internal EnumExtensionApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.EnumExtensionHandler owner, FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folder.Folded<Tuple<Property, EnumValue>, Microsoft.FSharp.Core.Unit> ebacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.bid = bid;
                this.ebacc = ebacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                // The extended enum, bid, is recorded with kind Extension. Values added by the
                // extension are not examined.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(this.bid), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Extension), FSharpValueOption<string>.ValueNone);
                this.owner.results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// Codeunit: records each implemented interface as an <c>Implementation</c>
        /// dependency.
        /// </summary>
        internal sealed class ImplementationHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, int, string, FSharpList<Vallavan.Syntax.ObjectReference>, Folder.Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal ImplementationHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, int id, string name,
                FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Folder.Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> cbacc) {
                // Captures the codeunit header, including its implemented interfaces; the
                // continuation walks that list once the positions arrive.
                return new ObjectDependencyIndexer.ImplementationApplier(results, this, ctx, id, name, interfaces, cbacc);
            }
        }

        /// <summary>Inner continuation of <see cref="ImplementationHandler"/>.</summary>
        internal sealed class ImplementationApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.ImplementationHandler owner;
            public FSharpList<Identifier> ctx;
            public int id;
            public string name;
            public FSharpList<Vallavan.Syntax.ObjectReference> interfaces;
            public Folder.Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> cbacc;

            internal ImplementationApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.ImplementationHandler owner, FSharpList<Identifier> ctx, int id, string name, FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Folder.Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> cbacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.interfaces = interfaces;
                this.cbacc = cbacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                // Each listed interface adds one Implementation result, in list order, with no
                // field. An empty interface list adds nothing.
                FSharpList<Vallavan.Syntax.ObjectReference> list = this.interfaces;
                FSharpList<Vallavan.Syntax.ObjectReference> _tail = list.TailOrNull;
                while (_tail != null) {
                    ObjectReference _arg1 = list.HeadOrDefault;
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(_arg1), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Implementation), FSharpValueOption<string>.ValueNone);
                    this.owner.results.Add(_result);
                    list = _tail;
                    _tail = list.TailOrNull;
                }

                return null!;
            }
        }

        /// <summary>
        /// Object extension: records an <c>Extension</c> dependency on the extended object.
        /// </summary>
        internal sealed class ObjectExtensionHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, int, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Property, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal ObjectExtensionHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> bacc) {
                // Defers the work to ObjectExtensionApplier, which runs once the positions are
                // supplied.
                return new ObjectDependencyIndexer.ObjectExtensionApplier(results, this, ctx, id, name, bid, bacc);
            }
        }

        /// <summary>Inner continuation of <see cref="ObjectExtensionHandler"/>.</summary>
        internal sealed class ObjectExtensionApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.ObjectExtensionHandler owner;
            public FSharpList<Identifier> ctx;
            public int id;
            public string name;
            public Vallavan.Syntax.ObjectReference bid;
            public Folder.Folded<Property, Microsoft.FSharp.Core.Unit> bacc;

            internal ObjectExtensionApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.ObjectExtensionHandler owner, FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> bacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.bid = bid;
                this.bacc = bacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                // The referenced base object, bid, is recorded with kind Extension. The object's
                // own id, name and properties do not affect the result.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(this.bid), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Extension), FSharpValueOption<string>.ValueNone);
                this.owner.results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// Records an <c>Extension</c> dependency on the object referenced by a profile.
        /// </summary>
        internal sealed class ExtensionHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Property, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal ExtensionHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, string name, Vallavan.Syntax.ObjectReference bid, Folder.Folded<Property, Microsoft.FSharp.Core.Unit> bacc,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                {
                    // The referenced object, bid, is recorded with kind Extension, the same kind
                    // used for table, page, enum and report extensions. Consumers cannot tell
                    // these apart by kind alone.
                    ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(bid), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Extension), FSharpValueOption<string>.ValueNone);
                    results.Add(_result);
                    return null!;
                }
            }
        }

        /// <summary>
        /// Report extension: records an <c>Extension</c> dependency on the extended report.
        /// </summary>
        internal sealed class DataSetHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, int, string, Vallavan.Syntax.ObjectReference, Folder.Folded<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, Identifier, System.Collections.Immutable.ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal DataSetHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folder.Folded<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, Identifier, System.Collections.Immutable.ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> bacc) {
                // Captures the report extension header and folded body; the continuation records
                // the dependency once the positions are supplied.
                return new ObjectDependencyIndexer.DataSetApplier(results, this, ctx, id, name, bid, bacc);
            }
        }

        /// <summary>Inner continuation of <see cref="DataSetHandler"/>.</summary>
        internal sealed class DataSetApplier : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            public List<ObjectDependencyResult> results;
            /// <summary>
            /// owner is the creating handler; appending through owner.results reaches the shared
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyIndexer.DataSetHandler owner;
            public FSharpList<Identifier> ctx;
            public int id;
            public string name;
            public Vallavan.Syntax.ObjectReference bid;
            public Folder.Folded<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, Identifier, System.Collections.Immutable.ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> bacc;

            internal DataSetApplier(List<ObjectDependencyResult> results, ObjectDependencyIndexer.DataSetHandler owner, FSharpList<Identifier> ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folder.Folded<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, Identifier, System.Collections.Immutable.ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>>, Microsoft.FSharp.Core.Unit> bacc) {
                this.results = results;
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.bid = bid;
                this.bacc = bacc;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
                // The extended report, bid, is recorded with kind Extension. Dataset changes,
                // request page changes, rendering and labels in the body are not examined by this
                // handler.
                ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(this.bid), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.Extension), FSharpValueOption<string>.ValueNone);
                this.owner.results.Add(_result);
                return null!;
            }
        }

        /// <summary>
        /// Interface: records each extended interface as an <c>InterfaceExtension</c>
        /// dependency.
        /// </summary>
        internal sealed class InterfaceExtensionHandler : OptimizedClosures.FSharpFunc<FSharpList<Identifier>, string, FSharpList<Vallavan.Syntax.ObjectReference>, Folder.Folded<Tuple<Property, ProcedureDeclaration>, Microsoft.FSharp.Core.Unit>, System.Collections.Immutable.ImmutableArray<Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Same shared results list as every other handler.
            /// </summary>
            public List<ObjectDependencyResult> results;

            internal InterfaceExtensionHandler(List<ObjectDependencyResult> results) {
                this.results = results;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<Identifier> ctx, string name, FSharpList<Vallavan.Syntax.ObjectReference> extensions, Folder.Folded<Tuple<Property, ProcedureDeclaration>, Microsoft.FSharp.Core.Unit> ibacc,
                System.Collections.Immutable.ImmutableArray<Position> p) {
                {
                    // Each listed interface adds one InterfaceExtension result, in list order. An
                    // interface that lists none adds nothing. The interface's procedures are not
                    // examined here.
                    FSharpList<Vallavan.Syntax.ObjectReference> list = extensions;
                    FSharpList<Vallavan.Syntax.ObjectReference> _tail = list.TailOrNull;
                    while (_tail != null) {
                        ObjectReference _arg1 = list.HeadOrDefault;
                        {
                            ObjectReference h = _arg1;
                            ObjectDependencyResult _result = ObjectDependencyResult.NewDependency(new ObjectGraphDependency(ObjectGraphNode.NewSyntactic(h), FSharpValueOption<string>.ValueNone, ObjectDependencyKind.InterfaceExtension), FSharpValueOption<string>.ValueNone);
                            results.Add(_result);
                            list = _tail;
                            _tail = list.TailOrNull;
                        }
                    }

                    return null!;
                }
            }
        }
    }
}
