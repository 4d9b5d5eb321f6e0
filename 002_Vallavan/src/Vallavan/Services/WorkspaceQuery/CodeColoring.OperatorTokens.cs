/*
 * Builds the lazy colouring token streams for four expression shapes: unary, binary, three-part
 * conditional and two-part bracketed expressions. Each factory's Invoke only stores the folded
 * child results and the operator positions in a new sequence object, so no child tokens are read
 * until someone enumerates it. Each sequence is a small state machine built on FSharp.Core's
 * GeneratedSequenceBase. Its GenerateNext method returns 1 when LastGenerated holds a new token, 2
 * when the `next` argument holds a child sequence that takes over the rest of the enumeration, and
 * 0 when it has finished. The integer state field records where to resume between calls.
 */
namespace Vallavan.Services.WorkspaceQuery
{

  public static partial class CodeColoring
  {
    internal sealed partial class UnaryOperatorFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.UnaryOperator, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
    {
      /// <summary>
      /// The path argument is not read. The token order depends only on the operator, the folded
      /// operand and the positions.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath path, global::Vallavan.Syntax.UnaryOperator op, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
      {
        // State 0 and null enumerator and current fields mark a sequence that has not started.
        // Nothing is enumerated here, so e.Result is first touched on the second GenerateNext
        // call.
        var result2 =
          new global::Vallavan.Services.WorkspaceQuery.CodeColoring.UnaryTokenSequence(op, e, p, null, 0, null);
        return result2;
      }

      /// <summary>
      /// The function keeps no per-call state, so one shared instance can serve every unary node.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.UnaryOperatorFunc Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.UnaryOperatorFunc();
    }

    /// <summary>
    /// Yields one operator token at p[0], then hands the operand's tokens over as the rest of the
    /// sequence. For `not x` the output is TextOperator(p[0]) followed by whatever x's folded
    /// result yields. For unary minus or plus the first token is SymbolOperator(p[0]) instead.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class UnaryTokenSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>
    {
      public global::Vallavan.Syntax.UnaryOperator op;
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e;
      public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p;
      /// <summary>
      /// Only the constructor assigns this field, and it is disposed only from states 3 and 4 in
      /// Close.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> @enum;
      /// <summary>
      /// Resume point for GenerateNext. 0 means not started, 1 or 2 means the operator token has
      /// been yielded, 5 means the operand was handed off, and 6 means finished.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int pc;
      /// <summary>
      /// The token reported through LastGenerated after GenerateNext returns 1. It is cleared to
      /// null on finishing so that no token is held afterwards.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current;

      /// <summary>
      /// Every field is a constructor argument so that GetFreshEnumerator can rebuild the start
      /// state (pc 0) from the same operator, operand and positions.
      /// </summary>
      public UnaryTokenSequence(global::Vallavan.Syntax.UnaryOperator op, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> @enum, int pc, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current)
      {
        this.op = op;
        this.e = e;
        this.p = p;
        this.@enum = @enum;
        this.pc = pc;
        this.current = current;
      }

      /// <summary>
      /// Trace for Minus: the first call takes the default branch, sets pc to 2 and returns 1 with
      /// SymbolOperator(p[0]). The second call hits case 2, sets pc to 5, puts e.Result in next and
      /// returns 2. Any further call reports the end with 0.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> next)
      {
        switch (this.pc)
        {
          // States 1 and 2 differ only in which operator kind was yielded. Both continue by
          // splicing the operand in as the tail of this sequence instead of enumerating it here.
          case 1:
          case 2:
            this.pc = 5;
            next = this.e.Result;
            return 2;
          // Reached only if GenerateNext is called again after the hand-off. It moves to the
          // finished state and reports the end.
          case 5:
            this.pc = 6;
            this.current = null;
            return 0;
          // Finished state. Repeated calls keep returning 0 and keep current null.
          case 6:
            this.current = null;
            return 0;
          // Start state. p[0] is read here, so p must contain at least one position or the indexer
          // throws.
          default:
            switch (this.op)
            {
              // Not gets the word-style operator token, because it is classed separately from the
              // symbol operators below.
              case global::Vallavan.Syntax.UnaryOperator.Not:
                this.pc = 1;
                this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewTextOperator(this.p[0]);
                return 1;
              case global::Vallavan.Syntax.UnaryOperator.Minus:
              case global::Vallavan.Syntax.UnaryOperator.Plus:
                this.pc = 2;
                this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewSymbolOperator(this.p[0]);
                return 1;
              // Any UnaryOperator value not listed above ends enumeration with a
              // MatchFailureException on the first MoveNext, not when Invoke is called.
              default:
                throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Services\\WorkspaceQuery\\CodeColoring.fs", 670, 38);
            }
        }
      }

      /// <summary>
      /// Loops until pc reaches the finished state 6. Setting pc before Dispose means that an
      /// exception from Dispose cannot cause a second Dispose on the next pass. The first error is
      /// kept and rethrown after the loop.
      /// </summary>
      public override void Close()
      {
        global::System.Exception error = null;
        while (this.pc != 6)
        {
          try
          {
            // States 3 and 4 are the only ones this Close treats as owning a live enumerator.
            if (this.pc == 3 || this.pc == 4)
            {
              this.pc = 6;
              global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.@enum);
            }

            this.pc = 6;
            this.current = null;
          }
          catch (global::System.Exception ex)
          {
            // Non-Exception objects thrown by other runtimes arrive wrapped in
            // RuntimeWrappedException. The inner object is cast back to Exception before being
            // stored.
            error = ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (global::System.Exception)wrapped.WrappedException : ex;
          }
        }

        if (error != null)
          throw error;
      }

