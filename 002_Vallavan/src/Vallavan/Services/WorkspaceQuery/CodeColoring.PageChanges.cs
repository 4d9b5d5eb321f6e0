/*
 * Supplies the function objects that a fold over page, view, action and report syntax uses to
 * build coloring tokens, each one combining the token sequences already computed for a node's
 * children. Most are stateless subclasses of OptimizedClosures.FSharpFunc, whose Invoke takes
 * every argument in one call. They either append two children's Result sequences with
 * SeqModule.Append, first child then second, or pass a single child's Result through. One static
 * instance of each stateless class is shared, while the constant-token classes capture a sequence
 * when built and return it for any node path. ReportElementClosureFactory takes five arguments and
 * returns a ReportElementClosure that holds them, so the positions arrive in a second call that
 * produces the appended tokens.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring {
  /// <summary>
  /// Joins the tokens of an identifier with those of a property. Deriving from the
  /// four-type-argument OptimizedClosures.FSharpFunc lets a caller supply all three inputs in one
  /// Invoke without building intermediate partial closures.
  /// </summary>
  [System.Serializable]
  internal sealed class IdentifierPropertyAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> aidacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pacc) {
      // The node path plays no part in the result. Seq.append is lazy, so identifier tokens [A, B]
      // and property tokens [C] enumerate as A, B, C, and each enumeration walks both inner
      // sequences again.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(aidacc.Result, pacc.Result);
    }
    /// <summary>
    /// The class holds no state, so this one shared instance can serve every call.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierPropertyAppender IdentifierPropertyAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierPropertyAppender();
  }

  /// <summary>
  /// Joins an identifier's tokens with the tokens of an identifier list, taking a Positioning value
  /// in addition to the node path.
  /// </summary>
  [System.Serializable]
  internal sealed class IdentifierListAppender2 : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning psng, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> aidacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idsacc) {
      // Only the two Results decide the output, which is the single identifier's tokens followed
      // by the list's tokens. Swapping the arguments would change the order of the tokens.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(aidacc.Result, idsacc.Result);
    }
    /// <summary>
    /// This is the stateless shared instance. Its field name does not carry the trailing 2 of the
    /// class name.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierListAppender2 IdentifierListAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierListAppender2();
  }

  /// <summary>
  /// Wraps a fixed token sequence as a function of the node path, which is the shape a fold expects
  /// for a leaf or an empty case.
  /// </summary>
  [System.Serializable]
  internal sealed class ConstantTokenProvider : FSharpFunc<Vallavan.Semantics.NodePath, IEnumerable<CodeColoring.CodeToken>> {

    /// <summary>
    /// The captured sequence is hidden from debugger views. It is public, so code holding the
    /// object can replace it after construction.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

    /// <summary>
    /// Stores the reference as given, without enumerating or copying it. A lazy sequence is
    /// therefore evaluated only when the returned value is enumerated.
    /// </summary>
    internal ConstantTokenProvider(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial) {
      this.initial = initial;
    }

    /// <summary>
    /// Returns the same captured sequence for every node path, including null if the object was
    /// built with null.
    /// </summary>
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx) {
      return initial;
    }
  }

  /// <summary>
  /// Combines the token results of two action changes into one sequence, the first change's tokens
  /// before the second's.
  /// </summary>
  [System.Serializable]
  internal sealed class ActionChangeAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ActionChange, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.ActionChange, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ActionChange, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ac1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ActionChange, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ac2acc) {
      // For a folded pair of actions with tokens [X] and [Y, Z], the output enumerates X, Y, Z.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(ac1acc.Result, ac2acc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ActionChangeAppender ActionChangeAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ActionChangeAppender();
  }

  /// <summary>
  /// Lifts the result of a single folded action change to the enclosing node unchanged.
  /// </summary>
  [System.Serializable]
  internal sealed class ActionChangeResult : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ActionChange, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ActionChange, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> acacc) {
      // Returns the child's Result directly, with no appending or filtering.
      return acacc.Result;
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ActionChangeResult ActionChangeResultInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ActionChangeResult();
  }

  /// <summary>
  /// Passes a concrete view change's tokens upward. It also takes an immutable array of positions,
  /// which does not affect the output.
  /// </summary>
  [System.Serializable]
  internal sealed class ConcreteViewChangeResult : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteViewChange, IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {
    public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteViewChange, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> cvcacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      // The output is the view change's Result itself, so the positions array contributes no
      // tokens.
      return cvcacc.Result;
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConcreteViewChangeResult ConcreteViewChangeResultInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ConcreteViewChangeResult();
  }

  /// <summary>
  /// Handles a construct with an optional identifier, a keyword identifier, a Positioning value and
  /// a list of tuples. Each tuple holds an identifier, a property, an optional page extension
  /// layout and positions.
  /// </summary>
  [System.Serializable]
  internal sealed class OptionalIdentifierViewAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<FSharpOption<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<FSharpList<global::System.Tuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning p, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idOptacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> viewacc, global::Vallavan.Syntax.Identifier keywordId) {
      // The output is the optional identifier's tokens followed by the tuple list's tokens. The
      // keyword identifier and the Positioning add nothing. When the option is empty, the output
      // consists only of whatever tokens its folded Result holds.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(idOptacc.Result, viewacc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierViewAppender OptionalIdentifierViewAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierViewAppender();
  }

  /// <summary>
  /// Has the same signature as IdentifierPropertyAppender: identifier tokens are appended before
  /// property tokens.
  /// </summary>
  [System.Serializable]
  internal sealed class IdentifierPropertyPlainAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pacc) {
      // Identifier tokens [A] and property tokens [] yield A alone, because appending an empty
      // sequence leaves the other unchanged.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(idacc.Result, pacc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierPropertyPlainAppender IdentifierPropertyPlainAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierPropertyPlainAppender();
  }

  /// <summary>
  /// Combines an optional identifier with a list of identifiers, taking a Positioning value and a
  /// keyword identifier that do not change the result.
  /// </summary>
  [System.Serializable]
  internal sealed class OptionalIdentifierListAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<FSharpOption<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning p, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idOptacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> viewacc, global::Vallavan.Syntax.Identifier keywordId) {
      // The option's tokens come first and the list's tokens second, in the order the arguments
      // are passed.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(idOptacc.Result, viewacc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierListAppender OptionalIdentifierListAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierListAppender();
  }

  /// <summary>
  /// Holds a fixed token sequence and returns it as a function of the node path, like
  /// ConstantTokenProvider.
  /// </summary>
  [System.Serializable]
  internal sealed class ConstantTokenSource : FSharpFunc<Vallavan.Semantics.NodePath, IEnumerable<CodeColoring.CodeToken>> {

    /// <summary>
    /// This field is hidden from the debugger and is public and mutable. Invoke reads it on each
    /// call, so a later assignment changes what later calls return.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

    /// <summary>
    /// Captures the given reference without copying it.
    /// </summary>
    internal ConstantTokenSource(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial) {
      this.initial = initial;
    }

    /// <summary>
    /// Ignores the node path and returns the captured sequence.
    /// </summary>
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx) {
      return initial;
    }
  }

  /// <summary>
  /// Appends the tokens of two view changes, the first change's tokens before the second's.
  /// </summary>
  [System.Serializable]
  internal sealed class ViewChangeAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> view1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> view2acc) {
      // Enumerating the result enumerates the first view change's tokens and then the second's,
      // lazily.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(view1acc.Result, view2acc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ViewChangeAppender ViewChangeAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ViewChangeAppender();
  }

  /// <summary>
  /// Forwards one folded view change's tokens to the parent unchanged.
  /// </summary>
  [System.Serializable]
  internal sealed class ViewChangeResult : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ViewChange, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> viewacc) {
      // The child's Result is returned as is.
      return viewacc.Result;
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ViewChangeResult ViewChangeResultInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ViewChangeResult();
  }

  /// <summary>
  /// Combines an optional identifier with a list of analysis views, also taking a Positioning value
  /// and a keyword identifier.
  /// </summary>
  [System.Serializable]
  internal sealed class OptionalIdentifierAnalysisViewAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<FSharpOption<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.AnalysisView>, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning p, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idOptAcc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> avsacc, global::Vallavan.Syntax.Identifier keywordId) {
      // The output is the optional identifier's tokens followed by the analysis view list's
      // tokens. The keyword and the Positioning are not part of it.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(idOptAcc.Result, avsacc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierAnalysisViewAppender OptionalIdentifierAnalysisViewAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierAnalysisViewAppender();
  }

  /// <summary>
  /// Appends identifier tokens and property tokens like IdentifierPropertyAppender, but also takes
  /// an immutable array of positions as a fourth argument.
  /// </summary>
  [System.Serializable]
  internal sealed class IdentifierPropertyPositionedAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      // The positions array has no effect, so the same identifier and property results give the
      // same tokens whatever positions are passed.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(idacc.Result, pacc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierPropertyPositionedAppender IdentifierPropertyPositionedAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierPropertyPositionedAppender();
  }

  /// <summary>
  /// Combines an optional identifier with an identifier list, taking a Positioning value and a
  /// keyword identifier that do not enter the output.
  /// </summary>
  [System.Serializable]
  internal sealed class OptionalIdentifierKeywordListAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<FSharpOption<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning p, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idOptAcc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> avsacc, global::Vallavan.Syntax.Identifier keyword) {
      // The option's tokens come first and the list's tokens second. The parameter name avsacc
      // here refers to a folded identifier list.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(idOptAcc.Result, avsacc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierKeywordListAppender OptionalIdentifierKeywordListAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.OptionalIdentifierKeywordListAppender();
  }

  /// <summary>
  /// Joins one analysis view change with a list of them, the head's tokens before the tokens of the
  /// rest of the list.
  /// </summary>
  [System.Serializable]
  internal sealed class AnalysisViewChangeAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.AnalysisViewChange, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.AnalysisViewChange>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViewChange, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> aview1acc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisViewChange>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> aview2acc) {
      // For a head with tokens [H] and a folded tail with tokens [T1, T2], the output enumerates
      // H, T1, T2. An empty tail leaves just H.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(aview1acc.Result, aview2acc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.AnalysisViewChangeAppender AnalysisViewChangeAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.AnalysisViewChangeAppender();
  }

  /// <summary>
  /// Passes the tokens of a folded list of analysis view changes up to the parent unchanged.
  /// </summary>
  [System.Serializable]
  internal sealed class AnalysisViewChangeListResult : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.AnalysisViewChange>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisViewChange>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> avsacc) {
      // Returns the list's Result directly.
      return avsacc.Result;
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.AnalysisViewChangeListResult AnalysisViewChangeListResultInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.AnalysisViewChangeListResult();
  }

  /// <summary>
  /// Forwards the tokens of a folded report data item group, taking a positions array that does not
  /// change the output.
  /// </summary>
  [System.Serializable]
  internal sealed class ReportDataItemsResult : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {
    public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> dsiacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      // The output is the child's Result exactly, whatever positions are given.
      return dsiacc.Result;
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReportDataItemsResult ReportDataItemsResultInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReportDataItemsResult();
  }

  /// <summary>
  /// A third closure that returns a captured token sequence for any node path, in the same way as
  /// ConstantTokenProvider and ConstantTokenSource.
  /// </summary>
  [System.Serializable]
  internal sealed class ConstantTokenWrapper : FSharpFunc<Vallavan.Semantics.NodePath, IEnumerable<CodeColoring.CodeToken>> {

    /// <summary>
    /// The sequence Invoke hands back is hidden from debugger display and can be reassigned because
    /// it is public.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

    /// <summary>
    /// Keeps the reference passed in. Nothing is enumerated at construction.
    /// </summary>
    internal ConstantTokenWrapper(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial) {
      this.initial = initial;
    }

    /// <summary>
    /// Every call returns the stored reference, whatever the node path.
    /// </summary>
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx) {
      return initial;
    }
  }

  /// <summary>
  /// Appends two folded report data item groups, the first group's tokens before the second's.
  /// </summary>
  [System.Serializable]
  internal sealed class ReportDataItemsAppender : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> {
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> dsi1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> dsi2acc) {
      // Groups with tokens [R1] and [R2, R3] combine into R1, R2, R3. The output is lazy, so it is
      // enumerated again on each pass.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(dsi1acc.Result, dsi2acc.Result);
    }
    /// <summary>
    /// This is the shared stateless instance.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReportDataItemsAppender ReportDataItemsAppenderInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReportDataItemsAppender();
  }

  /// <summary>
  /// Takes five arguments in one call and returns a one-argument function of a positions array. A
  /// caller therefore supplies the positions in a second call before any tokens are produced.
  /// </summary>
  [System.Serializable]
  internal sealed class ReportElementClosureFactory : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>> {
    /// <summary>
    /// Needs no state of its own: it packs its arguments into a new closure. Each call yields a
    /// distinct object because those arguments differ from node to node.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.ObjectReference tref, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eltacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pacc) {
      // Passes this factory along with the arguments, and the new closure stores it in its Factory
      // field.
      return new Vallavan.Services.WorkspaceQuery.CodeColoring.ReportElementClosure(this, ctx, id, tref, eltacc, pacc);
    }
    /// <summary>
    /// The factory itself is stateless, so one shared instance serves every node.
    /// </summary>
    internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReportElementClosureFactory ReportElementClosureFactoryInstance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReportElementClosureFactory();
  }

  /// <summary>
  /// Holds the five arguments given to ReportElementClosureFactory and completes the computation
  /// when the positions array arrives.
  /// </summary>
  [System.Serializable]
  internal sealed class ReportElementClosure : FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> {

    /// <summary>
    /// Refers back to the factory that built this closure and is hidden from debugger views.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReportElementClosureFactory Factory;
    /// <summary>
    /// These public fields are set once in the constructor. Invoke reads only eltacc and pacc.
    /// </summary>
    public global::Vallavan.Semantics.NodePath ctx;
    public global::Vallavan.Syntax.Identifier id;
    public global::Vallavan.Syntax.ObjectReference tref;
    /// <summary>
    /// This is the folded result for the report data item element, whose tokens come first in the
    /// output.
    /// </summary>
    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eltacc;
    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pacc;

    /// <summary>
    /// Copies every argument into a field. The order of assignment has no effect because nothing is
    /// computed here.
    /// </summary>
    internal ReportElementClosure(global::Vallavan.Services.WorkspaceQuery.CodeColoring.ReportElementClosureFactory factory, Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.ObjectReference tref, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eltacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pacc) {
      this.Factory = factory;
      this.ctx = ctx;
      this.id = id;
      this.tref = tref;
      this.eltacc = eltacc;
      this.pacc = pacc;
    }

    /// <summary>
    /// The positions array p is not consulted, so any positions give the same output for the same
    /// captured results.
    /// </summary>
    public override IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      // Reads the captured results at call time, so the element's tokens, then the property's, are
      // appended on each Invoke. Element tokens [E] and property tokens [P1, P2] give E, P1, P2.
      return SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(this.eltacc.Result, this.pacc.Result);
    }
  }

  [System.Serializable]
  internal sealed partial class ConstantTokenFunc2 : FSharpFunc<Vallavan.Semantics.NodePath, IEnumerable<CodeColoring.CodeToken>> {

    /// <summary>
    /// This partial class supplies the captured token sequence field, hidden from debugger views,
    /// for a closure that maps a node path to a fixed token sequence.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;
  }
}
