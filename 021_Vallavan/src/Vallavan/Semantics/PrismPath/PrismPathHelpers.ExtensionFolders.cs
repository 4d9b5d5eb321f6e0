/*
 * Builds F# fold callbacks that search a syntax tree for a NodePath by combining the
 * already-folded results of a node's children, each a value option held in a Folded accumulator's
 * Result. Optional children arrive as F# options and are skipped by orElse when absent. The
 * optimized F# closure bases take at most five arguments, so the longer curried signatures are
 * split. A first-stage closure captures its arguments and returns a second-stage closure that
 * finishes the call. Most callbacks here ignore the context path, ids, names and positions.
 */
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath {
  using Found = FSharpValueOption<NodePath>;
  using Positions = ImmutableArray<Position>;
  using PropertyAcc = Vallavan.Folder.Folded<Property, FSharpValueOption<NodePath>>;
  using DataSetChangesAcc = Vallavan.Folder.Folded<DataSetChanges, FSharpValueOption<NodePath>>;
  using RenderingAcc = Vallavan.Folder.Folded<Rendering, FSharpValueOption<NodePath>>;
  using LabelsAcc = Vallavan.Folder.Folded<Labels, FSharpValueOption<NodePath>>;
  using FieldsAcc = Vallavan.Folder.Folded<Fields, FSharpValueOption<NodePath>>;
  using KeysAcc = Vallavan.Folder.Folded<Keys, FSharpValueOption<NodePath>>;
  using FieldGroupsAcc = Vallavan.Folder.Folded<FieldGroups, FSharpValueOption<NodePath>>;
  using CodeAcc = Vallavan.Folder.Folded<
    System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
    FSharpValueOption<NodePath>>;
  using RequestPageExtensionAcc = Vallavan.Folder.Folded<
    System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
      System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
      Identifier, ImmutableArray<Position>>,
    FSharpValueOption<NodePath>>;
  using ReportAcc = Vallavan.Folder.Folded<
    System.Tuple<Property, FSharpOption<DataSet>,
      FSharpOption<System.Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>,
        System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
        Identifier, ImmutableArray<Position>>>,
      FSharpOption<Rendering>, FSharpOption<Labels>,
      System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
    FSharpValueOption<NodePath>>;
  using ReportExtensionAcc = Vallavan.Folder.Folded<
    System.Tuple<Property, FSharpOption<DataSetChanges>,
      FSharpOption<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
        System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
        Identifier, ImmutableArray<Position>>>,
      FSharpOption<Rendering>, FSharpOption<Labels>,
      System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
    FSharpValueOption<NodePath>>;

  public static partial class PrismPathHelpers {
    /// <summary>
    /// Keeps found when it is already Some, so an earlier child's hit keeps priority. A null acc is
    /// F#'s None for an option, meaning the child is absent, and found passes through unchanged.
    /// Example: found None and acc Some with Result Some(p) gives Some(p); found Some(q) gives
    /// Some(q) whatever acc holds.
    /// </summary>
    static Found orElse<T>(Found found, FSharpOption<Vallavan.Folder.Folded<T, Found>> acc) {
      if (acc == null) {
        return found;
      }
      var next = acc.Value.Result;
      return found.IsSome ? found : next;
    }

    internal sealed partial class ReportBodyPassThrough : OptimizedClosures.FSharpFunc<NodePath, int, string, ReportAcc, Positions, Found> {
      /// <summary>
      /// Passes the report body's folded result straight through; the context, id, name and
      /// positions are not consulted.
      /// </summary>
      public override Found Invoke(NodePath ctx, int id, string name, ReportAcc rbacc, Positions p) {
        return rbacc.Result;
      }

      /// <summary>
      /// The callback holds no state, so this one shared instance can be reused across folds.
      /// </summary>
      internal static readonly ReportBodyPassThrough Instance = new ReportBodyPassThrough();
    }

    /// <summary>
    /// First stage of a seven-argument curried callback. It takes the context plus the property,
    /// dataset-change, request-page-extension and rendering accumulators. It returns a
    /// PageExtensionRest holding the four accumulators, which then receives the labels and code
    /// arguments; ctx is dropped.
    /// </summary>
    internal sealed class PageExtensionFolder : OptimizedClosures.FSharpFunc<NodePath, PropertyAcc,
      FSharpOption<DataSetChangesAcc>, FSharpOption<RequestPageExtensionAcc>, FSharpOption<RenderingAcc>,
      FSharpFunc<FSharpOption<LabelsAcc>, FSharpFunc<CodeAcc, Found>>> {
      public override FSharpFunc<FSharpOption<LabelsAcc>, FSharpFunc<CodeAcc, Found>> Invoke(
        NodePath ctx, PropertyAcc pacc, FSharpOption<DataSetChangesAcc> dscacc,
        FSharpOption<RequestPageExtensionAcc> rpeacc, FSharpOption<RenderingAcc> reacc) {
        return new PageExtensionRest(pacc, dscacc, rpeacc, reacc);
      }

      internal static readonly PageExtensionFolder Instance = new PageExtensionFolder();
    }

    internal sealed class PageExtensionRest : OptimizedClosures.FSharpFunc<FSharpOption<LabelsAcc>, CodeAcc, Found> {
      private readonly PropertyAcc pacc;
      private readonly FSharpOption<DataSetChangesAcc> dscacc;
      private readonly FSharpOption<RequestPageExtensionAcc> rpeacc;
      private readonly FSharpOption<RenderingAcc> reacc;

      internal PageExtensionRest(PropertyAcc pacc, FSharpOption<DataSetChangesAcc> dscacc,
        FSharpOption<RequestPageExtensionAcc> rpeacc, FSharpOption<RenderingAcc> reacc) {
        this.pacc = pacc;
        this.dscacc = dscacc;
        this.rpeacc = rpeacc;
        this.reacc = reacc;
      }

      /// <summary>
      /// Checks results in a fixed priority: property, dataset changes, request page extension,
      /// rendering, labels, then code. The first Some wins, so reordering these lines changes which
      /// path is reported when several children match. Property and code are not options and are
      /// read directly.
      /// </summary>
      public override Found Invoke(FSharpOption<LabelsAcc> lsacc, CodeAcc cacc) {
        var found = pacc.Result;
        found = orElse(found, dscacc);
        found = orElse(found, rpeacc);
        found = orElse(found, reacc);
        found = orElse(found, lsacc);
        var code = cacc.Result;
        // Code is the final fallback: if every earlier result is None, its result is returned even
        // when that is None too.
        return found.IsSome ? found : code;
      }
    }

    /// <summary>
    /// Five-argument first stage of a six-argument callback. Only the body accumulator is kept,
    /// captured in a ReportExtensionPositions that takes the trailing positions argument.
    /// </summary>
    internal sealed class ReportExtensionFolder : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference,
      ReportExtensionAcc, FSharpFunc<Positions, Found>> {
      public override FSharpFunc<Positions, Found> Invoke(NodePath ctx, int id, string name, ObjectReference oref, ReportExtensionAcc rebacc) {
        return new ReportExtensionPositions(rebacc);
      }

      internal static readonly ReportExtensionFolder Instance = new ReportExtensionFolder();
    }

    internal sealed class ReportExtensionPositions : FSharpFunc<Positions, Found> {
      private readonly ReportExtensionAcc rebacc;

      internal ReportExtensionPositions(ReportExtensionAcc rebacc) {
        this.rebacc = rebacc;
      }

      /// <summary>
      /// Ignores the positions and yields the captured body result.
      /// </summary>
      public override Found Invoke(Positions p) {
        return rebacc.Result;
      }
    }

    internal sealed class FieldsAndKeysFolder : OptimizedClosures.FSharpFunc<NodePath, PropertyAcc, FieldsAcc, KeysAcc,
      FSharpOption<FieldGroupsAcc>, FSharpFunc<CodeAcc, Found>> {
      /// <summary>
      /// Captures this folder, the context and all four accumulators, including the optional
      /// field-groups one, into a vl closure that receives the code accumulator.
      /// </summary>
      public override FSharpFunc<CodeAcc, Found> Invoke(NodePath ctx, PropertyAcc pacc, FieldsAcc facc, KeysAcc kacc, FSharpOption<FieldGroupsAcc> gacc) {
        return new vl(this, ctx, pacc, facc, kacc, gacc);
      }

      internal static readonly FieldsAndKeysFolder Instance = new FieldsAndKeysFolder();
    }
  }
}