      /// <summary>
      /// Tells the base class whether Close has an enumerator to release. It is true only in states
      /// 3 and 4.
      /// </summary>
      public override bool CheckClose
      {
        get
        {
          switch (this.pc)
          {
            case 3:
            case 4:
              return true;
            default:
              return false;
          }
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken LastGenerated
      {
        get { return this.current; }
      }

      /// <summary>
      /// Each GetEnumerator call gets an independent state machine starting from pc 0, so
      /// enumerating twice yields the operator token twice and reads e.Result again each time.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> GetFreshEnumerator()
      {
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.UnaryTokenSequence(this.op, this.e, this.p, null, 0, null);
      }
    }

    /// <summary>
    /// Stateless function that turns a binary node's two folded operands, operator and positions
    /// into a BinaryTokenSequence. It exposes one shared Instance.
    /// </summary>
    [System.Serializable]
    internal sealed class BinaryTokenFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Syntax.BinaryOperator, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BinaryTokenFactory()
      {
      }

      /// <summary>
      /// Building the sequence is cheap and lazy. Neither e1.Result nor e2.Result is read until the
      /// sequence is enumerated.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath path, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e1, global::Vallavan.Syntax.BinaryOperator op, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e2, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
      {
        var result2 =
          new global::Vallavan.Services.WorkspaceQuery.CodeColoring.BinaryTokenSequence(e1, op, e2, p, null, null, 0, null);
        return result2;
      }

      /// <summary>
      /// One shared instance is used for all binary nodes because Invoke keeps nothing between
      /// calls.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.BinaryTokenFactory Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.BinaryTokenFactory();
    }

    /// <summary>
    /// Yields all left-operand tokens, then one operator token at p[0], then hands e2's tokens over
    /// as the tail. For `a.b` with a and b each giving one token, the output is A,
    /// DotOperator(p[0]), B. For `x + y` the middle token is SymbolOperator(p[0]), and for a Modulo
    /// expression it is TextOperator(p[0]).
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class BinaryTokenSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>
    {
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e1;
      public global::Vallavan.Syntax.BinaryOperator op;
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e2;
      public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p;
      /// <summary>
      /// Enumerator over e1.Result. It is live while pc is 1 or 2 and is disposed and nulled once
      /// the left operand is exhausted.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> @enum;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> enum0;
      /// <summary>
      /// 0 means not started, 1 or 2 means inside the left operand, 3, 4 or 5 means the operator
      /// token was yielded (by dot, symbol or text kind), 8 means the right operand was handed off,
      /// and 9 means finished.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int pc;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current;

      public BinaryTokenSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e1, global::Vallavan.Syntax.BinaryOperator op, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e2, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> @enum, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> enum0, int pc, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current)
      {
        this.e1 = e1;
        this.op = op;
        this.e2 = e2;
        this.p = p;
        this.@enum = @enum;
        this.enum0 = enum0;
        this.pc = pc;
        this.current = current;
      }

