/*
 * Provides the callbacks for a fold over syntax nodes. Each callback is an F# function object
 * whose result type is Unit, so each Invoke returns null (the runtime form of F# unit), returns a
 * child's Result, or returns a new closure. Every callback receives the NodePath of the node being
 * visited together with its children's already-folded values, each wrapped in Folded<_, Unit>.
 * Empty callbacks take only the context and supply the value for a node with no children, and
 * Combine callbacks merge two sibling accumulators of the same type. ReportDataItem and
 * ReportColumn take their arguments in two steps: the first call returns a closure that captures
 * them and waits for a position array.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
namespace Vallavan.Semantics
{
  public static partial class FindUsages
  {
    internal sealed partial class bky : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, Unit>, Folded<FSharpList<Identifier>, Unit>, Unit>
    {
      /// <summary>
      /// Receives the context, a positioning value, a folded identifier and a folded identifier
      /// list, and reads none of them, so the value for this node does not depend on its children.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Positioning psng, Folded<Identifier, Unit> aidacc, Folded<FSharpList<Identifier>, Unit> idsacc)
      {
        return null;
      }
      /// <summary>
      /// The class has no fields, so this one shared instance serves every call and callers need
      /// not allocate one.
      /// </summary>
      internal static readonly FindUsages.bky Instance=new FindUsages.bky();
    }
    /// <summary>
    /// Serializable allows the function object to be serialized with any object graph that holds
    /// it. This callback takes only the context and supplies the value for a node with no
    /// action-change children, which under a Unit result is null.
    /// </summary>
    [Serializable]
    internal sealed class ActionChangeEmpty : FSharpFunc<NodePath, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ActionChangeEmpty()
      {
      }
      public override Unit Invoke(NodePath ctx)
      {
        return null;
      }
      internal static readonly FindUsages.ActionChangeEmpty Instance=new FindUsages.ActionChangeEmpty();
    }
    /// <summary>
    /// Merges two folded action-change accumulators into one. Neither ac1acc nor ac2acc is read, so
    /// the order in which the fold passes them does not change the null result.
    /// </summary>
    [Serializable]
    internal sealed class ActionChangeCombine : OptimizedClosures.FSharpFunc<NodePath, Folded<ActionChange, Unit>, Folded<ActionChange, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ActionChangeCombine()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ActionChange, Unit> ac1acc, Folded<ActionChange, Unit> ac2acc)
      {
        return null;
      }
      internal static readonly FindUsages.ActionChangeCombine Instance=new FindUsages.ActionChangeCombine();
    }
    [Serializable]
    internal sealed class ActionChangeResult : OptimizedClosures.FSharpFunc<NodePath, Folded<ActionChange, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ActionChangeResult()
      {
      }
      /// <summary>
      /// Forwards the single child's folded value unchanged, since acacc.Result is the unit that
      /// child produced; the context is not consulted.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<ActionChange, Unit> acacc)
      {
        return acacc.Result;
      }
      internal static readonly FindUsages.ActionChangeResult Instance=new FindUsages.ActionChangeResult();
    }
    /// <summary>
    /// Takes a folded concrete-view change plus a position array and yields the child's result.
    /// </summary>
    [Serializable]
    internal sealed class ConcreteViewChangeResult : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcreteViewChange, Unit>, ImmutableArray<Position>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ConcreteViewChangeResult()
      {
      }
      /// <summary>
      /// The position array p is accepted but not read, so two calls with the same cvcacc and
      /// different positions return the same value.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Folded<ConcreteViewChange, Unit> cvcacc, ImmutableArray<Position> p)
      {
        return cvcacc.Result;
      }
      internal static readonly FindUsages.ConcreteViewChangeResult Instance=new FindUsages.ConcreteViewChangeResult();
    }
    /// <summary>
    /// Its parameter list ends with a keyword identifier after the positioning, an
    /// optional-identifier accumulator and a list of (identifier, property, optional layout,
    /// positions) tuples.
    /// </summary>
    [Serializable]
    internal sealed class PageExtensionViews : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, Unit>, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit>, Identifier, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal PageExtensionViews()
      {
      }
      /// <summary>
      /// None of the five arguments is read, so neither the tuple list nor the keyword affects the
      /// null this returns for the node.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, Unit> idOptacc, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit> viewacc, Identifier keywordId)
      {
        return null;
      }
      internal static readonly FindUsages.PageExtensionViews Instance=new FindUsages.PageExtensionViews();
    }
    /// <summary>
    /// Pairs a folded identifier with a folded property. Both accumulators are ignored and null is
    /// returned, whatever either child held.
    /// </summary>
    [Serializable]
    internal sealed class IdentifierProperty : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierProperty()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<Identifier, Unit> idacc, Folded<Property, Unit> pacc)
      {
        return null;
      }
      internal static readonly FindUsages.IdentifierProperty Instance=new FindUsages.IdentifierProperty();
    }
    /// <summary>
    /// Has the same parameter types as AnalysisViews except that the collected list holds plain
    /// identifiers instead of AnalysisView values.
    /// </summary>
    [Serializable]
    internal sealed class IdentifierViews : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, Unit>, Folded<FSharpList<Identifier>, Unit>, Identifier, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierViews()
      {
      }
      /// <summary>
      /// Returns null without examining the optional identifier, the identifier list or keywordId.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, Unit> idOptacc, Folded<FSharpList<Identifier>, Unit> viewacc, Identifier keywordId)
      {
        return null;
      }
      internal static readonly FindUsages.IdentifierViews Instance=new FindUsages.IdentifierViews();
    }
    /// <summary>
    /// Seed for folding view changes when a node has no such children; under a Unit result the seed
    /// is null.
    /// </summary>
    [Serializable]
    internal sealed class ViewChangeEmpty : FSharpFunc<NodePath, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ViewChangeEmpty()
      {
      }
      public override Unit Invoke(NodePath ctx)
      {
        return null;
      }
      internal static readonly FindUsages.ViewChangeEmpty Instance=new FindUsages.ViewChangeEmpty();
    }
    /// <summary>
    /// Combines two folded view changes. Because the result is null regardless of view1acc and
    /// view2acc, combining is trivially associative, and an empty seed on either side gives the
    /// same value.
    /// </summary>
    [Serializable]
    internal sealed class ViewChangeCombine : OptimizedClosures.FSharpFunc<NodePath, Folded<ViewChange, Unit>, Folded<ViewChange, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ViewChangeCombine()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ViewChange, Unit> view1acc, Folded<ViewChange, Unit> view2acc)
      {
        return null;
      }
      internal static readonly FindUsages.ViewChangeCombine Instance=new FindUsages.ViewChangeCombine();
    }
    /// <summary>
    /// Unwraps the folded view change of the single child and returns it as this node's result.
    /// </summary>
    [Serializable]
    internal sealed class ViewChangeResult : OptimizedClosures.FSharpFunc<NodePath, Folded<ViewChange, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ViewChangeResult()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ViewChange, Unit> viewacc)
      {
        return viewacc.Result;
      }
      internal static readonly FindUsages.ViewChangeResult Instance=new FindUsages.ViewChangeResult();
    }
    /// <summary>
    /// Takes an optional identifier, a folded list of AnalysisView values and a keyword identifier,
    /// and reads none of them.
    /// </summary>
    [Serializable]
    internal sealed class AnalysisViews : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, Unit>, Folded<FSharpList<AnalysisView>, Unit>, Identifier, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal AnalysisViews()
      {
      }
      public override Unit Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, Unit> idOptAcc, Folded<FSharpList<AnalysisView>, Unit> avsacc, Identifier keywordId)
      {
        return null;
      }
      internal static readonly FindUsages.AnalysisViews Instance=new FindUsages.AnalysisViews();
    }
    /// <summary>
    /// Matches IdentifierProperty with one more, trailing position array. That array, like the two
    /// accumulators, is not read, and the result is null.
    /// </summary>
    [Serializable]
    internal sealed class IdentifierPropertyAt : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierPropertyAt()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<Identifier, Unit> idacc, Folded<Property, Unit> pacc, ImmutableArray<Position> p)
      {
        return null;
      }
      internal static readonly FindUsages.IdentifierPropertyAt Instance=new FindUsages.IdentifierPropertyAt();
    }
    /// <summary>
    /// Has exactly the parameter types of IdentifierViews, so either instance fits a slot that
    /// expects that signature.
    /// </summary>
    [Serializable]
    internal sealed class IdentifierAnalysisViews : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, Unit>, Folded<FSharpList<Identifier>, Unit>, Identifier, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierAnalysisViews()
      {
      }
      /// <summary>
      /// Returns null; the keyword and both accumulators go unused.
      /// </summary>
      public override Unit Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, Unit> idOptAcc, Folded<FSharpList<Identifier>, Unit> avsacc, Identifier keyword)
      {
        return null;
      }
      internal static readonly FindUsages.IdentifierAnalysisViews Instance=new FindUsages.IdentifierAnalysisViews();
    }
    /// <summary>
    /// Shaped like a list cons: one folded element and a folded list of the same element type. The
    /// result is null, so no list value is built here.
    /// </summary>
    [Serializable]
    internal sealed class AnalysisViewChangeCons : OptimizedClosures.FSharpFunc<NodePath, Folded<AnalysisViewChange, Unit>, Folded<FSharpList<AnalysisViewChange>, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal AnalysisViewChangeCons()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<AnalysisViewChange, Unit> aview1acc, Folded<FSharpList<AnalysisViewChange>, Unit> aview2acc)
      {
        return null;
      }
      internal static readonly FindUsages.AnalysisViewChangeCons Instance=new FindUsages.AnalysisViewChangeCons();
    }
    /// <summary>
    /// Returns the Result of the folded list of analysis-view changes as this node's value.
    /// </summary>
    [Serializable]
    internal sealed class AnalysisViewChangesResult : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<AnalysisViewChange>, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal AnalysisViewChangesResult()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<FSharpList<AnalysisViewChange>, Unit> avsacc)
      {
        return avsacc.Result;
      }
      internal static readonly FindUsages.AnalysisViewChangesResult Instance=new FindUsages.AnalysisViewChangesResult();
    }
    /// <summary>
    /// Like ConcreteViewChangeResult, the result comes only from dsiacc. The position array is
    /// accepted so that the signature fits, but it is not read.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemsResult : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportDataItems, Unit>, ImmutableArray<Position>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportDataItemsResult()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ReportDataItems, Unit> dsiacc, ImmutableArray<Position> p)
      {
        return dsiacc.Result;
      }
      internal static readonly FindUsages.ReportDataItemsResult Instance=new FindUsages.ReportDataItemsResult();
    }
    /// <summary>
    /// Seed for folding report data items with no children.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemsEmpty : FSharpFunc<NodePath, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportDataItemsEmpty()
      {
      }
      public override Unit Invoke(NodePath ctx)
      {
        return null;
      }
      internal static readonly FindUsages.ReportDataItemsEmpty Instance=new FindUsages.ReportDataItemsEmpty();
    }
    /// <summary>
    /// Merges two folded report-data-item accumulators, ignoring both and returning null.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemsCombine : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportDataItems, Unit>, Folded<ReportDataItems, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportDataItemsCombine()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ReportDataItems, Unit> dsi1acc, Folded<ReportDataItems, Unit> dsi2acc)
      {
        return null;
      }
      internal static readonly FindUsages.ReportDataItemsCombine Instance=new FindUsages.ReportDataItemsCombine();
    }
    /// <summary>
    /// Takes five arguments and returns a function that still waits for the position array, so
    /// positions can be supplied in a later step. Because the class derives from the optimized
    /// five-argument closure, a caller that already holds all five values can call Invoke once
    /// instead of applying them one at a time.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItem : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<ReportDataItemElement, Unit>, Folded<Property, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportDataItem()
      {
      }
      [System.Diagnostics.DebuggerNonUserCode]
      public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, Identifier id, ObjectReference tref, Folded<ReportDataItemElement, Unit> eltacc, Folded<Property, Unit> pacc)
      {
        // Each call allocates a fresh ReportDataItemAt, so the captured values belong to that
        // closure alone and are not shared between calls.
        return new FindUsages.ReportDataItemAt(this, ctx, id, tref, eltacc, pacc);
      }
      internal static readonly FindUsages.ReportDataItem Instance=new FindUsages.ReportDataItem();
    }
    /// <summary>
    /// Holds the arguments of one ReportDataItem call until the position array arrives. Unlike the
    /// stateless callbacks, it has no shared Instance, because its fields differ from call to call.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemAt : FSharpFunc<ImmutableArray<Position>, Unit>
    {
      /// <summary>
      /// Reference back to the ReportDataItem that created this closure, hidden from the debugger's
      /// variable views; Invoke does not use it.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FindUsages.ReportDataItem owner;
      public NodePath ctx;
      public Identifier id;
      public ObjectReference tref;
      public Folded<ReportDataItemElement, Unit> eltacc;
      public Folded<Property, Unit> pacc;
      /// <summary>
      /// Stores each argument exactly as passed, with no null checks, so a null argument stays null
      /// in the field.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportDataItemAt(FindUsages.ReportDataItem owner, NodePath ctx, Identifier id, ObjectReference tref, Folded<ReportDataItemElement, Unit> eltacc, Folded<Property, Unit> pacc)
      {
        this.owner=owner;
        this.ctx=ctx;
        this.id=id;
        this.tref=tref;
        this.eltacc=eltacc;
        this.pacc=pacc;
      }
      /// <summary>
      /// Completes the two-step application. Neither p nor any captured field is read, and the
      /// result is null.
      /// </summary>
      public override Unit Invoke(ImmutableArray<Position> p)
      {
        return null;
      }
    }
    /// <summary>
    /// Seed for folding report columns with no children; it yields null.
    /// </summary>
    [Serializable]
    internal sealed class ReportColumnsEmpty : FSharpFunc<NodePath, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportColumnsEmpty()
      {
      }
      public override Unit Invoke(NodePath ctx)
      {
        return null;
      }
      internal static readonly FindUsages.ReportColumnsEmpty Instance=new FindUsages.ReportColumnsEmpty();
    }
    /// <summary>
    /// Merges two folded column accumulators. The parameter names are dsi1acc and dsi2acc even
    /// though they carry ReportColumns, and neither is read.
    /// </summary>
    [Serializable]
    internal sealed class ReportColumnsCombine : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportColumns, Unit>, Folded<ReportColumns, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportColumnsCombine()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ReportColumns, Unit> dsi1acc, Folded<ReportColumns, Unit> dsi2acc)
      {
        return null;
      }
      internal static readonly FindUsages.ReportColumnsCombine Instance=new FindUsages.ReportColumnsCombine();
    }
    /// <summary>
    /// Follows the same two-step pattern as ReportDataItem. It captures a folded expression, a
    /// folded property and the expression's Position for use when the position array arrives.
    /// </summary>
    [Serializable]
    internal sealed class ReportColumn : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, Unit>, Folded<Property, Unit>, Position, FSharpFunc<ImmutableArray<Position>, Unit>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportColumn()
      {
      }
      [System.Diagnostics.DebuggerNonUserCode]
      public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, Identifier id, Folded<Expression, Unit> eacc, Folded<Property, Unit> pacc, Position epos)
      {
        // A new ReportColumnAt is created per call, so separate columns never share captured
        // state.
        return new FindUsages.ReportColumnAt(this, ctx, id, eacc, pacc, epos);
      }
      internal static readonly FindUsages.ReportColumn Instance=new FindUsages.ReportColumn();
    }
    /// <summary>
    /// Carries one ReportColumn call's arguments, with owner pointing back to the creator, until
    /// Invoke receives the position array.
    /// </summary>
    [Serializable]
    internal sealed class ReportColumnAt : FSharpFunc<ImmutableArray<Position>, Unit>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FindUsages.ReportColumn owner;
      public NodePath ctx;
      public Identifier id;
      public Folded<Expression, Unit> eacc;
      public Folded<Property, Unit> pacc;
      /// <summary>
      /// A single Position captured at the first step, distinct from the
      /// ImmutableArray&lt;Position&gt; that Invoke receives later.
      /// </summary>
      public Position epos;
      /// <summary>
      /// Copies the arguments into the fields in order; no value is validated or transformed.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportColumnAt(FindUsages.ReportColumn owner, NodePath ctx, Identifier id, Folded<Expression, Unit> eacc, Folded<Property, Unit> pacc, Position epos)
      {
        this.owner=owner;
        this.ctx=ctx;
        this.id=id;
        this.eacc=eacc;
        this.pacc=pacc;
        this.epos=epos;
      }
      /// <summary>
      /// Finishes the column callback and returns null without reading p, epos or any other
      /// captured field.
      /// </summary>
      public override Unit Invoke(ImmutableArray<Position> p)
      {
        return null;
      }
    }
    /// <summary>
    /// Seed for folding the elements of a report data item when there are none.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemElementEmpty : FSharpFunc<NodePath, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportDataItemElementEmpty()
      {
      }
      public override Unit Invoke(NodePath ctx)
      {
        return null;
      }
      internal static readonly FindUsages.ReportDataItemElementEmpty Instance=new FindUsages.ReportDataItemElementEmpty();
    }
    /// <summary>
    /// Combines two folded data-item elements; the result is null regardless of di1acc and di2acc.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemElementCombine : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportDataItemElement, Unit>, Folded<ReportDataItemElement, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportDataItemElementCombine()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ReportDataItemElement, Unit> di1acc, Folded<ReportDataItemElement, Unit> di2acc)
      {
        return null;
      }
      internal static readonly FindUsages.ReportDataItemElementCombine Instance=new FindUsages.ReportDataItemElementCombine();
    }
    /// <summary>
    /// Returns the single folded report element's Result as this node's value, ignoring the
    /// context.
    /// </summary>
    [Serializable]
    internal sealed class ReportElementResult : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportElement, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportElementResult()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ReportElement, Unit> reacc)
      {
        return reacc.Result;
      }
      internal static readonly FindUsages.ReportElementResult Instance=new FindUsages.ReportElementResult();
    }
    /// <summary>
    /// Forwards the folded report layout's Result unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ReportLayoutResult : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportLayout, Unit>, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportLayoutResult()
      {
      }
      public override Unit Invoke(NodePath ctx, Folded<ReportLayout, Unit> rlacc)
      {
        return rlacc.Result;
      }
      internal static readonly FindUsages.ReportLayoutResult Instance=new FindUsages.ReportLayoutResult();
    }
    /// <summary>
    /// Generic seed that takes only the context and yields null. It is used where a node
    /// contributes nothing of its own.
    /// </summary>
    [Serializable]
    internal sealed class NodeEmpty : FSharpFunc<NodePath, Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NodeEmpty()
      {
      }
      public override Unit Invoke(NodePath ctx)
      {
        return null;
      }
      internal static readonly FindUsages.NodeEmpty Instance=new FindUsages.NodeEmpty();
    }
  }
}
