/*
 * Supplies the semantic actions for the annotation, scope, trigger, declaration-body, variable and
 * parameter rules of an LR parser run by the FSharp.Text.Parsing runtime. Each nested class is a
 * stateless FSharpFunc from IParseState to object, reached through its static Instance singleton.
 * When a rule is reduced, its action reads the right-hand-side values by 1-based index with
 * GetInput, unboxes them to the expected syntax types and returns a boxed tree node or list.
 * Keyword and punctuation positions are read from the same parse state through ParserHelper and
 * stored on the nodes. List actions cons one element onto a list built by an earlier reduction, so
 * results are assembled bottom-up.
 */
using FSharp.Text.Parsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Immutable;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        /// <summary>
        /// Returns symbol 1 cast to Annotation, passing an annotation built by an earlier reduction
        /// through unchanged; the cast throws InvalidCastException if the symbol holds another
        /// type.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SelectFirstAnnotation : FSharpFunc<IParseState, object> {
            /// <summary>
            /// The debugger steps over this constructor. The constructor is internal, and the
            /// static Instance field below is the only instance this file creates.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SelectFirstAnnotation() { }
            public override object Invoke(IParseState parseState)
            {
                return (Annotation)parseState.GetInput(1);
            }
            /// <summary>
            /// One shared instance is enough because the action has no fields and reads everything
            /// from the parse state it is given.
            /// </summary>
            internal static readonly Parser.SelectFirstAnnotation Instance = new Parser.SelectFirstAnnotation();
        }
        /// <summary>
        /// Same behavior as SelectFirstAnnotation: returns symbol 1 as an Annotation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SelectFirstAnnotationCopy : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SelectFirstAnnotationCopy() { }
            public override object Invoke(IParseState parseState)
            {
                return (Annotation)parseState.GetInput(1);
            }
            internal static readonly Parser.SelectFirstAnnotationCopy Instance = new Parser.SelectFirstAnnotationCopy();
        }
        /// <summary>
        /// Ignores the parse state and yields null as the rule's value. An F# option or unit read
        /// from this slot sees None or ().
        /// </summary>
        [global::System.Serializable]
        internal sealed class NullResultFirst : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NullResultFirst() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)null;
            }
            internal static readonly Parser.NullResultFirst Instance = new Parser.NullResultFirst();
        }
        /// <summary>
        /// Identical to NullResultFirst: the reduced rule produces null whatever its symbols are.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NullResultSecond : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NullResultSecond() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)null;
            }
            internal static readonly Parser.NullResultSecond Instance = new Parser.NullResultSecond();
        }
        /// <summary>
        /// Builds an annotation with no argument. Symbols 1 and 3 are the bracket tokens whose
        /// positions are recorded, and symbol 2 is the identifier.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BracketedAnnotation : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BracketedAnnotation() { }
            public override object Invoke(IParseState parseState)
            {
                // The discarded Unit cast only checks the value's type; the token at this index
                // matters only for its position, read further down.
                _ = (Unit)parseState.GetInput(1);
                Identifier ctxt = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(2));
                // Expression.ExpressionEmpty fills the argument field, giving the same node shape
                // that ParenthesizedAnnotation builds with a real argument. Positions come from
                // symbols 1 and 3 under the names T_LBRACK and T_RBRACK.
                return new Annotation(ctxt, Expression.ExpressionEmpty, global::ParserHelper.TokenPositions.Of(1, "T_LBRACK", 3, "T_RBRACK", parseState));
            }
            internal static readonly Parser.BracketedAnnotation Instance = new Parser.BracketedAnnotation();
        }
        /// <summary>
        /// Builds an annotation with an argument from a six-symbol layout: bracket at 1, identifier
        /// at 2, left parenthesis at 3, expression at 4, right parenthesis at 5 and closing bracket
        /// at 6.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParenthesizedAnnotation : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ParenthesizedAnnotation() { }
            public override object Invoke(IParseState parseState)
            {
                _ = (Unit)parseState.GetInput(1);
                Identifier ctxt = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(2));
                Expression expr = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(4));
                // The stored argument is the result of AnnotationArgumentTransformation applied to
                // the identifier and the parsed expression, not the parsed expression itself. The
                // four token positions are recorded in rule order 1, 3, 5, 6.
                return new Annotation(ctxt, global::ParserHelper.AnnotationArgumentTransformation(ctxt, expr), global::ParserHelper.TokenPositions.Of(1, "T_LBRACK", 3, "T_LPAR", 5, "T_RPAR", 6, "T_RBRACK", parseState));
            }
            internal static readonly Parser.ParenthesizedAnnotation Instance = new Parser.ParenthesizedAnnotation();
        }
        /// <summary>
        /// Yields the shared ProcedureScope.Global value. Unlike the local, internal and protected
        /// scope actions, it records no token position.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GlobalScopeValue : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GlobalScopeValue() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)ProcedureScope.Global;
            }
            internal static readonly Parser.GlobalScopeValue Instance = new Parser.GlobalScopeValue();
        }
        /// <summary>
        /// Maps a scope keyword rule to a local scope that carries the position of the keyword at
        /// symbol 1.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LocalScopeDeclaration : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocalScopeDeclaration() { }
            public override object Invoke(IParseState parseState)
            {
                // Symbol 1 is the keyword text. Only its type is checked here, and its position is
                // taken from the same index on the next line.
                _ = (string)parseState.GetInput(1);
                return (object)ProcedureScope.NewLocal(global::ParserHelper.TokenPositions.Of(1, "T_LOCAL", parseState));
            }
            internal static readonly Parser.LocalScopeDeclaration Instance = new Parser.LocalScopeDeclaration();
        }
        /// <summary>
        /// Same pattern as LocalScopeDeclaration for an internal scope, recording symbol 1 under
        /// T_INTERNAL.
        /// </summary>
        [global::System.Serializable]
        internal sealed class InternalScopeDeclaration : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InternalScopeDeclaration() { }
            public override object Invoke(IParseState parseState)
            {
                _ = (string)parseState.GetInput(1);
                return (object)ProcedureScope.NewInternal(global::ParserHelper.TokenPositions.Of(1, "T_INTERNAL", parseState));
            }
            internal static readonly Parser.InternalScopeDeclaration Instance = new Parser.InternalScopeDeclaration();
        }
        /// <summary>
        /// Same pattern as LocalScopeDeclaration for a protected scope, recording symbol 1 under
        /// T_PROTECTED.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ProtectedScopeDeclaration : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ProtectedScopeDeclaration() { }
            public override object Invoke(IParseState parseState)
            {
                _ = (string)parseState.GetInput(1);
                return (object)ProcedureScope.NewProtected(global::ParserHelper.TokenPositions.Of(1, "T_PROTECTED", parseState));
            }
            internal static readonly Parser.ProtectedScopeDeclaration Instance = new Parser.ProtectedScopeDeclaration();
        }
        /// <summary>
        /// Yields the shared F# empty list rather than null, so consumers can walk the result
        /// without a null check.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EmptyTriggerList : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EmptyTriggerList() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)FSharpList<Trigger>.Empty;
            }
            internal static readonly Parser.EmptyTriggerList Instance = new Parser.EmptyTriggerList();
        }
        /// <summary>
        /// Wraps the single trigger at symbol 1 in a one-element list.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SingleTriggerList : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SingleTriggerList() { }
            public override object Invoke(IParseState parseState)
            {
                Trigger x = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Trigger>(parseState.GetInput(1));
                return (object)FSharpList<Trigger>.Cons(x, FSharpList<Trigger>.Empty);
            }
            internal static readonly Parser.SingleTriggerList Instance = new Parser.SingleTriggerList();
        }
        /// <summary>
        /// Right-recursive step: conses the trigger at symbol 1 onto the list already built at
        /// symbol 2. The inner list is reduced first and the new element goes to its head, so
        /// source order is kept. For triggers T1 T2 T3, the innermost reduction yields [T3], then
        /// [T2; T3], then [T1; T2; T3].
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrependTrigger : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrependTrigger() { }
            public override object Invoke(IParseState parseState)
            {
                Trigger x = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Trigger>(parseState.GetInput(1));
                FSharpList<Trigger> y = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Trigger>>(parseState.GetInput(2));
                return (object)FSharpList<Trigger>.Cons(x, y);
            }
            internal static readonly Parser.PrependTrigger Instance = new Parser.PrependTrigger();
        }
        /// <summary>
        /// Builds a trigger without a second identifier from nine symbols: annotations at 1, a
        /// keyword string at 2, the identifier at 3, parameters at 5, the optional return type at
        /// 7, a unit-valued token at 8 and the body triple at 9. Symbols 4 and 6 are not read.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LeadingTriggerBuilder : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LeadingTriggerBuilder() { }
            public override object Invoke(IParseState parseState)
            {
                FSharpList<Annotation> ctxt = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Annotation>>(parseState.GetInput(1));
                _ = (string)parseState.GetInput(2);
                Identifier id = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                ParameterDeclaration p = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ParameterDeclaration>(parseState.GetInput(5));
                // A null value here is the F# None for the return-type option.
                FSharpOption<ReturnType> ret = (FSharpOption<ReturnType>)parseState.GetInput(7);
                _ = (Unit)parseState.GetInput(8);
                Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>> body = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>(parseState.GetInput(9));
                // Capacity 2 matches the two positions the scans below add. MoveToImmutable at the
                // end requires the count to equal that capacity, so at least one of the nine
                // symbols must span some text.
                ImmutableArray<Position>.Builder commaPositionBuilder = ImmutableArray.CreateBuilder<Position>(2);
                bool found = false;
                // Forward scan: finds the lowest-indexed symbol whose start and end character
                // offsets differ, that is, the first symbol covering any text, and records its
                // position. If the annotation list at symbol 1 spans no text, symbol 2 is the
                // first one taken.
                for (int i = 1; i <= 9 && !found; i++)
                {
                    if (parseState.InputStartPosition(i).pos_cnum != parseState.InputEndPosition(i).pos_cnum)
                    {
                        commaPositionBuilder.Add(global::ParserHelper.TokenPosition.Of(i, "", parseState));
                        found = true;
                    }
                }
                // Resetting the flag is needed because the forward scan left it true, and the
                // backward loop would otherwise not run at all.
                found = false;
                // Backward scan from symbol 9 records the last symbol that covers text; when the
                // body at 9 spans text, it is taken at once. If only one symbol spans text, both
                // scans stop on it and its position is added twice, so the array still holds two
                // entries.
                for (int i = 9; i >= 1 && !found; i--)
                {
                    if (parseState.InputStartPosition(i).pos_cnum != parseState.InputEndPosition(i).pos_cnum)
                    {
                        commaPositionBuilder.Add(global::ParserHelper.TokenPosition.Of(i, "", parseState));
                        found = true;
                    }
                }
                // The second argument is null, the F# None, because this form has no extra
                // identifier. The first and last text-covering positions from the scans are stored
                // with the other parts.
                return (object)new Trigger(ctxt, (FSharpOption<Identifier>)null, id, p, ret, body, commaPositionBuilder.MoveToImmutable());
            }
            internal static readonly Parser.LeadingTriggerBuilder Instance = new Parser.LeadingTriggerBuilder();
        }
        /// <summary>
        /// Same construction as LeadingTriggerBuilder for an eleven-symbol rule with an extra
        /// identifier at symbol 3. The identifier passed as id comes from symbol 5, parameters from
        /// 7, the return type from 9, a unit token from 10 and the body from 11. Symbols 4, 6 and 8
        /// are not read.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TrailingTriggerBuilder : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TrailingTriggerBuilder() { }
            public override object Invoke(IParseState parseState)
            {
                FSharpList<Annotation> ctxt = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Annotation>>(parseState.GetInput(1));
                _ = (string)parseState.GetInput(2);
                Identifier name = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                Identifier id = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(5));
                ParameterDeclaration p = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ParameterDeclaration>(parseState.GetInput(7));
                FSharpOption<ReturnType> ret = (FSharpOption<ReturnType>)parseState.GetInput(9);
                _ = (Unit)parseState.GetInput(10);
                Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>> body = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>(parseState.GetInput(11));
                ImmutableArray<Position>.Builder commaPositionBuilder = ImmutableArray.CreateBuilder<Position>(2);
                bool found = false;
                // Same first-and-last scan as LeadingTriggerBuilder, bounded by 11 instead of 9. A
                // change to the rule's length must change the bounds of both loops.
                for (int i = 1; i <= 11 && !found; i++)
                {
                    if (parseState.InputStartPosition(i).pos_cnum != parseState.InputEndPosition(i).pos_cnum)
                    {
                        commaPositionBuilder.Add(global::ParserHelper.TokenPosition.Of(i, "", parseState));
                        found = true;
                    }
                }
                found = false;
                for (int i = 11; i >= 1 && !found; i--)
                {
                    if (parseState.InputStartPosition(i).pos_cnum != parseState.InputEndPosition(i).pos_cnum)
                    {
                        commaPositionBuilder.Add(global::ParserHelper.TokenPosition.Of(i, "", parseState));
                        found = true;
                    }
                }
                // The name from symbol 3 is wrapped in Some. This is the only difference in node
                // shape from the trigger built by LeadingTriggerBuilder.
                return (object)new Trigger(ctxt, FSharpOption<Identifier>.Some(name), id, p, ret, body, commaPositionBuilder.MoveToImmutable());
            }
            internal static readonly Parser.TrailingTriggerBuilder Instance = new Parser.TrailingTriggerBuilder();
        }
        /// <summary>
        /// Packs a declaration body into a triple: optional variable declarations from symbol 1,
        /// the statement from symbol 3, and the positions of the begin and end keywords at symbols
        /// 2 and 4. Both trigger builders read this triple from their last symbol.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeclarationBodyTuple : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeclarationBodyTuple() { }
            public override object Invoke(IParseState parseState)
            {
                // A plain cast keeps a null, meaning no declarations, as None.
                FSharpOption<VariableDeclarations> decs = (FSharpOption<VariableDeclarations>)parseState.GetInput(1);
                _ = (string)parseState.GetInput(2);
                Statement stat = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Statement>(parseState.GetInput(3));
                _ = (string)parseState.GetInput(4);
                ImmutableArray<Position> positions = global::ParserHelper.TokenPositions.Of(2, "T_BEGIN", 4, "T_END", parseState);
                return (object)new Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>(decs, stat, positions);
            }
            internal static readonly Parser.DeclarationBodyTuple Instance = new Parser.DeclarationBodyTuple();
        }
        /// <summary>
        /// Wraps a parsed body triple in Some, so it differs from the null that NoneDeclarationBody
        /// yields.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SomeDeclarationBody : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SomeDeclarationBody() { }
            public override object Invoke(IParseState parseState)
            {
                Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>> x = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>(parseState.GetInput(1));
                return (object)FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>.Some(x);
            }
            internal static readonly Parser.SomeDeclarationBody Instance = new Parser.SomeDeclarationBody();
        }
        /// <summary>
        /// The null returned here is the F# None for an optional body.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NoneDeclarationBody : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NoneDeclarationBody() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)null;
            }
            internal static readonly Parser.NoneDeclarationBody Instance = new Parser.NoneDeclarationBody();
        }
        /// <summary>
        /// Same as NoneDeclarationBody.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NoneDeclarationBodyAlt : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NoneDeclarationBodyAlt() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)null;
            }
            internal static readonly Parser.NoneDeclarationBodyAlt Instance = new Parser.NoneDeclarationBodyAlt();
        }
        /// <summary>
        /// Builds declarations from the var keyword at symbol 1 and a declaration at symbol 2, with
        /// no access modifier (null is None) and the keyword's position, then wraps the result in
        /// Some.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SingleVariableDeclarations : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SingleVariableDeclarations() { }
            public override object Invoke(IParseState parseState)
            {
                _ = (string)parseState.GetInput(1);
                VariableDeclaration dec = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<VariableDeclaration>(parseState.GetInput(2));
                return (object)FSharpOption<VariableDeclarations>.Some(VariableDeclarations.NewVariableDeclarations(((FSharpOption<VariableAccessModifier>)null, dec, global::ParserHelper.TokenPositions.Of(1, "T_VAR", parseState))));
            }
            internal static readonly Parser.SingleVariableDeclarations Instance = new Parser.SingleVariableDeclarations();
        }
        /// <summary>
        /// Same node as SingleVariableDeclarations, but returned without the Some wrapper.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PlainVariableDeclarations : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PlainVariableDeclarations() { }
            public override object Invoke(IParseState parseState)
            {
                _ = (string)parseState.GetInput(1);
                VariableDeclaration dec = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<VariableDeclaration>(parseState.GetInput(2));
                return VariableDeclarations.NewVariableDeclarations(((FSharpOption<VariableAccessModifier>)null, dec, global::ParserHelper.TokenPositions.Of(1, "T_VAR", parseState)));
            }
            internal static readonly Parser.PlainVariableDeclarations Instance = new Parser.PlainVariableDeclarations();
        }
        /// <summary>
        /// Returns the shared VariableDeclarationEmpty value for a rule that has no declarations.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EmptyVariableDeclaration : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EmptyVariableDeclaration() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)VariableDeclaration.VariableDeclarationEmpty;
            }
            internal static readonly Parser.EmptyVariableDeclaration Instance = new Parser.EmptyVariableDeclaration();
        }
        /// <summary>
        /// Pairs the declarations at symbols 1 and 2 into one sequence node, so repeated reductions
        /// nest pairs rather than build a flat list. No separator position is stored.
        /// </summary>
        [global::System.Serializable]
        internal sealed class VariableDeclarationSequence : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal VariableDeclarationSequence() { }
            public override object Invoke(IParseState parseState)
            {
                VariableDeclaration first = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<VariableDeclaration>(parseState.GetInput(1));
                VariableDeclaration second = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<VariableDeclaration>(parseState.GetInput(2));
                return (object)VariableDeclaration.NewVariableDeclarationSequence((first, second));
            }
            internal static readonly Parser.VariableDeclarationSequence Instance = new Parser.VariableDeclarationSequence();
        }
        /// <summary>
        /// Reads annotations from symbol 1, declared identifiers from symbol 2 and a type
        /// definition from symbol 4. It passes them to ParserHelper.exj with the positions of
        /// symbols 1, 2 and 5, and exj's result is the rule's value. Symbol 3 is not read.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ProcedureDeclaration2 : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ProcedureDeclaration2() { }
            public override object Invoke(IParseState parseState)
            {
                FSharpList<Annotation> ctxt = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Annotation>>(parseState.GetInput(1));
                FSharpList<Identifier> ids = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Identifier>>(parseState.GetInput(2));
                TypeDefinition typ = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<TypeDefinition>(parseState.GetInput(4));
                ImmutableArray<Position> positions = global::ParserHelper.TokenPositions.Of(1, "Annotations", 2, "DeclarationIdentifierCommaList", 5, "T_SEMICOLON", parseState);
                return (object)global::ParserHelper.exj(ids, ctxt, typ, positions);
            }
            internal static readonly Parser.ProcedureDeclaration2 Instance = new Parser.ProcedureDeclaration2();
        }
        /// <summary>
        /// Returns the shared ParameterDeclarationEmpty value for a rule with no parameters.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EmptyParameterDeclaration : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EmptyParameterDeclaration() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)ParameterDeclaration.ParameterDeclarationEmpty;
            }
            internal static readonly Parser.EmptyParameterDeclaration Instance = new Parser.EmptyParameterDeclaration();
        }
        /// <summary>
        /// Passes the parameter declaration at symbol 1 through unchanged.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SingleParameterDeclaration : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SingleParameterDeclaration() { }
            public override object Invoke(IParseState parseState)
            {
                return (object)LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ParameterDeclaration>(parseState.GetInput(1));
            }
            internal static readonly Parser.SingleParameterDeclaration Instance = new Parser.SingleParameterDeclaration();
        }
        /// <summary>
        /// Joins the declarations at symbols 1 and 3 into a sequence node, recording symbol 2's
        /// position under T_SEMICOLON.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParameterDeclarationSequence : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ParameterDeclarationSequence() { }
            public override object Invoke(IParseState parseState)
            {
                ParameterDeclaration x = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ParameterDeclaration>(parseState.GetInput(1));
                ParameterDeclaration y = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ParameterDeclaration>(parseState.GetInput(3));
                return (object)ParameterDeclaration.NewParameterDeclarationSequence((x, y, global::ParserHelper.TokenPositions.Of(2, "T_SEMICOLON", parseState)));
            }
            internal static readonly Parser.ParameterDeclarationSequence Instance = new Parser.ParameterDeclarationSequence();
        }
        /// <summary>
        /// Starts a list of (ParameterEvaluation, Identifier) pairs with the single pair taken from
        /// symbols 1 and 2.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SingleParameterEvaluation : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SingleParameterEvaluation() { }
            public override object Invoke(IParseState parseState)
            {
                ParameterEvaluation p = (ParameterEvaluation)parseState.GetInput(1);
                Identifier i = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(2));
                return (object)FSharpList<Tuple<ParameterEvaluation, Identifier>>.Cons(new Tuple<ParameterEvaluation, Identifier>(p, i), FSharpList<Tuple<ParameterEvaluation, Identifier>>.Empty);
            }
            internal static readonly Parser.SingleParameterEvaluation Instance = new Parser.SingleParameterEvaluation();
        }
        /// <summary>
        /// Prepends the pair from symbols 1 and 2 to the list at symbol 4; symbol 3 is not read. As
        /// with PrependTrigger, putting each new pair at the head keeps source order.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrependParameterEvaluation : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrependParameterEvaluation() { }
            public override object Invoke(IParseState parseState)
            {
                ParameterEvaluation p = (ParameterEvaluation)parseState.GetInput(1);
                Identifier i = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(2));
                FSharpList<Tuple<ParameterEvaluation, Identifier>> plst = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<ParameterEvaluation, Identifier>>>(parseState.GetInput(4));
                return (object)FSharpList<Tuple<ParameterEvaluation, Identifier>>.Cons(new Tuple<ParameterEvaluation, Identifier>(p, i), plst);
            }
            internal static readonly Parser.PrependParameterEvaluation Instance = new Parser.PrependParameterEvaluation();
        }
        [global::System.Serializable]
        internal sealed partial class PlaceholderAction : FSharpFunc<IParseState, object> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PlaceholderAction() { }
        }
    }
}