      /// <summary>
      /// The left operand is enumerated token by token here because more output follows it. Only
      /// the right operand, which comes last, can be handed off through `next`.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> next)
      {
        switch (this.pc)
        {
          // State 1 exists only between setting up the enumerator and the first MoveNext. Resuming
          // there goes straight to the operator token.
          case 1:
            return this.EndLeft();
          // State 2 means a left token was just yielded, so enumeration of the left operand
          // continues.
          case 2:
            return this.MoveNextLeft();
          // After the operator token, whichever kind it was, the rest of the output is exactly
          // e2's tokens, so they are spliced in with return 2.
          case 3:
          case 4:
          case 5:
            this.pc = 8;
            next = this.e2.Result;
            return 2;
          // Reached only if called again after the hand-off. It finishes with 0.
          case 8:
            this.pc = 9;
            this.current = null;
            return 0;
          case 9:
            this.current = null;
            return 0;
          // Start state. The enumerator is taken from e1.Result here, so an empty left operand
          // goes straight through MoveNextLeft to EndLeft and the operator token comes first.
          default:
            this.@enum = this.e1.Result.GetEnumerator();
            this.pc = 1;
            return this.MoveNextLeft();
        }
      }

      /// <summary>
      /// Yields the next left-operand token and parks in state 2. When MoveNext returns false it
      /// falls through to EndLeft in the same call, so no empty step is reported.
      /// </summary>
      private int MoveNextLeft()
      {
        if (this.@enum.MoveNext())
        {
          global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken token = this.@enum.Current;
          this.pc = 2;
          this.current = token;
          return 1;
        }

        return this.EndLeft();
      }

      /// <summary>
      /// Runs once, when the left operand is exhausted. It releases the left enumerator and yields
      /// the operator token that sits between the two operands.
      /// </summary>
      private int EndLeft()
      {
        // pc is made terminal before Dispose, so that if Dispose throws, Close will not try to
        // dispose the same enumerator again.
        this.pc = 9;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.@enum);
        this.@enum = null;
        // The operator picks the token kind only. Every kind uses the single position p[0], so p
        // must be non-empty.
        switch (this.op)
        {
          // Arithmetic, comparison and range operators are written with symbols and get
          // SymbolOperator.
          case global::Vallavan.Syntax.BinaryOperator.Add:
          case global::Vallavan.Syntax.BinaryOperator.Subtract:
          case global::Vallavan.Syntax.BinaryOperator.Multiply:
          case global::Vallavan.Syntax.BinaryOperator.Divide:
          case global::Vallavan.Syntax.BinaryOperator.Equal:
          case global::Vallavan.Syntax.BinaryOperator.NotEqual:
          case global::Vallavan.Syntax.BinaryOperator.LessThan:
          case global::Vallavan.Syntax.BinaryOperator.LessThanOrEqual:
          case global::Vallavan.Syntax.BinaryOperator.GreaterThan:
          case global::Vallavan.Syntax.BinaryOperator.GreaterThanOrEqual:
          case global::Vallavan.Syntax.BinaryOperator.Range:
            this.pc = 4;
            this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewSymbolOperator(this.p[0]);
            return 1;
          // Word-written operators such as Modulo, And, In and Is get TextOperator.
          case global::Vallavan.Syntax.BinaryOperator.IntegerDivide:
          case global::Vallavan.Syntax.BinaryOperator.Modulo:
          case global::Vallavan.Syntax.BinaryOperator.And:
          case global::Vallavan.Syntax.BinaryOperator.Or:
          case global::Vallavan.Syntax.BinaryOperator.Xor:
          case global::Vallavan.Syntax.BinaryOperator.In:
          case global::Vallavan.Syntax.BinaryOperator.Is:
            this.pc = 5;
            this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewTextOperator(this.p[0]);
            return 1;
          // Both member access and option access produce DotOperator, so they are coloured alike.
          case global::Vallavan.Syntax.BinaryOperator.MemberAccess:
          case global::Vallavan.Syntax.BinaryOperator.OptionAccess:
            this.pc = 3;
            this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewDotOperator(this.p[0]);
            return 1;
          // Any BinaryOperator value not listed throws MatchFailureException during enumeration,
          // after the left operand's tokens have already been yielded.
          default:
            throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Services\\WorkspaceQuery\\CodeColoring.fs", 682, 38);
        }
      }

