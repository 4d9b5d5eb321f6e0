/*
 * Supplies the page-related callbacks for a fold over syntax nodes whose result type is F# unit.
 * Each callback receives a NodePath context plus its children wrapped as Folded values, and
 * returns unit in one of two ways. Some return null, which is how F# represents the unit value in
 * .NET. Others pass a child accumulator's Result straight up. Each class keeps one static Instance
 * to share, and the page and page-extension folds complete their call in two steps through a
 * returned closure.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics
{
  public static partial class FindUsages
  {
    internal sealed partial class FoldPageViewCons : OptimizedClosures.FSharpFunc<NodePath, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, Unit>, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit>, Unit>
    {
      /// <summary>
      /// Combines the folded head and tail of a list of page views, where each view is a tuple of
      /// identifier, property, optional extension layout and positions. It returns null, the unit
      /// value, without reading Result from either accumulator.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, Unit> pv1acc, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit> pv2acc)
      {
        return null;
      }

      /// <summary>
      /// The class has no instance fields, so one shared instance can serve every fold that needs
      /// this callback.
      /// </summary>
      internal static readonly FoldPageViewCons Instance = new FoldPageViewCons();
    }

    [Serializable]
    internal sealed class FoldVariableProperty : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
    {
      internal FoldVariableProperty()
      {
      }

      /// <summary>
      /// Hands up the folded property's Result as its own result. The variable identifier vid and
      /// the positions p take no part in it.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Identifier vid, Folded<Property, Unit> pacc, ImmutableArray<Position> p)
      {
        return pacc.Result;
      }

      internal static readonly FoldVariableProperty Instance = new FoldVariableProperty();
    }

    [Serializable]
    internal sealed class FoldAnalysisViewCons : OptimizedClosures.FSharpFunc<NodePath, Folded<AnalysisView, Unit>, Folded<FSharpList<AnalysisView>, Unit>, Unit>
    {
      internal FoldAnalysisViewCons()
      {
      }

      /// <summary>
      /// Joins a folded analysis view with the folded rest of its list and yields unit directly as
      /// null.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<AnalysisView, Unit> av1acc, Folded<FSharpList<AnalysisView>, Unit> av2acc)
      {
        return null;
      }

      internal static readonly FoldAnalysisViewCons Instance = new FoldAnalysisViewCons();
    }

    [Serializable]
    internal sealed class FoldPageActionArea : OptimizedClosures.FSharpFunc<NodePath, Folded<PageActionArea, Unit>, ImmutableArray<Position>, Unit>
    {
      internal FoldPageActionArea()
      {
      }

      /// <summary>
      /// Forwards the folded action area's Result unchanged; the positions argument does not affect
      /// the outcome.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<PageActionArea, Unit> paaacc, ImmutableArray<Position> p)
      {
        return paaacc.Result;
      }

      internal static readonly FoldPageActionArea Instance = new FoldPageActionArea();
    }

    [Serializable]
    internal sealed class FoldPageControlArea : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, Unit>, ImmutableArray<Position>, Unit>
    {
      internal FoldPageControlArea()
      {
      }

      /// <summary>
      /// Forwards the folded control area's Result in the same way as the action-area callback
      /// above.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<PageControlArea, Unit> pcaacc, ImmutableArray<Position> p)
      {
        return pcaacc.Result;
      }

      internal static readonly FoldPageControlArea Instance = new FoldPageControlArea();
    }

    [Serializable]
    internal sealed class FoldPageViewList : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit>, Unit>
    {
      internal FoldPageViewList()
      {
      }

      /// <summary>
      /// The page-view list's result is the Result of its folded contents. An empty list still
      /// yields whatever that accumulator holds.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit> pvlacc)
      {
        return pvlacc.Result;
      }

      internal static readonly FoldPageViewList Instance = new FoldPageViewList();
    }

    [Serializable]
    internal sealed class FoldAnalysisViewList : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<AnalysisView>, Unit>, Unit>
    {
      internal FoldAnalysisViewList()
      {
      }

      /// <summary>
      /// Works like the page-view list callback: it returns the folded analysis-view list's Result.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<FSharpList<AnalysisView>, Unit> avlacc)
      {
        return avlacc.Result;
      }

      internal static readonly FoldAnalysisViewList Instance = new FoldAnalysisViewList();
    }

    [Serializable]
    internal sealed class FoldPage : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, Unit>, FSharpOption<Folded<PageLayout, Unit>>, FSharpOption<Folded<PageActions, Unit>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, Unit>>>
    {
      internal FoldPage()
      {
      }

      /// <summary>
      /// The page fold takes seven arguments, but OptimizedClosures.FSharpFunc only covers up to
      /// five. The first five are applied here, and a closure taking the keyword identifier and
      /// positions is returned.
      /// </summary>
      public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, Unit>> Invoke(NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageLayout, Unit>> placc, FSharpOption<Folded<PageActions, Unit>> paacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
      {
        // A new closure is allocated on each call because it captures this call's own arguments,
        // unlike the shared singletons.
        return new FoldPageKeyword(this, ctx, pacc, placc, paacc, cacc);
      }

      internal static readonly FoldPage Instance = new FoldPage();
    }

    [Serializable]
    internal sealed class FoldPageKeyword : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, Unit>
    {
      /// <summary>
      /// Back-reference to the FoldPage that created this closure, hidden from debugger variable
      /// views.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FoldPage owner;

      public NodePath ctx;

      public Folded<Property, Unit> pacc;

      public FSharpOption<Folded<PageLayout, Unit>> placc;

      public FSharpOption<Folded<PageActions, Unit>> paacc;

      public Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc;

      /// <summary>
      /// Stores the five arguments applied in FoldPage.Invoke so the remaining two can be supplied
      /// later through Invoke.
      /// </summary>
      internal FoldPageKeyword(FoldPage owner, NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageLayout, Unit>> placc, FSharpOption<Folded<PageActions, Unit>> paacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
      {
        this.owner = owner;
        this.ctx = ctx;
        this.pacc = pacc;
        this.placc = placc;
        this.paacc = paacc;
        this.cacc = cacc;
      }

      /// <summary>
      /// Completes the seven-argument page fold once keywordId and p arrive, and returns null as
      /// unit.
      /// </summary>
      public override Unit Invoke(Identifier keywordId, ImmutableArray<Position> p)
      {
        return null;
      }
    }

    [Serializable]
    internal sealed class FoldPageExtension : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, Unit>, FSharpOption<Folded<PageExtensionLayout, Unit>>, FSharpOption<Folded<PageExtensionActions, Unit>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, Unit>>>
    {
      internal FoldPageExtension()
      {
      }

      /// <summary>
      /// Mirrors FoldPage for page extensions, with the extension layout and extension actions in
      /// place of the page layout and actions. The same five-argument split returns a closure for
      /// the last two arguments.
      /// </summary>
      public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, Unit>> Invoke(NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageExtensionLayout, Unit>> pelacc, FSharpOption<Folded<PageExtensionActions, Unit>> peaacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
      {
        // Each call builds its own capturing closure, so page extensions do not share state
        // between fold steps.
        return new FoldPageExtensionKeyword(this, ctx, pacc, pelacc, peaacc, cacc);
      }

      internal static readonly FoldPageExtension Instance = new FoldPageExtension();
    }

    [Serializable]
    internal sealed class FoldPageExtensionKeyword : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, Unit>
    {
      /// <summary>
      /// Points back to the FoldPageExtension that produced this closure and is hidden from the
      /// debugger display.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FoldPageExtension owner;

      public NodePath ctx;

      public Folded<Property, Unit> pacc;

      public FSharpOption<Folded<PageExtensionLayout, Unit>> pelacc;

      public FSharpOption<Folded<PageExtensionActions, Unit>> peaacc;

      public Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc;

      /// <summary>
      /// Holds the first five page-extension arguments until the keyword identifier and positions
      /// are supplied.
      /// </summary>
      internal FoldPageExtensionKeyword(FoldPageExtension owner, NodePath ctx, Folded<Property, Unit> pacc, FSharpOption<Folded<PageExtensionLayout, Unit>> pelacc, FSharpOption<Folded<PageExtensionActions, Unit>> peaacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
      {
        this.owner = owner;
        this.ctx = ctx;
        this.pacc = pacc;
        this.pelacc = pelacc;
        this.peaacc = peaacc;
        this.cacc = cacc;
      }

      /// <summary>
      /// The second step of the page-extension fold yields null as unit.
      /// </summary>
      public override Unit Invoke(Identifier keywordId, ImmutableArray<Position> p)
      {
        return null;
      }
    }

    [Serializable]
    internal sealed class FoldConcreteControlChange : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcreteControlChange, Unit>, ImmutableArray<Position>, Unit>
    {
      internal FoldConcreteControlChange()
      {
      }

      /// <summary>
      /// Returns the folded concrete control change's Result and leaves p unused.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<ConcreteControlChange, Unit> cccacc, ImmutableArray<Position> p)
      {
        return cccacc.Result;
      }

      internal static readonly FoldConcreteControlChange Instance = new FoldConcreteControlChange();
    }

    [Serializable]
    internal sealed class FoldPageControl : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, Unit>, Folded<PageControl, Unit>, Unit>
    {
      internal FoldPageControl()
      {
      }

      /// <summary>
      /// Receives a positioning, a folded identifier and a folded page control, and returns null
      /// instead of either accumulator's Result.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Positioning p, Folded<Identifier, Unit> aidacc, Folded<PageControl, Unit> pcacc)
      {
        return null;
      }

      internal static readonly FoldPageControl Instance = new FoldPageControl();
    }

    [Serializable]
    internal sealed class FoldControlProperty : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, Unit>
    {
      internal FoldControlProperty()
      {
      }

      /// <summary>
      /// Receives a control's folded identifier and folded property and yields unit as null.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<Identifier, Unit> aidacc, Folded<Property, Unit> pacc)
      {
        return null;
      }

      internal static readonly FoldControlProperty Instance = new FoldControlProperty();
    }

    [Serializable]
    internal sealed class FoldControlIdentifiers : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, Unit>, Folded<FSharpList<Identifier>, Unit>, Unit>
    {
      internal FoldControlIdentifiers()
      {
      }

      /// <summary>
      /// Receives a positioning, a folded identifier and the folded list of control identifiers,
      /// and returns null.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Positioning psng, Folded<Identifier, Unit> aidacc, Folded<FSharpList<Identifier>, Unit> cidsacc)
      {
        return null;
      }

      internal static readonly FoldControlIdentifiers Instance = new FoldControlIdentifiers();
    }

    [Serializable]
    internal sealed class FoldNone : FSharpFunc<NodePath, Unit>
    {
      internal FoldNone()
      {
      }

      /// <summary>
      /// Handles a node with no folded children, so the context alone leads straight to the unit
      /// result.
      /// </summary>
      public override Unit Invoke(NodePath ctx)
      {
        return null;
      }

      internal static readonly FoldNone Instance = new FoldNone();
    }

    [Serializable]
    internal sealed class FoldControlChangePair : OptimizedClosures.FSharpFunc<NodePath, Folded<ControlChange, Unit>, Folded<ControlChange, Unit>, Unit>
    {
      internal FoldControlChangePair()
      {
      }

      /// <summary>
      /// Takes two folded control changes and produces null instead of combining their results.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<ControlChange, Unit> cc1acc, Folded<ControlChange, Unit> cc2acc)
      {
        return null;
      }

      internal static readonly FoldControlChangePair Instance = new FoldControlChangePair();
    }

    [Serializable]
    internal sealed class FoldControlChange : OptimizedClosures.FSharpFunc<NodePath, Folded<ControlChange, Unit>, Unit>
    {
      internal FoldControlChange()
      {
      }

      /// <summary>
      /// A single control change's fold result is just its accumulator's Result.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<ControlChange, Unit> ccacc)
      {
        return ccacc.Result;
      }

      internal static readonly FoldControlChange Instance = new FoldControlChange();
    }

    [Serializable]
    internal sealed class FoldConcreteActionChange : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcreteActionChange, Unit>, ImmutableArray<Position>, Unit>
    {
      internal FoldConcreteActionChange()
      {
      }

      /// <summary>
      /// Forwards the folded concrete action change's Result; the positions do not alter it.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<ConcreteActionChange, Unit> cacacc, ImmutableArray<Position> p)
      {
        return cacacc.Result;
      }

      internal static readonly FoldConcreteActionChange Instance = new FoldConcreteActionChange();
    }

    [Serializable]
    internal sealed class FoldPageAction : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, Unit>, Folded<PageAction, Unit>, Unit>
    {
      internal FoldPageAction()
      {
      }

      /// <summary>
      /// Action counterpart of the page-control callback: it takes a positioning, a folded
      /// identifier and a folded action, and returns null.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Positioning p, Folded<Identifier, Unit> aidacc, Folded<PageAction, Unit> paacc)
      {
        return null;
      }

      internal static readonly FoldPageAction Instance = new FoldPageAction();
    }

    [Serializable]
    internal sealed class FoldActionProperty : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, Unit>
    {
      internal FoldActionProperty()
      {
      }

      /// <summary>
      /// Action counterpart of the control-property callback, returning unit as null.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<Identifier, Unit> aidacc, Folded<Property, Unit> pacc)
      {
        return null;
      }

      internal static readonly FoldActionProperty Instance = new FoldActionProperty();
    }

    [Serializable]
    internal sealed partial class FoldActionIdentifiers : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, Unit>, Folded<FSharpList<Identifier>, Unit>, Unit>
    {
      internal FoldActionIdentifiers()
      {
      }

      /// <summary>
      /// Receives a positioning, one folded identifier and a folded identifier list, and evaluates
      /// to null, the unit value.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Positioning positioning, Folded<Identifier, Unit> idacc, Folded<FSharpList<Identifier>, Unit> idsacc) => null;
    }
  }
}
