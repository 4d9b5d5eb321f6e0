/*
 * Supplies the callbacks for a fold over syntax nodes whose accumulated value is the F# Unit type.
 * Each callback is a stateless singleton F# function object, reached through its static Instance
 * field. Every callback takes the current NodePath first, then the node's parts, with child values
 * wrapped as Folded, and for most nodes the node's positions. Classes whose names end in Result
 * hand back the Result of one folded child; every other callback ignores its inputs and returns
 * default, which for Unit is null, the runtime form of (). VariableDeclarationFold works in two
 * stages: it takes five arguments and returns a VariableDeclarationAtPosition that then takes the
 * positions.
 */
using System;
using System.Collections.Immutable;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Semantics.PrismPath {
    public static partial class PrismPathResolution {
        /// <summary>
        /// Callback for a node that carries only its positions. Deriving from the two-argument
        /// OptimizedClosures base lets F# callers pass the NodePath and the positions in one Invoke
        /// instead of applying a chain of one-argument closures.
        /// </summary>
        [Serializable]
        internal sealed class EmptyAtPosition : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, Unit> {
            /// <summary>
            /// The constructor is internal, so instances can be made only inside this assembly.
            /// DebuggerNonUserCode makes the debugger step over it.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]internal EmptyAtPosition(){
            }
            public override Unit Invoke(NodePath ctx, ImmutableArray<Position> p){
                // default here is null, which F# code sees as the unit value ().
                return default;
            }

            /// <summary>
            /// One shared instance is enough because the class has no fields. Callers pass Instance
            /// rather than allocating a new object.
            /// </summary>
            internal static readonly EmptyAtPosition Instance = new();
        }

        /// <summary>
        /// Forwards the folded inner statement's Result unchanged, so the child's value becomes
        /// this node's value. The NodePath and the positions are ignored.
        /// </summary>
        [Serializable]
        internal sealed class StatementResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal StatementResult(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Statement, Unit> sacc, ImmutableArray<Position> p){
                return sacc.Result;
            }

            internal static readonly StatementResult Instance = new();
        }

        /// <summary>
        /// Takes a single argument, so it derives from the plain FSharpFunc rather than an
        /// OptimizedClosures base. It receives only the NodePath.
        /// </summary>
        [Serializable]
        internal sealed class EmptyContext : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal EmptyContext(){
            }
            public override Unit Invoke(NodePath ctx){
                return default;
            }

            internal static readonly EmptyContext Instance = new();
        }

        /// <summary>
        /// Combines a folded head identifier with a folded FSharpList of further identifiers. Both
        /// accumulators are dropped, so the list's length has no effect on the value.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierListFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, Folded<FSharpList<Identifier>, Unit>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal IdentifierListFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Identifier, Unit> id1acc, Folded<FSharpList<Identifier>, Unit> id2acc){
                return default;
            }

            internal static readonly IdentifierListFold Instance = new();
        }

        /// <summary>
        /// Four-argument callback over two folded expressions plus positions. Unlike
        /// ExpressionResult, it reads neither child's Result, so the pair yields default whatever
        /// the children produced.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionPairFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Expression, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ExpressionPairFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> e1acc, Folded<Expression, Unit> e2acc, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly ExpressionPairFold Instance = new();
        }

        /// <summary>
        /// Receives the raw Identifier rather than a Folded wrapper, so in this fold identifiers
        /// are handled as plain values, not as folded children. No positions are passed.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Identifier, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal IdentifierFold(){
            }
            public override Unit Invoke(NodePath ctx, Identifier id){
                return default;
            }

            internal static readonly IdentifierFold Instance = new();
        }

        /// <summary>
        /// Folds a qualified name as a folded identifier followed by a folded QualifiedName. The
        /// value from that second, nested part is discarded along with the first.
        /// </summary>
        [Serializable]
        internal sealed class QualifiedNameFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, Folded<QualifiedName, Unit>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal QualifiedNameFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Identifier, Unit> id1acc, Folded<QualifiedName, Unit> id2acc){
                return default;
            }

            internal static readonly QualifiedNameFold Instance = new();
        }

        /// <summary>
        /// Gets a name string and its positions and returns default. The string is never inspected,
        /// so a null or empty name passes through this callback without error.
        /// </summary>
        [Serializable]
        internal sealed class NameFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal NameFold(){
            }
            public override Unit Invoke(NodePath ctx, string n, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly NameFold Instance = new();
        }

        /// <summary>
        /// Forwards the Result of its single folded child expression, so this node takes exactly
        /// its child's value. The context and the positions are not used.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ExpressionResult(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, ImmutableArray<Position> p){
                return eacc.Result;
            }

            internal static readonly ExpressionResult Instance = new();
        }

        /// <summary>
        /// Takes an identifier and a folded expression but forwards only the expression's Result.
        /// The identifier, the context and the positions play no part in the value.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierExpressionResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal IdentifierExpressionResult(){
            }
            public override Unit Invoke(NodePath ctx, Identifier id, Folded<Expression, Unit> eacc, ImmutableArray<Position> p){
                return eacc.Result;
            }

            internal static readonly IdentifierExpressionResult Instance = new();
        }

        /// <summary>
        /// Has the same signature and body as NameFold. Because it is a separate class, changing
        /// its body affects only the callers that pass this Instance.
        /// </summary>
        [Serializable]
        internal sealed class FirstTextFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal FirstTextFold(){
            }
            public override Unit Invoke(NodePath ctx, string d, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly FirstTextFold Instance = new();
        }

        /// <summary>
        /// Has the same shape as FirstTextFold, but its own singleton keeps the two callback slots
        /// independent.
        /// </summary>
        [Serializable]
        internal sealed class SecondTextFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal SecondTextFold(){
            }
            public override Unit Invoke(NodePath ctx, string d, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly SecondTextFold Instance = new();
        }

        /// <summary>
        /// Matches EmptyAtPosition in signature and body as a separate singleton, so either can be
        /// changed alone.
        /// </summary>
        [Serializable]
        internal sealed class SecondEmptyAtPosition : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal SecondEmptyAtPosition(){
            }
            public override Unit Invoke(NodePath ctx, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly SecondEmptyAtPosition Instance = new();
        }

        /// <summary>
        /// Receives an int and the positions. The number is ignored, so any value, including zero,
        /// negative numbers or int.MinValue, yields default.
        /// </summary>
        [Serializable]
        internal sealed class IntegerFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, int, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal IntegerFold(){
            }
            public override Unit Invoke(NodePath ctx, int n, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly IntegerFold Instance = new();
        }

        /// <summary>
        /// Forwards the operand's Result and ignores the UnaryOperator. For example, two unary
        /// nodes that differ only in their operator fold to the same value.
        /// </summary>
        [Serializable]
        internal sealed class UnaryResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, UnaryOperator, Folded<Expression, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal UnaryResult(){
            }
            public override Unit Invoke(NodePath ctx, UnaryOperator op, Folded<Expression, Unit> eacc, ImmutableArray<Position> p){
                return eacc.Result;
            }

            internal static readonly UnaryResult Instance = new();
        }

        /// <summary>
        /// Takes five arguments: context, left operand, operator, right operand and positions. Five
        /// is the largest arity an OptimizedClosures base supports. Both operands' Results are
        /// dropped.
        /// </summary>
        [Serializable]
        internal sealed class BinaryFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, BinaryOperator, Folded<Expression, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal BinaryFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> e1acc, BinaryOperator op, Folded<Expression, Unit> e2acc, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly BinaryFold Instance = new();
        }

        /// <summary>
        /// Also takes five arguments: the condition and the two branch expressions, each already
        /// wrapped as Folded, plus positions. None of their Results is read, and no branch is
        /// chosen here.
        /// </summary>
        [Serializable]
        internal sealed class ConditionalFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Expression, Unit>, Folded<Expression, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ConditionalFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> condition, Folded<Expression, Unit> ifTrue, Folded<Expression, Unit> ifFalse, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly ConditionalFold Instance = new();
        }

        /// <summary>
        /// Matches ExpressionPairFold in signature and body. It is a separate singleton, so its
        /// callers can diverge from those of the other pair folds.
        /// </summary>
        [Serializable]
        internal sealed class SecondExpressionPairFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Expression, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal SecondExpressionPairFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> e1acc, Folded<Expression, Unit> e2acc, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly SecondExpressionPairFold Instance = new();
        }

        /// <summary>
        /// Is the third copy of the two-expression callback and likewise discards both children.
        /// </summary>
        [Serializable]
        internal sealed class ThirdExpressionPairFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Expression, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ThirdExpressionPairFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> e1acc, Folded<Expression, Unit> e2acc, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly ThirdExpressionPairFold Instance = new();
        }

        /// <summary>
        /// Receives a string value and positions and returns default. Like the other text
        /// callbacks, it never inspects the string, so its content or nullness does not matter.
        /// </summary>
        [Serializable]
        internal sealed class StringFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal StringFold(){
            }
            public override Unit Invoke(NodePath ctx, string s, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly StringFold Instance = new();
        }

        /// <summary>
        /// Has the same signature and body as StringFold, kept as its own class and singleton.
        /// </summary>
        [Serializable]
        internal sealed class SecondStringFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal SecondStringFold(){
            }
            public override Unit Invoke(NodePath ctx, string s, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly SecondStringFold Instance = new();
        }

        /// <summary>
        /// Is the third string callback with the same shape, so each string-taking slot has a
        /// distinct object.
        /// </summary>
        [Serializable]
        internal sealed class ThirdStringFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ThirdStringFold(){
            }
            public override Unit Invoke(NodePath ctx, string s, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly ThirdStringFold Instance = new();
        }

        /// <summary>
        /// Is another copy of EmptyAtPosition for a different callback slot.
        /// </summary>
        [Serializable]
        internal sealed class ThirdEmptyAtPosition : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ThirdEmptyAtPosition(){
            }
            public override Unit Invoke(NodePath ctx, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly ThirdEmptyAtPosition Instance = new();
        }

        /// <summary>
        /// Is the second context-only callback and, like EmptyContext, derives from the plain
        /// single-argument FSharpFunc.
        /// </summary>
        [Serializable]
        internal sealed class SecondEmptyContext : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal SecondEmptyContext(){
            }
            public override Unit Invoke(NodePath ctx){
                return default;
            }

            internal static readonly SecondEmptyContext Instance = new();
        }

        /// <summary>
        /// Its accumulators wrap a Tuple of a VariableDeclaration and a VariableScope rather than a
        /// bare declaration. It takes no positions argument and returns default.
        /// </summary>
        [Serializable]
        internal sealed class VariableDeclarationPairFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<global::System.Tuple<VariableDeclaration, VariableScope>, Unit>, Folded<global::System.Tuple<VariableDeclaration, VariableScope>, Unit>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal VariableDeclarationPairFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<global::System.Tuple<VariableDeclaration, VariableScope>, Unit> d1acc, Folded<global::System.Tuple<VariableDeclaration, VariableScope>, Unit> d2acc){
                return default;
            }

            internal static readonly VariableDeclarationPairFold Instance = new();
        }

        /// <summary>
        /// Its full signature has six parameters: context, folded annotations, identifier, folded
        /// type, scope and positions. That exceeds the five an OptimizedClosures base can take, so
        /// Invoke accepts the first five and returns a one-argument function that receives the
        /// positions.
        /// </summary>
        [Serializable]
        internal sealed class VariableDeclarationFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Annotation>, Unit>, Identifier, Folded<TypeDefinition, Unit>, VariableScope, global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, Unit>> {
            [System.Diagnostics.DebuggerNonUserCode]internal VariableDeclarationFold(){
            }
            /// <summary>
            /// Allocates a new closure on every call, capturing the five arguments and this parent.
            /// An F# caller that applies all six arguments gets the final Unit from the returned
            /// object's Invoke.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]public override global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, Folded<FSharpList<Annotation>, Unit> annosacc, Identifier id, Folded<TypeDefinition, Unit> tacc, VariableScope scope){
                return new VariableDeclarationAtPosition(this, ctx, annosacc, id, tacc, scope);
            }

            internal static readonly VariableDeclarationFold Instance = new();
        }

        /// <summary>
        /// Is the second stage of VariableDeclarationFold. Unlike the other classes it has no
        /// shared Instance, because each object holds the arguments of one call.
        /// </summary>
        [Serializable]
        internal sealed class VariableDeclarationAtPosition : global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, Unit> {
            /// <summary>
            /// DebuggerBrowsable Never hides this back-reference to the first stage from debugger
            /// views.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]public VariableDeclarationFold parent;

            public NodePath ctx;

            public Folded<FSharpList<Annotation>, Unit> annosacc;

            public Identifier id;

            public Folded<TypeDefinition, Unit> tacc;

            public VariableScope scope;

            /// <summary>
            /// Stores each argument in the matching public field without checks, so null values are
            /// kept exactly as given.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]internal VariableDeclarationAtPosition(VariableDeclarationFold parent, NodePath ctx, Folded<FSharpList<Annotation>, Unit> annosacc, Identifier id, Folded<TypeDefinition, Unit> tacc, VariableScope scope){
                this.parent = parent;
                this.ctx = ctx;
                this.annosacc = annosacc;
                this.id = id;
                this.tacc = tacc;
                this.scope = scope;
            }

            /// <summary>
            /// Completes the six-argument call and returns default as its result.
            /// </summary>
            public override Unit Invoke(ImmutableArray<Position> p){
                return default;
            }
        }

        /// <summary>
        /// The optional access modifier arrives as an FSharpOption, whose None case is null at run
        /// time. The option is never dereferenced, so a missing modifier is handled the same as a
        /// present one, and the folded declaration's Result is returned.
        /// </summary>
        [Serializable]
        internal sealed class VariableStatementResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, FSharpOption<VariableAccessModifier>, Folded<VariableDeclaration, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal VariableStatementResult(){
            }
            public override Unit Invoke(NodePath ctx, FSharpOption<VariableAccessModifier> vam, Folded<VariableDeclaration, Unit> vacc, ImmutableArray<Position> p){
                return vacc.Result;
            }

            internal static readonly VariableStatementResult Instance = new();
        }

        /// <summary>
        /// Combines one folded VariableDeclarations group with a folded list of further groups.
        /// Both are dropped, so the number of groups does not change the value.
        /// </summary>
        [Serializable]
        internal sealed class VariableDeclarationsListFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<VariableDeclarations, Unit>, Folded<FSharpList<VariableDeclarations>, Unit>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal VariableDeclarationsListFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<VariableDeclarations, Unit> vdsacc, Folded<FSharpList<VariableDeclarations>, Unit> vdssacc){
                return default;
            }

            internal static readonly VariableDeclarationsListFold Instance = new();
        }

        /// <summary>
        /// Is the third context-only callback, with the same shape as EmptyContext.
        /// </summary>
        [Serializable]
        internal sealed class ThirdEmptyContext : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ThirdEmptyContext(){
            }
            public override Unit Invoke(NodePath ctx){
                return default;
            }

            internal static readonly ThirdEmptyContext Instance = new();
        }

        /// <summary>
        /// Pairs two folded parameter declarations with positions and ignores both. It returns
        /// default rather than either child's Result.
        /// </summary>
        [Serializable]
        internal sealed class ParameterDeclarationPairFold : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<ParameterDeclaration, Unit>, Folded<ParameterDeclaration, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ParameterDeclarationPairFold(){
            }
            public override Unit Invoke(NodePath ctx, Folded<ParameterDeclaration, Unit> d1acc, Folded<ParameterDeclaration, Unit> d2acc, ImmutableArray<Position> p){
                return default;
            }

            internal static readonly ParameterDeclarationPairFold Instance = new();
        }

        /// <summary>
        /// Of the ParameterEvaluation, the identifier and the folded type, only the type's Result
        /// is forwarded, so the parameter's value comes from its type alone.
        /// </summary>
        [Serializable]
        internal sealed class ParameterDeclarationResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, ParameterEvaluation, Identifier, Folded<TypeDefinition, Unit>, ImmutableArray<Position>, Unit> {
            [System.Diagnostics.DebuggerNonUserCode]internal ParameterDeclarationResult(){
            }
            public override Unit Invoke(NodePath ctx, ParameterEvaluation pe, Identifier id, Folded<TypeDefinition, Unit> tacc, ImmutableArray<Position> p){
                return tacc.Result;
            }

            internal static readonly ParameterDeclarationResult Instance = new();
        }
    }
}
