/*
 * Supplies the per-node callbacks that a fold over page syntax uses to gather syntax-coloring
 * tokens. Each callback is an F# function object whose Invoke turns child results that are already
 * folded into one token sequence. Children are joined with Seq.append, so results keep source
 * order with the left operand first, and nothing is evaluated until the sequence is enumerated.
 * Leaf callbacks either return a sequence captured at construction or pass one child's result
 * through unchanged. The NodePath, identifier and position arguments only match the fold's
 * callback shapes and never change the tokens produced.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Semantics;

namespace Vallavan.Services.WorkspaceQuery {
  public static partial class CodeColoring {
    internal sealed partial class PageGroupActionBuilder : FSharpFunc<Folded<PageAction, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      /// <summary>
      /// Joins three results in a fixed order: pacc's tokens, then pcacc's, then those of the
      /// folded action passed in. pacc and pcacc are members of this partial class rather than
      /// arguments, so they must hold the intended results when Invoke runs.
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(Folded<PageAction, IEnumerable<CodeToken>> paacc) {
        // The appends nest, so with pacc [a], pcacc [b] and paacc [c] the result enumerates a, b,
        // c. Seq.append copies nothing, so each enumeration walks all three sources again.
        return SeqModule.Append<CodeToken>(SeqModule.Append<CodeToken>(pacc.Result, pcacc.Result), paacc.Result);
      }
    }

    /// <summary>
    /// A leaf callback that ignores the node path and returns the sequence given at construction.
    /// Every call hands back that same sequence object.
    /// </summary>
    internal sealed class ReturnTokens : FSharpFunc<NodePath, IEnumerable<CodeToken>> {
      /// <summary>
      /// A public mutable field, so whatever it holds at call time is what Invoke returns.
      /// </summary>
      public IEnumerable<CodeToken> initial;

      internal ReturnTokens(IEnumerable<CodeToken> initial) {
        this.initial = initial;
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Merges the results of two control areas, the first area's tokens before the second's. For
    /// example, [x] and [y, z] give x, y, z. The node path is ignored.
    /// </summary>
    internal sealed class AppendControlAreas : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, IEnumerable<CodeToken>>, Folded<PageControlArea, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      /// <summary>
      /// The class keeps no state, so this one shared object serves every fold.
      /// </summary>
      internal static readonly AppendControlAreas Instance = new AppendControlAreas();

      internal AppendControlAreas() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<PageControlArea, IEnumerable<CodeToken>> pca1acc, Folded<PageControlArea, IEnumerable<CodeToken>> pca2acc) {
        return SeqModule.Append<CodeToken>(pca1acc.Result, pca2acc.Result);
      }
    }

    /// <summary>
    /// Emits a control's tokens before its property tokens. The identifier and the position array
    /// do not affect the result.
    /// </summary>
    internal sealed class AppendControlAndProperty : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageControl, IEnumerable<CodeToken>>, Folded<Property, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      internal static readonly AppendControlAndProperty Instance = new AppendControlAndProperty();

      internal AppendControlAndProperty() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aid, Folded<PageControl, IEnumerable<CodeToken>> pcacc, Folded<Property, IEnumerable<CodeToken>> pacc, ImmutableArray<Position> _p) {
        return SeqModule.Append<CodeToken>(pcacc.Result, pacc.Result);
      }
    }

    /// <summary>
    /// Behaves like ReturnTokens: whatever node path is passed, it returns the captured sequence.
    /// </summary>
    internal sealed class ConstantNodeTokens : FSharpFunc<NodePath, IEnumerable<CodeToken>> {
      public IEnumerable<CodeToken> initial;

      internal ConstantNodeTokens(IEnumerable<CodeToken> initial) {
        this.initial = initial;
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Joins the results of two actions in order, pa1cc's tokens first. Swapping the arguments
    /// would reorder the colored tokens relative to the source.
    /// </summary>
    internal sealed class AppendActions : OptimizedClosures.FSharpFunc<NodePath, Folded<PageAction, IEnumerable<CodeToken>>, Folded<PageAction, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly AppendActions Instance = new AppendActions();

      internal AppendActions() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<PageAction, IEnumerable<CodeToken>> pa1cc, Folded<PageAction, IEnumerable<CodeToken>> pa2cc) {
        return SeqModule.Append<CodeToken>(pa1cc.Result, pa2cc.Result);
      }
    }

    /// <summary>
    /// Passes the property's folded tokens through unchanged. The identifier adds no tokens of its
    /// own here.
    /// </summary>
    internal sealed class PropertyTokens : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly PropertyTokens Instance = new PropertyTokens();

      internal PropertyTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<CodeToken>> pacc) {
        return pacc.Result;
      }
    }

    /// <summary>
    /// Takes a node path and an identifier, ignores both, and returns the captured sequence.
    /// </summary>
    internal sealed class ConstantIdentifierTokens : OptimizedClosures.FSharpFunc<NodePath, Identifier, IEnumerable<CodeToken>> {
      public IEnumerable<CodeToken> initial;

      internal ConstantIdentifierTokens(IEnumerable<CodeToken> initial) {
        this.initial = initial;
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aid) {
        return initial;
      }
    }

    /// <summary>
    /// Puts the property tokens ahead of the tokens folded from the action.
    /// </summary>
    internal sealed class AppendPropertyAndActions : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<CodeToken>>, Folded<PageAction, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly AppendPropertyAndActions Instance = new AppendPropertyAndActions();

      internal AppendPropertyAndActions() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<CodeToken>> pacc, Folded<PageAction, IEnumerable<CodeToken>> paacc) {
        return SeqModule.Append<CodeToken>(pacc.Result, paacc.Result);
      }
    }

    /// <summary>
    /// The folded identifier's tokens come first and the property tokens follow. This differs from
    /// the aid argument, which is never read.
    /// </summary>
    internal sealed class AppendIdentifierAndProperty : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Identifier, IEnumerable<CodeToken>>, Folded<Property, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly AppendIdentifierAndProperty Instance = new AppendIdentifierAndProperty();

      internal AppendIdentifierAndProperty() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aid, Folded<Identifier, IEnumerable<CodeToken>> ridacc, Folded<Property, IEnumerable<CodeToken>> pacc) {
        return SeqModule.Append<CodeToken>(ridacc.Result, pacc.Result);
      }
    }

    /// <summary>
    /// Returns the property result unchanged; only pacc is read.
    /// </summary>
    internal sealed class PropertyResultTokens : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly PropertyResultTokens Instance = new PropertyResultTokens();

      internal PropertyResultTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<CodeToken>> pacc) {
        return pacc.Result;
      }
    }

    /// <summary>
    /// Returns the property result unchanged, the same as PropertyResultTokens.
    /// </summary>
    internal sealed class PropertyPassTokens : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly PropertyPassTokens Instance = new PropertyPassTokens();

      internal PropertyPassTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<CodeToken>> pacc) {
        return pacc.Result;
      }
    }

    /// <summary>
    /// Also returns only pacc.Result, with the path and identifier ignored.
    /// </summary>
    internal sealed class PropertyOutTokens : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly PropertyOutTokens Instance = new PropertyOutTokens();

      internal PropertyOutTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aid, Folded<Property, IEnumerable<CodeToken>> pacc) {
        return pacc.Result;
      }
    }

    /// <summary>
    /// Yields the concrete action's folded tokens. The position array p is accepted but not read.
    /// </summary>
    internal sealed class ConcreteActionTokens : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcretePageAction, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      internal static readonly ConcreteActionTokens Instance = new ConcreteActionTokens();

      internal ConcreteActionTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<ConcretePageAction, IEnumerable<CodeToken>> cpaacc, ImmutableArray<Position> p) {
        return cpaacc.Result;
      }
    }

    /// <summary>
    /// Returns the sequence captured at construction for any node path.
    /// </summary>
    internal sealed class ConstantPathTokens : FSharpFunc<NodePath, IEnumerable<CodeToken>> {
      public IEnumerable<CodeToken> initial;

      internal ConstantPathTokens(IEnumerable<CodeToken> initial) {
        this.initial = initial;
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Joins two action-area results, paa1cc first, so areas stay in source order.
    /// </summary>
    internal sealed class AppendActionAreas : OptimizedClosures.FSharpFunc<NodePath, Folded<PageActionArea, IEnumerable<CodeToken>>, Folded<PageActionArea, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly AppendActionAreas Instance = new AppendActionAreas();

      internal AppendActionAreas() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<PageActionArea, IEnumerable<CodeToken>> paa1cc, Folded<PageActionArea, IEnumerable<CodeToken>> paa2cc) {
        return SeqModule.Append<CodeToken>(paa1cc.Result, paa2cc.Result);
      }
    }

    /// <summary>
    /// Puts the action's tokens before its property tokens. The identifier and positions are
    /// unused.
    /// </summary>
    internal sealed class AppendActionAndProperty : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageAction, IEnumerable<CodeToken>>, Folded<Property, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      internal static readonly AppendActionAndProperty Instance = new AppendActionAndProperty();

      internal AppendActionAndProperty() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier aaid, Folded<PageAction, IEnumerable<CodeToken>> paacc, Folded<Property, IEnumerable<CodeToken>> pacc, ImmutableArray<Position> _p) {
        return SeqModule.Append<CodeToken>(paacc.Result, pacc.Result);
      }
    }

    /// <summary>
    /// Combines a property with a layout that may be absent, emitting the property tokens first.
    /// </summary>
    internal sealed class AppendOptionalLayout : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<CodeToken>>, FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>>, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      internal static readonly AppendOptionalLayout Instance = new AppendOptionalLayout();

      internal AppendOptionalLayout() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier vid, Folded<Property, IEnumerable<CodeToken>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>> laccOpt, ImmutableArray<Position> p) {
        // The property result is the base in both cases, so a missing layout never drops property
        // tokens.
        var acc = pacc.Result;
        // F# stores None as null, so a non-null option is the Some case. For example, property [a]
        // with layout [b] gives a, b, while None gives just a.
        if (laccOpt != null)
          return SeqModule.Append<CodeToken>(acc, laccOpt.Value.Result);
        return acc;
      }
    }

    /// <summary>
    /// Works like a cons cell: it places the tokens of one (identifier, property, optional layout,
    /// positions) entry ahead of the tokens already folded for the rest of the list.
    /// </summary>
    internal sealed class AppendPropertyList : OptimizedClosures.FSharpFunc<NodePath, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, IEnumerable<CodeToken>>, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly AppendPropertyList Instance = new AppendPropertyList();

      internal AppendPropertyList() {
      }

      /// <summary>
      /// Applied at each list cell, this keeps list order. With three entries yielding [a], [b] and
      /// [c] and an empty tail, the result is a, b, c.
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, IEnumerable<CodeToken>> pv1acc, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<CodeToken>> pv2acc) {
        return SeqModule.Append<CodeToken>(pv1acc.Result, pv2acc.Result);
      }
    }

    /// <summary>
    /// Returns only the property tokens for a value entry. The identifier vid and the positions do
    /// not contribute.
    /// </summary>
    internal sealed class ValueTokens : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      internal static readonly ValueTokens Instance = new ValueTokens();

      internal ValueTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier vid, Folded<Property, IEnumerable<CodeToken>> pacc, ImmutableArray<Position> p) {
        return pacc.Result;
      }
    }

    /// <summary>
    /// Joins one analysis view's tokens with those of the remaining view list, head first, in the
    /// same pattern as AppendPropertyList.
    /// </summary>
    internal sealed class AppendAnalysisViews : OptimizedClosures.FSharpFunc<NodePath, Folded<AnalysisView, IEnumerable<CodeToken>>, Folded<FSharpList<AnalysisView>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly AppendAnalysisViews Instance = new AppendAnalysisViews();

      internal AppendAnalysisViews() {
      }

      /// <summary>
      /// The tail is itself a folded list, so the recursion flattens all views into one ordered
      /// sequence.
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<AnalysisView, IEnumerable<CodeToken>> av1acc, Folded<FSharpList<AnalysisView>, IEnumerable<CodeToken>> av2acc) {
        return SeqModule.Append<CodeToken>(av1acc.Result, av2acc.Result);
      }
    }

    /// <summary>
    /// Yields the action area's folded tokens and ignores the position array.
    /// </summary>
    internal sealed class ActionAreaTokens : OptimizedClosures.FSharpFunc<NodePath, Folded<PageActionArea, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      internal static readonly ActionAreaTokens Instance = new ActionAreaTokens();

      internal ActionAreaTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<PageActionArea, IEnumerable<CodeToken>> paaacc, ImmutableArray<Position> p) {
        return paaacc.Result;
      }
    }

    /// <summary>
    /// Yields the control area's folded tokens. Positions play no part in coloring here.
    /// </summary>
    internal sealed class ControlAreaTokens : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>> {
      internal static readonly ControlAreaTokens Instance = new ControlAreaTokens();

      internal ControlAreaTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<PageControlArea, IEnumerable<CodeToken>> pcaacc, ImmutableArray<Position> p) {
        return pcaacc.Result;
      }
    }

    /// <summary>
    /// Returns the folded tokens of a whole property list unchanged. Its entries were already
    /// joined by AppendPropertyList.
    /// </summary>
    internal sealed class PropertyListTokens : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>> {
      internal static readonly PropertyListTokens Instance = new PropertyListTokens();

      internal PropertyListTokens() {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<CodeToken>> pvlacc) {
        return pvlacc.Result;
      }
    }
  }
}
