/*
 * Holds the curried callbacks a fold calls for property lists and the trees that property values
 * can contain: permissions, table relations, conditions, filter expressions, calc formulas,
 * order-by and view expressions. Most property callbacks receive the raw Property node, its name
 * as a plain Identifier, the value and then positions. Values that are trees arrive as Folded,
 * with their results already computed, while strings, ints, booleans, enum literals and object
 * references arrive unchanged. Table relations, conditions and order-by expressions are folded as
 * a head plus a folded rest, while properties and permissions use an Empty and Sequence pair.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for properties, permissions, table relations, conditions, filters, calc formulas, order-by and view expressions. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PropertyCombiners<C, A>
{
    /// <summary>
    /// Called with only the context for an empty permission run.
    /// </summary>
    public FSharpFunc<C, A> fPermissionEmpty { get; }
    /// <summary>
    /// Unlike the page sequence callbacks, this one also receives the positions of the joined run,
    /// after the two folded permissions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Permission, A>, FSharpFunc<Folded<Permission, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fPermissionSequence { get; }
    /// <summary>
    /// A single permission is a leaf: it gets the raw Property and PermissionInfo with no folded
    /// children, so its result is computed only from these values.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<PermissionInfo, FSharpFunc<ImmutableArray<Position>, A>>>> fPermission { get; }
    /// <summary>
    /// Empty case for a run of properties, computed from the context alone.
    /// </summary>
    public FSharpFunc<C, A> fPropertyEmpty { get; }
    /// <summary>
    /// Like fPermissionSequence, this joins two folded properties and also receives positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fPropertySequence { get; }
    /// <summary>
    /// Used for a property that has a name but no value argument; invoking it takes four calls:
    /// context, property, name and positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, A>>>> fPropertyNull { get; }
    /// <summary>
    /// fStringProperty and fEnumLiteralProperty have identical types, so only their constructor
    /// position distinguishes them.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>>>> fStringProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>>>> fEnumLiteralProperty { get; }
    /// <summary>
    /// The literal list is passed as raw strings, so no per-item results exist.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<FSharpList<string>, FSharpFunc<ImmutableArray<Position>, A>>>>> fEnumLiteralsProperty { get; }
    /// <summary>
    /// The text comes before an optional LabelAttributes, and both are passed unfolded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<string, FSharpFunc<FSharpOption<LabelAttributes>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fLabelProperty { get; }
    /// <summary>
    /// The whole list of optional identifiers is folded as one child, so entries that are absent
    /// appear as None inside that list rather than as separate callbacks.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<FSharpOption<Identifier>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fOptionValuesProperty { get; }
    /// <summary>
    /// fMultiLanguageProperty and fInterfaceImplementationsProperty take their lists raw and
    /// unfolded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<FSharpList<IdentifierEqualsString>, FSharpFunc<ImmutableArray<Position>, A>>>>> fMultiLanguageProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<FSharpList<QualifiedNameEqualsQualifiedName>, FSharpFunc<ImmutableArray<Position>, A>>>>> fInterfaceImplementationsProperty { get; }
    /// <summary>
    /// A call needs five invocations, for example
    /// fIntProperty.Invoke(ctx).Invoke(prop).Invoke(name).Invoke(5).Invoke(positions), which yields
    /// the A for that property.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<int, FSharpFunc<ImmutableArray<Position>, A>>>>> fIntProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<bool, FSharpFunc<ImmutableArray<Position>, A>>>>> fBooleanProperty { get; }
    /// <summary>
    /// The single-reference and list-of-references variants both pass the ObjectReference values
    /// raw.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<ImmutableArray<Position>, A>>>>> fObjectReferenceProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<ImmutableArray<Position>, A>>>>> fObjectReferencesProperty { get; }
    /// <summary>
    /// The permission value here is a full folded Permission tree built with the permission
    /// callbacks above.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<Permission, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPermissionProperty { get; }
    /// <summary>
    /// Both expression callbacks share this type and take a single Position after the folded
    /// expression, as well as the positions array at the end.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Position, FSharpFunc<ImmutableArray<Position>, A>>>>>> fExpressionProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Position, FSharpFunc<ImmutableArray<Position>, A>>>>>> fLiteralOrEnumLiteralProperty { get; }
    /// <summary>
    /// The relation list arrives already folded through fTableRelationList and fTableRelation.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<TableRelation>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fTableRelationProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<ViewExpression, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fViewProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<OrderByExpression>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fOrderByProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<Condition>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fLinkProperty { get; }
    /// <summary>
    /// The formula arrives already folded through fCalcFormula.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<CalcFormula, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fCalcFormulaProperty { get; }
    /// <summary>
    /// The field list is folded as a whole, so one result stands for all of the identifiers.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fFieldListProperty { get; }
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<Identifier, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageFieldReferenceProperty { get; }
    /// <summary>
    /// Argument order differs from the other properties: the folded annotations come before the
    /// name, then the folded parameter declaration, the folded optional return type and the folded
    /// body tuple of optional variables, Statement and positions. Because the option sits inside
    /// Folded, a return-type result exists even when no type is given.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Folded<FSharpList<Annotation>, A>, FSharpFunc<Identifier, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<Folded<FSharpOption<ReturnType>, A>, FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>>>> fTrigger { get; }
    /// <summary>
    /// Wraps the folded property run with the positions of the enclosing block.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>> fProperties { get; }
    /// <summary>
    /// Table relations are folded as the first relation plus the folded remainder.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<TableRelation, A>, FSharpFunc<Folded<FSharpList<TableRelation>, A>, A>>> fTableRelationList { get; }
    /// <summary>
    /// Receives two folded condition lists, one before and one after the folded QualifiedName; both
    /// lists have the same type, so their order is the only thing that separates them.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<Condition>, A>, FSharpFunc<Folded<QualifiedName, A>, FSharpFunc<Folded<FSharpList<Condition>, A>, A>>>> fTableRelation { get; }
    /// <summary>
    /// Conditions use the same head-and-rest shape as table relations.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Condition, A>, FSharpFunc<Folded<FSharpList<Condition>, A>, A>>> fConditionList { get; }
    /// <summary>
    /// A condition pairs a folded field Identifier with its folded ConditionExpression, whose
    /// variant is one of the four condition expression callbacks below.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<ConditionExpression, A>, A>>> fCondition { get; }
    /// <summary>
    /// Used when the condition's value is a folded Expression.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, A>> fConditionExpressionConst { get; }
    /// <summary>
    /// Used when the condition's value is a filter tree, which is folded through the filter
    /// callbacks below.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FilterExpression, A>, A>> fConditionExpressionFilter { get; }
    /// <summary>
    /// A single expression is the leaf of a filter tree.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, A>> fAtomicFilterExpression { get; }
    /// <summary>
    /// The operator is passed as a raw string before the folded operand.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Expression, A>, A>>> fUnaryFilterExpression { get; }
    /// <summary>
    /// Takes only one folded expression, with no operator string.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, A>> fRangeFromFilterExpression { get; }
    /// <summary>
    /// The operator string sits between two folded Expressions, so both sides are leaves.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<string, FSharpFunc<Folded<Expression, A>, A>>>> fSimpleBinaryFilterExpression { get; }
    /// <summary>
    /// Both sides are folded FilterExpressions, so filter trees nest to any depth through this
    /// callback; for "a op b op c", one side would itself be a composite.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FilterExpression, A>, FSharpFunc<string, FSharpFunc<Folded<FilterExpression, A>, A>>>> fCompositeBinaryFilterExpression { get; }
    /// <summary>
    /// The optional FieldFilterExpressionExtra is passed unfolded, so it has no result of its own.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<FSharpOption<FieldFilterExpressionExtra>, A>>> fConditionExpressionField { get; }
    /// <summary>
    /// Both identifiers are folded and have the same type, so their order is the only distinction
    /// between them.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Identifier, A>, A>>> fConditionExpressionDataItemField { get; }
    /// <summary>
    /// The CalcMethod and the bool arrive raw, followed by the folded source name and the folded
    /// condition list.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<CalcMethod, FSharpFunc<bool, FSharpFunc<Folded<QualifiedName, A>, FSharpFunc<Folded<FSharpList<Condition>, A>, A>>>>> fCalcFormula { get; }
    public FSharpFunc<C, FSharpFunc<Folded<OrderByExpression, A>, FSharpFunc<Folded<FSharpList<OrderByExpression>, A>, A>>> fOrderByExpressionList { get; }
    /// <summary>
    /// The SortDirection is raw, and the field list is folded as one child.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<SortDirection, FSharpFunc<Folded<FSharpList<Identifier>, A>, A>>> fOrderByExpression { get; }
    /// <summary>
    /// Unlike fOrderByExpression, the direction here is optional and comes after the folded fields,
    /// and a folded condition list follows it.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<FSharpOption<SortDirection>, FSharpFunc<Folded<FSharpList<Condition>, A>, A>>>> fViewExpression { get; }

    /// <summary>
    /// Parameters match the property order and must be passed positionally, because several pairs
    /// share a type and a swapped pair still compiles.
    /// </summary>
    public PropertyCombiners(
        FSharpFunc<C, A> fPermissionEmpty,
        FSharpFunc<C, FSharpFunc<Folded<Permission, A>, FSharpFunc<Folded<Permission, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fPermissionSequence,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<PermissionInfo, FSharpFunc<ImmutableArray<Position>, A>>>> fPermission,
        FSharpFunc<C, A> fPropertyEmpty,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fPropertySequence,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, A>>>> fPropertyNull,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>>>> fStringProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>>>> fEnumLiteralProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<FSharpList<string>, FSharpFunc<ImmutableArray<Position>, A>>>>> fEnumLiteralsProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<string, FSharpFunc<FSharpOption<LabelAttributes>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fLabelProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<FSharpOption<Identifier>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fOptionValuesProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<FSharpList<IdentifierEqualsString>, FSharpFunc<ImmutableArray<Position>, A>>>>> fMultiLanguageProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<FSharpList<QualifiedNameEqualsQualifiedName>, FSharpFunc<ImmutableArray<Position>, A>>>>> fInterfaceImplementationsProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<int, FSharpFunc<ImmutableArray<Position>, A>>>>> fIntProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<bool, FSharpFunc<ImmutableArray<Position>, A>>>>> fBooleanProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<ImmutableArray<Position>, A>>>>> fObjectReferenceProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<ImmutableArray<Position>, A>>>>> fObjectReferencesProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<Permission, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPermissionProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Position, FSharpFunc<ImmutableArray<Position>, A>>>>>> fExpressionProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Position, FSharpFunc<ImmutableArray<Position>, A>>>>>> fLiteralOrEnumLiteralProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<TableRelation>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fTableRelationProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<ViewExpression, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fViewProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<OrderByExpression>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fOrderByProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<Condition>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fLinkProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<CalcFormula, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fCalcFormulaProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fFieldListProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<Identifier, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageFieldReferenceProperty,
        FSharpFunc<C, FSharpFunc<Property, FSharpFunc<Folded<FSharpList<Annotation>, A>, FSharpFunc<Identifier, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<Folded<FSharpOption<ReturnType>, A>, FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>>>> fTrigger,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>> fProperties,
        FSharpFunc<C, FSharpFunc<Folded<TableRelation, A>, FSharpFunc<Folded<FSharpList<TableRelation>, A>, A>>> fTableRelationList,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<Condition>, A>, FSharpFunc<Folded<QualifiedName, A>, FSharpFunc<Folded<FSharpList<Condition>, A>, A>>>> fTableRelation,
        FSharpFunc<C, FSharpFunc<Folded<Condition, A>, FSharpFunc<Folded<FSharpList<Condition>, A>, A>>> fConditionList,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<ConditionExpression, A>, A>>> fCondition,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, A>> fConditionExpressionConst,
        FSharpFunc<C, FSharpFunc<Folded<FilterExpression, A>, A>> fConditionExpressionFilter,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, A>> fAtomicFilterExpression,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Expression, A>, A>>> fUnaryFilterExpression,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, A>> fRangeFromFilterExpression,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<string, FSharpFunc<Folded<Expression, A>, A>>>> fSimpleBinaryFilterExpression,
        FSharpFunc<C, FSharpFunc<Folded<FilterExpression, A>, FSharpFunc<string, FSharpFunc<Folded<FilterExpression, A>, A>>>> fCompositeBinaryFilterExpression,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<FSharpOption<FieldFilterExpressionExtra>, A>>> fConditionExpressionField,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Identifier, A>, A>>> fConditionExpressionDataItemField,
        FSharpFunc<C, FSharpFunc<CalcMethod, FSharpFunc<bool, FSharpFunc<Folded<QualifiedName, A>, FSharpFunc<Folded<FSharpList<Condition>, A>, A>>>>> fCalcFormula,
        FSharpFunc<C, FSharpFunc<Folded<OrderByExpression, A>, FSharpFunc<Folded<FSharpList<OrderByExpression>, A>, A>>> fOrderByExpressionList,
        FSharpFunc<C, FSharpFunc<SortDirection, FSharpFunc<Folded<FSharpList<Identifier>, A>, A>>> fOrderByExpression,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<FSharpOption<SortDirection>, FSharpFunc<Folded<FSharpList<Condition>, A>, A>>>> fViewExpression)
    {
        // Stores each callback unchanged, with no null check, so a null callback fails only when
        // it is invoked.
        this.fPermissionEmpty = fPermissionEmpty;
        this.fPermissionSequence = fPermissionSequence;
        this.fPermission = fPermission;
        this.fPropertyEmpty = fPropertyEmpty;
        this.fPropertySequence = fPropertySequence;
        this.fPropertyNull = fPropertyNull;
        this.fStringProperty = fStringProperty;
        this.fEnumLiteralProperty = fEnumLiteralProperty;
        this.fEnumLiteralsProperty = fEnumLiteralsProperty;
        this.fLabelProperty = fLabelProperty;
        this.fOptionValuesProperty = fOptionValuesProperty;
        this.fMultiLanguageProperty = fMultiLanguageProperty;
        this.fInterfaceImplementationsProperty = fInterfaceImplementationsProperty;
        this.fIntProperty = fIntProperty;
        this.fBooleanProperty = fBooleanProperty;
        this.fObjectReferenceProperty = fObjectReferenceProperty;
        this.fObjectReferencesProperty = fObjectReferencesProperty;
        this.fPermissionProperty = fPermissionProperty;
        this.fExpressionProperty = fExpressionProperty;
        this.fLiteralOrEnumLiteralProperty = fLiteralOrEnumLiteralProperty;
        this.fTableRelationProperty = fTableRelationProperty;
        this.fViewProperty = fViewProperty;
        this.fOrderByProperty = fOrderByProperty;
        this.fLinkProperty = fLinkProperty;
        this.fCalcFormulaProperty = fCalcFormulaProperty;
        this.fFieldListProperty = fFieldListProperty;
        this.fPageFieldReferenceProperty = fPageFieldReferenceProperty;
        this.fTrigger = fTrigger;
        this.fProperties = fProperties;
        this.fTableRelationList = fTableRelationList;
        this.fTableRelation = fTableRelation;
        this.fConditionList = fConditionList;
        this.fCondition = fCondition;
        this.fConditionExpressionConst = fConditionExpressionConst;
        this.fConditionExpressionFilter = fConditionExpressionFilter;
        this.fAtomicFilterExpression = fAtomicFilterExpression;
        this.fUnaryFilterExpression = fUnaryFilterExpression;
        this.fRangeFromFilterExpression = fRangeFromFilterExpression;
        this.fSimpleBinaryFilterExpression = fSimpleBinaryFilterExpression;
        this.fCompositeBinaryFilterExpression = fCompositeBinaryFilterExpression;
        this.fConditionExpressionField = fConditionExpressionField;
        this.fConditionExpressionDataItemField = fConditionExpressionDataItemField;
        this.fCalcFormula = fCalcFormula;
        this.fOrderByExpressionList = fOrderByExpressionList;
        this.fOrderByExpression = fOrderByExpression;
        this.fViewExpression = fViewExpression;
    }
}
