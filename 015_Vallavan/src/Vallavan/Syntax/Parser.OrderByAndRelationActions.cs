/*
 * Holds the semantic actions that an FSharp.Text.Parsing LR parser runs when it reduces grammar
 * rules for order-by clauses, views, identifier and expression lists, integer range text,
 * permissions, table relations and conditions. Each action is an FSharpFunc from IParseState to
 * object. Its Invoke reads the values of the rule's right-hand-side symbols through GetInput,
 * which counts from 1, unboxes them to their syntax types and returns the new value boxed as
 * object for the rule's left-hand side. Lists are built with FSharpList.Cons, which prepends one
 * element to a tail list that an earlier reduction already built. The actions keep no fields and
 * are reached through static Instance singletons.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Text.Parsing;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {

        internal sealed partial class UnusedReducer : FSharpFunc<IParseState, object>
        {

            /// <summary>
            /// Prepends the OrderByExpression at position 1 to the list at position 3, with no read
            /// of position 2. Cons allocates one new node whose tail is the existing list itself,
            /// so the cost is constant whatever the list length. It gives the same result as
            /// OrderByListPrependCopy.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                var orderByExpression =
                    ((OrderByExpression)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<OrderByExpression>(parseState.GetInput(1))));
                var orderByExpressionList =
                    ((FSharpList<OrderByExpression>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<OrderByExpression>>(parseState.GetInput(3))));
                return FSharpList<OrderByExpression>.Cons(orderByExpression, orderByExpressionList);
            }

            /// <summary>
            /// Single shared instance. Invoke reads only its argument, so one object serves every
            /// reduction of this rule.
            /// </summary>
            internal static readonly UnusedReducer Instance =
                new();
        }

        /// <summary>
        /// Base case of an order-by list: returns the empty FSharpList, so a rule with no items
        /// still yields a list and never null.
        /// </summary>
        [Serializable]
        internal sealed class EmptyOrderByList : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                return FSharpList<OrderByExpression>.Empty;
            }

            internal static readonly EmptyOrderByList Instance =
                new();
        }

        [Serializable]
        internal sealed class SingleOrderByList : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var orderByExpression =
                    ((OrderByExpression)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<OrderByExpression>(parseState.GetInput(1))));
                // Starts a list from one item. When a right-recursive rule ends in this case, the
                // list grows from the back: for items a, b, c this gives [c], then a Cons
                // reduction gives [b; c] and then [a; b; c], so source order is kept.
                return
                    FSharpList<OrderByExpression>.Cons(orderByExpression, FSharpList<OrderByExpression>.Empty);
            }

            internal static readonly SingleOrderByList Instance =
                new();
        }

        [Serializable]
        internal sealed class OrderByListPrependCopy : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var orderByExpression =
                    ((OrderByExpression)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<OrderByExpression>(parseState.GetInput(1))));
                var orderByExpressionList =
                    ((FSharpList<OrderByExpression>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<OrderByExpression>>(parseState.GetInput(3))));
                // Cons puts the new expression first and keeps the list from position 3 as the
                // tail without copying it, so its order is unchanged after the new head.
                return FSharpList<OrderByExpression>.Cons(orderByExpression, orderByExpressionList);
            }

            internal static readonly OrderByListPrependCopy Instance =
                new();
        }

        [Serializable]
        internal sealed class NewOrderByExpression : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Pairs the SortDirection at position 1 with the identifier list at position 3,
                // with no read of position 2. The direction uses a plain cast rather than
                // UnboxGeneric, so a value of another type throws InvalidCastException here.
                var nullable =
                    ((SortDirection)(parseState.GetInput(1)));
                var identifierList =
                    ((FSharpList<Identifier>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Identifier>>(parseState
                        .GetInput(3))));
                return new OrderByExpression(nullable, identifierList);
            }

            internal static readonly NewOrderByExpression Instance =
                new();
        }

        [Serializable]
        internal sealed class NewViewExpression : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var identifierList =
                    ((FSharpList<Identifier>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Identifier>>(parseState.GetInput(1))));
                // Reads three symbols in a row: identifier list, optional sort direction and
                // condition list. F# stores None as null at runtime, so a null value here, such as
                // NullValue returns, casts to None. SomeSortDirection produces the Some case.
                var sortDirection = ((FSharpOption<SortDirection>)(parseState.GetInput(2)));
                var conditionList =
                    ((FSharpList<Condition>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState.GetInput(3))));
                return new ViewExpression(identifierList, sortDirection, conditionList);
            }

            internal static readonly NewViewExpression Instance =
                new();
        }

        /// <summary>
        /// Base case of an identifier list, so a rule with no identifiers yields the empty list.
        /// </summary>
        [Serializable]
        internal sealed class EmptyIdentifierList : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                return FSharpList<Identifier>.Empty;
            }

            internal static readonly EmptyIdentifierList Instance =
                new();
        }

        [Serializable]
        internal sealed class IdentifierListAfterName : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // The rule opens with a string-valued token, and only the identifier list at
                // position 3 becomes the result. The string cast still throws InvalidCastException
                // if position 1 holds a non-string object.
                var text = ((string)(parseState.GetInput(1)));
                return
                    ((FSharpList<Identifier>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Identifier>>(parseState.GetInput(3))));
            }

            internal static readonly IdentifierListAfterName Instance =
                new();
        }

        [Serializable]
        internal sealed class NullValue : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Null is the runtime form of FSharpOption None, so where an option is expected
                // this value reads as None.
                return null;
            }

            internal static readonly NullValue Instance =
                new();
        }

        [Serializable]
        internal sealed class SomeSortDirection : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var text = ((string)(parseState.GetInput(1)));
                var stype = ((SortDirection)(parseState.GetInput(3)));
                // Skips the string token at position 1 and wraps the SortDirection at position 3
                // in Some. This is the counterpart of the null None from NullValue.
                return FSharpOption<SortDirection>.Some(stype);
            }

            internal static readonly SomeSortDirection Instance =
                new();
        }

        [Serializable]
        internal sealed class AscendingDirection : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var text = ((string)(parseState.GetInput(1)));
                // Maps the rule to SortDirection.Ascending. The token text at position 1 is cast
                // but does not affect the result, so any spelling the lexer accepts for this rule
                // gives the same value.
                return SortDirection.Ascending;
            }

            internal static readonly AscendingDirection Instance =
                new();
        }

        [Serializable]
        internal sealed class DescendingDirection : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var text = ((string)(parseState.GetInput(1)));
                // Like AscendingDirection, but yields Descending. The token text at position 1
                // does not affect the result.
                return SortDirection.Descending;
            }

            internal static readonly DescendingDirection Instance =
                new();
        }

        [Serializable]
        internal sealed class IntegerRangeText : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var num = ((int)(parseState.GetInput(1)));
                var num2 = ((int)(parseState.GetInput(3)));
                // Joins the integers at positions 1 and 3 with a space, colon, space separator.
                // For example, 1 and 5 give "1 : 5". Interpolation formats the numbers with the
                // current culture.
                return
                    $"{num} : {num2}";
            }

            internal static readonly IntegerRangeText Instance =
                new();
        }

        [Serializable]
        internal sealed class IntegerPrefixText : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var i = ((int)(parseState.GetInput(1)));
                // Text for a range with only a start value: 3 gives "3 : " with a trailing space,
                // which is the left half of the IntegerRangeText form.
                return $"{i} : ";
            }

            internal static readonly IntegerPrefixText Instance =
                new();
        }

        [Serializable]
        internal sealed class IntToText : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var i = ((int)(parseState.GetInput(1)));
                // The bare number with no separator. ToString uses the current culture, so a
                // negative value takes that culture's negative sign.
                return i.ToString();
            }

            internal static readonly IntToText Instance =
                new();
        }

        [Serializable]
        internal sealed class IntSuffixText : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Reads position 2, not 1, because one symbol comes before the integer. For
                // example, 7 gives " : 7", the right half of the IntegerRangeText form.
                var i = ((int)(parseState.GetInput(2)));
                return $" : {i}";
            }

            internal static readonly IntSuffixText Instance =
                new();
        }

        [Serializable]
        internal sealed class SeparatorText : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Constant text for a range with neither bound. Its spacing matches the other
                // range texts, so each form contains the same " : " separator.
                return " : ";
            }

            internal static readonly SeparatorText Instance =
                new();
        }

        [Serializable]
        internal sealed class ExpressionPassthrough : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Passes the Expression at position 1 up unchanged, so this rule adds no node of
                // its own to the tree.
                return ((Expression)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1))));
            }

            internal static readonly ExpressionPassthrough Instance =
                new();
        }

        [Serializable]
        internal sealed class IdentifierExpression : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var identifier = ((Identifier)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1))));
                // Lifts the Identifier at position 1 into an Expression through the Identifier
                // case factory.
                return Expression.NewIdentifier(identifier);
            }

            internal static readonly IdentifierExpression Instance =
                new();
        }

        [Serializable]
        internal sealed class ExpressionReduce : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Same pass-through as ExpressionPassthrough: returns the Expression at position 1
                // unchanged.
                return ((Expression)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1))));
            }

            internal static readonly ExpressionReduce Instance =
                new();
        }

        [Serializable]
        internal sealed class EmptyExpressionList : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Base case of an expression list, so an empty argument list yields the empty
                // FSharpList rather than null.
                return FSharpList<Expression>.Empty;
            }

            internal static readonly EmptyExpressionList Instance =
                new();
        }

        [Serializable]
        internal sealed class SingleExpressionList : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var expression = ((Expression)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1))));
                // One-element expression list that a Cons reduction can then extend from the
                // front.
                return
                    FSharpList<Expression>.Cons(expression, FSharpList<Expression>.Empty);
            }

            internal static readonly SingleExpressionList Instance =
                new();
        }

        [Serializable]
        internal sealed class ExpressionListCons : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var expression = ((Expression)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1))));
                var expressionList =
                    ((FSharpList<Expression>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Expression>>(parseState.GetInput(3))));
                // Prepends the Expression at position 1 to the list at position 3, with no read of
                // position 2. The tail is shared, not copied.
                return FSharpList<Expression>.Cons(expression, expressionList);
            }

            internal static readonly ExpressionListCons Instance =
                new();
        }

        [Serializable]
        internal sealed class EmptyPermission : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Result of an empty permission rule: the shared PermissionEmpty value, not null.
                return Permission.PermissionEmpty;
            }

            internal static readonly EmptyPermission Instance =
                new();
        }

        [Serializable]
        internal sealed class PermissionPassthrough : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Passes the Permission at position 1 up unchanged.
                return ((Permission)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Permission>(parseState.GetInput(1))));
            }

            internal static readonly PermissionPassthrough Instance =
                new();
        }

        [Serializable]
        internal sealed class NewPermissionSequence2 : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var permission = ((Permission)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Permission>(parseState.GetInput(1))));
                var permission2 = ((Permission)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Permission>(parseState.GetInput(3))));
                // Combines the permissions at positions 1 and 3 into a PermissionSequence with no
                // recorded source positions. ImmutableArray<Position>.Empty is an initialized
                // empty array, unlike default(ImmutableArray<Position>), so reading its Length or
                // enumerating it does not throw.
                return Permission.NewPermissionSequence((permission, permission2, ImmutableArray<Position>.Empty));
            }

            internal static readonly NewPermissionSequence2 Instance =
                new();
        }

        [Serializable]
        internal sealed class PermissionWithoutReference : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var identifier = ((Identifier)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1))));
                var identifier2 = ((Identifier)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(4))));
                // Takes identifiers from positions 1 and 4 and passes only the second one's Name.
                // The null is the None case of the option that PermissionWithReference fills with
                // Some.
                return
                    ALParser.Common.CommonTypes.CreatePermission(identifier, null,
                        identifier2.Name);
            }

            internal static readonly PermissionWithoutReference Instance =
                new();
        }

        [Serializable]
        internal sealed class PermissionWithReference : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var identifier = ((Identifier)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1))));
                var @ref = ((Reference)(parseState.GetInput(2)));
                var identifier2 = ((Identifier)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(4))));
                // Same shape as PermissionWithoutReference, plus the Reference at position 2
                // wrapped in Some. The name identifier stays at position 4 in both rules.
                return
                    ALParser.Common.CommonTypes.CreatePermission(identifier, FSharpOption<Reference>.Some(@ref),
                        identifier2.Name);
            }

            internal static readonly PermissionWithReference Instance =
                new();
        }

        [Serializable]
        internal sealed class SingleTableRelationList : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var tableRelation = ((TableRelation)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<TableRelation>(parseState.GetInput(1))));
                // One-element table relation list, the base that TableRelationListCons prepends
                // to.
                return FSharpList<TableRelation>.Cons(tableRelation, FSharpList<TableRelation>.Empty);
            }

            internal static readonly SingleTableRelationList Instance =
                new();
        }

        [Serializable]
        internal sealed class TableRelationListCons : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var tableRelation = ((TableRelation)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<TableRelation>(parseState.GetInput(1))));
                // The tail comes from position 2, right after the element with no symbol between
                // them, while the other list rules here read their tail from position 3.
                var tableRelationList =
                    ((FSharpList<TableRelation>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<TableRelation>>(parseState.GetInput(2))));
                return FSharpList<TableRelation>.Cons(tableRelation, tableRelationList);
            }

            internal static readonly TableRelationListCons Instance =
                new();
        }

        [Serializable]
        internal sealed class NewTableRelation : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var conditionList =
                    ((FSharpList<Condition>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState.GetInput(1))));
                var identifierList =
                    ((FSharpList<Identifier>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Identifier>>(parseState.GetInput(2))));
                var conditionList2 =
                    ((FSharpList<Condition>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState.GetInput(3))));
                // Builds a TableRelation from the conditions at position 1, a qualified name from
                // position 2 and the conditions at position 3. CreateRange copies the identifier
                // list into an ImmutableArray in list order: [a; b; c] gives a name with parts a,
                // b, c, and an empty list gives a name with no parts.
                return new TableRelation(conditionList, new QualifiedName(ImmutableArray.CreateRange(identifierList)), conditionList2);
            }

            internal static readonly NewTableRelation Instance =
                new();
        }

        [Serializable]
        internal sealed class ConditionListAfterName : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var text = ((string)(parseState.GetInput(1)));
                // Skips the string-valued token at position 1 and returns the condition list at
                // position 3. Position 2 is not read.
                return ((FSharpList<Condition>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState
                    .GetInput(3))));
            }

            internal static readonly ConditionListAfterName Instance =
                new();
        }

        [Serializable]
        internal sealed class EmptyConditionList : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Base case of a condition list, so an absent condition clause still yields an
                // empty list.
                return FSharpList<Condition>.Empty;
            }

            internal static readonly EmptyConditionList Instance =
                new();
        }

        [Serializable]
        internal sealed class ConditionListPassthrough : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Passes the condition list at position 1 up unchanged.
                return ((FSharpList<Condition>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState.GetInput(1))));
            }

            internal static readonly ConditionListPassthrough Instance =
                new();
        }

        [Serializable]
        internal sealed class EmptyConditionListAlt : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Same empty result as EmptyConditionList.
                return FSharpList<Condition>.Empty;
            }

            internal static readonly EmptyConditionListAlt Instance =
                new();
        }

        [Serializable]
        internal sealed class ConditionListReduce : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Same pass-through as ConditionListPassthrough: returns the list at position 1.
                return ((FSharpList<Condition>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState.GetInput(1))));
            }

            internal static readonly ConditionListReduce Instance =
                new();
        }

        [Serializable]
        internal sealed class ConditionListAfterString : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var text = ((string)(parseState.GetInput(1)));
                // Skips the string token at position 1 and returns the condition list that follows
                // it directly, at position 2.
                return ((FSharpList<Condition>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState
                    .GetInput(2))));
            }

            internal static readonly ConditionListAfterString Instance =
                new();
        }

        [Serializable]
        internal sealed class EmptyConditionListBis : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Same empty result as EmptyConditionList.
                return FSharpList<Condition>.Empty;
            }

            internal static readonly EmptyConditionListBis Instance =
                new();
        }

        [Serializable]
        internal sealed class SingleConditionList : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var condition = ((Condition)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Condition>(parseState.GetInput(1))));
                // One-element condition list that ConditionListCons can extend from the front.
                return
                    FSharpList<Condition>.Cons(condition, FSharpList<Condition>.Empty);
            }

            internal static readonly SingleConditionList Instance =
                new();
        }

        [Serializable]
        internal sealed class ConditionListCons : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                var condition = ((Condition)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Condition>(parseState.GetInput(1))));
                var conditionList =
                    ((FSharpList<Condition>)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState.GetInput(3))));
                // Prepends the Condition at position 1 to the list at position 3, with no read of
                // position 2. In a right-recursive rule, conditions stay in source order.
                return FSharpList<Condition>.Cons(condition, conditionList);
            }

            internal static readonly ConditionListCons Instance =
                new();
        }

        [Serializable]
        internal sealed class NewCondition : FSharpFunc<IParseState, object>
        {

            public override object Invoke(IParseState parseState)
            {
                // Pairs the Identifier at position 1 with the ConditionExpression at position 3
                // into a Condition. Position 2 is not read.
                var identifier = ((Identifier)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1))));
                var conditionExpression =
                    ((ConditionExpression)(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ConditionExpression>(parseState.GetInput(3))));
                return new Condition(identifier, conditionExpression);
            }

            internal static readonly NewCondition Instance =
                new();
        }

        [Serializable]
        internal sealed partial class EmptyConstantRule : FSharpFunc<IParseState, object>
        {
        }
    }
}
