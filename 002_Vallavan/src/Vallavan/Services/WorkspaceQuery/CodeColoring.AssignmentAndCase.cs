/*
 * Builds lazy streams of coloring tokens for several statement shapes. Each factory is a stateless
 * function object: it takes a node path, the folded token results of a node's children, and an
 * array of keyword positions, and returns a sequence. Each sequence object is a resumable state
 * machine held in StateIndex. GenerateNext interleaves keyword tokens at Positions[0], [1] and [2]
 * with the children's tokens, one token per call. Close disposes whichever child enumerator is
 * still open, and GetFreshEnumerator restarts from state 0 so each enumeration walks the children
 * again. None of the shown Invoke methods reads the node path.
 */
namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
	internal sealed partial class AssignmentSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>
	{
		/// <summary>
		/// Reports whether the sequence is in a state that still needs Close. Here that is state 1
		/// or 2; every other state reports false.
		/// </summary>
		public override bool CheckClose
		{
			get
			{
				switch (StateIndex)
				{
				case 1:
				case 2:
					return true;
				default:
					return false;
				}
			}
		}

		/// <summary>
		/// Exposes the token most recently produced by GenerateNext, which is null once the
		/// sequence has finished.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public override global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken LastGenerated
		{
			get
			{
				return current;
			}
		}

		/// <summary>
		/// Each new enumeration gets its own object, rebuilt from the same two expressions and
		/// positions with state 0 and no current token. This keeps two enumerations of one sequence
		/// from sharing progress.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> GetFreshEnumerator()
		{
			return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.AssignmentSequence(FirstExpression, SecondExpression, Positions, null, 0, null);
		}
	}

	/// <summary>
	/// Function object that turns an expression, two statements and their keyword positions into an
	/// ExpressionAndBranchesSequence. It holds no fields, so one shared instance serves every call.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ThreeBranchSequenceFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ThreeBranchSequenceFactory()
		{
		}

		/// <summary>
		/// The node path is accepted but not used. All four remaining arguments go straight into a
		/// new sequence starting at state 0 with no open enumerators, so nothing is enumerated
		/// until the caller iterates.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath nodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> s1, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> s2, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
		{
			return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionAndBranchesSequence(e, s1, s2, p, null, null, 0, null);
		}

	/// <summary>
	/// Single shared instance; safe to reuse because the factory carries no state of its own.
	/// </summary>
	internal static readonly ThreeBranchSequenceFactory Instance = new ThreeBranchSequenceFactory();
	}

	/// <summary>
	/// Emits keyword Positions[0], the expression's tokens, keyword Positions[1], the
	/// then-statement's tokens, keyword Positions[2], and finally the else-statement's tokens. For
	/// example, if the expression gives a,b, the then-statement gives c and the else-statement
	/// gives d, the output is K0 a b K1 c K2 d.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ExpressionAndBranchesSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>
	{
		/// <summary>
		/// Folded child results; only their Result sequences are read, each once per enumeration.
		/// </summary>
		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Expression;

		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ThenStatement;

		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ElseStatement;

		/// <summary>
		/// Keyword positions; GenerateNext indexes 0, 1 and 2, so the array needs at least three
		/// entries or the indexer throws when that keyword is reached.
		/// </summary>
		public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;

		/// <summary>
		/// Non-null only while the expression's tokens are being walked (states 2 and 3); Close
		/// relies on this pairing to know what to dispose.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> ExpressionEnumerator;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> ThenEnumerator;

		/// <summary>
		/// 0 is the start, 1 follows the first keyword, 2 and 3 are inside the expression, 4
		/// follows the second keyword, 5 and 6 are inside the then-statement, 7 follows the third
		/// keyword, 8 follows the else hand-off, and 9 is finished.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public int StateIndex;

		/// <summary>
		/// Token reported through LastGenerated after a return of 1.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current;

		/// <summary>
		/// Takes every piece of state so that the factory and GetFreshEnumerator can both build a
		/// sequence at state 0 with null enumerators and no current token.
		/// </summary>
		public ExpressionAndBranchesSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> expression, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> thenStatement, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> elseStatement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> positions, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> expressionEnumerator, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> thenEnumerator, int stateIndex, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current)
		{
			this.Expression = expression;
			this.ThenStatement = thenStatement;
			this.ElseStatement = elseStatement;
			this.Positions = positions;
			this.ExpressionEnumerator = expressionEnumerator;
			this.ThenEnumerator = thenEnumerator;
			this.StateIndex = stateIndex;
			this.current = current;
		}

		/// <summary>
		/// Returns 1 when current holds a new token, 2 when next holds a sequence that continues
		/// the output, and 0 when done. The local state lets one call fall through several steps,
		/// such as opening an enumerator and reading from it, before returning.
		/// </summary>
		public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> next)
		{
			int state = StateIndex;
			// State 0 (or any value outside 1..9) starts the run by yielding the first keyword. No
			// child enumerator is open yet, so nothing needs disposing.
			if (state < 1 || state > 9)
			{
				StateIndex = 1;
				current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewKeyword(Positions[0]);
				return 1;
			}
			// StateIndex is set to 2 as soon as the enumerator exists, before the first MoveNext.
			// If MoveNext throws, Close still sees an open enumerator and disposes it.
			if (state == 1)
			{
				ExpressionEnumerator = Expression.Result.GetEnumerator();
				StateIndex = 2;
				state = 3;
			}
			if (state == 3)
			{
				// While the expression yields, each token is passed through and the machine parks
				// in state 3 to resume here on the next call.
				if (ExpressionEnumerator.MoveNext())
				{
					current = ExpressionEnumerator.Current;
					StateIndex = 3;
					return 1;
				}
				// An exhausted expression falls through to the cleanup step in the same call.
				state = 2;
			}
			if (state == 2)
			{
				// The terminal state is written before Dispose. If Dispose throws, a later Close
				// finds nothing left to dispose instead of disposing the same enumerator again.
				StateIndex = 9;
				global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(ExpressionEnumerator);
				ExpressionEnumerator = null;
				StateIndex = 4;
				// After the expression's tokens, yields the second keyword; state 4 then opens the
				// then-statement on the next call.
				current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewKeyword(Positions[1]);
				return 1;
			}
			if (state == 4)
			{
				// Mirrors the expression walk: state 5 marks the enumerator as open before
				// reading, and state 6 parks between tokens.
				ThenEnumerator = ThenStatement.Result.GetEnumerator();
				StateIndex = 5;
				state = 6;
			}
			if (state == 6)
			{
				if (ThenEnumerator.MoveNext())
				{
					current = ThenEnumerator.Current;
					StateIndex = 6;
					return 1;
				}
				state = 5;
			}
			if (state == 5)
			{
				// Same ordering as the expression cleanup: mark finished, dispose, clear the
				// field, then yield the third keyword and move to state 7.
				StateIndex = 9;
				global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(ThenEnumerator);
				ThenEnumerator = null;
				StateIndex = 7;
				current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewKeyword(Positions[2]);
				return 1;
			}
			if (state == 7)
			{
				StateIndex = 8;
				// The else tokens are not walked here. They are handed back as the rest of the
				// sequence with return code 2, so no enumerator field or Close case is needed for
				// them.
				next = ElseStatement.Result;
				return 2;
			}
			if (state == 8)
			{
				// Reached when control comes back after the hand-off; marks the machine finished.
				StateIndex = 9;
			}
			// Finished or terminal: clears current and returns 0. A call in state 9 matches no
			// branch and ends here again.
			current = null;
			return 0;
		}

		/// <summary>
		/// Disposes whichever child enumerator is open and forces the terminal state. Any exception
		/// is held back and rethrown after the loop.
		/// </summary>
		public override void Close()
		{
			global::System.Exception error = null;
			// Each pass writes the terminal state before disposing, so the loop runs once even
			// when Dispose throws.
			while (StateIndex != 9)
			{
				try
				{
					switch (StateIndex)
					{
					case 2:
					case 3:
						// States 2 and 3 are exactly those with ExpressionEnumerator open; states
						// 5 and 6 likewise cover ThenEnumerator.
						StateIndex = 9;
						global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(ExpressionEnumerator);
						break;
					case 5:
					case 6:
						StateIndex = 9;
						global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(ThenEnumerator);
						break;
					}
					StateIndex = 9;
					current = null;
				}
				catch (global::System.Exception ex)
				{
					// A RuntimeWrappedException carries a thrown object that is not an Exception.
					// It is unwrapped so the caller sees the inner object, which is then cast to
					// Exception.
					error = (global::System.Exception)(ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? wrapped.WrappedException : ex);
				}
			}
			if (error != null)
			{
				// Rethrows the recorded failure only after the state is settled, so the object is
				// left finished either way.
				throw error;
			}
		}

		/// <summary>
		/// True only in states where a child enumerator is open, which tells the base class that
		/// Close has work to do.
		/// </summary>
		public override bool CheckClose
		{
			get
			{
				switch (StateIndex)
				{
				case 2:
				case 3:
				case 5:
				case 6:
					return true;
				default:
					return false;
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public override global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken LastGenerated
		{
			get
			{
				return current;
			}
		}

		/// <summary>
		/// Restarts from the same children and positions at state 0, so a second enumeration
		/// re-reads Expression.Result and ThenStatement.Result from their beginning.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> GetFreshEnumerator()
		{
			return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionAndBranchesSequence(Expression, ThenStatement, ElseStatement, Positions, null, null, 0, null);
		}
	}

	/// <summary>
	/// Function object producing an ExpressionStatementSequence from an expression, one statement
	/// and keyword positions; stateless and shared through Instance.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ExpressionStatementFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ExpressionStatementFactory()
		{
		}

		/// <summary>
		/// Ignores the node path and defers all work to the returned sequence, which starts at
		/// state 0.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath nodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> s, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
		{
			return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionStatementSequence(e, s, p, null, 0, null);
		}

	internal static readonly ExpressionStatementFactory Instance = new ExpressionStatementFactory();
	}

	/// <summary>
	/// Emits keyword Positions[0], the expression's tokens, keyword Positions[1], then the
	/// statement's tokens. If the expression gives a,b and the statement gives c, the output is K0
	/// a b K1 c. Positions needs at least two entries.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ExpressionStatementSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>
	{
		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Expression;

		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Statement;

		public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> ExpressionEnumerator;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public int StateIndex;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current;

		public ExpressionStatementSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> expression, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> positions, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> expressionEnumerator, int stateIndex, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current)
		{
			this.Expression = expression;
			this.Statement = statement;
			this.Positions = positions;
			this.ExpressionEnumerator = expressionEnumerator;
			this.StateIndex = stateIndex;
			this.current = current;
		}

		/// <summary>
		/// Same protocol as the three-branch sequence, with 6 as the terminal state. States 2 and 3
		/// cover the open expression enumerator, 4 follows the second keyword, and 5 follows the
		/// statement hand-off.
		/// </summary>
		public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> next)
		{
			int state = StateIndex;
			// States outside 1..6, including the initial 0, begin by yielding the first keyword.
			if (state < 1 || state > 6)
			{
				StateIndex = 1;
				current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewKeyword(Positions[0]);
				return 1;
			}
			if (state == 1)
			{
				ExpressionEnumerator = Expression.Result.GetEnumerator();
				StateIndex = 2;
				state = 3;
			}
			if (state == 3)
			{
				if (ExpressionEnumerator.MoveNext())
				{
					current = ExpressionEnumerator.Current;
					StateIndex = 3;
					return 1;
				}
				state = 2;
			}
			if (state == 2)
			{
				// Terminal state is set before Dispose so a throwing Dispose cannot cause a second
				// dispose in Close; then the second keyword is yielded.
				StateIndex = 6;
				global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(ExpressionEnumerator);
				ExpressionEnumerator = null;
				StateIndex = 4;
				current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewKeyword(Positions[1]);
				return 1;
			}
			if (state == 4)
			{
				StateIndex = 5;
				// The statement's tokens are returned with code 2 as the remainder of the output
				// instead of being walked through a field.
				next = Statement.Result;
				return 2;
			}
			if (state == 5)
			{
				StateIndex = 6;
			}
			current = null;
			return 0;
		}

		public override void Close()
		{
			global::System.Exception error = null;
			// Only the expression enumerator can be open here, so only states 2 and 3 dispose
			// anything. Any other state just becomes 6.
			while (StateIndex != 6)
			{
				try
				{
					switch (StateIndex)
					{
					case 2:
					case 3:
						StateIndex = 6;
						global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(ExpressionEnumerator);
						break;
					}
					StateIndex = 6;
					current = null;
				}
				catch (global::System.Exception ex)
				{
					error = (global::System.Exception)(ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? wrapped.WrappedException : ex);
				}
			}
			if (error != null)
			{
				throw error;
			}
		}

		/// <summary>
		/// True only while the expression enumerator is open.
		/// </summary>
		public override bool CheckClose
		{
			get
			{
				switch (StateIndex)
				{
				case 2:
				case 3:
					return true;
				default:
					return false;
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public override global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken LastGenerated
		{
			get
			{
				return current;
			}
		}

		/// <summary>
		/// Rebuilds from the same expression, statement and positions at state 0, giving each
		/// enumeration independent progress.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> GetFreshEnumerator()
		{
			return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionStatementSequence(Expression, Statement, Positions, null, 0, null);
		}
	}

	/// <summary>
	/// Function object producing a CaseSequence from an expression, the folded cases, the folded
	/// else-part and keyword positions; stateless and shared through Instance.
	/// </summary>
	[global::System.Serializable]
	internal sealed class CaseFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Case, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CaseElse, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal CaseFactory()
		{
		}

		/// <summary>
		/// The node path is unused. The cases and else-part are passed along as separate folded
		/// results.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath nodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Case, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> c, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CaseElse, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ce, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
		{
			return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CaseSequence(e, c, ce, p, null, null, null, 0, null);
		}

	internal static readonly CaseFactory Instance = new CaseFactory();
	}

	/// <summary>
	/// Emits keyword Positions[0], the expression's tokens, keyword Positions[1], the cases'
	/// tokens, the else-part's tokens with no keyword between them, and finally keyword
	/// Positions[2]. With expression a, cases b,c and else d, the output is K0 a K1 b c d K2.
	/// Unlike the other sequences, this one walks all three children itself and ends on a keyword.
	/// </summary>
	[global::System.Serializable]
	internal sealed class CaseSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>
	{
		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Expression;

		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Case, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Case;

		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CaseElse, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> CaseElse;

		public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> ExpressionEnumerator;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> CaseEnumerator;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> CaseElseEnumerator;

		/// <summary>
		/// 2 and 3 mean the expression enumerator is open, 5 and 6 the case enumerator, 7 and 8 the
		/// else enumerator. 4 follows the second keyword, 9 follows the last keyword, and 10 is
		/// finished.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public int StateIndex;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current;

		public CaseSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> expression, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Case, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> caseTokens, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CaseElse, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> caseElse, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> positions, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> expressionEnumerator, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> caseEnumerator, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> caseElseEnumerator, int stateIndex, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current)
		{
			this.Expression = expression;
			this.Case = caseTokens;
			this.CaseElse = caseElse;
			this.Positions = positions;
			this.ExpressionEnumerator = expressionEnumerator;
			this.CaseEnumerator = caseEnumerator;
			this.CaseElseEnumerator = caseElseEnumerator;
			this.StateIndex = stateIndex;
			this.current = current;
		}

		/// <summary>
		/// Same return protocol as the other sequences, but it never returns 2; every token passes
		/// through current.
		/// </summary>
		public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> next)
		{
			int state = StateIndex;
			// States outside 1..10, including the initial 0, start by yielding the first keyword.
			if (state < 1 || state > 10)
			{
				StateIndex = 1;
				current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewKeyword(Positions[0]);
				return 1;
			}
			if (state == 1)
			{
				ExpressionEnumerator = Expression.Result.GetEnumerator();
				StateIndex = 2;
				state = 3;
			}
			if (state == 3)
			{
				if (ExpressionEnumerator.MoveNext())
				{
					current = ExpressionEnumerator.Current;
					StateIndex = 3;
					return 1;
				}
				state = 2;
			}
			if (state == 2)
			{
				StateIndex = 10;
				global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(ExpressionEnumerator);
				ExpressionEnumerator = null;
				StateIndex = 4;
				current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewKeyword(Positions[1]);
				return 1;
			}
			if (state == 4)
			{
				CaseEnumerator = Case.Result.GetEnumerator();
				StateIndex = 5;
				state = 6;
			}
			if (state == 6)
			{
				if (CaseEnumerator.MoveNext())
				{
					current = CaseEnumerator.Current;
					StateIndex = 6;
					return 1;
				}
				state = 5;
			}
			if (state == 5)
			{
				// After the cases are exhausted, the case enumerator is disposed and the else
				// enumerator is opened in the same call, with no token in between. This is why the
				// case tokens run straight into the else tokens.
				StateIndex = 10;
				global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(CaseEnumerator);
				CaseEnumerator = null;
				// StateIndex becomes 7 right after this enumerator is created, so Close can
				// dispose it even if the first MoveNext throws.
				CaseElseEnumerator = CaseElse.Result.GetEnumerator();
				StateIndex = 7;
				state = 8;
			}
			if (state == 8)
			{
				if (CaseElseEnumerator.MoveNext())
				{
					current = CaseElseEnumerator.Current;
					StateIndex = 8;
					return 1;
				}
				state = 7;
			}
			if (state == 7)
			{
				// The else-part is finished: terminal state first, then dispose, then the closing
				// keyword at Positions[2], parking in state 9.
				StateIndex = 10;
				global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(CaseElseEnumerator);
				CaseElseEnumerator = null;
				StateIndex = 9;
				current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewKeyword(Positions[2]);
				return 1;
			}
			// The call after the closing keyword marks the machine finished and falls through to
			// return 0.
			if (state == 9)
			{
				StateIndex = 10;
			}
			current = null;
			return 0;
		}

		/// <summary>
		/// Three enumerators may be open at different points, so each pair of states maps to its
		/// own Dispose. As elsewhere, the terminal state is written first so a throwing Dispose
		/// ends the loop.
		/// </summary>
		public override void Close()
		{
			global::System.Exception error = null;
			while (StateIndex != 10)
			{
				try
				{
					switch (StateIndex)
					{
					case 2:
					case 3:
						StateIndex = 10;
						global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(ExpressionEnumerator);
						break;
					case 5:
					case 6:
						StateIndex = 10;
						global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(CaseEnumerator);
						break;
					case 7:
					case 8:
						StateIndex = 10;
						global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(CaseElseEnumerator);
						break;
					}
					StateIndex = 10;
					current = null;
				}
				catch (global::System.Exception ex)
				{
					error = (global::System.Exception)(ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? wrapped.WrappedException : ex);
				}
			}
			if (error != null)
			{
				throw error;
			}
		}

		/// <summary>
		/// True whenever any of the three child enumerators is open.
		/// </summary>
		public override bool CheckClose
		{
			get
			{
				switch (StateIndex)
				{
				case 2:
				case 3:
				case 5:
				case 6:
				case 7:
				case 8:
					return true;
				default:
					return false;
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public override global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken LastGenerated
		{
			get
			{
				return current;
			}
		}

		/// <summary>
		/// Rebuilds at state 0 with all three enumerators null, so a new enumeration re-reads every
		/// child from the start.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> GetFreshEnumerator()
		{
			return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CaseSequence(Expression, Case, CaseElse, Positions, null, null, null, 0, null);
		}
	}

	/// <summary>
	/// Function object that joins two folded case results into one token stream.
	/// </summary>
	[global::System.Serializable]
	internal sealed class CaseAppendFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Case, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Case, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal CaseAppendFactory()
		{
		}

		/// <summary>
		/// The node path and positions are ignored, so no keyword tokens are added: the output is
		/// the first case's tokens followed by the second's. Seq.append is lazy, so neither
		/// sequence is read until the result is enumerated.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath nodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Case, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> c1, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Case, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> c2, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> positions)
		{
			return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(c1.Result, c2.Result);
		}

	internal static readonly CaseAppendFactory Instance = new CaseAppendFactory();
	}

	/// <summary>
	/// Function object that passes an expression, a statement and keyword positions to
	/// ExpressionColonStatementTokens; stateless and shared through Instance.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ExpressionAndStatementFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ExpressionAndStatementFactory()
		{
		}

		/// <summary>
		/// The node path is unused; the three remaining arguments are forwarded with null
		/// enumerator and current slots and state 0.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath nodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> s, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
		{
			return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionColonStatementTokens(e, s, p, null, 0, null);
		}

	internal static readonly ExpressionAndStatementFactory Instance = new ExpressionAndStatementFactory();
	}
}
