/*
 * Function objects that a fold over syntax nodes uses to combine name-resolution results for node
 * kinds such as ControlChange, ActionChange, ViewChange, AnalysisViewChange and ReportDataItems.
 * Each takes a NodePath and one or more Folded values, whose Result sequences already hold the
 * resolutions gathered for child nodes, and returns an IEnumerable<NameResolutionResult>.
 * Combining types join their children's Result sequences in argument order through Seq.append,
 * pass-through types return the single child's Result unchanged, and constant types return a
 * sequence captured when they were built. None of them reads the NodePath, Positioning, Position
 * arrays or keyword Identifier it receives, so each output depends only on the accumulated
 * results. Stateless types share one static Instance, while constant types need a new object for
 * each captured sequence.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Semantics;
using Vallavan.Syntax;

using Vallavan.Folder;

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
  /// <summary>
  /// Joins an Identifier's results with those of an Identifier list. Because it holds no state, the
  /// single Instance is reused at every fold step. Extending OptimizedClosures.FSharpFunc lets F#
  /// callers pass all four arguments in one call instead of applying them one at a time.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendIdentifierResults : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendIdentifierResults Instance = new AppendIdentifierResults();

    [DebuggerNonUserCode]
    internal AppendIdentifierResults()
    {
    }

    /// <summary>
    /// The NodePath and Positioning arguments are there only to match the fold's signature and are
    /// never read.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Positioning psng, Folded<Identifier, IEnumerable<NameResolutionResult>> aidacc, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>> cidsacc)
    {
      // Seq.append is lazy, so nothing is enumerated here, and the identifier's results come
      // before the list's. For example, an identifier Result of [a] and a list Result of [b, c]
      // enumerate as a, b, c.
      return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, cidsacc.Result);
    }
  }

  /// <summary>
  /// Returns the same sequence for whatever node it is applied to, which fits a node that has no
  /// child results to combine. It carries a captured value, so unlike the combining types it has no
  /// shared Instance and must be built once per sequence.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantResults : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal ConstantResults(IEnumerable<NameResolutionResult> initial)
    {
      // Stores the reference as given, without copying, so callers later enumerate whatever that
      // sequence yields at that time.
      this.initial = initial;
    }

    /// <summary>
    /// Hidden from debugger variable windows. Because it is public, code in the assembly that holds
    /// the object can replace it, and every later Invoke then returns the new value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    /// <summary>
    /// Ignores the node and returns the identical reference on each call, including null if null
    /// was captured.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
    {
      return initial;
    }
  }

  /// <summary>
  /// Concatenates the results of two ControlChange children, the first child's results before the
  /// second's.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConcatControlChanges : OptimizedClosures.FSharpFunc<NodePath, Folded<ControlChange, IEnumerable<NameResolutionResult>>, Folded<ControlChange, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ConcatControlChanges Instance = new ConcatControlChanges();

    [DebuggerNonUserCode]
    internal ConcatControlChanges()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ControlChange, IEnumerable<NameResolutionResult>> cc1acc, Folded<ControlChange, IEnumerable<NameResolutionResult>> cc2acc)
    {
      // Argument order matters: swapping the two accumulators would put the second child's
      // resolutions ahead of the first's in the combined sequence.
      return Microsoft.FSharp.Collections.SeqModule.Append(cc1acc.Result, cc2acc.Result);
    }
  }

  /// <summary>
  /// Passes through the results of one ControlChange child untouched, for a node whose only
  /// contributing part is that change.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ControlChangeOnlyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ControlChange, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ControlChangeOnlyResolver Instance = new ControlChangeOnlyResolver();

    [DebuggerNonUserCode]
    internal ControlChangeOnlyResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ControlChange, IEnumerable<NameResolutionResult>> ccacc)
    {
      return ccacc.Result;
    }
  }

  /// <summary>
  /// Returns the ConcreteActionChange child's results. The trailing ImmutableArray&lt;Position&gt;
  /// is part of the fold's signature but adds nothing to the output.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConcreteActionChangeResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcreteActionChange, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ConcreteActionChangeResolver Instance = new ConcreteActionChangeResolver();

    [DebuggerNonUserCode]
    internal ConcreteActionChangeResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ConcreteActionChange, IEnumerable<NameResolutionResult>> cacacc, ImmutableArray<Position> p)
    {
      return cacacc.Result;
    }
  }

  /// <summary>
  /// Yields the Identifier's results followed by the PageAction's results; the Positioning argument
  /// is not consulted.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendIdentifierPageAction : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<PageAction, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendIdentifierPageAction Instance = new AppendIdentifierPageAction();

    [DebuggerNonUserCode]
    internal AppendIdentifierPageAction()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Positioning p, Folded<Identifier, IEnumerable<NameResolutionResult>> aidacc, Folded<PageAction, IEnumerable<NameResolutionResult>> paacc)
    {
      // With an empty identifier sequence, the output is exactly the page action's sequence,
      // enumerated lazily.
      return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, paacc.Result);
    }
  }

  /// <summary>
  /// Appends a Property's results after an Identifier's. It behaves the same as
  /// AppendIdentifierAndPropertyResults further down, and neither one inspects the node path.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendIdentifierWithProperty : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendIdentifierWithProperty Instance = new AppendIdentifierWithProperty();

    [DebuggerNonUserCode]
    internal AppendIdentifierWithProperty()
    {
    }

    /// <summary>
    /// Only the two Result sequences are read. Any other data carried by the Folded values plays no
    /// part in this combination.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<NameResolutionResult>> aidacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc)
    {
      return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, pacc.Result);
    }
  }

  /// <summary>
  /// Same shape and behaviour as AppendIdentifierResults: the identifier's results come first, then
  /// the identifier list's.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendIdentifierWithList : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendIdentifierWithList Instance = new AppendIdentifierWithList();

    [DebuggerNonUserCode]
    internal AppendIdentifierWithList()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Positioning psng, Folded<Identifier, IEnumerable<NameResolutionResult>> aidacc, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>> idsacc)
    {
      return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, idsacc.Result);
    }
  }

  /// <summary>
  /// Another constant resolver for leaf nodes. Like ConstantResults, it keeps its own captured
  /// sequence and is therefore constructed per use rather than shared.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ActionChangeEmptyResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal ActionChangeEmptyResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
    {
      // Returns the captured reference whatever the node, so every leaf built with the same
      // sequence yields the same results.
      return initial;
    }
  }

  /// <summary>
  /// Concatenates the results of two ActionChange children in argument order, with no
  /// deduplication. If both children resolved the same name, both entries remain.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ActionChangeResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ActionChange, IEnumerable<NameResolutionResult>>, Folded<ActionChange, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ActionChangeResolver Instance = new ActionChangeResolver();

    [DebuggerNonUserCode]
    internal ActionChangeResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ActionChange, IEnumerable<NameResolutionResult>> ac1acc, Folded<ActionChange, IEnumerable<NameResolutionResult>> ac2acc)
    {
      // Seq.append enumerates ac1acc.Result fully before starting ac2acc.Result, and it re-reads
      // both sources each time the returned sequence is enumerated.
      return Microsoft.FSharp.Collections.SeqModule.Append(ac1acc.Result, ac2acc.Result);
    }
  }

  /// <summary>
  /// Pass-through for a node with a single ActionChange child: that child's results become the
  /// node's results.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ActionChangeOnlyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ActionChange, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ActionChangeOnlyResolver Instance = new ActionChangeOnlyResolver();

    [DebuggerNonUserCode]
    internal ActionChangeOnlyResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ActionChange, IEnumerable<NameResolutionResult>> acacc)
    {
      return acacc.Result;
    }
  }

  /// <summary>
  /// Returns the ConcreteViewChange child's results and ignores the Position array supplied with
  /// them.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConcreteViewChangeResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcreteViewChange, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ConcreteViewChangeResolver Instance = new ConcreteViewChangeResolver();

    [DebuggerNonUserCode]
    internal ConcreteViewChangeResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ConcreteViewChange, IEnumerable<NameResolutionResult>> cvcacc, ImmutableArray<Position> p)
    {
      return cvcacc.Result;
    }
  }

  /// <summary>
  /// Combines an optional identifier's results with the folded results of a list of tuples. Each
  /// tuple holds an Identifier, a Property, an optional PageExtensionLayout and positions, and all
  /// of them are already reduced into viewacc.Result, so only that sequence is read here.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendOptionalIdViewList : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>>, Identifier, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendOptionalIdViewList Instance = new AppendOptionalIdViewList();

    [DebuggerNonUserCode]
    internal AppendOptionalIdViewList()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>> idOptacc, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> viewacc, Identifier keywordId)
    {
      // The optional identifier's results come first. The keyword Identifier is accepted but
      // contributes no results.
      return Microsoft.FSharp.Collections.SeqModule.Append(idOptacc.Result, viewacc.Result);
    }
  }

  /// <summary>
  /// Yields an Identifier's results followed by a Property's results. It is stateless and shared
  /// through Instance.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendIdentifierAndPropertyResults : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendIdentifierAndPropertyResults Instance = new AppendIdentifierAndPropertyResults();

    [DebuggerNonUserCode]
    internal AppendIdentifierAndPropertyResults()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<NameResolutionResult>> idacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc)
    {
      return Microsoft.FSharp.Collections.SeqModule.Append(idacc.Result, pacc.Result);
    }
  }

  /// <summary>
  /// Optional identifier followed by a plain Identifier list, in that order. The Positioning and
  /// keyword arguments are unused.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendOptionalIdWithList : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>>, Identifier, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendOptionalIdWithList Instance = new AppendOptionalIdWithList();

    [DebuggerNonUserCode]
    internal AppendOptionalIdWithList()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>> idOptacc, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>> viewacc, Identifier keywordId)
    {
      return Microsoft.FSharp.Collections.SeqModule.Append(idOptacc.Result, viewacc.Result);
    }
  }

  /// <summary>
  /// Constant resolver for leaf nodes of the view-change fold. It returns the sequence it was
  /// constructed with, whatever the node.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantViewChangeResults : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal ConstantViewChangeResults(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
    {
      return initial;
    }
  }

  /// <summary>
  /// Concatenates two ViewChange children's results, first before second.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConcatViewChanges : OptimizedClosures.FSharpFunc<NodePath, Folded<ViewChange, IEnumerable<NameResolutionResult>>, Folded<ViewChange, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ConcatViewChanges Instance = new ConcatViewChanges();

    [DebuggerNonUserCode]
    internal ConcatViewChanges()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ViewChange, IEnumerable<NameResolutionResult>> view1acc, Folded<ViewChange, IEnumerable<NameResolutionResult>> view2acc)
    {
      // Because of lazy appending, a long chain of these concatenations is walked only when the
      // final sequence is enumerated.
      return Microsoft.FSharp.Collections.SeqModule.Append(view1acc.Result, view2acc.Result);
    }
  }

  /// <summary>
  /// Pass-through for a node with a single ViewChange child.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ViewChangeOnlyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ViewChange, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ViewChangeOnlyResolver Instance = new ViewChangeOnlyResolver();

    [DebuggerNonUserCode]
    internal ViewChangeOnlyResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ViewChange, IEnumerable<NameResolutionResult>> viewacc)
    {
      return viewacc.Result;
    }
  }

  /// <summary>
  /// Puts the optional identifier's results ahead of those folded from an AnalysisView list. The
  /// keyword Identifier and the Positioning are unused.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendOptionalIdAnalysisViews : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>>, Folded<FSharpList<AnalysisView>, IEnumerable<NameResolutionResult>>, Identifier, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendOptionalIdAnalysisViews Instance = new AppendOptionalIdAnalysisViews();

    [DebuggerNonUserCode]
    internal AppendOptionalIdAnalysisViews()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>> idOptAcc, Folded<FSharpList<AnalysisView>, IEnumerable<NameResolutionResult>> avsacc, Identifier keywordId)
    {
      return Microsoft.FSharp.Collections.SeqModule.Append(idOptAcc.Result, avsacc.Result);
    }
  }

  /// <summary>
  /// Yields the Identifier's results, then the Property's. The trailing Position array is not read.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendIdentifierPropertyAt : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendIdentifierPropertyAt Instance = new AppendIdentifierPropertyAt();

    [DebuggerNonUserCode]
    internal AppendIdentifierPropertyAt()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<NameResolutionResult>> idacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc, ImmutableArray<Position> p)
    {
      return Microsoft.FSharp.Collections.SeqModule.Append(idacc.Result, pacc.Result);
    }
  }

  /// <summary>
  /// Same combination as AppendOptionalIdWithList, optional identifier first and identifier list
  /// second, with the keyword argument ignored.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendOptionalIdKeywordViews : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>>, Identifier, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AppendOptionalIdKeywordViews Instance = new AppendOptionalIdKeywordViews();

    [DebuggerNonUserCode]
    internal AppendOptionalIdKeywordViews()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>> idOptAcc, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>> avsacc, Identifier keyword)
    {
      return Microsoft.FSharp.Collections.SeqModule.Append(idOptAcc.Result, avsacc.Result);
    }
  }

  /// <summary>
  /// Puts the results of one AnalysisViewChange ahead of the results folded from an
  /// AnalysisViewChange list.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AnalysisViewChangeResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<AnalysisViewChange, IEnumerable<NameResolutionResult>>, Folded<FSharpList<AnalysisViewChange>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AnalysisViewChangeResolver Instance = new AnalysisViewChangeResolver();

    [DebuggerNonUserCode]
    internal AnalysisViewChangeResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<AnalysisViewChange, IEnumerable<NameResolutionResult>> aview1acc, Folded<FSharpList<AnalysisViewChange>, IEnumerable<NameResolutionResult>> aview2acc)
    {
      // Example: if the single change yields [x] and the list yields [y, z], the combined sequence
      // enumerates x, y, z.
      return Microsoft.FSharp.Collections.SeqModule.Append(aview1acc.Result, aview2acc.Result);
    }
  }

  /// <summary>
  /// Pass-through for a node whose only contributing child is a list of AnalysisViewChange values.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AnalysisViewChangeListResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<AnalysisViewChange>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly AnalysisViewChangeListResolver Instance = new AnalysisViewChangeListResolver();

    [DebuggerNonUserCode]
    internal AnalysisViewChangeListResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<FSharpList<AnalysisViewChange>, IEnumerable<NameResolutionResult>> avsacc)
    {
      return avsacc.Result;
    }
  }

  /// <summary>
  /// Returns the ReportDataItems child's results and ignores the Position array supplied with them.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReportDataItemsResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportDataItems, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    internal static readonly ReportDataItemsResolver Instance = new ReportDataItemsResolver();

    [DebuggerNonUserCode]
    internal ReportDataItemsResolver()
    {
    }

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ReportDataItems, IEnumerable<NameResolutionResult>> dsiacc, ImmutableArray<Position> p)
    {
      return dsiacc.Result;
    }
  }

  /// <summary>
  /// Constant resolver for analysis nodes. It captures one sequence at construction and returns it
  /// for every node it is applied to.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantAnalysisResults : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal ConstantAnalysisResults(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
    {
      return initial;
    }
  }
}
