/*
 * Supplies the semantic actions for an FsYacc-style LR parser from the FSharp.Text.Parsing
 * runtime. Each nested class is an F# function object from IParseState to object. When invoked, it
 * reads the values of the right-hand-side symbols by their 1-based position through GetInput,
 * unboxes them to the expected syntax types, and returns a new node boxed as object. Literal and
 * operator actions also pass the token's index and token name to ParserHelper.TokenPositions.Of
 * and store the result in the node, while passthrough actions hand the inner expression back
 * unchanged. No action keeps state, so each class shares one static Instance, and the positions
 * read must match the layout of the rule the action serves.
 */
using FSharp.Text.Parsing;
using System;
using System.Collections.Immutable;

namespace Vallavan.Syntax
{
	public static partial class Parser
	{
		/// <summary>
		/// Joins two Case values into one sequence node. The cases are read from positions 1 and 3,
		/// and the semicolon at position 2 supplies the recorded position. For c1; c2, the node
		/// holds c1, c2 and the location of the semicolon.
		/// </summary>
		[global::System.Serializable]
		internal sealed class CaseSequenceAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			/// <summary>
			/// Takes no arguments and sets no fields, so any two instances behave the same and the
			/// shared Instance is enough. DebuggerNonUserCode makes the debugger step over this
			/// constructor.
			/// </summary>
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal CaseSequenceAction()
			{
			}
			/// <summary>
			/// The parser calls this with its current state, and the returned object becomes the
			/// semantic value of the reduced rule that a later action reads through GetInput.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// GetInput counts from 1, so input 1 is the first case. UnboxGeneric throws if the
				// stored value is not a Case, which is what happens if the rule's symbol layout
				// changes without this index changing.
				global::Vallavan.Syntax.Case a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Case>(parseState.GetInput(1));
				// Input 3 is the second case. Input 2, the semicolon, is never unboxed; it is only
				// used for its position below.
				global::Vallavan.Syntax.Case b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Case>(parseState.GetInput(3));
				// The single tuple groups the two cases with the position returned for token index
				// 2 named T_SEMICOLON.
				return Case.NewCaseSequence(
					(
						// cases
						a,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_SEMICOLON", parseState)));
}
			/// <summary>
			/// Single shared instance. The class holds no fields, so reusing it across reductions
			/// and across parses carries nothing from one call to the next.
			/// </summary>
			internal static readonly global::Vallavan.Syntax.Parser.CaseSequenceAction Instance = new global::Vallavan.Syntax.Parser.CaseSequenceAction();
		}
		/// <summary>
		/// Produces the empty else branch for a case construct. It reads nothing from the parse
		/// state, so it fits a rule whose right-hand side is empty.
		/// </summary>
		[global::System.Serializable]
		internal sealed class CaseElseEmptyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal CaseElseEmptyAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// No GetInput call is made, which is why this action can serve a production with
				// no symbols.
				return global::Vallavan.Syntax.CaseElse.CaseElseEmpty;
			}
			internal static readonly global::Vallavan.Syntax.Parser.CaseElseEmptyAction Instance = new global::Vallavan.Syntax.Parser.CaseElseEmptyAction();
		}
		/// <summary>
		/// Builds an else branch from the statement at position 2 and records where the else
		/// keyword at position 1 appears.
		/// </summary>
		[global::System.Serializable]
		internal sealed class CaseElseAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal CaseElseAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// Position 1 holds the keyword's lexer value. The cast throws InvalidCastException
				// if that value is something other than a string.
				string s = (string)parseState.GetInput(1);
				// The statement following the keyword; UnboxGeneric throws if a different syntax
				// type sits at position 2.
				global::Vallavan.Syntax.Statement a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Statement>(parseState.GetInput(2));
				// Only the statement and the keyword's position go into the node; the keyword text
				// itself is not stored.
				return Vallavan.Syntax.CaseElse.NewCaseElse(
					(
						// statement
						a,
						global::ParserHelper.TokenPositions.Of(1, "T_ELSE", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.CaseElseAction Instance = new global::Vallavan.Syntax.Parser.CaseElseAction();
		}
		/// <summary>
		/// Returns AssignSet no matter what the parse state holds. No token position is recorded,
		/// so this operator value carries no location.
		/// </summary>
		[global::System.Serializable]
		internal sealed class AssignOperatorOneAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal AssignOperatorOneAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Vallavan.Syntax.AssignOperator.AssignSet;
			}
			internal static readonly global::Vallavan.Syntax.Parser.AssignOperatorOneAction Instance = new global::Vallavan.Syntax.Parser.AssignOperatorOneAction();
		}
		/// <summary>
		/// Returns AssignSetLeft without reading any input; the operator is identified purely by
		/// which action the parser calls.
		/// </summary>
		[global::System.Serializable]
		internal sealed class AssignOperatorTwoAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal AssignOperatorTwoAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Vallavan.Syntax.AssignOperator.AssignSetLeft;
			}
			internal static readonly global::Vallavan.Syntax.Parser.AssignOperatorTwoAction Instance = new global::Vallavan.Syntax.Parser.AssignOperatorTwoAction();
		}
		/// <summary>
		/// Returns AssignSetRight; like the other assignment-operator actions it ignores parseState
		/// entirely.
		/// </summary>
		[global::System.Serializable]
		internal sealed class AssignOperatorThreeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal AssignOperatorThreeAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Vallavan.Syntax.AssignOperator.AssignSetRight;
			}
			internal static readonly global::Vallavan.Syntax.Parser.AssignOperatorThreeAction Instance = new global::Vallavan.Syntax.Parser.AssignOperatorThreeAction();
		}
		/// <summary>
		/// Returns AssignClone. The choice between operators is made by the rule this action is
		/// bound to, not by anything in the token text.
		/// </summary>
		[global::System.Serializable]
		internal sealed class AssignOperatorFourAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal AssignOperatorFourAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Vallavan.Syntax.AssignOperator.AssignClone;
			}
			internal static readonly global::Vallavan.Syntax.Parser.AssignOperatorFourAction Instance = new global::Vallavan.Syntax.Parser.AssignOperatorFourAction();
		}
		/// <summary>
		/// Returns AssignCloneLeft, again with no position attached.
		/// </summary>
		[global::System.Serializable]
		internal sealed class AssignOperatorFiveAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal AssignOperatorFiveAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Vallavan.Syntax.AssignOperator.AssignCloneLeft;
			}
			internal static readonly global::Vallavan.Syntax.Parser.AssignOperatorFiveAction Instance = new global::Vallavan.Syntax.Parser.AssignOperatorFiveAction();
		}
		/// <summary>
		/// Returns the expression at position 1 unchanged, so a rule with a single expression
		/// symbol adds no extra node to the tree.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ExpressionPassthroughAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal ExpressionPassthroughAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// The unbox confirms the value is an Expression before handing it up; a Case,
				// Statement or raw token string here would throw.
				return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
			}
			internal static readonly global::Vallavan.Syntax.Parser.ExpressionPassthroughAction Instance = new global::Vallavan.Syntax.Parser.ExpressionPassthroughAction();
		}
		/// <summary>
		/// Same behavior as ExpressionPassthroughAction: the value at position 1 passes through
		/// untouched.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ExpressionPassthroughTwoAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal ExpressionPassthroughTwoAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// Passing the same object up keeps any position data already inside the
				// expression.
				return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
			}
			internal static readonly global::Vallavan.Syntax.Parser.ExpressionPassthroughTwoAction Instance = new global::Vallavan.Syntax.Parser.ExpressionPassthroughTwoAction();
		}
		/// <summary>
		/// Another single-symbol passthrough; the returned object is the very Expression found at
		/// position 1.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ExpressionPassthroughThreeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal ExpressionPassthroughThreeAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
			}
			internal static readonly global::Vallavan.Syntax.Parser.ExpressionPassthroughThreeAction Instance = new global::Vallavan.Syntax.Parser.ExpressionPassthroughThreeAction();
		}
		/// <summary>
		/// Hands the expression at position 1 up unchanged, with the same unbox check.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ExpressionPassthroughFourAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal ExpressionPassthroughFourAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
			}
			internal static readonly global::Vallavan.Syntax.Parser.ExpressionPassthroughFourAction Instance = new global::Vallavan.Syntax.Parser.ExpressionPassthroughFourAction();
		}
		/// <summary>
		/// Passthrough again: no wrapping node and no extra position are added.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ExpressionPassthroughFiveAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal ExpressionPassthroughFiveAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
			}
			internal static readonly global::Vallavan.Syntax.Parser.ExpressionPassthroughFiveAction Instance = new global::Vallavan.Syntax.Parser.ExpressionPassthroughFiveAction();
		}
		/// <summary>
		/// Keeps the parentheses in the tree as a BracketedExpression instead of dropping them the
		/// way a passthrough would. The inner expression sits at position 2, between the two
		/// bracket tokens.
		/// </summary>
		[global::System.Serializable]
		internal sealed class BracketedExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal BracketedExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// Position 2 is the enclosed expression; positions 1 and 3 are the bracket tokens
				// and are not unboxed.
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(2));
				// The four-argument TokenPositions.Of call takes both bracket tokens, T_LPAR at
				// index 1 and T_RPAR at index 3, so the node's position value is built from both
				// ends of the span.
				return global::Vallavan.Syntax.Expression.NewBracketedExpression(
					(
						a,
						global::ParserHelper.TokenPositions.Of(1, "T_LPAR", 3, "T_RPAR", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.BracketedExpressionAction Instance = new global::Vallavan.Syntax.Parser.BracketedExpressionAction();
		}
		/// <summary>
		/// Lifts an Identifier at position 1 into an Expression. No token position is passed here,
		/// unlike the literal actions.
		/// </summary>
		[global::System.Serializable]
		internal sealed class IdentifierExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal IdentifierExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// UnboxGeneric throws if position 1 holds anything other than an Identifier, such
				// as a raw token string.
				global::Vallavan.Syntax.Identifier a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Identifier>(parseState.GetInput(1));
				return Vallavan.Syntax.Expression.NewIdentifier(a);
			}
			internal static readonly global::Vallavan.Syntax.Parser.IdentifierExpressionAction Instance = new global::Vallavan.Syntax.Parser.IdentifierExpressionAction();
		}
		/// <summary>
		/// Passthrough for a single expression symbol at position 1.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ExpressionPassthroughSixAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal ExpressionPassthroughSixAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
			}
			internal static readonly global::Vallavan.Syntax.Parser.ExpressionPassthroughSixAction Instance = new global::Vallavan.Syntax.Parser.ExpressionPassthroughSixAction();
		}
		/// <summary>
		/// Same conversion as IdentifierExpressionAction: Identifier at position 1 becomes an
		/// identifier Expression with no added position.
		/// </summary>
		[global::System.Serializable]
		internal sealed class IdentifierExpressionTwoAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal IdentifierExpressionTwoAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Identifier a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Identifier>(parseState.GetInput(1));
				return Vallavan.Syntax.Expression.NewIdentifier(a);
			}
			internal static readonly global::Vallavan.Syntax.Parser.IdentifierExpressionTwoAction Instance = new global::Vallavan.Syntax.Parser.IdentifierExpressionTwoAction();
		}
		/// <summary>
		/// Returns the expression at position 1 as it is.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ExpressionPassthroughSevenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal ExpressionPassthroughSevenAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
			}
			internal static readonly global::Vallavan.Syntax.Parser.ExpressionPassthroughSevenAction Instance = new global::Vallavan.Syntax.Parser.ExpressionPassthroughSevenAction();
		}
		/// <summary>
		/// Wraps a big-integer literal. The lexer value at position 1 is kept as its string form;
		/// no numeric conversion happens in this action.
		/// </summary>
		[global::System.Serializable]
		internal sealed class BigIntExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal BigIntExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// The cast requires the lexer to deliver T_BIGINT as a string; any other boxed
				// type throws InvalidCastException.
				string s = (string)parseState.GetInput(1);
				// The node pairs the literal text with the position of token 1 named T_BIGINT.
				return global::Vallavan.Syntax.Expression.NewBigInt(
					(
						s,
						global::ParserHelper.TokenPositions.Of(1, "T_BIGINT", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.BigIntExpressionAction Instance = new global::Vallavan.Syntax.Parser.BigIntExpressionAction();
		}
		/// <summary>
		/// Wraps a date literal, storing the token's text as a string together with its position;
		/// the text is not parsed into a date here.
		/// </summary>
		[global::System.Serializable]
		internal sealed class DateExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal DateExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string s = (string)parseState.GetInput(1);
				return global::Vallavan.Syntax.Expression.NewDate(
					(
						s,
						global::ParserHelper.TokenPositions.Of(1, "T_DATE", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.DateExpressionAction Instance = new global::Vallavan.Syntax.Parser.DateExpressionAction();
		}
		/// <summary>
		/// Wraps a date-time literal as text plus position, in the same way as
		/// DateExpressionAction.
		/// </summary>
		[global::System.Serializable]
		internal sealed class DateTimeExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal DateTimeExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string s = (string)parseState.GetInput(1);
				return global::Vallavan.Syntax.Expression.NewDateTime(
					(
						s,
						global::ParserHelper.TokenPositions.Of(1, "T_DATETIME", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.DateTimeExpressionAction Instance = new global::Vallavan.Syntax.Parser.DateTimeExpressionAction();
		}
		/// <summary>
		/// Builds the false literal. Only the token position is stored, since the keyword text
		/// carries no further information.
		/// </summary>
		[global::System.Serializable]
		internal sealed class FalseExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal FalseExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string s = (string)parseState.GetInput(1);
				// The node takes just the position of T_FALSE at index 1; the string read above
				// does not reach it.
				return Vallavan.Syntax.Expression.NewFalse(global::ParserHelper.TokenPositions.Of(1, "T_FALSE", parseState));
			}
			internal static readonly global::Vallavan.Syntax.Parser.FalseExpressionAction Instance = new global::Vallavan.Syntax.Parser.FalseExpressionAction();
		}
		/// <summary>
		/// Wraps an integer literal. Unlike the other number literals, T_INT arrives already
		/// converted to a boxed int.
		/// </summary>
		[global::System.Serializable]
		internal sealed class IntegerExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal IntegerExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// Unboxing to int throws InvalidCastException for a value of another type and
				// NullReferenceException for null. For a token whose value is the boxed int 42,
				// this yields 42.
				int i = (int)parseState.GetInput(1);
				// Continuing the example, the result is an Integer node holding 42 and the
				// position of token 1 named T_INT.
				return global::Vallavan.Syntax.Expression.NewInteger(
					(
						i,
						global::ParserHelper.TokenPositions.Of(1, "T_INT", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.IntegerExpressionAction Instance = new global::Vallavan.Syntax.Parser.IntegerExpressionAction();
		}
		/// <summary>
		/// Wraps a real-number literal, keeping its text as a string rather than a parsed number.
		/// </summary>
		[global::System.Serializable]
		internal sealed class RealExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal RealExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string s = (string)parseState.GetInput(1);
				return global::Vallavan.Syntax.Expression.NewReal(
					(
						s,
						global::ParserHelper.TokenPositions.Of(1, "T_REAL", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.RealExpressionAction Instance = new global::Vallavan.Syntax.Parser.RealExpressionAction();
		}
		/// <summary>
		/// Wraps a string literal with the token's lexer value and position. Whatever quoting or
		/// escaping the lexer left in the value is kept as is.
		/// </summary>
		[global::System.Serializable]
		internal sealed class StringExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal StringExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string s = (string)parseState.GetInput(1);
				return global::Vallavan.Syntax.Expression.NewString(
					(
						s,
						global::ParserHelper.TokenPositions.Of(1, "T_STRING", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.StringExpressionAction Instance = new global::Vallavan.Syntax.Parser.StringExpressionAction();
		}
		/// <summary>
		/// Wraps a time literal as its text plus position, matching the date and date-time actions.
		/// </summary>
		[global::System.Serializable]
		internal sealed class TimeExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal TimeExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string s = (string)parseState.GetInput(1);
				return global::Vallavan.Syntax.Expression.NewTime(
					(
						s,
						global::ParserHelper.TokenPositions.Of(1, "T_TIME", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.TimeExpressionAction Instance = new global::Vallavan.Syntax.Parser.TimeExpressionAction();
		}
		/// <summary>
		/// Builds the true literal from the position of T_TRUE alone.
		/// </summary>
		[global::System.Serializable]
		internal sealed class TrueExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal TrueExpressionAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string s = (string)parseState.GetInput(1);
				return Vallavan.Syntax.Expression.NewTrue(global::ParserHelper.TokenPositions.Of(1, "T_TRUE", parseState));
			}
			internal static readonly global::Vallavan.Syntax.Parser.TrueExpressionAction Instance = new global::Vallavan.Syntax.Parser.TrueExpressionAction();
		}
		/// <summary>
		/// Applies UnaryOperator.Not to the operand at position 2. The node's position is that of
		/// the not keyword at position 1, not of the operand.
		/// </summary>
		[global::System.Serializable]
		internal sealed class NotOperatorAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal NotOperatorAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string s = (string)parseState.GetInput(1);
				// Position 2 must already be a finished Expression; by the time this action runs,
				// the operand's subtree has been built by earlier reductions.
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(2));
				// Tuple order is operator, operand, position, the same order used by the unary
				// plus and minus actions below.
				return Vallavan.Syntax.Expression.NewUnaryOp(
					(
						UnaryOperator.Not,
						a,
						global::ParserHelper.TokenPositions.Of(1, "T_NOT", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.NotOperatorAction Instance = new global::Vallavan.Syntax.Parser.NotOperatorAction();
		}
		/// <summary>
		/// Builds a unary positive node. Only the operand is unboxed; the plus token at position 1
		/// contributes just its position.
		/// </summary>
		[global::System.Serializable]
		internal sealed class UnaryPlusAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal UnaryPlusAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(2));
				return Vallavan.Syntax.Expression.NewUnaryOp(
					(
						UnaryOperator.Positive,
						a,
						global::ParserHelper.TokenPositions.Of(1, "T_PLUS", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.UnaryPlusAction Instance = new global::Vallavan.Syntax.Parser.UnaryPlusAction();
		}
		/// <summary>
		/// Builds a unary negative node. For -x, the result is NewUnaryOp(Negative, x, position of
		/// the minus token at index 1).
		/// </summary>
		[global::System.Serializable]
		internal sealed class UnaryMinusAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal UnaryMinusAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(2));
				return Vallavan.Syntax.Expression.NewUnaryOp(
					(
						UnaryOperator.Negative,
						a,
						global::ParserHelper.TokenPositions.Of(1, "T_MINUS", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.UnaryMinusAction Instance = new global::Vallavan.Syntax.Parser.UnaryMinusAction();
		}
		/// <summary>
		/// Builds an addition node from the left operand at position 1 and the right operand at 3,
		/// with the plus token at 2 supplying the position. Tuple order is left, operator, right,
		/// position.
		/// </summary>
		[global::System.Serializable]
		internal sealed class AddAction2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal AddAction2()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// Both operands are full Expression trees already reduced by the parser; a wrong
				// symbol layout makes either unbox throw.
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.Add,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_PLUS", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.AddAction2 Instance = new global::Vallavan.Syntax.Parser.AddAction2();
		}
		/// <summary>
		/// Builds a subtraction node. Grouping comes from the grammar, not from here: for a - b - c
		/// this action runs once per reduction, each time wrapping whatever trees positions 1 and 3
		/// hold.
		/// </summary>
		[global::System.Serializable]
		internal sealed class SubtractAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal SubtractAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.Subtract,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_MINUS", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.SubtractAction Instance = new global::Vallavan.Syntax.Parser.SubtractAction();
		}
		/// <summary>
		/// Builds a multiplication node; the operator token T_MULT at position 2 supplies the
		/// node's position.
		/// </summary>
		[global::System.Serializable]
		internal sealed class MultiplyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal MultiplyAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.Multiply,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_MULT", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.MultiplyAction Instance = new global::Vallavan.Syntax.Parser.MultiplyAction();
		}
		/// <summary>
		/// Builds a division node for the T_FSLASH token. It is kept distinct from
		/// IntegerDivideAction, which maps T_DIV to a different operator.
		/// </summary>
		[global::System.Serializable]
		internal sealed class DivideAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal DivideAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.Divide,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_FSLASH", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.DivideAction Instance = new global::Vallavan.Syntax.Parser.DivideAction();
		}
		/// <summary>
		/// Builds a node with BinaryOperator.Div for the T_DIV token, separate from the Divide
		/// operator produced for the slash.
		/// </summary>
		[global::System.Serializable]
		internal sealed class IntegerDivideAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal IntegerDivideAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				// The operator token's lexer value at position 2 is cast to string; a non-string
				// value there throws even though only its position is used.
				string s = (string)parseState.GetInput(2);
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.Div,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_DIV", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.IntegerDivideAction Instance = new global::Vallavan.Syntax.Parser.IntegerDivideAction();
		}
		/// <summary>
		/// Builds a modulo node from the operands at positions 1 and 3, with the position of the
		/// T_MOD token at 2.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ModuloAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal ModuloAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				string s = (string)parseState.GetInput(2);
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.Modulo,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_MOD", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.ModuloAction Instance = new global::Vallavan.Syntax.Parser.ModuloAction();
		}
		/// <summary>
		/// Builds a logical-and node from the operands at 1 and 3, with T_AND at position 2
		/// supplying the position.
		/// </summary>
		[global::System.Serializable]
		internal sealed class LogicalAndAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal LogicalAndAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				string s = (string)parseState.GetInput(2);
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.And,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_AND", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.LogicalAndAction Instance = new global::Vallavan.Syntax.Parser.LogicalAndAction();
		}
		/// <summary>
		/// Builds a logical-or node from the operands at 1 and 3, with T_OR at position 2 supplying
		/// the position.
		/// </summary>
		[global::System.Serializable]
		internal sealed class LogicalOrAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal LogicalOrAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				string s = (string)parseState.GetInput(2);
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.Or,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_OR", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.LogicalOrAction Instance = new global::Vallavan.Syntax.Parser.LogicalOrAction();
		}
		/// <summary>
		/// Builds an exclusive-or node, with the same three-position layout as the other binary
		/// actions and T_XOR as the operator token.
		/// </summary>
		[global::System.Serializable]
		internal sealed class LogicalXorAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal LogicalXorAction()
			{
			}
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				global::Vallavan.Syntax.Expression a = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(1));
				string s = (string)parseState.GetInput(2);
				global::Vallavan.Syntax.Expression b = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Expression>(parseState.GetInput(3));
				return Vallavan.Syntax.Expression.NewBinaryOp(
					(
						a,
						BinaryOperator.Xor,
						b,
						global::ParserHelper.TokenPositions.Of(2, "T_XOR", parseState)));
}
			internal static readonly global::Vallavan.Syntax.Parser.LogicalXorAction Instance = new global::Vallavan.Syntax.Parser.LogicalXorAction();
		}
		[global::System.Serializable]
		internal sealed partial class LessThanReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			/// <summary>
			/// The constructor is internal and empty, so instances can be created only within this
			/// assembly and carry no state.
			/// </summary>
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal LessThanReducer()
			{
			}
}
	}
}
