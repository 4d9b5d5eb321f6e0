/*
 * Builds lazily enumerated sequences of coloring tokens for several syntax forms. Each form pairs
 * a stateless factory with a hand-written state machine built on FSharp.Core's
 * GeneratedSequenceBase. A factory's Invoke takes the folded token sequences of a node's child
 * expressions and statement, plus an array of positions, and returns a new sequence object; no
 * child's Result is read until enumeration reaches it. Each GenerateNext call advances an integer
 * State and interleaves single keyword, operator or bracket tokens, placed at successive Positions
 * entries, with the children's tokens in source order. Close and CheckClose use the same State
 * numbers to find and dispose any child enumerator left open, and GetFreshEnumerator restarts from
 * state 0 with the same inputs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring {
  internal sealed partial class ForTokens : GeneratedSequenceBase<CodeColoring.CodeToken> {
    /// <summary>
    /// Stores the four folded children, the positions and the running enumerator state.
    /// GetFreshEnumerator passes null enumerators, state 0 and no current token, so enumeration
    /// begins at the first keyword.
    /// </summary>
    public ForTokens(Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> start, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> end, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> indexTokens, Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> bodyTokens, ImmutableArray<Vallavan.Syntax.Position> positions, IEnumerator<CodeColoring.CodeToken> @enum, IEnumerator<CodeColoring.CodeToken> enum0, IEnumerator<CodeColoring.CodeToken> enum1, int state, CodeColoring.CodeToken current) {
      this.Start = start;
      this.End = end;
      this.IndexTokens = indexTokens;
      this.BodyTokens = bodyTokens;
      this.Positions = positions;
      this.@enum = @enum;
      this.enum0 = enum0;
      this.enum1 = enum1;
      this.State = state;
      this.current = current;
    }
    /// <summary>
    /// Yields, in order: a keyword at Positions[0], every Start token, an assignment operator at
    /// Positions[1], every End token, a keyword at Positions[2], every IndexTokens token, a keyword
    /// at Positions[3], and then hands over to the body. For example, with 2 start, 1 end, 1 index
    /// and 3 body tokens, the caller sees 1+2+1+1+1+1+1 = 8 tokens from here and then 3 body
    /// tokens, 11 in all. Positions therefore needs at least four entries.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<CodeColoring.CodeToken> next) {
      // State 0 from a fresh enumerator, or any value outside 1..12, restarts at the first
      // keyword. State 12 is the finished state and is not caught here, so it falls through every
      // branch to return 0 and a finished sequence stays finished.
      if (this.State < 1 || this.State > 12) {
        this.State = 1;
        // Returning 1 means current now holds the next token; the next call resumes at state 1.
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[0]);
        return 1;
      }
      if (this.State == 1) {
        // Start.Result is read only now, at enumeration time. Its enumerator is kept in @enum so
        // that Close can dispose it if enumeration stops early.
        this.@enum = this.Start.Result.GetEnumerator();
        this.State = 3;
      }
      // State 3 is re-entered on every call while Start still has tokens, passing each one through
      // unchanged.
      if (this.State == 3) {
        if (this.@enum.MoveNext()) {
          this.current = this.@enum.Current;
          return 1;
        }
        this.State = 2;
      }
      if (this.State == 2) {
        // Marking the sequence finished before disposing means that, if Dispose throws, State
        // already shows nothing open, so Close will not try to dispose the same enumerator again.
        this.State = 12;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.@enum);
        this.@enum = null;
        this.State = 4;
        // The assignment-operator token sits between the Start tokens and the End tokens.
        this.current = CodeColoring.CodeToken.NewAssignOperator(this.Positions[1]);
        return 1;
      }
      if (this.State == 4) {
        // Same read-then-drain pattern for End, kept in enum0 and drained in state 6.
        this.enum0 = this.End.Result.GetEnumerator();
        this.State = 6;
      }
      if (this.State == 6) {
        if (this.enum0.MoveNext()) {
          this.current = this.enum0.Current;
          return 1;
        }
        this.State = 5;
      }
      if (this.State == 5) {
        // Finished is set before Dispose for the same reason as in state 2.
        this.State = 12;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.enum0);
        this.enum0 = null;
        this.State = 7;
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[2]);
        return 1;
      }
      if (this.State == 7) {
        // Same pattern again for the index expression, using enum1 and states 9 and 8.
        this.enum1 = this.IndexTokens.Result.GetEnumerator();
        this.State = 9;
      }
      if (this.State == 9) {
        if (this.enum1.MoveNext()) {
          this.current = this.enum1.Current;
          return 1;
        }
        this.State = 8;
      }
      if (this.State == 8) {
        this.State = 12;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.enum1);
        this.enum1 = null;
        this.State = 10;
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[3]);
        return 1;
      }
      if (this.State == 10) {
        // State 11 is set before handing over, so any later call on this object ends at 0 instead
        // of handing over to the body again.
        this.State = 11;
        // Returning 2 with next set passes the rest of the enumeration to the body's token
        // sequence, rather than copying its tokens one at a time.
        next = this.BodyTokens.Result;
        return 2;
      }
      if (this.State == 11) {
        this.State = 12;
      }
      // Clearing current after the end keeps LastGenerated from returning a stale token.
      this.current = null;
      return 0;
    }
    public override void Close() {
      // Holds an exception from Dispose until the loop exits, so that State is still left finished
      // first.
      Exception error = null;
      while (this.State != 12) {
        try {
          switch (this.State) {
            case 2:
            case 3:
              // State becomes 12 before Dispose, so the loop runs once even if Dispose throws.
              this.State = 12;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.@enum);
              break;
            case 5:
            case 6:
              this.State = 12;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.enum0);
              break;
            case 8:
            case 9:
              this.State = 12;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.enum1);
              break;
          }
          // Also reached from states with nothing open, so every path out of Close leaves the
          // sequence finished.
          this.State = 12;
          this.current = null;
        }
        catch (Exception e) {
          error = e;
        }
      }
      // A Dispose failure is rethrown only after the object is in its finished state.
      if (error != null) {
        throw error;
      }
    }
    /// <summary>
    /// True exactly in the states where Close has a child enumerator to dispose. It is false before
    /// the first call, after a handover to the body, and after finishing.
    /// </summary>
    public override bool CheckClose {
      get {
        switch (this.State) {
          case 2:
          case 3:
          case 5:
          case 6:
          case 8:
          case 9:
            return true;
          default:
            return false;
        }
      }
    }
    /// <summary>
    /// Returns the token stored by the last GenerateNext call that returned 1, or null after the
    /// end or after Close.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override CodeColoring.CodeToken LastGenerated => this.current;
    /// <summary>
    /// Each enumeration gets its own object that shares the same inputs. Enumerating twice
    /// therefore reads each child's Result again and repeats the whole token run.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator() {
      return new CodeColoring.ForTokens(this.Start, this.End, this.IndexTokens, this.BodyTokens, this.Positions, null, null, null, 0, null);
    }
  }
  /// <summary>
  /// Stateless five-argument function shared through Instance. Each call wraps the target, value
  /// and body token sequences and the positions in a new TwoPartAssignmentSequence, which lays out
  /// keyword, target, keyword, value, keyword, body.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class ThreePartAssignmentFactory : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ThreePartAssignmentFactory() {
    }
    public override IEnumerable<CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath nodePath, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> targetTokens, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> valueTokens, Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> bodyTokens, ImmutableArray<Vallavan.Syntax.Position> positions) {
      return new CodeColoring.TwoPartAssignmentSequence(targetTokens, valueTokens, bodyTokens, positions, null, null, 0, null);
    }
    /// <summary>
    /// A single shared instance is enough because the factory has no fields.
    /// </summary>
    internal static readonly CodeColoring.ThreePartAssignmentFactory Instance = new CodeColoring.ThreePartAssignmentFactory();
  }
  /// <summary>
  /// Token sequence for a node with two child expressions and a body statement. Its steps follow
  /// ForTokens with one fewer expression; state 9 means finished.
  /// </summary>
  [global::System.Serializable()]
  [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  internal sealed class TwoPartAssignmentSequence : GeneratedSequenceBase<CodeColoring.CodeToken> {
    /// <summary>
    /// Folded child whose Result supplies the tokens emitted after the first keyword.
    /// </summary>
    public Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> TargetTokens;
    /// <summary>
    /// Folded child whose Result supplies the tokens between the second and third keywords.
    /// </summary>
    public Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> ValueTokens;
    /// <summary>
    /// Its Result becomes the handover target once the last keyword has been yielded.
    /// </summary>
    public Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> BodyTokens;
    /// <summary>
    /// Needs at least three entries, because indexes 0, 1 and 2 place the three keyword tokens.
    /// </summary>
    public ImmutableArray<Vallavan.Syntax.Position> Positions;
    /// <summary>
    /// Enumerator over TargetTokens.Result, set only while State is 2 or 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public IEnumerator<CodeColoring.CodeToken> @enum;
    /// <summary>
    /// Enumerator over ValueTokens.Result, set only while State is 5 or 6.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public IEnumerator<CodeColoring.CodeToken> enum0;
    /// <summary>
    /// 0 before the first call and 9 once finished; GenerateNext defines the steps in between.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int State;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public CodeColoring.CodeToken current;
    public TwoPartAssignmentSequence(Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> targetTokens, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> valueTokens, Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> bodyTokens, ImmutableArray<Vallavan.Syntax.Position> positions, IEnumerator<CodeColoring.CodeToken> @enum, IEnumerator<CodeColoring.CodeToken> enum0, int state, CodeColoring.CodeToken current) {
      this.TargetTokens = targetTokens;
      this.ValueTokens = valueTokens;
      this.BodyTokens = bodyTokens;
      this.Positions = positions;
      this.@enum = @enum;
      this.enum0 = enum0;
      this.State = state;
      this.current = current;
    }
    /// <summary>
    /// With a target of 1 token, a value of 3 and a body of 2, the caller sees 1+1+1+3+1 = 7 tokens
    /// from here and 2 from the body, 9 in all.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<CodeColoring.CodeToken> next) {
      // Anything outside 1..9, including the fresh state 0, starts over; 9 falls through to return
      // 0.
      if (this.State < 1 || this.State > 9) {
        this.State = 1;
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[0]);
        return 1;
      }
      if (this.State == 1) {
        this.@enum = this.TargetTokens.Result.GetEnumerator();
        this.State = 3;
      }
      if (this.State == 3) {
        if (this.@enum.MoveNext()) {
          this.current = this.@enum.Current;
          return 1;
        }
        this.State = 2;
      }
      if (this.State == 2) {
        // Finished is set before Dispose, so a throwing Dispose does not leave Close with the same
        // enumerator to dispose.
        this.State = 9;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.@enum);
        this.@enum = null;
        this.State = 4;
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[1]);
        return 1;
      }
      if (this.State == 4) {
        this.enum0 = this.ValueTokens.Result.GetEnumerator();
        this.State = 6;
      }
      if (this.State == 6) {
        if (this.enum0.MoveNext()) {
          this.current = this.enum0.Current;
          return 1;
        }
        this.State = 5;
      }
      if (this.State == 5) {
        this.State = 9;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.enum0);
        this.enum0 = null;
        this.State = 7;
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[2]);
        return 1;
      }
      if (this.State == 7) {
        // State 8 is set first, so a later call returns 0 instead of handing over again.
        this.State = 8;
        next = this.BodyTokens.Result;
        return 2;
      }
      if (this.State == 8) {
        this.State = 9;
      }
      this.current = null;
      return 0;
    }
    /// <summary>
    /// Same shape as ForTokens.Close, with two child enumerators and 9 as the finished state.
    /// </summary>
    public override void Close() {
      Exception error = null;
      while (this.State != 9) {
        try {
          switch (this.State) {
            case 2:
            case 3:
              this.State = 9;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.@enum);
              break;
            case 5:
            case 6:
              this.State = 9;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.enum0);
              break;
          }
          this.State = 9;
          this.current = null;
        }
        catch (Exception e) {
          error = e;
        }
      }
      if (error != null) {
        throw error;
      }
    }
    /// <summary>
    /// True only in states 2–3 and 5–6, which are the states where an enumerator is open.
    /// </summary>
    public override bool CheckClose {
      get {
        switch (this.State) {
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
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override CodeColoring.CodeToken LastGenerated => this.current;
    /// <summary>
    /// Restarts from state 0 with the same four inputs.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator() {
      return new CodeColoring.TwoPartAssignmentSequence(this.TargetTokens, this.ValueTokens, this.BodyTokens, this.Positions, null, null, 0, null);
    }
  }
  /// <summary>
  /// Stateless factory that wraps an expression's tokens, a body's tokens and the positions in a
  /// new ExpressionStatementSequence2.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class ExpressionStatementFactory2 : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ExpressionStatementFactory2() {
    }
    public override IEnumerable<CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath nodePath, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> expressionTokens, Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> bodyTokens, ImmutableArray<Vallavan.Syntax.Position> positions) {
      return new CodeColoring.ExpressionStatementSequence2(expressionTokens, bodyTokens, positions, null, 0, null);
    }
    internal static readonly CodeColoring.ExpressionStatementFactory2 Instance = new CodeColoring.ExpressionStatementFactory2();
  }
  /// <summary>
  /// Yields a keyword, the expression's tokens and a second keyword, then hands over to the body;
  /// state 6 means finished.
  /// </summary>
  [global::System.Serializable()]
  [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  internal sealed class ExpressionStatementSequence2 : GeneratedSequenceBase<CodeColoring.CodeToken> {
    /// <summary>
    /// Tokens emitted between the two keywords.
    /// </summary>
    public Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> ExpressionTokens;
    public Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> BodyTokens;
    /// <summary>
    /// Needs at least two entries, for the keywords at indexes 0 and 1.
    /// </summary>
    public ImmutableArray<Vallavan.Syntax.Position> Positions;
    /// <summary>
    /// Enumerator over ExpressionTokens.Result, set only while State is 2 or 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public IEnumerator<CodeColoring.CodeToken> @enum;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int State;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public CodeColoring.CodeToken current;
    public ExpressionStatementSequence2(Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> expressionTokens, Folder.Folded<Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> bodyTokens, ImmutableArray<Vallavan.Syntax.Position> positions, IEnumerator<CodeColoring.CodeToken> @enum, int state, CodeColoring.CodeToken current) {
      this.ExpressionTokens = expressionTokens;
      this.BodyTokens = bodyTokens;
      this.Positions = positions;
      this.@enum = @enum;
      this.State = state;
      this.current = current;
    }
    /// <summary>
    /// For an expression of 2 tokens and a body of 4, this yields 1+2+1 = 4 tokens and then hands
    /// over to the 4 body tokens, 8 in all.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<CodeColoring.CodeToken> next) {
      // State 0, or any value outside 1..6, restarts at the first keyword; 6 falls through to
      // return 0.
      if (this.State < 1 || this.State > 6) {
        this.State = 1;
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[0]);
        return 1;
      }
      if (this.State == 1) {
        this.@enum = this.ExpressionTokens.Result.GetEnumerator();
        this.State = 3;
      }
      if (this.State == 3) {
        if (this.@enum.MoveNext()) {
          this.current = this.@enum.Current;
          return 1;
        }
        this.State = 2;
      }
      if (this.State == 2) {
        // Finished is set before Dispose, so a failure there cannot lead Close to dispose the
        // enumerator again.
        this.State = 6;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.@enum);
        this.@enum = null;
        this.State = 4;
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[1]);
        return 1;
      }
      if (this.State == 4) {
        // State 5 is set before the handover, so a later call ends at 0.
        this.State = 5;
        next = this.BodyTokens.Result;
        return 2;
      }
      if (this.State == 5) {
        this.State = 6;
      }
      this.current = null;
      return 0;
    }
    public override void Close() {
      Exception error = null;
      while (this.State != 6) {
        try {
          switch (this.State) {
            case 2:
            case 3:
              this.State = 6;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.@enum);
              break;
          }
          this.State = 6;
          this.current = null;
        }
        catch (Exception e) {
          error = e;
        }
      }
      if (error != null) {
        throw error;
      }
    }
    /// <summary>
    /// True only while the expression enumerator is open.
    /// </summary>
    public override bool CheckClose {
      get {
        switch (this.State) {
          case 2:
          case 3:
            return true;
          default:
            return false;
        }
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override CodeColoring.CodeToken LastGenerated => this.current;
    /// <summary>
    /// A fresh object at state 0 over the same expression, body and positions.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator() {
      return new CodeColoring.ExpressionStatementSequence2(this.ExpressionTokens, this.BodyTokens, this.Positions, null, 0, null);
    }
  }
  /// <summary>
  /// Stateless factory that produces a BracketedExpressionSequence2 over one expression's tokens
  /// and three positions.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class BracketedExpressionFactory : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BracketedExpressionFactory() {
    }
    public override IEnumerable<CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath nodePath, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> expressionTokens, ImmutableArray<Vallavan.Syntax.Position> positions) {
      return new CodeColoring.BracketedExpressionSequence2(expressionTokens, positions, null, 0, null);
    }
    internal static readonly CodeColoring.BracketedExpressionFactory Instance = new CodeColoring.BracketedExpressionFactory();
  }
  /// <summary>
  /// Yields a keyword, a bracket, the expression's tokens and a second bracket, and then stops
  /// without handing over to another sequence; state 6 means finished.
  /// </summary>
  [global::System.Serializable()]
  [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  internal sealed class BracketedExpressionSequence2 : GeneratedSequenceBase<CodeColoring.CodeToken> {
    public Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> ExpressionTokens;
    /// <summary>
    /// Needs at least three entries: the keyword at index 0 and the brackets at indexes 1 and 2.
    /// </summary>
    public ImmutableArray<Vallavan.Syntax.Position> Positions;
    /// <summary>
    /// Enumerator over ExpressionTokens.Result, set only while State is 3 or 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public IEnumerator<CodeColoring.CodeToken> @enum;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int State;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public CodeColoring.CodeToken current;
    public BracketedExpressionSequence2(Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> expressionTokens, ImmutableArray<Vallavan.Syntax.Position> positions, IEnumerator<CodeColoring.CodeToken> @enum, int state, CodeColoring.CodeToken current) {
      this.ExpressionTokens = expressionTokens;
      this.Positions = positions;
      this.@enum = @enum;
      this.State = state;
      this.current = current;
    }
    /// <summary>
    /// The first two tokens come from two single-token steps before any child token, so the
    /// open-enumerator states here are 3 and 4. For example, an expression of 3 tokens gives
    /// 1+1+3+1 = 6 tokens in all.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<CodeColoring.CodeToken> next) {
      // State 0, or any value outside 1..6, starts over; 6 falls through to return 0.
      if (this.State < 1 || this.State > 6) {
        this.State = 1;
        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[0]);
        return 1;
      }
      if (this.State == 1) {
        this.State = 2;
        this.current = CodeColoring.CodeToken.NewBracket(this.Positions[1]);
        return 1;
      }
      if (this.State == 2) {
        this.@enum = this.ExpressionTokens.Result.GetEnumerator();
        this.State = 4;
      }
      if (this.State == 4) {
        if (this.@enum.MoveNext()) {
          this.current = this.@enum.Current;
          return 1;
        }
        this.State = 3;
      }
      if (this.State == 3) {
        // Finished is set before Dispose, so a throwing Dispose still leaves nothing for Close to
        // dispose.
        this.State = 6;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.@enum);
        this.@enum = null;
        this.State = 5;
        this.current = CodeColoring.CodeToken.NewBracket(this.Positions[2]);
        return 1;
      }
      // Reached only after the second bracket has been returned, and only moves the sequence to
      // finished.
      if (this.State == 5) {
        this.State = 6;
      }
      this.current = null;
      return 0;
    }
    /// <summary>
    /// Only states 3 and 4 hold an open enumerator here; every path leaves State at 6.
    /// </summary>
    public override void Close() {
      Exception error = null;
      while (this.State != 6) {
        try {
          switch (this.State) {
            case 3:
            case 4:
              this.State = 6;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<CodeColoring.CodeToken>>(this.@enum);
              break;
          }
          this.State = 6;
          this.current = null;
        }
        catch (Exception e) {
          error = e;
        }
      }
      if (error != null) {
        throw error;
      }
    }
    /// <summary>
    /// True only in states 3 and 4, where Close has the expression enumerator to dispose.
    /// </summary>
    public override bool CheckClose {
      get {
        switch (this.State) {
          case 3:
          case 4:
            return true;
          default:
            return false;
        }
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override CodeColoring.CodeToken LastGenerated => this.current;
    /// <summary>
    /// A fresh object at state 0 over the same expression and positions.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator() {
      return new CodeColoring.BracketedExpressionSequence2(this.ExpressionTokens, this.Positions, null, 0, null);
    }
  }
  /// <summary>
  /// Stateless factory whose result is a one-element sequence holding a keyword at the first
  /// position, so p needs at least one entry.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class KeywordSingletonFactory : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal KeywordSingletonFactory() {
    }
    public override IEnumerable<CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath nodePath, ImmutableArray<Vallavan.Syntax.Position> p) {
      return SeqModule.Singleton<CodeColoring.CodeToken>(CodeColoring.CodeToken.NewKeyword(p[0]));
    }
    /// <summary>
    /// A single shared instance is enough because the factory has no fields.
    /// </summary>
    internal static readonly CodeColoring.KeywordSingletonFactory Instance = new CodeColoring.KeywordSingletonFactory();
  }
  [global::System.Serializable()]
  internal sealed partial class KeywordTokenFunc : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {
    /// <summary>
    /// Takes no arguments and sets no fields; it has the same two-argument function shape as
    /// KeywordSingletonFactory.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal KeywordTokenFunc() {
    }
  }
}
