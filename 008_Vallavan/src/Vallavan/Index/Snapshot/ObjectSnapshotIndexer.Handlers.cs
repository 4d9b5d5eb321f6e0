/*
 * Supplies the snapshot indexer's handlers for code, property, report, query, xmlport and dotnet
 * syntax. Each is a singleton F# closure that a fold calls with a context value, the node's own
 * syntax parts and the Folded results of its children. Every handler forwards to a static body
 * that picks the child index nodes it needs out of those results with the find helpers, wraps them
 * in one new index node tagged with Some(ctx), and returns that node as a one-element sequence.
 * When a slot takes the positions as a later argument, the handler returns a closure that captures
 * the earlier arguments and runs the body once the positions are applied. The find helpers all
 * share pick, which walks a result sequence and keeps the matching cases in order. Declared fills
 * the shared container fields of xmlport nodes, and the closing adapters give the condition search
 * the F# list argument shape its callers use.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>
/// The snapshot handlers for the combiner slots the first part of this module leaves open. Each
/// builds the index node of its syntax node from the node's own parts and the nodes its children
/// produced, and yields that node alone, so a node's children are held inside it.
/// </summary>
public static partial class ObjectSnapshotIndexer
{
    /// <summary>Fills the code combiner slot fVariableDeclaration.</summary>
    [Serializable]
    internal sealed class VariableDeclarationSequenceHandler<c> : OptimizedClosures.FSharpFunc<c, Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<c>>>, Identifier, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>, VariableScope, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        /// <summary>
        /// One shared instance for each type argument c. The handler holds no fields, so every fold
        /// over the same context type can reuse it, and the same holds for the other Instance
        /// fields below.
        /// </summary>
        internal static readonly VariableDeclarationSequenceHandler<c> Instance = new VariableDeclarationSequenceHandler<c>();
        /// <summary>
        /// The OptimizedClosures base lets a caller supply these five arguments in one application,
        /// and the result is a function of the positions. The lambda captures ctx, both folds, the
        /// identifier and the scope, and each later application of it builds a fresh variable node.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<c>>> annotationsacc, Identifier id, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, VariableScope variableScope) =>
            FuncConvert.FromFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>(p => VariableDeclarationSequenceHandlerBody(ctx, annotationsacc, id, typeDefinitionacc, variableScope, p));
    }

    /// <summary>Fills the code combiner slot fParameterDeclaration.</summary>
    [Serializable]
    internal sealed class ParameterDeclarationSequenceHandler<c> : OptimizedClosures.FSharpFunc<c, ParameterEvaluation, Identifier, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        /// <summary>
        /// Stateless singleton, reused by every fold that fills this slot.
        /// </summary>
        internal static readonly ParameterDeclarationSequenceHandler<c> Instance = new ParameterDeclarationSequenceHandler<c>();
        /// <summary>
        /// All five arguments, positions included, arrive in one application, so the body runs at
        /// once and no intermediate closure is allocated.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, ParameterEvaluation parameterEvaluation, Identifier id, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, ImmutableArray<Position> p) =>
            ParameterDeclarationSequenceHandlerBody(ctx, parameterEvaluation, id, typeDefinitionacc, p);
    }

    /// <summary>Fills the code combiner slot fReturnType.</summary>
    [Serializable]
    internal sealed class ProcedureBodyHandler<c> : OptimizedClosures.FSharpFunc<c, FSharpOption<Identifier>, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ProcedureBodyHandler<c> Instance = new ProcedureBodyHandler<c>();
        /// <summary>
        /// This slot passes no positions. The optional identifier reaches the return type node
        /// unchanged, so a named and an unnamed return type differ only in that option.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, FSharpOption<Identifier> identifier, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc) =>
            ProcedureBodyHandlerBody(ctx, identifier, typeDefinitionacc);
    }

    /// <summary>Fills the code combiner slot fProcedureDeclaration.</summary>
    [Serializable]
    internal sealed class EventHeaderHandler<c> : OptimizedClosures.FSharpFunc<c, ProcedureDeclaration, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly EventHeaderHandler<c> Instance = new EventHeaderHandler<c>();
        /// <summary>
        /// The header comes as a fold over its six-part tuple. The body comes as an F# option of a
        /// fold, which is None when the procedure has no body. Both are handed on untouched, and
        /// the body decides how each is read.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, ProcedureDeclaration procedureDeclaration, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> positionacc, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>> positionOpt, ImmutableArray<Position> p) =>
            EventHeaderHandlerBody(ctx, procedureDeclaration, positionacc, positionOpt, p);
    }

    /// <summary>Fills the code combiner slot fEventDeclaration.</summary>
    [Serializable]
    internal sealed class EventDeclarationHandler<c> : OptimizedClosures.FSharpFunc<c, Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly EventDeclarationHandler<c> Instance = new EventDeclarationHandler<c>();
        /// <summary>
        /// The whole event header tuple is folded into a single argument, and this slot takes no
        /// separate positions argument.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> positionacc) =>
            EventDeclarationHandlerBody(ctx, positionacc);
    }

    /// <summary>Fills the code combiner slot fTypeDotNet.</summary>
    [Serializable]
    internal sealed class CodeHandler<c> : OptimizedClosures.FSharpFunc<c, TypeDefinition, Folded<QualifiedName, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly CodeHandler<c> Instance = new CodeHandler<c>();
        /// <summary>
        /// The type definition syntax comes in directly, beside the fold of its qualified name, and
        /// the body uses only the former for the node it builds.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, TypeDefinition typeDefinition, Folded<QualifiedName, IEnumerable<ObjectIndexSearchResult<c>>> qualifiedNameacc, ImmutableArray<Position> p) =>
            CodeHandlerBody(ctx, typeDefinition, qualifiedNameacc, p);
    }

    /// <summary>Fills the code combiner slot fTypeOption.</summary>
    [Serializable]
    internal sealed class OptionValueHandler<c> : OptimizedClosures.FSharpFunc<c, TypeDefinition, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly OptionValueHandler<c> Instance = new OptionValueHandler<c>();
        /// <summary>
        /// The list of optional identifiers arrives already folded, and the type definition syntax
        /// is passed on as the node's own value.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, TypeDefinition typeDefinition, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<ObjectIndexSearchResult<c>>> identifiersacc, ImmutableArray<Position> p) =>
            OptionValueHandlerBody(ctx, typeDefinition, identifiersacc, p);
    }

    /// <summary>Fills the code combiner slot fTypeArray.</summary>
    [Serializable]
    internal sealed class OptionValuesHandler<c> : OptimizedClosures.FSharpFunc<c, TypeDefinition, FSharpList<int>, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly OptionValuesHandler<c> Instance = new OptionValuesHandler<c>();
        /// <summary>
        /// The dimension list and the element type's fold arrive together. The body takes the
        /// node's children from that fold's results.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, TypeDefinition typeDefinition, FSharpList<int> dims, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, ImmutableArray<Position> p) =>
            OptionValuesHandlerBody(ctx, typeDefinition, dims, typeDefinitionacc, p);
    }

    /// <summary>Fills the code combiner slot fTypeDictionary.</summary>
    [Serializable]
    internal sealed class AnnotationHandler<c> : OptimizedClosures.FSharpFunc<c, TypeDefinition, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly AnnotationHandler<c> Instance = new AnnotationHandler<c>();
        /// <summary>
        /// Two type folds arrive in the order the slot passes them. The body keeps that order when
        /// it joins their type nodes into one child list.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, TypeDefinition typeDefinition, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc2, ImmutableArray<Position> p) =>
            AnnotationHandlerBody(ctx, typeDefinition, typeDefinitionacc, typeDefinitionacc2, p);
    }

    /// <summary>Fills the code combiner slot fTypeList.</summary>
    [Serializable]
    internal sealed class OptionNameSearch<c> : OptimizedClosures.FSharpFunc<c, TypeDefinition, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly OptionNameSearch<c> Instance = new OptionNameSearch<c>();
        /// <summary>
        /// One nested type fold arrives here, and its type nodes become the children of the new
        /// node.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, TypeDefinition typeDefinition, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, ImmutableArray<Position> p) =>
            OptionNameSearchBody(ctx, typeDefinition, typeDefinitionacc, p);
    }

    /// <summary>Fills the code combiner slot fTypeDefault.</summary>
    [Serializable]
    internal sealed class OptionSequenceSearch<c> : OptimizedClosures.FSharpFunc<c, TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly OptionSequenceSearch<c> Instance = new OptionSequenceSearch<c>();
        /// <summary>
        /// Only the context and the definition are passed, so the node built here never has child
        /// type nodes.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, TypeDefinition typeDefinition) =>
            OptionSequenceSearchBody(ctx, typeDefinition);
    }

    /// <summary>Fills the code combiner slot fAnnotation.</summary>
    [Serializable]
    internal sealed class ProcedureHeaderHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ProcedureHeaderHandler<c> Instance = new ProcedureHeaderHandler<c>();
        /// <summary>
        /// The annotation's identifier, the fold of its argument expression and its positions all
        /// arrive in one application.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, ImmutableArray<Position> p) =>
            ProcedureHeaderHandlerBody(ctx, id, expressionacc, p);
    }

    /// <summary>Fills the property combiner slot fMultiLanguageProperty.</summary>
    [Serializable]
    internal sealed class ConditionListHandler<c> : OptimizedClosures.FSharpFunc<c, Property, Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ConditionListHandler<c> Instance = new ConditionListHandler<c>();
        /// <summary>
        /// The list of identifier-equals-string pairs is passed as plain syntax, not as a fold, so
        /// no child results come with it.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Property property, Identifier id, FSharpList<IdentifierEqualsString> identifierEqualsString, ImmutableArray<Position> p) =>
            ConditionListHandlerBody(ctx, property, id, identifierEqualsString, p);
    }

    /// <summary>Fills the property combiner slot fExpressionProperty.</summary>
    [Serializable]
    internal sealed class ConditionSearch<c> : OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>>, Position, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        internal static readonly ConditionSearch<c> Instance = new ConditionSearch<c>();
        /// <summary>
        /// Takes one Position beside the property parts and returns a function of the positions
        /// array. The closure keeps ctx, the property, the identifier, the expression fold and pos
        /// until that array is applied.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, Property property, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, Position pos) =>
            FuncConvert.FromFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>(p => ConditionSearchBody(ctx, property, id, expressionacc, pos, p));
    }

    /// <summary>Fills the property combiner slot fLiteralOrEnumLiteralProperty.</summary>
    [Serializable]
    internal sealed class ConditionExpressionSearch<c> : OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>>, Position, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        internal static readonly ConditionExpressionSearch<c> Instance = new ConditionExpressionSearch<c>();
        /// <summary>
        /// Same shape as the expression property handler. It captures the same five values and
        /// waits for the positions array.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, Property property, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, Position pos) =>
            FuncConvert.FromFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>(p => ConditionExpressionSearchBody(ctx, property, id, expressionacc, pos, p));
    }

    /// <summary>Fills the property combiner slot fTableRelationProperty.</summary>
    [Serializable]
    internal sealed class OrderByHandler<c> : OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<FSharpList<TableRelation>, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly OrderByHandler<c> Instance = new OrderByHandler<c>();
        /// <summary>
        /// The table relations arrive as one fold over the list, so the relation nodes built for
        /// each relation are in its results.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Property property, Identifier id, Folded<FSharpList<TableRelation>, IEnumerable<ObjectIndexSearchResult<c>>> tableRelationsacc, ImmutableArray<Position> p) =>
            OrderByHandlerBody(ctx, property, id, tableRelationsacc, p);
    }

    /// <summary>Fills the property combiner slot fViewProperty.</summary>
    [Serializable]
    internal sealed class FilterSearch<c> : OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<ViewExpression, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly FilterSearch<c> Instance = new FilterSearch<c>();
        /// <summary>
        /// The view expression is folded, and the positions come in the same application.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Property property, Identifier id, Folded<ViewExpression, IEnumerable<ObjectIndexSearchResult<c>>> viewExpressionacc, ImmutableArray<Position> p) =>
            FilterSearchBody(ctx, property, id, viewExpressionacc, p);
    }

    /// <summary>Fills the property combiner slot fOrderByProperty.</summary>
    [Serializable]
    internal sealed class ViewSearch<c> : OptimizedClosures.FSharpFunc<c, Property, Identifier, Folded<FSharpList<OrderByExpression>, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ViewSearch<c> Instance = new ViewSearch<c>();
        /// <summary>
        /// The order-by expressions arrive as one fold over their list.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Property property, Identifier id, Folded<FSharpList<OrderByExpression>, IEnumerable<ObjectIndexSearchResult<c>>> orderByExpressionsacc, ImmutableArray<Position> p) =>
            ViewSearchBody(ctx, property, id, orderByExpressionsacc, p);
    }

    /// <summary>Fills the property combiner slot fTrigger.</summary>
    [Serializable]
    internal sealed class OrderByExpressionSearch<c> : OptimizedClosures.FSharpFunc<c, Property, Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<c>>>, Identifier, Folded<ParameterDeclaration, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>>
    {
        internal static readonly OrderByExpressionSearch<c> Instance = new OrderByExpressionSearch<c>();
        /// <summary>
        /// The first five arguments arrive together. The return type fold, the body fold and the
        /// positions then each come in a separate application, so three nested FromFunc closures
        /// are built, each capturing everything applied before it. The trigger node is only built
        /// when the positions are applied last.
        /// </summary>
        public override FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>> Invoke(c ctx, Property property, Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<c>>> annotationsacc, Identifier id, Folded<ParameterDeclaration, IEnumerable<ObjectIndexSearchResult<c>>> parameterDeclarationacc) =>
            FuncConvert.FromFunc<Folded<FSharpOption<ReturnType>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>(returnTypeacc => FuncConvert.FromFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>(positionacc => FuncConvert.FromFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>(p => OrderByExpressionSearchBody(ctx, property, annotationsacc, id, parameterDeclarationacc, returnTypeacc, positionacc, p))));
    }

    /// <summary>Fills the property combiner slot fTableRelation.</summary>
    [Serializable]
    internal sealed class ConditionFieldSearch<c> : OptimizedClosures.FSharpFunc<c, Folded<FSharpList<Condition>, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<QualifiedName, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<FSharpList<Condition>, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ConditionFieldSearch<c> Instance = new ConditionFieldSearch<c>();
        /// <summary>
        /// Two condition-list folds bracket the fold of the qualified name. Their order is kept
        /// when the body passes them to the relation node.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Folded<FSharpList<Condition>, IEnumerable<ObjectIndexSearchResult<c>>> conditionsacc, Folded<QualifiedName, IEnumerable<ObjectIndexSearchResult<c>>> qualifiedNameacc, Folded<FSharpList<Condition>, IEnumerable<ObjectIndexSearchResult<c>>> conditionsacc2) =>
            ConditionFieldSearchBody(ctx, conditionsacc, qualifiedNameacc, conditionsacc2);
    }

    /// <summary>Fills the property combiner slot fCondition.</summary>
    [Serializable]
    internal sealed class CalcFormulaSearch<c> : OptimizedClosures.FSharpFunc<c, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<ConditionExpression, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly CalcFormulaSearch<c> Instance = new CalcFormulaSearch<c>();
        /// <summary>
        /// Both the field identifier and the condition expression come as folds. The body reads
        /// only their Source syntax.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<ConditionExpression, IEnumerable<ObjectIndexSearchResult<c>>> conditionExpressionacc) =>
            CalcFormulaSearchBody(ctx, identifieracc, conditionExpressionacc);
    }

    /// <summary>Fills the report combiner slot fDataSetAddDataItemsChange.</summary>
    [Serializable]
    internal sealed class DataSetChangeSequenceSearch<c> : OptimizedClosures.FSharpFunc<c, Positioning, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<ReportDataItems, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly DataSetChangeSequenceSearch<c> Instance = new DataSetChangeSequenceSearch<c>();
        /// <summary>
        /// The positioning value is plain syntax. The target identifier and the data items come as
        /// folds.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Positioning positioning, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<ReportDataItems, IEnumerable<ObjectIndexSearchResult<c>>> reportDataItemsacc) =>
            DataSetChangeSequenceSearchBody(ctx, positioning, identifieracc, reportDataItemsacc);
    }

    /// <summary>Fills the report combiner slot fDataSetModifyChange.</summary>
    [Serializable]
    internal sealed class DataSetChangeSearch<c> : OptimizedClosures.FSharpFunc<c, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly DataSetChangeSearch<c> Instance = new DataSetChangeSearch<c>();
        /// <summary>
        /// The modified data set's identifier and its property folds arrive in one application,
        /// with no positions.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
            DataSetChangeSearchBody(ctx, identifieracc, propertyacc);
    }


    /// <summary>Fills the query combiner slot fQueryDataItem.</summary>
    [Serializable]
    internal sealed class ElementHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, ObjectReference, Folded<QueryElement, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        /// <summary>
        /// Stateless singleton for the query data item slot.
        /// </summary>
        internal static readonly ElementHandler<c> Instance = new ElementHandler<c>();
        /// <summary>
        /// The query data item's identifier, object reference, nested element fold and property
        /// fold are captured here, and a function of the positions is returned. Every application
        /// of that function builds a new data item node.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, Identifier id, ObjectReference objectReference, Folded<QueryElement, IEnumerable<ObjectIndexSearchResult<c>>> queryElementacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
            FuncConvert.FromFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>(p => ElementHandlerBody(ctx, id, objectReference, queryElementacc, propertyacc, p));
    }

    /// <summary>Fills the query combiner slot fQueryColumn.</summary>
    [Serializable]
    internal sealed class QueryElementHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly QueryElementHandler<c> Instance = new QueryElementHandler<c>();
        /// <summary>
        /// A query column's optional source identifier comes as a fold, and the body reads its
        /// Source.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier id, Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, ImmutableArray<Position> p) =>
            QueryElementHandlerBody(ctx, id, identifieracc, propertyacc, p);
    }

    /// <summary>Fills the query combiner slot fQueryFilter.</summary>
    [Serializable]
    internal sealed class QueryFilterHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly QueryFilterHandler<c> Instance = new QueryFilterHandler<c>();
        /// <summary>
        /// A query filter's identifier fold and property fold arrive in one application together
        /// with the positions.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier id, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, ImmutableArray<Position> p) =>
            QueryFilterHandlerBody(ctx, id, identifieracc, propertyacc, p);
    }

    /// <summary>Fills the xmlport combiner slot fTableElement.</summary>
    [Serializable]
    internal sealed class XmlNodeHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, ObjectReference, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly XmlNodeHandler<c> Instance = new XmlNodeHandler<c>();
        /// <summary>
        /// The table element's object reference is plain syntax. Its child xmlport nodes and its
        /// properties come as folds.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier id, ObjectReference objectReference, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>> xmlPortNodeacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
            XmlNodeHandlerBody(ctx, id, objectReference, xmlPortNodeacc, propertyacc);
    }

    /// <summary>Fills the xmlport combiner slot fTextElement.</summary>
    [Serializable]
    internal sealed class XmlSchemaHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly XmlSchemaHandler<c> Instance = new XmlSchemaHandler<c>();
        /// <summary>
        /// A text element has no object reference, only its child xmlport node fold and its
        /// property fold.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier id, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>> xmlPortNodeacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
            XmlSchemaHandlerBody(ctx, id, xmlPortNodeacc, propertyacc);
    }

    /// <summary>Fills the xmlport combiner slot fFieldElement.</summary>
    [Serializable]
    internal sealed class XmlNodeSequenceHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<Position, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        internal static readonly XmlNodeSequenceHandler<c> Instance = new XmlNodeSequenceHandler<c>();
        /// <summary>
        /// Returns a function of a single Position rather than a positions array. The closure
        /// captures the identifier and the expression, node and property folds until that position
        /// arrives.
        /// </summary>
        public override FSharpFunc<Position, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>> xmlPortNodeacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
            FuncConvert.FromFunc<Position, IEnumerable<ObjectIndexSearchResult<c>>>(pos => XmlNodeSequenceHandlerBody(ctx, id, expressionacc, xmlPortNodeacc, propertyacc, pos));
    }

    /// <summary>Fills the xmlport combiner slot fTextAttribute.</summary>
    [Serializable]
    internal sealed class XmlAttributeHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly XmlAttributeHandler<c> Instance = new XmlAttributeHandler<c>();
        /// <summary>
        /// A text attribute has only its identifier and its property fold, so the node built has no
        /// children.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
            XmlAttributeHandlerBody(ctx, id, propertyacc);
    }

    /// <summary>Fills the xmlport combiner slot fFieldAttribute.</summary>
    [Serializable]
    internal sealed class XmlTextHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, Position, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly XmlTextHandler<c> Instance = new XmlTextHandler<c>();
        /// <summary>
        /// A field attribute's expression fold and its single Position come in the same
        /// application.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, Position pos) =>
            XmlTextHandlerBody(ctx, id, expressionacc, propertyacc, pos);
    }

    /// <summary>Fills the dotnet combiner slot fDotNetAssembly.</summary>
    [Serializable]
    internal sealed class DotNetAssemblyHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<DotNetTypeDeclaration, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly DotNetAssemblyHandler<c> Instance = new DotNetAssemblyHandler<c>();
        /// <summary>
        /// The assembly's property fold and the fold over its type declarations arrive with the
        /// positions.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, Folded<DotNetTypeDeclaration, IEnumerable<ObjectIndexSearchResult<c>>> dotNetTypeDeclarationacc, ImmutableArray<Position> p) =>
            DotNetAssemblyHandlerBody(ctx, id, propertyacc, dotNetTypeDeclarationacc, p);
    }

    /// <summary>
    /// The type node is the first one among the type fold's results, and null when none was
    /// produced. The annotation nodes come from the annotations fold, in source order.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> VariableDeclarationSequenceHandlerBody<c>(c ctx, Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<c>>> annotationsacc, Identifier id, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, VariableScope variableScope, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewVariableIndex(new VariableIndexNode<c>(FSharpOption<c>.Some(ctx), id, variableScope, findTypeDefinition(typeDefinitionacc.Result), findAnnotations(annotationsacc.Result))));

    /// <summary>
    /// Only the type fold is read for children. The parameter evaluation syntax is stored on the
    /// node as given.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ParameterDeclarationSequenceHandlerBody<c>(c ctx, ParameterEvaluation parameterEvaluation, Identifier id, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewParameterIndex(new ParameterIndexNode<c>(FSharpOption<c>.Some(ctx), id, findTypeDefinition(typeDefinitionacc.Result), parameterEvaluation)));

    /// <summary>
    /// Argument order differs from the other nodes: the type node comes first, then the optional
    /// identifier, then the context wrapped in Some.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ProcedureBodyHandlerBody<c>(c ctx, FSharpOption<Identifier> identifier, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewReturnTypeIndex(new ReturnTypeIndexNode<c>(findTypeDefinition(typeDefinitionacc.Result), identifier, FSharpOption<c>.Some(ctx))));

    /// <summary>
    /// Builds one procedure node from the folded header tuple and the optional folded body.
    /// Annotations, parameters and the return type all come from the header fold's results, so the
    /// header's children must already have produced those nodes.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> EventHeaderHandlerBody<c>(c ctx, ProcedureDeclaration procedureDeclaration, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> positionacc, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>> positionOpt, ImmutableArray<Position> p)
    {
        // The Source of the header fold is the six-part header tuple itself, which is stored on
        // the node as its header.
        var header = positionacc.Source;
        // An F# None option is null at runtime, so a null positionOpt means the procedure has no
        // body and gets an empty variable list. With a body, the variable nodes come from the body
        // fold's results, for example two variable declarations giving a two-element list.
        FSharpList<VariableIndexNode<c>> variables = positionOpt == null ? FSharpList<VariableIndexNode<c>>.Empty : findVariables(positionOpt.Value.Result);
        // The procedure declaration is wrapped in Some, so every node built here carries its
        // declaration syntax. The findReturnType result is None when the header produced no return
        // type node.
        return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewProcedureIndex(new ProcedureIndexNode<c>(FSharpOption<c>.Some(ctx), header, findAnnotations(positionacc.Result), findParameters(positionacc.Result), findReturnType(positionacc.Result), variables, FSharpOption<ProcedureDeclaration>.Some(procedureDeclaration), p)));
    }

    /// <summary>
    /// The event header tuple from Source is stored on the node. Annotations and parameters are
    /// picked from the same header fold's results.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> EventDeclarationHandlerBody<c>(c ctx, Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> positionacc) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewEventIndex(new EventIndexNode<c>(FSharpOption<c>.Some(ctx), positionacc.Source, findAnnotations(positionacc.Result), findParameters(positionacc.Result))));

    /// <summary>
    /// The node carries the type definition syntax and an empty child list.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> CodeHandlerBody<c>(c ctx, TypeDefinition typeDefinition, Folded<QualifiedName, IEnumerable<ObjectIndexSearchResult<c>>> qualifiedNameacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewTypeDefinitionIndex(new TypeDefinitionIndexNode<c>(FSharpOption<c>.Some(ctx), typeDefinition, FSharpList<TypeDefinitionIndexNode<c>>.Empty)));

    /// <summary>
    /// The node carries the type definition syntax and an empty child list.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> OptionValueHandlerBody<c>(c ctx, TypeDefinition typeDefinition, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<ObjectIndexSearchResult<c>>> identifiersacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewTypeDefinitionIndex(new TypeDefinitionIndexNode<c>(FSharpOption<c>.Some(ctx), typeDefinition, FSharpList<TypeDefinitionIndexNode<c>>.Empty)));

    /// <summary>
    /// The child list holds every type node the element type fold produced, in order.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> OptionValuesHandlerBody<c>(c ctx, TypeDefinition typeDefinition, FSharpList<int> dims, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewTypeDefinitionIndex(new TypeDefinitionIndexNode<c>(FSharpOption<c>.Some(ctx), typeDefinition, ListModule.OfSeq(findTypeDefinitions(typeDefinitionacc.Result)))));

    /// <summary>
    /// Appends the second fold's type nodes after the first fold's. If the first produced [A] and
    /// the second [B], the children are [A, B]. A fold that produced no type nodes adds nothing.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> AnnotationHandlerBody<c>(c ctx, TypeDefinition typeDefinition, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc2, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewTypeDefinitionIndex(new TypeDefinitionIndexNode<c>(FSharpOption<c>.Some(ctx), typeDefinition, ListModule.OfSeq(SeqModule.Append(findTypeDefinitions(typeDefinitionacc.Result), findTypeDefinitions(typeDefinitionacc2.Result))))));

    /// <summary>
    /// Children are the type nodes of the single nested type fold, in source order.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> OptionNameSearchBody<c>(c ctx, TypeDefinition typeDefinition, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> typeDefinitionacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewTypeDefinitionIndex(new TypeDefinitionIndexNode<c>(FSharpOption<c>.Some(ctx), typeDefinition, ListModule.OfSeq(findTypeDefinitions(typeDefinitionacc.Result)))));

    /// <summary>
    /// Built from the definition alone, with an empty child list.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> OptionSequenceSearchBody<c>(c ctx, TypeDefinition typeDefinition) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewTypeDefinitionIndex(new TypeDefinitionIndexNode<c>(FSharpOption<c>.Some(ctx), typeDefinition, FSharpList<TypeDefinitionIndexNode<c>>.Empty)));

    /// <summary>
    /// A new Annotation syntax value is made from the identifier, the argument expression's Source
    /// and the positions. The annotation node therefore holds annotation syntax assembled here, not
    /// a node taken from the fold.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ProcedureHeaderHandlerBody<c>(c ctx, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewAnnotationIndex(new AnnotationIndexNode<c>(FSharpOption<c>.Some(ctx), new Annotation(id, expressionacc.Source, p))));

    /// <summary>
    /// Indexed as a plain property node built from the property syntax and its identifier.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ConditionListHandlerBody<c>(c ctx, Property property, Identifier id, FSharpList<IdentifierEqualsString> identifierEqualsString, ImmutableArray<Position> p) =>
        IndexPlainProperty(ctx, property, id, p);

    /// <summary>
    /// Indexed as a plain property node built from the property syntax and its identifier.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ConditionSearchBody<c>(c ctx, Property property, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, Position pos, ImmutableArray<Position> p) =>
        IndexPlainProperty(ctx, property, id, p);

    /// <summary>
    /// Indexed as a plain property node built from the property syntax and its identifier.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ConditionExpressionSearchBody<c>(c ctx, Property property, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, Position pos, ImmutableArray<Position> p) =>
        IndexPlainProperty(ctx, property, id, p);

    /// <summary>
    /// ForTableRelations is curried: the property, the picked relation list, the identifier and the
    /// positions are applied one at a time, in that order, and the last application yields the
    /// result sequence.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> OrderByHandlerBody<c>(c ctx, Property property, Identifier id, Folded<FSharpList<TableRelation>, IEnumerable<ObjectIndexSearchResult<c>>> tableRelationsacc, ImmutableArray<Position> p) =>
        ForTableRelations(ctx).Invoke(property).Invoke(findTableRelations(tableRelationsacc.Result)).Invoke(id).Invoke(p);

    /// <summary>
    /// Indexed as a plain property node built from the property syntax and its identifier.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> FilterSearchBody<c>(c ctx, Property property, Identifier id, Folded<ViewExpression, IEnumerable<ObjectIndexSearchResult<c>>> viewExpressionacc, ImmutableArray<Position> p) =>
        IndexPlainProperty(ctx, property, id, p);

    /// <summary>
    /// Indexed as a plain property node built from the property syntax and its identifier.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ViewSearchBody<c>(c ctx, Property property, Identifier id, Folded<FSharpList<OrderByExpression>, IEnumerable<ObjectIndexSearchResult<c>>> orderByExpressionsacc, ImmutableArray<Position> p) =>
        IndexPlainProperty(ctx, property, id, p);

    /// <summary>
    /// A trigger node holds its identifier and the variable nodes from the body fold's results. A
    /// body whose results contain no variable nodes gives an empty list.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> OrderByExpressionSearchBody<c>(c ctx, Property property, Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<c>>> annotationsacc, Identifier id, Folded<ParameterDeclaration, IEnumerable<ObjectIndexSearchResult<c>>> parameterDeclarationacc, Folded<FSharpOption<ReturnType>, IEnumerable<ObjectIndexSearchResult<c>>> returnTypeacc, Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> positionacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewTriggerIndex(new TriggerIndexNode<c>(FSharpOption<c>.Some(ctx), id, findVariables(positionacc.Result))));

    /// <summary>
    /// The target name is the qualified name fold's Source. Each condition fold is picked
    /// separately, so the two condition lists stay apart and keep the order in which they were
    /// passed.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ConditionFieldSearchBody<c>(c ctx, Folded<FSharpList<Condition>, IEnumerable<ObjectIndexSearchResult<c>>> conditionsacc, Folded<QualifiedName, IEnumerable<ObjectIndexSearchResult<c>>> qualifiedNameacc, Folded<FSharpList<Condition>, IEnumerable<ObjectIndexSearchResult<c>>> conditionsacc2) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewTableRelationIndex(new TableRelationIndexNode<c>(FSharpOption<c>.Some(ctx), qualifiedNameacc.Source, findConditions(conditionsacc.Result), findConditions(conditionsacc2.Result))));

    /// <summary>
    /// A condition node is built from two syntax values, the field identifier's Source and the
    /// condition expression's Source.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> CalcFormulaSearchBody<c>(c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<ConditionExpression, IEnumerable<ObjectIndexSearchResult<c>>> conditionExpressionacc) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewConditionIndex(new ConditionIndexNode<c>(FSharpOption<c>.Some(ctx), identifieracc.Source, conditionExpressionacc.Source)));

    /// <summary>
    /// Builds the AddDataItems case of a report change. It holds the target identifier, the
    /// positioning and the data item nodes picked from the data items fold.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> DataSetChangeSequenceSearchBody<c>(c ctx, Positioning positioning, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<ReportDataItems, IEnumerable<ObjectIndexSearchResult<c>>> reportDataItemsacc) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewReportChangeIndex(ReportChangeIndexNode<c>.NewAddDataItems(new AddReportDataItemsChangeIndexNode<c>(FSharpOption<c>.Some(ctx), identifieracc.Source, positioning, findReportDataItems(reportDataItemsacc.Result)))));

    /// <summary>
    /// Builds the ModifyDataSet case of a report change. Properties and triggers are both picked
    /// from the same property fold's results, which are enumerated once for each pick.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> DataSetChangeSearchBody<c>(c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewReportChangeIndex(ReportChangeIndexNode<c>.NewModifyDataSet(new ModifyReportDataSetChangeIndexNode<c>(FSharpOption<c>.Some(ctx), identifieracc.Source, findProperties(propertyacc.Result), findTriggers(propertyacc.Result)))));

    /// <summary>
    /// Properties and triggers come from the same property fold. Nested columns, filters and data
    /// items come from the element fold and keep their interleaved source order.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> ElementHandlerBody<c>(c ctx, Identifier id, ObjectReference objectReference, Folded<QueryElement, IEnumerable<ObjectIndexSearchResult<c>>> queryElementacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewQueryDataItemIndex(new QueryDataItemIndexNode<c>(FSharpOption<c>.Some(ctx), findProperties(propertyacc.Result), findTriggers(propertyacc.Result), id, objectReference, findQueryElements(queryElementacc.Result), p)));

    /// <summary>
    /// The column's source is the optional identifier taken from the fold's Source, so a column
    /// without one carries None.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> QueryElementHandlerBody<c>(c ctx, Identifier id, Folded<FSharpOption<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewQueryColumnIndex(new QueryColumnIndexNode<c>(FSharpOption<c>.Some(ctx), findProperties(propertyacc.Result), id, identifieracc.Source, p)));

    /// <summary>
    /// The filtered field's identifier comes from its fold's Source, and the properties come from
    /// the property fold.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> QueryFilterHandlerBody<c>(c ctx, Identifier id, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> identifieracc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewQueryFilterIndex(new QueryFilterIndexNode<c>(FSharpOption<c>.Some(ctx), findProperties(propertyacc.Result), id, identifieracc.Source)));

    /// <summary>
    /// The node is built with its object reference and child xmlport nodes, then passed through
    /// Declared to set its kind, identifier, properties and triggers before it is wrapped.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> XmlNodeHandlerBody<c>(c ctx, Identifier id, ObjectReference objectReference, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>> xmlPortNodeacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewXmlPortTableElementIndex(Declared(new XmlPortTableElementIndexNode<c>(objectReference, findXmlPortNodes(xmlPortNodeacc.Result), FSharpOption<c>.Some(ctx)), IndexNodeType.XmlPortTableElement, id, propertyacc)));

    /// <summary>
    /// Same as the table element, but without an object reference, and with the text element kind
    /// set through Declared.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> XmlSchemaHandlerBody<c>(c ctx, Identifier id, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>> xmlPortNodeacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewXmlPortTextElementIndex(Declared(new XmlPortTextElementIndexNode<c>(findXmlPortNodes(xmlPortNodeacc.Result), FSharpOption<c>.Some(ctx)), IndexNodeType.XmlPortTextElement, id, propertyacc)));

    /// <summary>
    /// Stores the single position and the expression's Source next to the child xmlport nodes, then
    /// Declared sets the field element kind.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> XmlNodeSequenceHandlerBody<c>(c ctx, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, Folded<XmlPortNode, IEnumerable<ObjectIndexSearchResult<c>>> xmlPortNodeacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, Position pos) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewXmlPortFieldElementIndex(Declared(new XmlPortFieldElementIndexNode<c>(findXmlPortNodes(xmlPortNodeacc.Result), pos, expressionacc.Source, FSharpOption<c>.Some(ctx)), IndexNodeType.XmlPortFieldElement, id, propertyacc)));

    /// <summary>
    /// An attribute node with only the context. Declared adds the identifier, the kind, the
    /// properties and the triggers.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> XmlAttributeHandlerBody<c>(c ctx, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewXmlPortTextAttributeIndex(Declared(new XmlPortTextAttributeIndexNode<c>(FSharpOption<c>.Some(ctx)), IndexNodeType.XmlPortTextAttribute, id, propertyacc)));

    /// <summary>
    /// Stores the position and the expression's Source, then Declared sets the field attribute kind
    /// and the rest.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> XmlTextHandlerBody<c>(c ctx, Identifier id, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> expressionacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, Position pos) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewXmlPortFieldAttributeIndex(Declared(new XmlPortFieldAttributeIndexNode<c>(pos, expressionacc.Source, FSharpOption<c>.Some(ctx)), IndexNodeType.XmlPortFieldAttribute, id, propertyacc)));

    /// <summary>
    /// The assembly node holds its identifier, the property nodes and the dotnet type nodes picked
    /// from their respective folds.
    /// </summary>
    static IEnumerable<ObjectIndexSearchResult<c>> DotNetAssemblyHandlerBody<c>(c ctx, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> propertyacc, Folded<DotNetTypeDeclaration, IEnumerable<ObjectIndexSearchResult<c>>> dotNetTypeDeclarationacc, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewDotNetAssemblyIndex(new DotNetAssemblyIndexNode<c>(FSharpOption<c>.Some(ctx), id, findProperties(propertyacc.Result), findDotNetTypes(dotNetTypeDeclarationacc.Result))));

    /// <summary>The nodes of one kind among the results of a node's children, in source order.</summary>
    static FSharpList<T> pick<c, T>(IEnumerable<ObjectIndexSearchResult<c>> xs, Func<ObjectIndexSearchResult<c>, T> select) where T : class
    {
        // The matches are gathered in a .NET list first, so the F# list can be built once in
        // source order instead of being reversed afterwards.
        var found = new List<T>();
        // Walks xs exactly once per call. Each finder that takes the same sequence therefore walks
        // it again, and an empty sequence gives an empty list.
        foreach (var x in xs)
        {
            // select returns null for every result of another case, and that null is the only
            // filter applied.
            var v = select(x);
            if (v != null) found.Add(v);
        }
        // Copies the collected matches into an immutable F# list in the order they were found.
        return ListModule.OfSeq(found);
    }
    /// <summary>
    /// Each finder below tests for one case of ObjectIndexSearchResult and takes its item, so
    /// results of any other case are dropped. For example, [PropertyIndex a, TriggerIndex t,
    /// PropertyIndex b] gives [a, b] here and [t] for findTriggers.
    /// </summary>
    internal static FSharpList<PropertyIndexNode<c>> findProperties<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.PropertyIndex)?.item);
    internal static FSharpList<TriggerIndexNode<c>> findTriggers<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.TriggerIndex)?.item);
    internal static FSharpList<VariableIndexNode<c>> findVariables<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.VariableIndex)?.item);
    internal static FSharpList<ParameterIndexNode<c>> findParameters<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.ParameterIndex)?.item);
    internal static FSharpList<AnnotationIndexNode<c>> findAnnotations<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.AnnotationIndex)?.item);
    internal static FSharpList<ProcedureIndexNode<c>> findProcedures<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.ProcedureIndex)?.item);
    internal static FSharpList<ConditionIndexNode<c>> findConditions<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.ConditionIndex)?.item);
    internal static FSharpList<TableRelationIndexNode<c>> findTableRelations<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.TableRelationIndex)?.item);
    internal static FSharpList<TypeDefinitionIndexNode<c>> findTypeDefinitions<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.TypeDefinitionIndex)?.item);
    internal static FSharpList<PageControlIndexNode<c>> findPageControls<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.PageControlIndex)?.item);
    internal static FSharpList<PageActionIndexNode<c>> findPageActions<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.PageActionIndex)?.item);
    internal static FSharpList<PageControlChangeIndexNode<c>> findPageControlChanges<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.PageControlChangeIndex)?.item);
    internal static FSharpList<PageActionChangeIndexNode<c>> findPageActionChanges<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.PageActionChangeIndex)?.item);
    /// <summary>
    /// This finder matches at two levels: only PageControlIndex results whose item is the Area case
    /// are kept. From [PageControlIndex(Area x), PageControlIndex(another case), PropertyIndex p]
    /// it returns [x].
    /// </summary>
    internal static FSharpList<PageControlAreaIndexNode<c>> findPageControlAreas<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => ((x as ObjectIndexSearchResult<c>.PageControlIndex)?.item as PageControlIndexNode<c>.Area)?.item);
    /// <summary>
    /// Same two-level match as the control area finder, applied to page action results with an Area
    /// item.
    /// </summary>
    internal static FSharpList<PageActionAreaIndexNode<c>> findPageActionAreas<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => ((x as ObjectIndexSearchResult<c>.PageActionIndex)?.item as PageActionIndexNode<c>.Area)?.item);
    internal static FSharpList<PageViewIndexNode<c>> findPageViews<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.PageViewIndex)?.item);
    internal static FSharpList<AnalysisViewIndexNode<c>> findAnalysisViews<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.AnalysisViewIndex)?.item);
    internal static FSharpList<ReportColumnIndexNode<c>> findReportColumns<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.ReportColumnIndex)?.item);
    internal static FSharpList<ReportDataItemIndexNode<c>> findReportDataItems<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.ReportDataItemIndex)?.item);
    internal static FSharpList<DotNetTypeIndexNode<c>> findDotNetTypes<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) => pick(xs, x => (x as ObjectIndexSearchResult<c>.DotNetTypeIndex)?.item);
    /// <summary>The first type node among the results; null when the children produced none.</summary>
    internal static TypeDefinitionIndexNode<c> findTypeDefinition<c>(IEnumerable<ObjectIndexSearchResult<c>> xs)
    {
        // Builds the full list of type nodes and keeps only its head.
        var all = findTypeDefinitions(xs);
        // For results holding type nodes A then B, the answer is A. With no type node the answer
        // is null, and callers store that null in their node as is.
        return all.IsEmpty ? null : all.Head;
    }

    /// <summary>
    /// The first return type node among the results, wrapped in Some. A null answer is F# None at
    /// runtime, meaning that no return type node was found.
    /// </summary>
    internal static FSharpOption<ReturnTypeIndexNode<c>> findReturnType<c>(IEnumerable<ObjectIndexSearchResult<c>> xs)
    {
        var all = pick(xs, x => (x as ObjectIndexSearchResult<c>.ReturnTypeIndex)?.item);
        // Later return type nodes after the first are not kept.
        return all.IsEmpty ? null : FSharpOption<ReturnTypeIndexNode<c>>.Some(all.Head);
    }

    /// <summary>
    /// Gathers data item, column and filter nodes into one list typed by their common interface,
    /// keeping their interleaved order. For example, [column c, filter f, data item d] stays [c, f,
    /// d].
    /// </summary>
    internal static FSharpList<IAbstractQueryElementIndexNode<c>> findQueryElements<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) =>
        pick<c, IAbstractQueryElementIndexNode<c>>(xs, x => x switch
        {
            ObjectIndexSearchResult<c>.QueryDataItemIndex d => d.item,
            ObjectIndexSearchResult<c>.QueryColumnIndex q => q.item,
            ObjectIndexSearchResult<c>.QueryFilterIndex f => f.item,
            _ => null,
        });

    /// <summary>
    /// Gathers all five xmlport element and attribute cases into one list typed by their common
    /// interface, in the order the children produced them.
    /// </summary>
    internal static FSharpList<IAbstractXmlPortIndexNode<c>> findXmlPortNodes<c>(IEnumerable<ObjectIndexSearchResult<c>> xs) =>
        pick<c, IAbstractXmlPortIndexNode<c>>(xs, x => x switch
        {
            ObjectIndexSearchResult<c>.XmlPortTableElementIndex n => n.item,
            ObjectIndexSearchResult<c>.XmlPortTextElementIndex n => n.item,
            ObjectIndexSearchResult<c>.XmlPortFieldElementIndex n => n.item,
            ObjectIndexSearchResult<c>.XmlPortTextAttributeIndex n => n.item,
            ObjectIndexSearchResult<c>.XmlPortFieldAttributeIndex n => n.item,
            _ => null,
        });

    /// <summary>A property node for a property whose value holds no nested conditions or relations.</summary>
    internal static IEnumerable<ObjectIndexSearchResult<c>> IndexPlainProperty<c>(c ctx, Property node, Identifier k, ImmutableArray<Position> p) =>
        SeqModule.Singleton(ObjectIndexSearchResult<c>.NewPropertyIndex(new PropertyIndexNode<c>(FSharpOption<c>.Some(ctx), k, node)));

    /// <summary>Gives an xmlport node its name, kind, and the properties and triggers declared on it.</summary>
    static N Declared<c, N>(N node, IndexNodeType nodeType, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc) where N : AbstractContainerIndexNode<c>
    {
        // Declared writes into the node it receives. Each caller passes a node it just
        // constructed, so no other holder sees the change, and the same node is returned for
        // wrapping.
        node.nodeType = nodeType;
        node.identifier = id;
        // Properties and triggers are picked from the same fold's results, so that sequence is
        // enumerated twice.
        node.properties = findProperties(pacc.Result);
        node.triggers = findTriggers(pacc.Result);
        return node;
    }

    /// <summary>Fills the table combiner slot fKey; the key node is built once the positions arrive.</summary>
    [Serializable]
    internal sealed class KeyHandler<c> : OptimizedClosures.FSharpFunc<c, bool, Identifier, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        /// <summary>
        /// Stateless singleton. Each Invoke creates a new capturing object instead of changing this
        /// one.
        /// </summary>
        internal static readonly KeyHandler<c> Instance = new KeyHandler<c>();
        /// <summary>
        /// Captures the first five arguments, including the static flag as IsStatic, in a new
        /// KeyIndexClosure, which is returned as the function of the positions.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, bool isStatic, Identifier id, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc) =>
            new KeyIndexClosure<c>(ctx, isStatic, id, fieldsacc, pacc);
    }

    internal sealed partial class KeyIndexClosure<c>
    {
        /// <summary>
        /// Values captured by KeyHandler when it is applied to its first five arguments. All are
        /// readonly, so they never change after construction.
        /// </summary>
        internal readonly c ctx;
        internal readonly bool IsStatic;
        internal readonly Identifier id;
        internal readonly Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc;
        internal readonly Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc;

        /// <summary>
        /// Stores the references as given. Neither fold is enumerated here, so their results are
        /// only read when they are used later.
        /// </summary>
        internal KeyIndexClosure(c ctx, bool isStatic, Identifier id, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            this.ctx = ctx;
            this.IsStatic = isStatic;
            this.id = id;
            this.fieldsacc = fieldsacc;
            this.pacc = pacc;
        }
    }

    /// <summary>Fills the dotnet combiner slot fDotNetTypeDeclaration; the type node is built once the positions arrive.</summary>
    [Serializable]
    internal sealed class DotNetTypeHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Expression, FSharpOption<Identifier>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        /// <summary>
        /// Stateless singleton for the dotnet type declaration slot.
        /// </summary>
        internal static readonly DotNetTypeHandler<c> Instance = new DotNetTypeHandler<c>();
        /// <summary>
        /// Passes itself as owner, so the new capturing object can reach back to this singleton
        /// handler, along with the identifier, the expression, the optional alias and the property
        /// fold.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, Identifier id, Expression exp, FSharpOption<Identifier> alias, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc) =>
            new DotNetTypeSearch<c>(this, ctx, id, exp, alias, pacc);
    }

    internal sealed partial class DotNetTypeSearch<c>
    {
        /// <summary>
        /// Readonly fields set from the DotNetTypeHandler arguments and held for the application
        /// that supplies the positions. owner is the handler instance that created this object.
        /// </summary>
        internal readonly DotNetTypeHandler<c> owner;
        internal readonly c ctx;
        internal readonly Identifier id;
        internal readonly Expression exp;
        internal readonly FSharpOption<Identifier> alias;
        internal readonly Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc;
    }

    internal sealed partial class ConditionIndexSearch<TContext>
    {
        /// <summary>A property node holding the conditions found in the property's value.</summary>
        public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(Property node, IEnumerable<ConditionIndexNode<TContext>> conditions, Identifier k, ImmutableArray<Position> p)
        {
            // The node is tagged with the context held by this search, wrapped in Some like every
            // other node in this module.
            var property = new PropertyIndexNode<TContext>(FSharpOption<TContext>.Some(ctx), k, node);
            // AddRange appends the conditions in the order the sequence yields them, enumerating
            // it once. An empty sequence leaves the node built exactly like a plain property node.
            property.conditions.AddRange(conditions);
            return SeqModule.Singleton(ObjectIndexSearchResult<TContext>.NewPropertyIndex(property));
        }
    }

    internal sealed partial class TableRelationIndexSearch<TContext>
    {
        /// <summary>A property node holding the table relations found in the property's value.</summary>
        public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(Property node, IEnumerable<TableRelationIndexNode<TContext>> relations, Identifier k, ImmutableArray<Position> p)
        {
            // Tagged with the context this search holds, the same way as the condition search.
            var property = new PropertyIndexNode<TContext>(FSharpOption<TContext>.Some(ctx), k, node);
            // Appends the relation nodes in order. With no relations the result is the same node
            // IndexPlainProperty would build.
            property.tableRelations.AddRange(relations);
            return SeqModule.Singleton(ObjectIndexSearchResult<TContext>.NewPropertyIndex(property));
        }
    }

    internal sealed partial class CompositeFilterHandler<TContext>
    {
        /// <summary>
        /// Stateless singleton for the composite filter slot.
        /// </summary>
        internal static readonly CompositeFilterHandler<TContext> Instance = new CompositeFilterHandler<TContext>();

        /// <summary>
        /// Builds the same single property node as IndexPlainProperty, from the property syntax,
        /// its identifier and the positions.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Property node, Identifier k, Folded<Permission, IEnumerable<ObjectIndexSearchResult<TContext>>> permissionsacc, ImmutableArray<Position> p) =>
            IndexPlainProperty(ctx, node, k, p);
    }

    /// <summary>A property node for a property key whose value holds nothing else to index.</summary>
    internal static IEnumerable<ObjectIndexSearchResult<c>> IndexPropertyKey<c>(c ctx, Property node, Identifier k, ImmutableArray<Position> p) =>
        IndexPlainProperty(ctx, node, k, p);

    /// <summary>
    /// Binds the context to the condition search and takes the conditions as an F# list, the
    /// shape the calc formula search calls it with.
    /// </summary>
    internal sealed class ConditionPropertyBinderFactory<c> :
        FSharpFunc<c, FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>>>
    {
        /// <summary>
        /// Shared instance. Each application of it to a context builds a fresh adapter, so nothing
        /// is kept between calls.
        /// </summary>
        internal static readonly ConditionPropertyBinderFactory<c> BinderInstance = new ConditionPropertyBinderFactory<c>();

        /// <summary>
        /// The context is bound first by calling ForConditionNodes(ctx), and that bound search is
        /// then wrapped. The property, conditions, identifier and positions are applied to the
        /// returned adapter in that order.
        /// </summary>
        public override FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> Invoke(c ctx) =>
            new ConditionPropertyFilter<c>(ForConditionNodes<c>(ctx));
    }

    /// <summary>Adapts a condition search over any sequence of conditions to one over an F# list.</summary>
    internal sealed class ConditionPropertyFilter<c> :
        FSharpFunc<Property, FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>>
    {
        /// <summary>
        /// The wrapped search accepts any IEnumerable of conditions. FSharpFunc is a class, and
        /// .NET variance applies only to interfaces and delegates, so a function over IEnumerable
        /// cannot be used as one over FSharpList without this adapter.
        /// </summary>
        readonly FSharpFunc<Property, FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> search;

        /// <summary>
        /// Keeps the search as given. It is applied only when a property arrives.
        /// </summary>
        internal ConditionPropertyFilter(FSharpFunc<Property, FSharpFunc<IEnumerable<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>> search) =>
            this.search = search;

        /// <summary>
        /// Returns a function that takes the conditions as an F# list and then the identifier and
        /// positions, as the wrapped search does.
        /// </summary>
        public override FSharpFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>> Invoke(Property property)
        {
            // The property is applied once per Invoke. The resulting function is shared by every
            // conditions list later applied to the returned closure.
            var bound = search.Invoke(property);
            // An F# list implements IEnumerable<T>, so it is passed through without conversion.
            // The identifier and positions are then applied to what the bound search returns.
            return FuncConvert.FromFunc<FSharpList<ConditionIndexNode<c>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>(conditions => bound.Invoke(conditions));
        }
    }
}
