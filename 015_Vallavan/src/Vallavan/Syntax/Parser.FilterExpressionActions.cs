/*
 * Reduction actions for a table-driven parser built on FSharp.Text.Parsing. Each nested class is
 * an F# function object whose Invoke receives the parse state when a grammar production is
 * reduced, reads that production's symbol values by 1-based position through GetInput, and returns
 * a syntax node or operator text boxed as object. The rules build condition constants and field
 * conditions (ConditionExpression), filter trees (FilterExpression), qualified names, dotted
 * access and negation (Expression), fixed operator strings, and condition lists. Every class but
 * the last exposes one static readonly instance, and the value one action returns becomes a
 * GetInput value for the action of a production that contains it.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Syntax {
    public static partial class Parser {
        internal sealed partial class EmptyConstantRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            /// <summary>
            /// Builds a constant condition around Expression.ExpressionEmpty instead of anything
            /// taken from the input. Only slot 1 is read, and the string cast means a non-string
            /// value there raises InvalidCastException before any node is built.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                // Unlike the two constant rules that follow, the payload does not depend on the
                // input, so every reduction of this production yields CONST(ExpressionEmpty).
                return ConditionExpression.NewCONST(Expression.ExpressionEmpty);
            }

            /// <summary>
            /// Single shared instance for this production; the shown Invoke reads nothing but its
            /// argument, so one object serves every reduction.
            /// </summary>
            internal static readonly EmptyConstantRule EmptyConstantInstance = new EmptyConstantRule();
        }

        /// <summary>
        /// Serializable marks the function object for runtime binary serialization and has no
        /// effect on how it parses.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionConstantRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            /// <summary>
            /// DebuggerNonUserCode lets a debugger running with Just My Code step over this empty
            /// constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpressionConstantRule() {
            }

            /// <summary>
            /// Wraps an Expression that was already parsed and sits in slot 3 in a CONST condition.
            /// Slot 2 is never read and slot 1 does not reach the node, so the condition carries
            /// only the expression.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                // UnboxGeneric recovers the typed node from the untyped slot; if the production
                // ever put a different node type at position 3, this throws InvalidCastException
                // at reduction time instead of building a wrong tree.
                Expression __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
                return ConditionExpression.NewCONST(__parser__obj2);
            }

            /// <summary>
            /// Shared instance; like the other action classes it holds no per-parse data of its
            /// own.
            /// </summary>
            internal static readonly ExpressionConstantRule ExpressionConstantInstance = new ExpressionConstantRule();
        }

        [global::System.Serializable]
        internal sealed class IdentifierConstantRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IdentifierConstantRule() {
            }

            /// <summary>
            /// Same shape as the rule above, except that slot 3 holds a bare Identifier, which must
            /// be lifted into an Expression before CONST can take it.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                Identifier __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                // Wrapping with Expression.NewIdentifier keeps CONST's payload an Expression in
                // all three constant rules, so code that consumes CONST never receives an
                // Identifier directly.
                return ConditionExpression.NewCONST(Expression.NewIdentifier(__parser__obj2));
            }

            internal static readonly IdentifierConstantRule IdentifierConstantInstance = new IdentifierConstantRule();
        }

        [global::System.Serializable]
        internal sealed class FilterConditionRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FilterConditionRule() {
            }

            /// <summary>
            /// Embeds a complete FilterExpression from slot 3 as a condition. Among the shown
            /// rules, this is the only place where a filter tree built by the filter rules below
            /// becomes a ConditionExpression.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                FilterExpression __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FilterExpression>(parseState.GetInput(3));
                return ConditionExpression.NewFILTER(__parser__obj2);
            }

            internal static readonly FilterConditionRule FilterConditionInstance = new FilterConditionRule();
        }

        [global::System.Serializable]
        internal sealed class FieldConditionRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FieldConditionRule() {
            }

            /// <summary>
            /// Plain field condition: the field name is the Identifier in slot 3, and the slots
            /// before it add no data.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                Identifier __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                // Passing null for the option parameter is how F# None appears from C#, so this
                // form carries no extra flags; the three rules below pass Some instead.
                return ConditionExpression.NewFIELD(__parser__obj2, null);
            }

            internal static readonly FieldConditionRule FieldConditionInstance = new FieldConditionRule();
        }

        [global::System.Serializable]
        internal sealed class FieldConditionTrueFalseRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FieldConditionTrueFalseRule() {
            }

            /// <summary>
            /// This form has two more leading positions than the plain one: slots 1 and 3 are read
            /// as strings and slots 2 and 4 are skipped, so the field name sits at slot 5.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                string __parser__obj2 = (string)parseState.GetInput(3);
                Identifier __parser__obj3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(5));
                // The flag pair (true, false) is fixed by the production, not read from the input;
                // only this pair tells this form apart from the other field rules.
                FieldFilterExpressionExtra __parser__obj4 = new FieldFilterExpressionExtra(true, false);
                return ConditionExpression.NewFIELD(__parser__obj3, FSharpOption<FieldFilterExpressionExtra>.Some(__parser__obj4));
            }

            internal static readonly FieldConditionTrueFalseRule FieldConditionTrueFalseInstance = new FieldConditionTrueFalseRule();
        }

        [global::System.Serializable]
        internal sealed class FieldConditionFalseTrueRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FieldConditionFalseTrueRule() {
            }

            /// <summary>
            /// Same layout as the rule above, with the field name at slot 5 after two leading
            /// string slots.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                string __parser__obj2 = (string)parseState.GetInput(3);
                Identifier __parser__obj3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(5));
                // (false, true) mirrors the rule above. Together with None from FieldConditionRule
                // and (true, true) below, four productions give four distinct results, and no
                // shown rule builds (false, false).
                FieldFilterExpressionExtra __parser__obj4 = new FieldFilterExpressionExtra(false, true);
                return ConditionExpression.NewFIELD(__parser__obj3, FSharpOption<FieldFilterExpressionExtra>.Some(__parser__obj4));
            }

            internal static readonly FieldConditionFalseTrueRule FieldConditionFalseTrueInstance = new FieldConditionFalseTrueRule();
        }

        [global::System.Serializable]
        internal sealed class FieldConditionTrueTrueRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FieldConditionTrueTrueRule() {
            }

            /// <summary>
            /// This longest form reads strings at slots 1, 3 and 5, which moves the identifier to
            /// slot 7. Adding or removing a leading symbol in the production would shift this
            /// index, and the unbox would then fail or pick the wrong value.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                string __parser__obj2 = (string)parseState.GetInput(3);
                string __parser__obj3 = (string)parseState.GetInput(5);
                Identifier __parser__obj4 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(7));
                // Both flags set: this is the only shown rule that builds the (true, true) pair.
                FieldFilterExpressionExtra __parser__obj5 = new FieldFilterExpressionExtra(true, true);
                return ConditionExpression.NewFIELD(__parser__obj4, FSharpOption<FieldFilterExpressionExtra>.Some(__parser__obj5));
            }

            internal static readonly FieldConditionTrueTrueRule FieldConditionTrueTrueInstance = new FieldConditionTrueTrueRule();
        }

        [global::System.Serializable]
        internal sealed class DataItemFieldRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DataItemFieldRule() {
            }

            /// <summary>
            /// Combines two identifiers into a DataItemField condition, with slot 1 as the first
            /// argument and slot 3 as the second; slot 2 is not read.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Identifier __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1));
                Identifier __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                return ConditionExpression.NewDataItemField(__parser__obj1, __parser__obj2);
            }

            internal static readonly DataItemFieldRule DataItemFieldInstance = new DataItemFieldRule();
        }

        [global::System.Serializable]
        internal sealed class UnaryFilterRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UnaryFilterRule() {
            }

            /// <summary>
            /// Builds a unary filter from the operator string in slot 1 and the operand expression
            /// right after it in slot 2. The text is stored as given, so "&lt;" with expression e
            /// becomes UnaryFilterExpression("&lt;", e).
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                Expression __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(2));
                return FilterExpression.NewUnaryFilterExpression(__parser__obj1, __parser__obj2);
            }

            internal static readonly UnaryFilterRule UnaryFilterInstance = new UnaryFilterRule();
        }

        [global::System.Serializable]
        internal sealed class UnaryFilterAltRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UnaryFilterAltRule() {
            }

            /// <summary>
            /// Same body as UnaryFilterRule. A second production reduces to an identical node, so
            /// nothing after reduction can tell which one matched.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                Expression __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(2));
                return FilterExpression.NewUnaryFilterExpression(__parser__obj1, __parser__obj2);
            }

            internal static readonly UnaryFilterAltRule UnaryFilterAltInstance = new UnaryFilterAltRule();
        }

        [global::System.Serializable]
        internal sealed class CompositeBinaryFilterRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompositeBinaryFilterRule() {
            }

            /// <summary>
            /// Joins two filters that are already built with the operator string in slot 2. Given
            /// f1, "|", f2 in slots 1 to 3, the result is CompositeBinaryFilterExpression(f1, "|",
            /// f2). Either operand may itself be composite, so how longer chains nest depends on
            /// the order in which the parser reduces, not on this code.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                FilterExpression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FilterExpression>(parseState.GetInput(1));
                string __parser__obj2 = (string)parseState.GetInput(2);
                FilterExpression __parser__obj3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FilterExpression>(parseState.GetInput(3));
                return FilterExpression.NewCompositeBinaryFilterExpression(__parser__obj1, __parser__obj2, __parser__obj3);
            }

            internal static readonly CompositeBinaryFilterRule CompositeBinaryFilterInstance = new CompositeBinaryFilterRule();
        }

        [global::System.Serializable]
        internal sealed class SimpleBinaryFilterRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SimpleBinaryFilterRule() {
            }

            /// <summary>
            /// Binary filter over two plain expressions with the operator string between them; for
            /// example e1, "..", e2 gives SimpleBinaryFilterExpression(e1, "..", e2). Unlike the
            /// composite rule, neither side can be a filter.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                string __parser__obj2 = (string)parseState.GetInput(2);
                Expression __parser__obj3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
                return FilterExpression.NewSimpleBinaryFilterExpression(__parser__obj1, __parser__obj2, __parser__obj3);
            }

            internal static readonly SimpleBinaryFilterRule SimpleBinaryFilterInstance = new SimpleBinaryFilterRule();
        }

        [global::System.Serializable]
        internal sealed class SimpleBinaryFilterAltRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SimpleBinaryFilterAltRule() {
            }

            /// <summary>
            /// Same construction as SimpleBinaryFilterRule, reached from another production.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                string __parser__obj2 = (string)parseState.GetInput(2);
                Expression __parser__obj3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
                return FilterExpression.NewSimpleBinaryFilterExpression(__parser__obj1, __parser__obj2, __parser__obj3);
            }

            internal static readonly SimpleBinaryFilterAltRule SimpleBinaryFilterAltInstance = new SimpleBinaryFilterAltRule();
        }

        [global::System.Serializable]
        internal sealed class RangeFromFilterRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RangeFromFilterRule() {
            }

            /// <summary>
            /// A single expression from slot 1 becomes a RangeFromFilterExpression. No operator
            /// string is stored, so the node's case alone records the form.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                return FilterExpression.NewRangeFromFilterExpression(__parser__obj1);
            }

            /// <summary>
            /// Shared instance for the range-from production.
            /// </summary>
            internal static readonly RangeFromFilterRule RangeFromFilterInstance = new RangeFromFilterRule();
        }

        [global::System.Serializable]
        internal sealed class AtomicFilterRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AtomicFilterRule() {
            }

            /// <summary>
            /// Lifts a plain expression from slot 1 into a filter that has no operator.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                return FilterExpression.NewAtomicFilterExpression(__parser__obj1);
            }

            internal static readonly AtomicFilterRule AtomicFilterInstance = new AtomicFilterRule();
        }

        [global::System.Serializable]
        internal sealed class ParenthesizedFilterRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ParenthesizedFilterRule() {
            }

            /// <summary>
            /// Reads only slot 2, so the tokens on either side of the inner filter are dropped. The
            /// grouping survives as the ParenthesizedFilterExpression wrapper instead of being
            /// flattened into the tree.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                FilterExpression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FilterExpression>(parseState.GetInput(2));
                return FilterExpression.NewParenthesizedFilterExpression(__parser__obj1);
            }

            internal static readonly ParenthesizedFilterRule ParenthesizedFilterInstance = new ParenthesizedFilterRule();
        }

        [global::System.Serializable]
        internal sealed class AtomicFilterAltRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AtomicFilterAltRule() {
            }

            /// <summary>
            /// Same as AtomicFilterRule, for a different production.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                return FilterExpression.NewAtomicFilterExpression(__parser__obj1);
            }

            internal static readonly AtomicFilterAltRule AtomicFilterAltInstance = new AtomicFilterAltRule();
        }

        [global::System.Serializable]
        internal sealed class SimpleBinaryExpressionRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SimpleBinaryExpressionRule() {
            }

            /// <summary>
            /// Despite its name, this returns a FilterExpression, built exactly like
            /// SimpleBinaryFilterRule from an expression, an operator string and an expression in
            /// slots 1 to 3.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                string __parser__obj2 = (string)parseState.GetInput(2);
                Expression __parser__obj3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
                return FilterExpression.NewSimpleBinaryFilterExpression(__parser__obj1, __parser__obj2, __parser__obj3);
            }

            internal static readonly SimpleBinaryExpressionRule SimpleBinaryExpressionInstance = new SimpleBinaryExpressionRule();
        }

        [global::System.Serializable]
        internal sealed class SimpleBinaryExpressionAltRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SimpleBinaryExpressionAltRule() {
            }

            /// <summary>
            /// One more production mapped onto the SimpleBinaryFilterExpression constructor; four
            /// classes in this file share this body.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                string __parser__obj2 = (string)parseState.GetInput(2);
                Expression __parser__obj3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
                return FilterExpression.NewSimpleBinaryFilterExpression(__parser__obj1, __parser__obj2, __parser__obj3);
            }

            internal static readonly SimpleBinaryExpressionAltRule SimpleBinaryExpressionAltInstance = new SimpleBinaryExpressionAltRule();
        }

        [global::System.Serializable]
        internal sealed class RangeFromFilterAltRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RangeFromFilterAltRule() {
            }

            /// <summary>
            /// Same as RangeFromFilterRule: the expression in slot 1 becomes a
            /// RangeFromFilterExpression.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                return FilterExpression.NewRangeFromFilterExpression(__parser__obj1);
            }

            internal static readonly RangeFromFilterAltRule RangeFromFilterAltInstance = new RangeFromFilterAltRule();
        }

        [global::System.Serializable]
        internal sealed class NamespaceQualifiedRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NamespaceQualifiedRule() {
            }

            /// <summary>
            /// Builds a qualified name from the identifiers in slots 1 and 3, each wrapped as an
            /// Expression so that both operands of the BinaryOp have one type.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Identifier __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1));
                Identifier __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                // The four values go in as one tuple: left operand, OperatorQualifiedName, right
                // operand, and the result of ParserHelper.TokenPositions.Of, which receives slot
                // 2, the token name T_COLONCOLON and the parse state. Both sides must be plain
                // identifiers, so this rule alone cannot produce a chain of three names.
                return Expression.NewBinaryOp((Expression.NewIdentifier(__parser__obj1), BinaryOperator.OperatorQualifiedName, Expression.NewIdentifier(__parser__obj2), global::ParserHelper.TokenPositions.Of(2, "T_COLONCOLON", parseState)));
            }

            internal static readonly NamespaceQualifiedRule NamespaceQualifiedInstance = new NamespaceQualifiedRule();
        }

        [global::System.Serializable]
        internal sealed class MemberAccessRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MemberAccessRule() {
            }

            /// <summary>
            /// The left side is any Expression and the right side must be an Identifier, so chains
            /// grow on the left. If slot 1 already holds BinaryOp(a, dot, b) and slot 3 is c, the
            /// result is BinaryOp(BinaryOp(a, dot, b), dot, c).
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
                Identifier __parser__obj2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                // Position data comes from slot 2 under the name T_DOT, the same call pattern as
                // the qualified-name rule.
                return Expression.NewBinaryOp((__parser__obj1, BinaryOperator.OperatorDottedAccess, Expression.NewIdentifier(__parser__obj2), global::ParserHelper.TokenPositions.Of(2, "T_DOT", parseState)));
            }

            internal static readonly MemberAccessRule MemberAccessInstance = new MemberAccessRule();
        }

        [global::System.Serializable]
        internal sealed class UnaryMinusRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UnaryMinusRule() {
            }

            /// <summary>
            /// Negation takes its operand from slot 2. The token in slot 1 supplies no value, but
            /// its slot number is passed to TokenPositions.Of with the name T_MINUS.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                Expression __parser__obj1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(2));
                return Expression.NewUnaryOp((UnaryOperator.OperatorNeg, __parser__obj1, global::ParserHelper.TokenPositions.Of(1, "T_MINUS", parseState)));
            }

            internal static readonly UnaryMinusRule UnaryMinusInstance = new UnaryMinusRule();
        }

        [global::System.Serializable]
        internal sealed class PassThroughExpressionRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PassThroughExpressionRule() {
            }

            /// <summary>
            /// Returns the expression in slot 1 unchanged, so this production adds no node to the
            /// tree. The unbox still checks the type and throws InvalidCastException if slot 1
            /// holds anything else.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(1));
            }

            /// <summary>
            /// Shared instance for the pass-through production.
            /// </summary>
            internal static readonly PassThroughExpressionRule PassThroughExpressionInstance = new PassThroughExpressionRule();
        }

        [global::System.Serializable]
        internal sealed class LessThanLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LessThanLiteral() {
            }

            /// <summary>
            /// Operator productions return a fixed string and ignore the parse state. That string,
            /// not a node, is the production's value, so changing it changes the text stored by any
            /// node built from it.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "<";
            }

            internal static readonly LessThanLiteral LessThanLiteralInstance = new LessThanLiteral();
        }

        [global::System.Serializable]
        internal sealed class GreaterThanLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GreaterThanLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return ">";
            }

            internal static readonly GreaterThanLiteral GreaterThanLiteralInstance = new GreaterThanLiteral();
        }

        [global::System.Serializable]
        internal sealed class LessOrEqualLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LessOrEqualLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "<=";
            }

            internal static readonly LessOrEqualLiteral LessOrEqualLiteralInstance = new LessOrEqualLiteral();
        }

        [global::System.Serializable]
        internal sealed class GreaterOrEqualLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GreaterOrEqualLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return ">=";
            }

            internal static readonly GreaterOrEqualLiteral GreaterOrEqualLiteralInstance = new GreaterOrEqualLiteral();
        }

        [global::System.Serializable]
        internal sealed class EqualLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EqualLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "=";
            }

            internal static readonly EqualLiteral EqualLiteralInstance = new EqualLiteral();
        }

        [global::System.Serializable]
        internal sealed class NotEqualLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NotEqualLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                // Not-equal is spelled as the two characters "<>".
                return "<>";
            }

            internal static readonly NotEqualLiteral NotEqualLiteralInstance = new NotEqualLiteral();
        }

        [global::System.Serializable]
        internal sealed class RangeLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RangeLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                // RangeLiteral, DotDotLiteral and DoubleDotAltLiteral all return "..", so three
                // productions give the same value and nothing after reduction distinguishes them.
                return "..";
            }

            internal static readonly RangeLiteral RangeLiteralInstance = new RangeLiteral();
        }

        [global::System.Serializable]
        internal sealed class PipeLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PipeLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                // Pipe and ampersand yield one-character strings, the same kind of value as the
                // comparison operators.
                return "|";
            }

            internal static readonly PipeLiteral PipeLiteralInstance = new PipeLiteral();
        }

        [global::System.Serializable]
        internal sealed class AmpersandLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AmpersandLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "&";
            }

            internal static readonly AmpersandLiteral AmpersandLiteralInstance = new AmpersandLiteral();
        }

        [global::System.Serializable]
        internal sealed class DotDotLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DotDotLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "..";
            }

            internal static readonly DotDotLiteral DotDotLiteralInstance = new DotDotLiteral();
        }

        [global::System.Serializable]
        internal sealed class LessThanAltLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LessThanAltLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                // The Alt literal classes repeat the six comparison strings above exactly, so each
                // pair of productions yields identical text.
                return "<";
            }

            internal static readonly LessThanAltLiteral LessThanAltLiteralInstance = new LessThanAltLiteral();
        }

        [global::System.Serializable]
        internal sealed class GreaterThanAltLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GreaterThanAltLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return ">";
            }

            internal static readonly GreaterThanAltLiteral GreaterThanAltLiteralInstance = new GreaterThanAltLiteral();
        }

        [global::System.Serializable]
        internal sealed class LessOrEqualAltLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LessOrEqualAltLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "<=";
            }

            internal static readonly LessOrEqualAltLiteral LessOrEqualAltLiteralInstance = new LessOrEqualAltLiteral();
        }

        [global::System.Serializable]
        internal sealed class GreaterOrEqualAltLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GreaterOrEqualAltLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return ">=";
            }

            internal static readonly GreaterOrEqualAltLiteral GreaterOrEqualAltLiteralInstance = new GreaterOrEqualAltLiteral();
        }

        [global::System.Serializable]
        internal sealed class EqualAltLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EqualAltLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "=";
            }

            internal static readonly EqualAltLiteral EqualAltLiteralInstance = new EqualAltLiteral();
        }

        [global::System.Serializable]
        internal sealed class NotEqualAltLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NotEqualAltLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "<>";
            }

            internal static readonly NotEqualAltLiteral NotEqualAltLiteralInstance = new NotEqualAltLiteral();
        }

        [global::System.Serializable]
        internal sealed class DoubleDotAltLiteral : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DoubleDotAltLiteral() {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return "..";
            }

            internal static readonly DoubleDotAltLiteral DoubleDotAltLiteralInstance = new DoubleDotAltLiteral();
        }

        [global::System.Serializable]
        internal sealed class EmptyConditionListRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EmptyConditionListRule() {
            }

            /// <summary>
            /// This production's value is the empty F# list rather than null, so a consumer
            /// iterating it sees zero conditions and needs no null check on this path.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                return FSharpList<Condition>.Empty;
            }

            internal static readonly EmptyConditionListRule EmptyConditionListInstance = new EmptyConditionListRule();
        }

        [global::System.Serializable]
        internal sealed class ConditionListRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ConditionListRule() {
            }

            /// <summary>
            /// Passes the FSharpList&lt;Condition&gt; from slot 3 through unchanged. It has the
            /// same type as the empty-list rule's result, so a consumer handles both results alike.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
                string __parser__obj1 = (string)parseState.GetInput(1);
                return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState.GetInput(3));
            }

            internal static readonly ConditionListRule ConditionListInstance = new ConditionListRule();
        }

        [global::System.Serializable]
        internal sealed partial class CalcFormulaBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object> {
            /// <summary>
            /// Only the internal constructor appears here; as an FSharpFunc over IParseState, this
            /// class has the same call shape as the other actions, taking the parse state and
            /// returning an object.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CalcFormulaBuilder() {
            }
        }
    }
}
