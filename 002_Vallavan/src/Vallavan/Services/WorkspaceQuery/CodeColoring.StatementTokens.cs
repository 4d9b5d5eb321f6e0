/*
 * Supplies the small function objects that a fold over syntax nodes uses to produce the sequence
 * of code tokens for coloring. Each one subclasses an F# function type, so it can be passed
 * wherever F# expects a curried function. Its Invoke either returns a token sequence captured at
 * construction, or joins the already folded results of child nodes with Seq.append. Child results
 * arrive as Folded values whose Result holds that child's tokens, and the order of the appends
 * fixes the order of tokens in the output. The node path, positions, identifiers and names that
 * some signatures accept never change a result here. Combiners with no fields share one static
 * instance, while constant ones carry their sequence as a field.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
namespace Vallavan.Services.WorkspaceQuery {
  public static partial class CodeColoring {
    /// <summary>
    /// One-argument function from a node path to a token sequence that returns the sequence it was
    /// built with, whatever node it is applied to.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantTokenFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Sequence handed back by every Invoke; it is kept by reference, so if it is a mutable
      /// collection, later changes to that collection appear in later results.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

      /// <summary>
      /// Stores the argument as it is, with no check or copy; a null passed here is returned
      /// unchanged by Invoke.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantTokenFunc(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
          => this.initial = initial;

      /// <summary>
      /// The path is not read, so every call on one instance returns the very same object.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
        => initial;
    }
    /// <summary>
    /// Four-argument combiner for a node folded from one expression and one statement; deriving
    /// from the optimized closure type lets the folder pass all four arguments in one Invoke call
    /// instead of a chain of one-argument calls.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExprStmtConcat : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// The type holds no fields, so the single static instance below serves every call.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExprStmtConcat() {}

      /// <summary>
      /// Puts the expression's tokens before the statement's; for example, eacc.Result = [a, b] and
      /// sacc.Result = [c] enumerate as a, b, c.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        // Seq.append copies nothing; the result walks the first input and then the second each
        // time it is enumerated, so both inputs must stay usable for as long as the combined
        // sequence is consumed.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(eacc.Result, sacc.Result);
      }

      /// <summary>
      /// Shared instance; with no fields, reusing it across folds carries no data from one call to
      /// the next.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprStmtConcat ExprStmtConcatInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprStmtConcat();
    }
    /// <summary>
    /// Another one-argument function from a node path to a fixed token sequence, with the same
    /// behaviour as ConstantTokenFunc; each instance keeps its own captured sequence.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantTokenClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Sequence returned by each call; held by reference, not copied.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

      /// <summary>
      /// Keeps whatever sequence is supplied, null included.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantTokenClosure(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
          => this.initial = initial;

      /// <summary>
      /// Ignores the path and returns the captured sequence, so applying one instance to different
      /// nodes gives identical output.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
        => initial;
    }
    /// <summary>
    /// Three-argument function for a node whose only folded child is a statement; the node adds no
    /// tokens of its own.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StmtResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StmtResultSelector() {}

      /// <summary>
      /// Returns the statement's Result itself rather than a wrapped copy, so the caller receives
      /// the child's sequence object unchanged; the path and positions play no part.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => sacc.Result;

      /// <summary>
      /// Single shared instance, possible because the type has no state.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.StmtResultSelector StmtResultSelectorInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.StmtResultSelector();
    }
    /// <summary>
    /// Combiner for an expression and a statement accumulator that emits expression tokens first;
    /// it matches ExprStmtConcat in behaviour but is a separate type, so editing one leaves the
    /// other's callers untouched.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExprStmtJoin : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExprStmtJoin() {}

      /// <summary>
      /// Example: eacc.Result = [x] and sacc.Result = [y, z] enumerate as x, y, z; if either side
      /// is empty, the output is simply the other side.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        // Both Result values are read when Invoke runs; only the enumeration of their contents is
        // deferred.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(eacc.Result, sacc.Result);
      }

      /// <summary>
      /// Shared instance used wherever this combiner is needed.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprStmtJoin ExprStmtJoinInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprStmtJoin();
    }
    /// <summary>
    /// Combiner for a statement and an expression given in that order; unlike the expression-first
    /// combiners it emits the statement's tokens before the expression's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StmtExprConcat : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StmtExprConcat() {}

      /// <summary>
      /// The parameter order, statement then expression, matches the output order; for example,
      /// sacc.Result = [s1] and eacc.Result = [e1, e2] yield s1, e1, e2.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        // Swapping these two arguments would move the expression's tokens ahead of the statement's
        // in every node folded with this combiner.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(sacc.Result, eacc.Result);
      }

      /// <summary>
      /// Single shared instance; the type has no fields.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.StmtExprConcat StmtExprConcatInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.StmtExprConcat();
    }
    /// <summary>
    /// First stage of a two-stage function: it takes the node path, three expression accumulators
    /// and a ForDirection, and returns a function that still awaits the statement accumulator and
    /// the positions. Its declared result is the curried FSharpFunc chain, which ForLoopTokens
    /// satisfies because a two-argument optimized closure is itself such a chain.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ForLoopTokensFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Syntax.ForDirection, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ForLoopTokensFactory() {}

      /// <summary>
      /// Builds no tokens; it only captures all five arguments together with this factory in a new
      /// ForLoopTokens, so each call allocates one object and the appending waits until that object
      /// is applied.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e2acc, global::Vallavan.Syntax.ForDirection d, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e3acc)
        => new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ForLoopTokens(this, ctx, e1acc, e2acc, d, e3acc);

      /// <summary>
      /// Shared factory instance; the captured values live in each ForLoopTokens it creates, not in
      /// the factory.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ForLoopTokensFactory ForLoopTokensFactoryInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ForLoopTokensFactory();
    }
    /// <summary>
    /// Second stage created by ForLoopTokensFactory; it holds the header arguments and, once given
    /// the statement accumulator and positions, returns the combined token sequence. Callers that
    /// apply one argument at a time still reach Invoke through the base class of the optimized
    /// closure.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ForLoopTokens : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.ForLoopTokensFactory Factory;

      public global::Vallavan.Semantics.NodePath ctx;

      /// <summary>
      /// Accumulator passed to the factory as e1acc; its tokens come first in the output.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> FirstExprAcc;

      /// <summary>
      /// Accumulator passed as e2acc; its tokens follow the first expression's.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> SecondExprAcc;

      public global::Vallavan.Syntax.ForDirection Direction;

      /// <summary>
      /// Accumulator passed as e3acc; its tokens come after the second expression's and before the
      /// statement's.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ThirdExprAcc;

      /// <summary>
      /// Assigns each argument to its field unchanged; nothing is validated or copied.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ForLoopTokens(global::Vallavan.Services.WorkspaceQuery.CodeColoring.ForLoopTokensFactory factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e2acc, global::Vallavan.Syntax.ForDirection d, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e3acc) {
        Factory = factory;
        this.ctx = ctx;
        FirstExprAcc = e1acc;
        SecondExprAcc = e2acc;
        Direction = d;
        ThirdExprAcc = e3acc;
      }

      /// <summary>
      /// Emits the three expression accumulators in order and then the statement; the positions
      /// argument is not read.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        // Each Result is read when Invoke runs, not when the output is enumerated, so reassigning
        // a field afterwards does not alter a sequence already returned.
        var e1acc = FirstExprAcc;
        var e2acc = SecondExprAcc;
        var e3acc = ThirdExprAcc;
        // The appends nest as ((e1 then e2) then e3) then statement; for example, e1 = [i], e2 =
        // [0], e3 = [10] and sacc.Result = [x, y] enumerate as i, 0, 10, x, y, and an empty part
        // adds nothing.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(e1acc.Result, e2acc.Result), e3acc.Result), sacc.Result);
      }
    }
    /// <summary>
    /// Combiner for a node folded from two expressions and one statement, emitting the first
    /// expression's tokens, then the second's, then the statement's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExprExprStmtConcat : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExprExprStmtConcat() {}

      /// <summary>
      /// Neither the path nor the positions affect the result; only the three Result sequences and
      /// their order matter.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e2acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        // Inner append joins the two expressions and the outer one adds the statement;
        // e1acc.Result = [a], e2acc.Result = [] and sacc.Result = [b, c] give a, b, c.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(e1acc.Result, e2acc.Result), sacc.Result);
      }

      /// <summary>
      /// Shared instance of this stateless combiner.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprExprStmtConcat ExprExprStmtConcatInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprExprStmtConcat();
    }
    /// <summary>
    /// Combiner for one expression and one statement with expression tokens first, the same order
    /// as ExprStmtConcat and ExprStmtJoin; it is kept as its own type and instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExprStmtPair : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExprStmtPair() {}

      /// <summary>
      /// Example: eacc.Result = [p] and sacc.Result = [q] yield p, q; the positions array is
      /// accepted only to fit the expected signature.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        // The output is a lazy view over both Result sequences, not a materialised list.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(eacc.Result, sacc.Result);
      }

      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprStmtPair ExprStmtPairInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprStmtPair();
    }
    /// <summary>
    /// Two-argument function from a node path and positions to a token sequence, returning the
    /// sequence it was constructed with whatever the arguments are.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantPositionedTokens : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Captured sequence returned unchanged by every call.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

      /// <summary>
      /// Stores the given sequence by reference; no copy is taken.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantPositionedTokens(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
          => this.initial = initial;

      /// <summary>
      /// Neither argument is read, so an empty positions array gives the same result as a full one.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => initial;
    }
    /// <summary>
    /// Three-argument function for a node with a single expression child; it forwards that child's
    /// tokens and adds none of its own.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExprResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExprResultSelector() {}

      /// <summary>
      /// Hands back eacc.Result itself, so the caller shares the child's sequence object.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => eacc.Result;

      /// <summary>
      /// Shared instance; the type has no state.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprResultSelector ExprResultSelectorInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprResultSelector();
    }
    /// <summary>
    /// Two-argument function of the same shape as ConstantPositionedTokens; it ignores the path and
    /// positions and returns its captured sequence.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FixedTokenList : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Sequence returned by every Invoke, stored by reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

      /// <summary>
      /// Accepts the sequence without checks; whatever is passed, null included, is what Invoke
      /// returns.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FixedTokenList(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
          => this.initial = initial;

      /// <summary>
      /// Returns the same object on every call, so a consumer enumerating it twice enumerates the
      /// same underlying sequence twice.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => initial;
    }
    /// <summary>
    /// Three-argument pass-through for a node whose only folded child is a statement; it behaves
    /// like StmtResultSelector under a separate type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StmtResultOnly : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StmtResultOnly() {}

      /// <summary>
      /// Forwards sacc.Result unchanged; the path and positions are not used.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => sacc.Result;

      /// <summary>
      /// Single shared instance of this stateless function.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.StmtResultOnly StmtResultOnlyInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.StmtResultOnly();
    }
    /// <summary>
    /// One-argument function from a node path to a fixed token sequence, alike in behaviour to
    /// ConstantTokenFunc and ConstantTokenClosure.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantTokens : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Captured sequence returned by each call.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

      /// <summary>
      /// Stores the argument as given; no copy or null check.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantTokens(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
          => this.initial = initial;

      /// <summary>
      /// The path is not read; every call returns this instance's captured sequence.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
        => initial;
    }
    /// <summary>
    /// Three-argument combiner joining the tokens of one identifier with those of a list of
    /// identifiers; unlike most combiners here it takes no positions argument.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierListConcat : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal IdentifierListConcat() {}

      /// <summary>
      /// Puts the single identifier's tokens first and the list's after; id1acc.Result = [n] and
      /// id2acc.Result = [m, k] enumerate as n, m, k, and an empty list contributes nothing.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> id1acc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> id2acc) {
        // Both Result values are taken at call time and joined lazily by Seq.append.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(id1acc.Result, id2acc.Result);
      }

      /// <summary>
      /// Shared instance of this stateless combiner.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierListConcat IdentifierListConcatInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierListConcat();
    }
    /// <summary>
    /// Combiner for a node folded from two expressions, emitting the first expression's tokens and
    /// then the second's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExprPairConcat : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExprPairConcat() {}

      /// <summary>
      /// The positions are not read; e1acc.Result = [l] and e2acc.Result = [r] give l, r, and
      /// reversing the arguments would reverse the output.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> e2acc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(e1acc.Result, e2acc.Result);

      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprPairConcat ExprPairConcatInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprPairConcat();
    }
    /// <summary>
    /// Two-argument function taking a node path and a raw Identifier rather than a folded one; it
    /// returns its captured sequence, so the identifier's content never changes the output.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierConstantTokens : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Sequence returned by every call, held by reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

      /// <summary>
      /// Keeps the supplied sequence without copying or checking it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal IdentifierConstantTokens(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
          => this.initial = initial;

      /// <summary>
      /// Neither the path nor the identifier is read; each call returns the same object.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id)
        => initial;
    }
    /// <summary>
    /// Three-argument combiner joining an identifier's tokens with those of a qualified name,
    /// identifier first; like IdentifierListConcat it takes no positions.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierQualifiedConcat : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QualifiedName, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal IdentifierQualifiedConcat() {}

      /// <summary>
      /// Example: id1acc.Result = [a] and id2acc.Result = [b, c] enumerate as a, b, c; the result
      /// is lazy, so both sequences are walked only when it is enumerated.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> id1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QualifiedName, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> id2acc)
        => global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(id1acc.Result, id2acc.Result);

      /// <summary>
      /// Shared instance; the type carries no fields.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierQualifiedConcat IdentifierQualifiedConcatInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierQualifiedConcat();
    }
    /// <summary>
    /// Three-argument function taking a node path, a name string and positions; it returns its
    /// captured sequence, so the name's text does not affect the tokens produced.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NameConstantTokens : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Sequence returned by each call, stored by reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

      /// <summary>
      /// Stores the argument unchanged; nothing is validated.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NameConstantTokens(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
          => this.initial = initial;

      /// <summary>
      /// None of the three arguments is read, so a null or empty name yields the same result as any
      /// other name.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, string n, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => initial;
    }
    /// <summary>
    /// Three-argument pass-through for a node with one expression child, forwarding that child's
    /// tokens; its behaviour matches ExprResultSelector under a separate type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExprResultPositioned : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExprResultPositioned() {}

      /// <summary>
      /// Returns eacc.Result directly; the path and positions are not used.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => eacc.Result;

      /// <summary>
      /// Single shared instance of this stateless function.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprResultPositioned ExprResultPositionedInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExprResultPositioned();
    }
    /// <summary>
    /// Four-argument function for a node holding a raw identifier and one folded expression; only
    /// the expression's tokens are passed on, and the identifier adds none.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierExprResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal IdentifierExprResult() {}

      /// <summary>
      /// The identifier, path and positions are not read; eacc.Result = [v, w] gives exactly v, w.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
        => eacc.Result;

      /// <summary>
      /// Shared instance; the type has no state.
      /// </summary>
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierExprResult IdentifierExprResultInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierExprResult();
    }
    [global::System.Serializable]
    internal sealed partial class NameFixedTokens : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
      /// <summary>
      /// Token sequence captured at construction for this name-and-positions function, held by
      /// reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

      /// <summary>
      /// Stores the given sequence as it is, with no copy and no null check.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NameFixedTokens(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
          => this.initial = initial;
    }
  }
}
