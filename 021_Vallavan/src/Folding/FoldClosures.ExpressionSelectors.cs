/*
 * Supplies the per-node callbacks that a syntax-tree fold uses to gather sequences of
 * PositionalNode. Each class is an F# optimized closure whose Invoke receives a node's context,
 * some of its parts and the Folded values already produced for its children, and returns a
 * sequence built only from those children's Result values. Selectors hand back one child's Result
 * unchanged, while appenders join several with Seq.append, so nodes come out in argument order and
 * nothing is enumerated until the caller walks the sequence. PropertyDeclarationBuilder and
 * DeclarationAppender split one eight-argument callback in two, and CalcMethodFolder puts nodes
 * captured at construction ahead of its children's.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Folding {
    internal static partial class FoldClosures {
        /// <summary>
        /// Callback for a property whose value is a condition list. That list has already been
        /// folded into leacc, so its Result is the whole contribution, and the node, identifier,
        /// context and position array add no nodes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyConditionsSelector : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal PropertyConditionsSelector() {
            }
            /// <summary>
            /// Returns the existing sequence object as is rather than a copy, so whatever the
            /// condition fold built is what the caller enumerates.
            /// </summary>
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Property node, Identifier s, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>> leacc, ImmutableArray<Position> p) {
                return leacc.Result;
            }
            /// <summary>
            /// The class has no fields, so this single shared instance serves every fold that needs
            /// this callback and no new closure is allocated per property.
            /// </summary>
            internal static readonly PropertyConditionsSelector Instance = new PropertyConditionsSelector();
        }

        /// <summary>
        /// Same pattern for a property whose value is a calc formula: the nodes come only from the
        /// formula's folded Result, and the key identifier contributes nothing of its own.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyCalcFormulaSelector : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Vallavan.Folder.Folded<CalcFormula, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal PropertyCalcFormulaSelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Property node, Identifier k, Vallavan.Folder.Folded<CalcFormula, IEnumerable<PositionalNode>> cfacc, ImmutableArray<Position> p) {
                return cfacc.Result;
            }
            internal static readonly PropertyCalcFormulaSelector Instance = new PropertyCalcFormulaSelector();
        }

        /// <summary>
        /// Callback for a property holding a list of identifiers, where the result is exactly the
        /// nodes gathered while folding that list.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyFieldsSelector : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Vallavan.Folder.Folded<FSharpList<Identifier>, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal PropertyFieldsSelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Property node, Identifier s, Vallavan.Folder.Folded<FSharpList<Identifier>, IEnumerable<PositionalNode>> fieldsacc, ImmutableArray<Position> p) {
                return fieldsacc.Result;
            }
            internal static readonly PropertyFieldsSelector Instance = new PropertyFieldsSelector();
        }

        /// <summary>
        /// Callback for a property whose value is a single identifier, which contributes just the
        /// nodes from that identifier's fold.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyIdentifierSelector : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal PropertyIdentifierSelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Property node, Identifier s, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>> idacc, ImmutableArray<Position> p) {
                return idacc.Result;
            }
            internal static readonly PropertyIdentifierSelector Instance = new PropertyIdentifierSelector();
        }

        /// <summary>
        /// First half of the callback for a property that carries a declaration with annotations,
        /// parameters, return type and body. The optimized closure base type accepts at most five
        /// arguments, so this class takes the first five and returns a DeclarationAppender that
        /// accepts the remaining three.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyDeclarationBuilder : OptimizedClosures.FSharpFunc<NodePath, Property, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>>, Identifier, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>>, FSharpFunc<Vallavan.Folder.Folded<FSharpOption<ReturnType>, IEnumerable<PositionalNode>>, FSharpFunc<Vallavan.Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>>>> {
            [DebuggerNonUserCode]
            internal PropertyDeclarationBuilder() {
            }
            [DebuggerNonUserCode]
            public override FSharpFunc<Vallavan.Folder.Folded<FSharpOption<ReturnType>, IEnumerable<PositionalNode>>, FSharpFunc<Vallavan.Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>>> Invoke(NodePath ctx, Property node, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annosacc, Identifier n, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>> paramacc) {
                // A new appender is built on every call because each one captures a different
                // property's arguments. The builder itself stays stateless and shared through
                // Instance.
                return new DeclarationAppender(this, ctx, node, annosacc, n, paramacc);
            }
            internal static readonly PropertyDeclarationBuilder Instance = new PropertyDeclarationBuilder();
        }

        /// <summary>
        /// Second half of the split property callback. It holds the five arguments captured by
        /// PropertyDeclarationBuilder and produces the final node sequence once the return type,
        /// the body tuple and the positions are supplied.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeclarationAppender : OptimizedClosures.FSharpFunc<Vallavan.Folder.Folded<FSharpOption<ReturnType>, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>> {
            /// <summary>
            /// Reference to the builder that created this appender, kept out of debugger views.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly PropertyDeclarationBuilder Builder;
            public readonly NodePath ctx;
            public readonly Property node;
            /// <summary>
            /// Of the captured values, Invoke reads only annosacc and paramacc. The stored context,
            /// node and name are kept but do not shape the output.
            /// </summary>
            public readonly Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annosacc;
            public readonly Identifier Name;
            public readonly Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>> paramacc;
            [DebuggerNonUserCode]
            internal DeclarationAppender(PropertyDeclarationBuilder a, NodePath ctx, Property node, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annosacc, Identifier n, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>> paramacc) {
                Builder = a;
                this.ctx = ctx;
                this.node = node;
                this.annosacc = annosacc;
                this.Name = n;
                this.paramacc = paramacc;
            }
            /// <summary>
            /// The output lists annotation nodes first, then parameter nodes, then the body's
            /// nodes. For example, two annotation nodes, one parameter node and three body nodes
            /// give six nodes in that order.
            /// </summary>
            public override IEnumerable<PositionalNode> Invoke(Vallavan.Folder.Folded<FSharpOption<ReturnType>, IEnumerable<PositionalNode>> retOpt, Vallavan.Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>> pbacc, ImmutableArray<Position> p) {
                // The nested appends are lazy, so none of the three sequences is walked until the
                // result is enumerated, and each enumeration walks them again.
                return SeqModule.Append(SeqModule.Append(annosacc.Result, paramacc.Result), pbacc.Result);
            }
        }

        /// <summary>
        /// Top-level property callback that forwards the Result of the already folded property, so
        /// the nodes gathered by the property-specific callbacks pass upward unchanged.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertySelector : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Property, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal PropertySelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Property, IEnumerable<PositionalNode>> pacc, ImmutableArray<Position> p) {
                return pacc.Result;
            }
            /// <summary>
            /// Stateless, like the other selectors, so one instance is shared.
            /// </summary>
            internal static readonly PropertySelector Instance = new PropertySelector();
        }

        /// <summary>
        /// Joins the nodes of one folded table relation with those of a folded list of relations.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TableRelationAppender : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<TableRelation, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<FSharpList<TableRelation>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal TableRelationAppender() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<TableRelation, IEnumerable<PositionalNode>> tracc, Vallavan.Folder.Folded<FSharpList<TableRelation>, IEnumerable<PositionalNode>> trsacc) {
                // tracc's nodes always come before trsacc's. If the single relation yields one
                // node and the list yields four, the result has five nodes with the single
                // relation's node first.
                return SeqModule.Append(tracc.Result, trsacc.Result);
            }
            internal static readonly TableRelationAppender Instance = new TableRelationAppender();
        }

        /// <summary>
        /// Combines three folded parts of a condition-bearing construct into one sequence while
        /// keeping their argument order.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConditionTripleAppender : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<QualifiedName, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal ConditionTripleAppender() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>> cacc, Vallavan.Folder.Folded<QualifiedName, IEnumerable<PositionalNode>> tablefieldacc, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>> facc) {
                // The order is cacc, then tablefieldacc, then facc. For example, counts of 2, 1
                // and 0 give three nodes, with cacc's two first and facc adding none.
                return SeqModule.Append(SeqModule.Append(cacc.Result, tablefieldacc.Result), facc.Result);
            }
            internal static readonly ConditionTripleAppender Instance = new ConditionTripleAppender();
        }

        /// <summary>
        /// Prepends one condition's nodes to those of a folded condition list, giving the nodes of
        /// the single condition followed by the list's.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConditionListAppender : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Condition, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal ConditionListAppender() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Condition, IEnumerable<PositionalNode>> cacc, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>> csacc) {
                return SeqModule.Append(cacc.Result, csacc.Result);
            }
            internal static readonly ConditionListAppender Instance = new ConditionListAppender();
        }

        /// <summary>
        /// Callback for a pairing of an identifier with a condition expression, where the
        /// identifier's nodes come first and the expression's follow.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierExpressionAppender : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<ConditionExpression, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal IdentifierExpressionAppender() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>> facc, Vallavan.Folder.Folded<ConditionExpression, IEnumerable<PositionalNode>> vacc) {
                return SeqModule.Append(facc.Result, vacc.Result);
            }
            internal static readonly IdentifierExpressionAppender Instance = new IdentifierExpressionAppender();
        }

        /// <summary>
        /// Passes an expression's folded nodes through unchanged for a node that wraps exactly one
        /// expression.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionSelector : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal ExpressionSelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>> eacc) {
                return eacc.Result;
            }
            internal static readonly ExpressionSelector Instance = new ExpressionSelector();
        }

        /// <summary>
        /// The same pass-through for a node that wraps one filter expression, returning only
        /// feacc's Result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FilterExpressionSelector : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<FilterExpression, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal FilterExpressionSelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<FilterExpression, IEnumerable<PositionalNode>> feacc) {
                return feacc.Result;
            }
            internal static readonly FilterExpressionSelector Instance = new FilterExpressionSelector();
        }

        /// <summary>
        /// Behaves exactly like ExpressionSelector with the same signature. It is a separate class
        /// with its own Instance, so the fold can plug it into a different slot.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionPassthrough : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal ExpressionPassthrough() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath _ctx, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>> eacc) {
                return eacc.Result;
            }
            internal static readonly ExpressionPassthrough Instance = new ExpressionPassthrough();
        }

        /// <summary>
        /// The operator arrives as a plain string, not a Folded value, so it carries no nodes and
        /// only the operand's Result is returned.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OperatorExpressionSelector : OptimizedClosures.FSharpFunc<NodePath, string, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal OperatorExpressionSelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath _ctx, string _op, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>> eacc) {
                return eacc.Result;
            }
            internal static readonly OperatorExpressionSelector Instance = new OperatorExpressionSelector();
        }

        /// <summary>
        /// Unary form: the single operand's folded nodes are the whole result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UnaryExpressionSelector : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal UnaryExpressionSelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath _ctx, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>> eacc) {
                return eacc.Result;
            }
            internal static readonly UnaryExpressionSelector Instance = new UnaryExpressionSelector();
        }

        /// <summary>
        /// Binary expressions join the left operand's nodes with the right's, and the operator
        /// string adds none.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BinaryExpressionAppender : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>>, string, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal BinaryExpressionAppender() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath _ctx, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>> fe1acc, string _op, Vallavan.Folder.Folded<Expression, IEnumerable<PositionalNode>> fe2acc) {
                // For a + b where a yields one node and b yields two, the result is three nodes
                // with a's first, because Seq.append keeps argument order.
                return SeqModule.Append(fe1acc.Result, fe2acc.Result);
            }
            internal static readonly BinaryExpressionAppender Instance = new BinaryExpressionAppender();
        }

        /// <summary>
        /// The same left-then-right join for binary filter expressions, whose operands are
        /// themselves folded filter expressions.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BinaryFilterAppender : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<FilterExpression, IEnumerable<PositionalNode>>, string, Vallavan.Folder.Folded<FilterExpression, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal BinaryFilterAppender() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath _ctx, Vallavan.Folder.Folded<FilterExpression, IEnumerable<PositionalNode>> fe1acc, string _op, Vallavan.Folder.Folded<FilterExpression, IEnumerable<PositionalNode>> fe2acc) {
                return SeqModule.Append(fe1acc.Result, fe2acc.Result);
            }
            internal static readonly BinaryFilterAppender Instance = new BinaryFilterAppender();
        }

        /// <summary>
        /// Field filter callback. The optional extra part arrives as an FSharpOption rather than a
        /// Folded value, so whether it is present or not, only the field identifier's nodes are
        /// returned.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldFilterSelector : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>>, FSharpOption<FieldFilterExpressionExtra>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal FieldFilterSelector() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>> fieldacc, FSharpOption<FieldFilterExpressionExtra> extraOpt) {
                return fieldacc.Result;
            }
            internal static readonly FieldFilterSelector Instance = new FieldFilterSelector();
        }

        /// <summary>
        /// Joins two folded identifiers of a path, putting diacc's nodes before fieldacc's.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PathAppender : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            [DebuggerNonUserCode]
            internal PathAppender() {
            }
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>> diacc, Vallavan.Folder.Folded<Identifier, IEnumerable<PositionalNode>> fieldacc) {
                return SeqModule.Append(diacc.Result, fieldacc.Result);
            }
            internal static readonly PathAppender Instance = new PathAppender();
        }

        [global::System.Serializable]
        internal sealed partial class CalcMethodFolder : OptimizedClosures.FSharpFunc<NodePath, CalcMethod, bool, Vallavan.Folder.Folded<QualifiedName, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
            /// <summary>
            /// Nodes supplied when the closure is built and placed ahead of everything the children
            /// produce. The reference is kept as passed in, and because Seq.append is lazy, each
            /// enumeration of a result walks this sequence again.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly IEnumerable<PositionalNode> initial;
            /// <summary>
            /// Unlike the other callbacks, this one has no shared Instance, because each object
            /// carries its own initial sequence.
            /// </summary>
            [DebuggerNonUserCode]
            internal CalcMethodFolder(IEnumerable<PositionalNode> initial) {
                this.initial = initial;
            }
            // The captured nodes first, then the destination's, then the conditions'.
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, CalcMethod cm, bool neg, Vallavan.Folder.Folded<QualifiedName, IEnumerable<PositionalNode>> destinationacc, Vallavan.Folder.Folded<FSharpList<Condition>, IEnumerable<PositionalNode>> conditionsacc) {
                // For example, two initial nodes, one destination node and an empty condition list
                // give three nodes: the two initial ones, then the destination's. The CalcMethod
                // itself and the neg flag do not add nodes.
                return SeqModule.Append(initial, SeqModule.Append(destinationacc.Result, conditionsacc.Result));
            }
        }
    }
}
