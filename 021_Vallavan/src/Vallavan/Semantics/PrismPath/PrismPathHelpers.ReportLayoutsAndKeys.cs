/*
 * Supplies the per-node combining functions for a fold that searches syntax trees of report
 * layouts, labels, data-set changes, keys, fields and system fields for a NodePath. Each result is
 * an FSharpValueOption that is ValueNone when nothing was found. A combiner receives the current
 * NodePath context and the folded results of a node's children, and returns one of those results
 * unchanged. It prefers the earlier child: the first folded argument wins unless it is ValueNone,
 * and otherwise the next one is returned. Leaf handlers instead return an initial value that their
 * constructor stores, and the stateless combiners are shared through static readonly singletons.
 */
namespace Vallavan.Semantics.PrismPath;

using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

public static partial class PrismPathHelpers {
  internal sealed partial class FirstReportLayoutPath : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    /// <summary>
    /// One shared instance serves every fold and every call, because the combiner keeps no state
    /// between invocations.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.FirstReportLayoutPath Instance = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.FirstReportLayoutPath();

    /// <summary>The first path found, the earlier layout first.</summary>
    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> l1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> l2acc) {
      // The left layout's result is read first, and the right one is read only if the left is
      // empty. For example, left ValueSome(a) with right ValueSome(b) gives a. Left ValueNone with
      // right ValueSome(b) gives b. Both ValueNone gives ValueNone.
      var first = l1acc.Result;
      // IsSome is the same test the other combiners make by comparing Tag with ValueNone, so every
      // combiner here picks its result by the same rule.
      return first.IsSome ? first : l2acc.Result;
    }
  }
  /// <summary>
  /// Combiner for a layout node made of an identifier and a property. The identifier arrives raw,
  /// not folded, so it is never searched, and the result is exactly what the property's fold
  /// produced, ValueNone included.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReportLayoutPassThrough : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal ReportLayoutPassThrough() : base() {
    }

    /// <summary>
    /// The context and lid take no part in the result, so any path this node yields comes from
    /// inside the property subtree.
    /// </summary>
    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier lid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc) {
      return pacc.Result;
    }

    /// <summary>
    /// Shared stateless instance of this combiner, reused by every caller.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ReportLayoutPassThrough cun = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ReportLayoutPassThrough();
  }
  /// <summary>
  /// Combiner for a node that wraps a report label together with a positions array. It forwards the
  /// wrapped label's folded result unchanged, so the positions never change which path is found,
  /// even when the array is empty or default.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReportLabelPassThrough : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal ReportLabelPassThrough() : base() {
    }

    /// <summary>
    /// The result is the label subtree's result as is, whether that is ValueSome or ValueNone.
    /// </summary>
    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> rlacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      return rlacc.Result;
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ReportLabelPassThrough Instance = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ReportLabelPassThrough();
  }
  /// <summary>
  /// Leaf handler that takes only the context and returns the value stored at construction,
  /// whatever ctx is. If that value is ValueNone, an enclosing combiner falls through to the next
  /// sibling's result. If it is ValueSome, it beats any later sibling.
  /// </summary>
  [global::System.Serializable]
  internal sealed class se : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    /// <summary>
    /// A public, non-readonly field that debugger views hide. Assigning it after construction
    /// changes what every later Invoke returns.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal se(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) : base() {
      this.initial = initial;
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx) {
      return initial;
    }
  }
  /// <summary>
  /// Combiner for two consecutive report labels. rl1acc's result wins when it holds a value, and
  /// otherwise rl2acc's result is returned as is, which may also be ValueNone.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sg : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sg() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> rl1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> rl2acc) {
      // Both results are read before the test, unlike the layout combiner above, which reads the
      // second result only when the first is empty.
      var result = rl1acc.Result;
      var result_1 = rl2acc.Result;
      // The test covers only ValueNone: any ValueSome from the first label is returned even when
      // the second label also found a path. For example, ValueSome(x) with ValueSome(y) gives x.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    /// <summary>
    /// Shared stateless instance, since the combiner holds no fields.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sg cup = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sg();
  }
  /// <summary>
  /// Leaf handler for a label made of an identifier, a string, optional LabelAttributes and
  /// positions. None of these is inspected, so the label yields the stored initial value whatever
  /// its text. That holds when attributesOpt is None as well, which FSharpOption represents as
  /// null.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sh : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, string, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    /// <summary>
    /// Public, mutable and hidden from debugger views. The Invoke below returns it directly, so its
    /// value at call time is what the label contributes.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sh(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) : base() {
      this.initial = initial;
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier lid, string str, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attributesOpt, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      return initial;
    }
  }
  /// <summary>
  /// Leaf handler for an identifier paired with a list of IdentifierEqualsString entries and
  /// positions. The list is not traversed, so an empty list and a long one alike yield the stored
  /// initial value.
  /// </summary>
  [global::System.Serializable]
  internal sealed class si : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    /// <summary>
    /// Public, mutable and hidden from debugger views. Invoke returns whatever this holds when it
    /// is called.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal si(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) : base() {
      this.initial = initial;
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier lid, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString> idss, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      return initial;
    }
  }
  /// <summary>
  /// Combiner for an identifier followed by report columns. The identifier's folded result is
  /// preferred, and the columns are consulted only when the identifier found nothing.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sj : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportColumns, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sj() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportColumns, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> rcacc) {
      var result = idacc.Result;
      var result_1 = rcacc.Result;
      // For example, identifier ValueNone with columns ValueSome(c) gives c. Identifier
      // ValueSome(i) gives i whatever the columns found.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sj cuq = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sj();
  }
  /// <summary>
  /// Combiner for a node with a Positioning value, an identifier and report data items. pos does
  /// not affect the outcome. The identifier's folded result wins when present, otherwise the data
  /// items' result is returned.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sk : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Positioning, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sk() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Syntax.Positioning pos, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> rdiacc) {
      var result = idacc.Result;
      var result_1 = rdiacc.Result;
      // Both ValueNone gives ValueNone, so a node whose identifier and data items found nothing
      // contributes nothing to its parent.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sk cur = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sk();
  }
  /// <summary>
  /// Combiner for a node made of an identifier and a property, where both are folded. It differs
  /// from ReportLayoutPassThrough, which never searches the identifier. Here the identifier's
  /// result is tried first and the property's result is the fallback.
  /// </summary>
  [global::System.Serializable]
  internal sealed class IdentifierBeforeProperty : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal IdentifierBeforeProperty() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc) {
      var result = idacc.Result;
      var result_1 = pacc.Result;
      // Identifier ValueSome(i) with property ValueSome(q) gives i. Identifier ValueNone with
      // property ValueSome(q) gives q.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    /// <summary>
    /// Shared stateless instance, reused by the positioned variant's callers as well as its own.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.IdentifierBeforeProperty Instance = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.IdentifierBeforeProperty();
  }
  /// <summary>
  /// Leaf handler that takes only the context and returns the stored initial value. It behaves the
  /// same as the other context-only leaf above, as a separate type.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sm : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    /// <summary>
    /// Mutable public field read on every Invoke. Changing it after construction changes later
    /// results.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sm(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) : base() {
      this.initial = initial;
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx) {
      return initial;
    }
  }
  /// <summary>
  /// Combiner for two consecutive data-set changes. The first change's result wins when it holds a
  /// value, so across a sequence combined this way the earlier change's path is kept.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sn : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DataSetChange, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DataSetChange, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sn() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DataSetChange, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> dsc1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DataSetChange, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> dsc2acc) {
      var result = dsc1acc.Result;
      var result_1 = dsc2acc.Result;
      // The second result is returned unexamined, so ValueNone from both changes propagates upward
      // as ValueNone.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sn cut = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sn();
  }
  /// <summary>
  /// Combiner for a concrete data-set change wrapped with positions. The wrapped change's folded
  /// result is forwarded as is, and pos has no effect on it.
  /// </summary>
  [global::System.Serializable]
  internal sealed class so : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteDataSetChange, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal so() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteDataSetChange, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> cdscacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> pos) {
      return cdscacc.Result;
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.so cuu = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.so();
  }
  /// <summary>
  /// Another context-only leaf handler that returns its stored initial value regardless of ctx.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sp : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    /// <summary>
    /// Public and mutable. Invoke reads it at call time rather than copying it once.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sp(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) : base() {
      this.initial = initial;
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx) {
      return initial;
    }
  }
  /// <summary>
  /// Combiner for two consecutive keys. k1acc's result is preferred, and k2acc's result is used
  /// only when the first key found nothing.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sq : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sq() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> k1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> k2acc) {
      var result = k1acc.Result;
      var result_1 = k2acc.Result;
      // For example, first key ValueNone with second key ValueSome(k) gives k, and both ValueNone
      // gives ValueNone.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sq cuv = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sq();
  }
  /// <summary>
  /// A curried combiner. It takes the context, a bool e, an identifier n, the folded identifier
  /// list and the folded property, and returns a function that still awaits the positions array. No
  /// result is computed until that returned function is invoked.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sr : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, bool, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sr() : base() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode()]
    public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> Invoke(NodePath ctx, bool e, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc) {
      // Each call allocates a new ss that captures these arguments and this instance. The path
      // choice happens only when the caller supplies positions.
      return new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ss(this, ctx, e, n, fieldsacc, pacc);
    }

    /// <summary>
    /// Shared instance of the outer, stateless part. Per-call data lives in the ss objects it
    /// creates.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sr cuw = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sr();
  }
  /// <summary>
  /// Closure created by sr.Invoke that holds the captured arguments until the positions array
  /// arrives, then picks a path from the two captured folded results.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ss : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    /// <summary>
    /// Back-reference to the sr that created this closure, hidden from debugger views.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sr cux;
    public NodePath ctx;
    public bool e;
    public global::Vallavan.Syntax.Identifier n;
    public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc;
    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc;
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal ss(global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sr outer, NodePath ctx, bool e, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc) : base() {
      this.cux = outer;
      this.ctx = ctx;
      this.e = e;
      this.n = n;
      this.fieldsacc = fieldsacc;
      this.pacc = pacc;
    }

    /// <summary>
    /// The fields list's result wins when present, otherwise the property's result is returned. p,
    /// e and n do not change the choice. For example, fields ValueNone with property ValueSome(q)
    /// gives q.
    /// </summary>
    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      var fieldsacc = this.fieldsacc;
      var pacc = this.pacc;
      var result = fieldsacc.Result;
      var result_1 = pacc.Result;
      // Same rule as the two-argument combiners: only ValueNone from the first result lets the
      // second through.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }
  }
  /// <summary>
  /// Combiner for a key wrapped with positions. It forwards the key's folded result unchanged, and
  /// p has no influence.
  /// </summary>
  [global::System.Serializable]
  internal sealed class st : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal st() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> kacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      return kacc.Result;
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.st cuy = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.st();
  }
  /// <summary>
  /// Combiner for two consecutive fields. f1acc's result wins when it holds a value, otherwise
  /// f2acc's result is returned, ValueNone included.
  /// </summary>
  [global::System.Serializable]
  internal sealed class su : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Field, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Field, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal su() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Field, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> f1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Field, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> f2acc) {
      var result = f1acc.Result;
      var result_1 = f2acc.Result;
      // Fields ValueSome(a) and ValueSome(b) give a, so of two fields that both match, the earlier
      // one's path is the one reported.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.su cuz = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.su();
  }
  /// <summary>
  /// Combiner for a node that carries a tuple of an int, an identifier and a TypeDefinition, plus
  /// folded results and positions. The tuple is not inspected. The folded type definition's result
  /// is preferred, with the property's result as the fallback.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sv : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::System.Tuple<int, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.TypeDefinition>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sv() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::System.Tuple<int, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.TypeDefinition> fh, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> tdacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      var result = tdacc.Result;
      var result_1 = pacc.Result;
      // Type definition ValueNone with property ValueSome(q) gives q. Type definition ValueSome(t)
      // gives t whatever the property found.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sv cva = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sv();
  }
  /// <summary>
  /// Leaf handler for a single SystemField. sf is not inspected, so every system field yields the
  /// stored initial value.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sw : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.SystemField, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    /// <summary>
    /// Public, mutable and hidden from debugger views. Invoke returns its current value.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sw(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) : base() {
      this.initial = initial;
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Syntax.SystemField sf) {
      return initial;
    }
  }
  /// <summary>
  /// Combiner for one folded system field paired with a folded list of system fields. The single
  /// field's result is preferred over the list's. For example, sfacc ValueSome(a) with sfsacc
  /// ValueSome(b) gives a.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sx : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.SystemField, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sx() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.SystemField, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> sfacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> sfsacc) {
      var result = sfacc.Result;
      var result_1 = sfsacc.Result;
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        // When the single field found nothing, the list's result is returned as is, so an empty or
        // non-matching list leaves ValueNone.
        return result_1;
      } else {
        return result;
      }
    }

    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sx cvb = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sx();
  }
  /// <summary>
  /// Variant of IdentifierBeforeProperty for nodes that also carry positions. It is a separate type
  /// because its Invoke takes four arguments instead of three.
  /// </summary>
  [global::System.Serializable]
  internal sealed class PositionedIdentifierBeforeProperty : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal PositionedIdentifierBeforeProperty() : base() {
    }

    /// <summary>
    /// Same preference as IdentifierBeforeProperty: identifier first, then property. The extra positions argument p is
    /// ignored.
    /// </summary>
    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      var result = idacc.Result;
      var result_1 = pacc.Result;
      // Identifier ValueNone with property ValueSome(q) gives q. Identifier ValueSome(i) gives i.
      if (result.Tag == global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>.Tags.ValueNone) {
        return result_1;
      } else {
        return result;
      }
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.PositionedIdentifierBeforeProperty Instance = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.PositionedIdentifierBeforeProperty();
  }
  /// <summary>
  /// Combiner for a field wrapped with positions. It forwards the field's folded result unchanged,
  /// so p never affects which path is found.
  /// </summary>
  [global::System.Serializable]
  internal sealed class sz : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Field, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sz() : base() {
    }

    public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Field, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> facc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
      return facc.Result;
    }

    /// <summary>
    /// Shared stateless instance of this combiner.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sz cve = new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.sz();
  }
}