      /// <summary>
      /// Disposes whichever enumerator the current state holds, then sets the finished state 9.
      /// Because pc is set before Dispose, an error from Dispose stops the loop after one pass, and
      /// the error is rethrown after cleanup.
      /// </summary>
      public override void Close()
      {
        global::System.Exception error = null;
        while (this.pc != 9)
        {
          try
          {
            switch (this.pc)
            {
              case 1:
              case 2:
                this.pc = 9;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.@enum);
                break;
              case 6:
              case 7:
                this.pc = 9;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.enum0);
                break;
            }

            this.pc = 9;
            this.current = null;
          }
          catch (global::System.Exception ex)
          {
            error = ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (global::System.Exception)wrapped.WrappedException : ex;
          }
        }

        if (error != null)
          throw error;
      }

      /// <summary>
      /// True only in states whose Close branch disposes an enumerator, so the base class can skip
      /// Close otherwise.
      /// </summary>
      public override bool CheckClose
      {
        get
        {
          switch (this.pc)
          {
            case 1:
            case 2:
            case 6:
            case 7:
              return true;
            default:
              return false;
          }
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken LastGenerated
      {
        get { return this.current; }
      }

      /// <summary>
      /// A fresh machine in state 0 with no enumerators, so each enumeration re-reads e1.Result and
      /// e2.Result.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> GetFreshEnumerator()
      {
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.BinaryTokenSequence(this.e1, this.op, this.e2, this.p, null, null, 0, null);
      }
    }

    /// <summary>
    /// Stateless function that builds a ConditionalTokenSequence from the folded condition, the two
    /// branches and the positions.
    /// </summary>
    [System.Serializable]
    internal sealed class ConditionalTokenFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ConditionalTokenFactory()
      {
      }

      /// <summary>
      /// Only stores its arguments. p must hold at least two positions, because the sequence reads
      /// p[0] and p[1] while it is being enumerated.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath path, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> c, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> t, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> f, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
      {
        var result2 =
          new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionalTokenSequence(c, t, f, p, null, null, 0, null);
        return result2;
      }

      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionalTokenFactory Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionalTokenFactory();
    }

    /// <summary>
    /// Yields the condition's tokens, SymbolOperator(p[0]), the true branch's tokens and
    /// SymbolOperator(p[1]), then hands the false branch over as the tail. With one token each, the
    /// output is C, Op(p[0]), T, Op(p[1]), F.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ConditionalTokenSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>
    {
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> c;
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> t;
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> f;
      public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p;
      /// <summary>
      /// Enumerator over c.Result. It is live in states 1 and 2.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> @enum;
      /// <summary>
      /// Enumerator over t.Result. It is live in states 4 and 5.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> enum0;
      /// <summary>
      /// 0 means start, 1 or 2 means in the condition, 3 means the first operator was yielded, 4 or
      /// 5 means in the true branch, 6 means the second operator was yielded, 7 means the false
      /// branch was handed off, and 8 means finished.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int pc;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current;

      public ConditionalTokenSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> c, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> t, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> f, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> @enum, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> enum0, int pc, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current)
      {
        this.c = c;
        this.t = t;
        this.f = f;
        this.p = p;
        this.@enum = @enum;
        this.enum0 = enum0;
        this.pc = pc;
        this.current = current;
      }

      /// <summary>
      /// Each branch except the last is walked with its own enumerator so that an operator token
      /// can follow it. The false branch is spliced in through `next` because nothing comes after
      /// it.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> next)
      {
        switch (this.pc)
        {
          case 1:
            return this.EndCondition();
          case 2:
            return this.MoveNextCondition();
          // The true branch's enumerator is opened only after the first operator token has been
          // consumed, so t.Result is not read if enumeration stops earlier.
          case 3:
            this.enum0 = this.t.Result.GetEnumerator();
            this.pc = 4;
            return this.MoveNextTrueBranch();
          case 4:
            return this.EndTrueBranch();
          case 5:
            return this.MoveNextTrueBranch();
          // After the second operator token, the remaining output is exactly f's tokens.
          case 6:
            this.pc = 7;
            next = this.f.Result;
            return 2;
          case 7:
            this.pc = 8;
            this.current = null;
            return 0;
          case 8:
            this.current = null;
            return 0;
          // Start state. An empty condition still yields the first operator token on this same
          // call through EndCondition.
          default:
            this.@enum = this.c.Result.GetEnumerator();
            this.pc = 1;
            return this.MoveNextCondition();
        }
      }

      /// <summary>
      /// Yields the next condition token. When MoveNext returns false it moves on to EndCondition
      /// without returning an empty step.
      /// </summary>
      private int MoveNextCondition()
      {
        if (this.@enum.MoveNext())
        {
          global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken token = this.@enum.Current;
          this.pc = 2;
          this.current = token;
          return 1;
        }

        return this.EndCondition();
      }

      /// <summary>
      /// The terminal state is set before Dispose so that a throwing Dispose leaves the machine
      /// finished. It is then replaced by state 3 once the enumerator is released.
      /// </summary>
      private int EndCondition()
      {
        this.pc = 8;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.@enum);
        this.@enum = null;
        this.pc = 3;
        this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewSymbolOperator(this.p[0]);
        return 1;
      }

      /// <summary>
      /// Same pattern as MoveNextCondition, applied to the true branch's enumerator.
      /// </summary>
      private int MoveNextTrueBranch()
      {
        if (this.enum0.MoveNext())
        {
          global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken token = this.enum0.Current;
          this.pc = 5;
          this.current = token;
          return 1;
        }

        return this.EndTrueBranch();
      }

      /// <summary>
      /// Closes the true branch and yields the second operator token at p[1]. State 6 then makes
      /// the next call splice in the false branch.
      /// </summary>
      private int EndTrueBranch()
      {
        this.pc = 8;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.enum0);
        this.enum0 = null;
        this.pc = 6;
        this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewSymbolOperator(this.p[1]);
        return 1;
      }

      /// <summary>
      /// Disposes the condition or true-branch enumerator, depending on state, and then settles in
      /// state 8. Any exception is unwrapped if needed and rethrown once the loop ends.
      /// </summary>
      public override void Close()
      {
        global::System.Exception error = null;
        while (this.pc != 8)
        {
          try
          {
            switch (this.pc)
            {
              case 1:
              case 2:
                this.pc = 8;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.@enum);
                break;
              case 4:
              case 5:
                this.pc = 8;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.enum0);
                break;
            }

            this.pc = 8;
            this.current = null;
          }
          catch (global::System.Exception ex)
          {
            error = ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (global::System.Exception)wrapped.WrappedException : ex;
          }
        }

        if (error != null)
          throw error;
      }

      /// <summary>
      /// True exactly in the states where one of the two enumerators is open.
      /// </summary>
      public override bool CheckClose
      {
        get
        {
          switch (this.pc)
          {
            case 1:
            case 2:
            case 4:
            case 5:
              return true;
            default:
              return false;
          }
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken LastGenerated
      {
        get { return this.current; }
      }

      /// <summary>
      /// Restarts from state 0 with the same children and positions, so every enumeration re-reads
      /// c, t and f.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> GetFreshEnumerator()
      {
        return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConditionalTokenSequence(this.c, this.t, this.f, this.p, null, null, 0, null);
      }
    }

    /// <summary>
    /// Stateless function that wraps two folded expressions and their positions in a
    /// BracketedTokenSequence.
    /// </summary>
    [System.Serializable]
    internal sealed class BracketedTokenFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BracketedTokenFactory()
      {
      }

      /// <summary>
      /// Nothing is enumerated here. positions must contain at least two entries, because the
      /// sequence reads indexes 0 and 1.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath path, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e1, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e2, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
      {
        var result2 =
          new global::Vallavan.Services.WorkspaceQuery.CodeColoring.BracketedTokenSequence(e1, e2, p, null, null, 0, null);
        return result2;
      }

      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.BracketedTokenFactory Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.BracketedTokenFactory();
    }

    [System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class BracketedTokenSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>
    {
      /// <summary>
      /// Folded result whose tokens come before the first bracket.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> leftTokens;
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> rightTokens;
      /// <summary>
      /// Index 0 places the bracket after leftTokens and index 1 places the bracket after
      /// rightTokens.
      /// </summary>
      public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> positions;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> @enum;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> enum0;
      /// <summary>
      /// 0 means start, 1 or 2 means in leftTokens, 3 means the first bracket was yielded, 4 or 5
      /// means in rightTokens, 6 means the second bracket was yielded, and 7 means finished.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int stateCode;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current;

      public BracketedTokenSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> leftTokens, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> rightTokens, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> positions, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> @enum, global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> enum0, int stateCode, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken current)
      {
        this.leftTokens = leftTokens;
        this.rightTokens = rightTokens;
        this.positions = positions;
        this.@enum = @enum;
        this.enum0 = enum0;
        this.stateCode = stateCode;
        this.current = current;
      }

      /// <summary>
      /// Unlike the other sequences, this one never returns 2, because a closing bracket follows
      /// the last child. Both children are enumerated here. For leftTokens yielding L1, L2 and
      /// rightTokens yielding R1, the output is L1, L2, Bracket(positions[0]), R1,
      /// Bracket(positions[1]).
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> next)
      {
        switch (this.stateCode)
        {
          case 1:
            return this.EndLeft();
          case 2:
            return this.MoveNextLeft();
          // The right enumerator is opened only after the first bracket has been consumed.
          case 3:
            this.enum0 = this.rightTokens.Result.GetEnumerator();
            this.stateCode = 4;
            return this.MoveNextRight();
          case 4:
            return this.EndRight();
          case 5:
            return this.MoveNextRight();
          // The call after the closing bracket reports the end and clears current.
          case 6:
            this.stateCode = 7;
            this.current = null;
            return 0;
          case 7:
            this.current = null;
            return 0;
          // Start state. If leftTokens is empty, the first token produced is the opening bracket.
          default:
            this.@enum = this.leftTokens.Result.GetEnumerator();
            this.stateCode = 1;
            return this.MoveNextLeft();
        }
      }

      /// <summary>
      /// Advances the left enumerator. Exhaustion flows straight into EndLeft, so each call either
      /// yields a token or a bracket.
      /// </summary>
      private int MoveNextLeft()
      {
        if (this.@enum.MoveNext())
        {
          global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken token = this.@enum.Current;
          this.stateCode = 2;
          this.current = token;
          return 1;
        }

        return this.EndLeft();
      }

      /// <summary>
      /// stateCode is set to the finished value before Dispose, so an exception during Dispose
      /// leaves the machine finished. After a successful Dispose it moves to state 3.
      /// </summary>
      private int EndLeft()
      {
        this.stateCode = 7;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.@enum);
        this.@enum = null;
        this.stateCode = 3;
        this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewBracket(this.positions[0]);
        return 1;
      }

      /// <summary>
      /// Advances the right enumerator. When it is exhausted, the closing bracket is produced in
      /// the same call.
      /// </summary>
      private int MoveNextRight()
      {
        if (this.enum0.MoveNext())
        {
          global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken token = this.enum0.Current;
          this.stateCode = 5;
          this.current = token;
          return 1;
        }

        return this.EndRight();
      }

      /// <summary>
      /// Releases the right enumerator and yields the second bracket. State 6 then makes the
      /// following call return 0.
      /// </summary>
      private int EndRight()
      {
        this.stateCode = 7;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(this.enum0);
        this.enum0 = null;
        this.stateCode = 6;
        this.current = global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.NewBracket(this.positions[1]);
        return 1;
      }
    }
  }
}
