/*
 * Supplies the callbacks that a fold over the report syntax tree uses to collect PositionalNode
 * sequences. Each callback receives the current NodePath and the already-folded results of child
 * nodes, and builds the parent's sequence from those. The "Initial" types return a fixed seed for
 * a node, the "Append" types join two sibling results in order, and the "Result" types pass one
 * child's result upward unchanged. None of the shown callbacks reads the NodePath or any position
 * array it is given, so every node in the output comes from a seed or from a child result.
 * Stateless callbacks are shared through a static Instance, while seeded ones are built per fold
 * around their seed.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics {
  internal static partial class Querying {
    internal sealed partial class ElementPropertyAtPositions : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> {
      /// <summary>
      /// Folded result for the element part. Invoke reads its Result on every call, so it must be
      /// assigned before the closure is invoked.
      /// </summary>
      internal Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, IEnumerable<PositionalNode>> eacc;
      /// <summary>
      /// Folded result for the property part. Its nodes always come after the element's nodes in
      /// the output.
      /// </summary>
      internal Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pacc;

      /// <summary>
      /// The position array is ignored. The output is element nodes followed by property nodes; for
      /// example, element [a] and property [b, c] give a, b, c.
      /// </summary>
      public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Vallavan.Syntax.Position> p) {
        // Enumerable.Concat checks both sources for null at once but enumerates lazily, so child
        // sequences are only walked when the caller iterates.
        return eacc.Result.Concat(pacc.Result);
      }
    }

    /// <summary>
    /// Seed callback for a sequence of report data item elements. Its result is the starting value
    /// that AppendReportDataItemElements then extends.
    /// </summary>
    internal sealed class ReportDataItemElementsInitial : FSharpFunc<NodePath, IEnumerable<PositionalNode>> {
      /// <summary>
      /// Returned by reference on every call, not copied, so every use of this callback shares the
      /// same sequence.
      /// </summary>
      public IEnumerable<PositionalNode> initial;

      internal ReportDataItemElementsInitial(IEnumerable<PositionalNode> initial) {
        this.initial = initial;
      }

      /// <summary>
      /// The path context is ignored, so the seed is the same at every position in the tree.
      /// </summary>
      public override IEnumerable<PositionalNode> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Joins two sibling data item element results. The F# runtime can call this three-argument
    /// closure in a single call instead of through a curried chain.
    /// </summary>
    internal sealed class AppendReportDataItemElements : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal AppendReportDataItemElements() {
      }

      /// <summary>
      /// Concatenation keeps the first sibling's nodes ahead of the second's. If either side is
      /// empty, the result equals the other side. If either Result is null, Concat throws
      /// ArgumentNullException.
      /// </summary>
      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, IEnumerable<PositionalNode>> di1acc, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItemElement, IEnumerable<PositionalNode>> di2acc) {
        return di1acc.Result.Concat(di2acc.Result);
      }

      /// <summary>
      /// One shared instance is enough, because the class holds no state.
      /// </summary>
      internal static readonly AppendReportDataItemElements Instance = new AppendReportDataItemElements();
    }

    /// <summary>
    /// Lifts a report element's folded result to its parent as is, adding no nodes of its own.
    /// </summary>
    internal sealed class ReportElementResult : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportElement, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal ReportElementResult() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportElement, IEnumerable<PositionalNode>> reacc) {
        return reacc.Result;
      }

      internal static readonly ReportElementResult Instance = new ReportElementResult();
    }

    /// <summary>
    /// Passes a report layout's folded result upward unchanged.
    /// </summary>
    internal sealed class ReportLayoutResult : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLayout, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal ReportLayoutResult() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLayout, IEnumerable<PositionalNode>> rlacc) {
        return rlacc.Result;
      }

      internal static readonly ReportLayoutResult Instance = new ReportLayoutResult();
    }

    /// <summary>
    /// Seed for a list of report layouts. It is extended by AppendReportLayouts.
    /// </summary>
    internal sealed class ReportLayoutsInitial : FSharpFunc<NodePath, IEnumerable<PositionalNode>> {
      public IEnumerable<PositionalNode> initial;

      internal ReportLayoutsInitial(IEnumerable<PositionalNode> initial) {
        this.initial = initial;
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Joins consecutive report layout results, the earlier layout first.
    /// </summary>
    internal sealed class AppendReportLayouts : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLayout, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLayout, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal AppendReportLayouts() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLayout, IEnumerable<PositionalNode>> rl1acc, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLayout, IEnumerable<PositionalNode>> rl2acc) {
        return rl1acc.Result.Concat(rl2acc.Result);
      }

      internal static readonly AppendReportLayouts Instance = new AppendReportLayouts();
    }

    /// <summary>
    /// Keeps only the property result for a label property. The label identifier is dropped, so it
    /// adds no node to the output.
    /// </summary>
    internal sealed class LabelPropertyResult : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal LabelPropertyResult() {
      }

      /// <summary>
      /// The lid argument is not folded into the result.
      /// </summary>
      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Syntax.Identifier lid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pacc) {
        return pacc.Result;
      }

      internal static readonly LabelPropertyResult Instance = new LabelPropertyResult();
    }

    /// <summary>
    /// Passes a report label's result upward. The position array given as the third argument does
    /// not affect the output.
    /// </summary>
    internal sealed class ReportLabelResult : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLabel, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> {
      internal ReportLabelResult() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLabel, IEnumerable<PositionalNode>> rlacc, ImmutableArray<Vallavan.Syntax.Position> p) {
        return rlacc.Result;
      }

      internal static readonly ReportLabelResult Instance = new ReportLabelResult();
    }

    /// <summary>
    /// Seed for a list of report labels. It is joined pairwise by AppendReportLabels.
    /// </summary>
    internal sealed class ReportLabelsInitial : FSharpFunc<NodePath, IEnumerable<PositionalNode>> {
      public IEnumerable<PositionalNode> initial;

      internal ReportLabelsInitial(IEnumerable<PositionalNode> initial) {
        this.initial = initial;
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Concatenates two report label results in order. For example, [x] and [] give [x].
    /// </summary>
    internal sealed class AppendReportLabels : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLabel, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLabel, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal AppendReportLabels() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLabel, IEnumerable<PositionalNode>> rl1acc, Vallavan.Folder.Folded<Vallavan.Syntax.ReportLabel, IEnumerable<PositionalNode>> rl2acc) {
        return rl1acc.Result.Concat(rl2acc.Result);
      }

      internal static readonly AppendReportLabels Instance = new AppendReportLabels();
    }

    /// <summary>
    /// Seed for a label that has a string and optional attributes. Every argument is ignored, so
    /// such a label contributes exactly the seed.
    /// </summary>
    internal sealed class LabelWithAttributesInitial : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.Identifier, string, FSharpOption<Vallavan.Syntax.LabelAttributes>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> {
      public IEnumerable<PositionalNode> initial;

      internal LabelWithAttributesInitial(IEnumerable<PositionalNode> initial) {
        this.initial = initial;
      }

      /// <summary>
      /// Neither the text nor attributesOpt is read, whether attributesOpt is Some or None.
      /// </summary>
      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Syntax.Identifier lid, string str, FSharpOption<Vallavan.Syntax.LabelAttributes> attributesOpt, ImmutableArray<Vallavan.Syntax.Position> p) {
        return initial;
      }
    }

    /// <summary>
    /// Seed for a label given as a list of settings. The settings list and positions are ignored,
    /// so an empty or non-empty list yields the same seed.
    /// </summary>
    internal sealed class LabelWithSettingsInitial : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.Identifier, FSharpList<Vallavan.Syntax.IdentifierEqualsString>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> {
      public IEnumerable<PositionalNode> initial;

      internal LabelWithSettingsInitial(IEnumerable<PositionalNode> initial) {
        this.initial = initial;
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Syntax.Identifier lid, FSharpList<Vallavan.Syntax.IdentifierEqualsString> idss, ImmutableArray<Vallavan.Syntax.Position> p) {
        return initial;
      }
    }

    /// <summary>
    /// Builds a parent's result from its identifier and its report columns, with the identifier's
    /// nodes first.
    /// </summary>
    internal sealed class AppendIdentifierAndReportColumns : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ReportColumns, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal AppendIdentifierAndReportColumns() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<PositionalNode>> idacc, Vallavan.Folder.Folded<Vallavan.Syntax.ReportColumns, IEnumerable<PositionalNode>> rcacc) {
        return idacc.Result.Concat(rcacc.Result);
      }

      internal static readonly AppendIdentifierAndReportColumns Instance = new AppendIdentifierAndReportColumns();
    }

    /// <summary>
    /// Identifier nodes followed by data item nodes. The Positioning value passed in does not
    /// change the output.
    /// </summary>
    internal sealed class AppendIdentifierAndReportDataItems : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.Positioning, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal AppendIdentifierAndReportDataItems() {
      }

      /// <summary>
      /// The pos argument is not used, so two otherwise equal items with different positioning
      /// produce the same sequence.
      /// </summary>
      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Syntax.Positioning pos, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<PositionalNode>> idacc, Vallavan.Folder.Folded<Vallavan.Syntax.ReportDataItems, IEnumerable<PositionalNode>> rdiacc) {
        return idacc.Result.Concat(rdiacc.Result);
      }

      internal static readonly AppendIdentifierAndReportDataItems Instance = new AppendIdentifierAndReportDataItems();
    }

    /// <summary>
    /// Combines an identifier result with a property result, identifier first.
    /// </summary>
    internal sealed class AppendIdentifierAndProperty : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal AppendIdentifierAndProperty() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<PositionalNode>> idacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pacc) {
        return idacc.Result.Concat(pacc.Result);
      }

      internal static readonly AppendIdentifierAndProperty Instance = new AppendIdentifierAndProperty();
    }

    /// <summary>
    /// Seed for a run of data set changes. It is extended by AppendDataSetChanges.
    /// </summary>
    internal sealed class DataSetChangesInitial : FSharpFunc<NodePath, IEnumerable<PositionalNode>> {
      public IEnumerable<PositionalNode> initial;

      internal DataSetChangesInitial(IEnumerable<PositionalNode> initial) {
        this.initial = initial;
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Appends two data set change results, keeping their order.
    /// </summary>
    internal sealed class AppendDataSetChanges : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChange, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChange, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal AppendDataSetChanges() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChange, IEnumerable<PositionalNode>> dsc1acc, Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChange, IEnumerable<PositionalNode>> dsc2acc) {
        return dsc1acc.Result.Concat(dsc2acc.Result);
      }

      internal static readonly AppendDataSetChanges Instance = new AppendDataSetChanges();
    }

    /// <summary>
    /// Forwards a concrete data set change's result. The position array is ignored.
    /// </summary>
    internal sealed class ConcreteDataSetChangeResult : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteDataSetChange, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> {
      internal ConcreteDataSetChangeResult() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteDataSetChange, IEnumerable<PositionalNode>> cdscacc, ImmutableArray<Vallavan.Syntax.Position> pos) {
        return cdscacc.Result;
      }

      internal static readonly ConcreteDataSetChangeResult Instance = new ConcreteDataSetChangeResult();
    }

    /// <summary>
    /// Seed for a key list. It is combined by AppendKeys.
    /// </summary>
    internal sealed class KeysInitial : FSharpFunc<NodePath, IEnumerable<PositionalNode>> {
      public IEnumerable<PositionalNode> initial;

      internal KeysInitial(IEnumerable<PositionalNode> initial) {
        this.initial = initial;
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Concatenates two key results. For example, k1 yielding [a, b] and k2 yielding [c] gives a,
    /// b, c.
    /// </summary>
    internal sealed class AppendKeys : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Key, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Key, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      internal AppendKeys() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Key, IEnumerable<PositionalNode>> k1acc, Vallavan.Folder.Folded<Vallavan.Syntax.Key, IEnumerable<PositionalNode>> k2acc) {
        return k1acc.Result.Concat(k2acc.Result);
      }

      internal static readonly AppendKeys Instance = new AppendKeys();
    }

    /// <summary>
    /// First stage of a two-stage field callback. It takes five arguments and returns a closure
    /// that waits for the position array, so the fold can finish child results before positions are
    /// supplied.
    /// </summary>
    internal sealed class FieldFolder : OptimizedClosures.FSharpFunc<NodePath, bool, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>> {
      internal FieldFolder() {
      }

      /// <summary>
      /// The bool e and the identifier n are captured but do not affect the eventual output.
      /// </summary>
      public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> Invoke(NodePath ctx, bool e, Vallavan.Syntax.Identifier n, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<PositionalNode>> fieldsacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pacc) {
        // Each call allocates a new closure holding these arguments, so results from different
        // fields stay separate.
        return new FieldAtPositions(this, ctx, e, n, fieldsacc, pacc);
      }

      internal static readonly FieldFolder Instance = new FieldFolder();
    }

    /// <summary>
    /// Second stage created by FieldFolder. It holds the first-stage arguments until positions are
    /// applied.
    /// </summary>
    internal sealed class FieldAtPositions : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> {
      public FieldFolder parent;
      public NodePath ctx;
      public bool e;
      public Vallavan.Syntax.Identifier n;
      /// <summary>
      /// Folded result of the field's identifier list. Its nodes come before the property nodes.
      /// </summary>
      public Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<PositionalNode>> fieldsacc;
      public Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pacc;

      internal FieldAtPositions(FieldFolder parent, NodePath ctx, bool e, Vallavan.Syntax.Identifier n, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<PositionalNode>> fieldsacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pacc) {
        this.parent = parent;
        this.ctx = ctx;
        this.e = e;
        this.n = n;
        this.fieldsacc = fieldsacc;
        this.pacc = pacc;
      }

      /// <summary>
      /// The position array is ignored. Field list nodes are followed by property nodes, so [f1,
      /// f2] and [p] give f1, f2, p.
      /// </summary>
      public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Vallavan.Syntax.Position> p) {
        // Both Results are read when Invoke runs, not when the closure is created, so they reflect
        // the fold state at that moment.
        return fieldsacc.Result.Concat(pacc.Result);
      }
    }

    /// <summary>
    /// Passes a single key's result upward. The trailing position array does not change it.
    /// </summary>
    internal sealed class KeyResult : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Key, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> {
      internal KeyResult() {
      }

      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Key, IEnumerable<PositionalNode>> kacc, ImmutableArray<Vallavan.Syntax.Position> p) {
        return kacc.Result;
      }

      internal static readonly KeyResult Instance = new KeyResult();
    }

    internal sealed partial class AppendFields : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Field, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Field, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>> {
      /// <summary>
      /// Joins two field results. F#'s Seq.append produces a lazy sequence that walks the first
      /// input and then the second.
      /// </summary>
      internal AppendFields() {
      }

      /// <summary>
      /// An empty input on either side leaves just the other side's fields.
      /// </summary>
      public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Field, IEnumerable<PositionalNode>> f1acc, Vallavan.Folder.Folded<Vallavan.Syntax.Field, IEnumerable<PositionalNode>> f2acc) {
        // Fields in source order, the earlier one first.
        return SeqModule.Append(f1acc.Result, f2acc.Result);
      }
    }
  }
}
