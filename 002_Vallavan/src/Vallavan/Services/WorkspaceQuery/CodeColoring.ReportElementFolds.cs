/*
 * Supplies the F# function objects that a fold over report data items, columns, elements and
 * expressions uses to merge already-folded child results into one sequence of colored statements.
 * Each combiner takes the Result of its Folded arguments and joins them with Seq.append, so the
 * first child's statements are yielded before the second's and the joined sequence stays lazy. The
 * pair builders work in two calls: the first captures the node's parts in a bound join object, and
 * the later call with a position array yields the appended sequence. The constant-sequence
 * closures hand back one stored sequence for any path.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using ColoredStatements = System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>;

namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class CodeColoring
  {
    internal sealed partial class DataItemsAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportDataItems, ColoredStatements>, Folded<ReportDataItems, ColoredStatements>, ColoredStatements>
    {
      /// <summary>
      /// Only the two Result sequences shape the output; the path is not read, so the merge is
      /// identical at every depth. Example: results [a] and [b, c] give a, b, c.
      /// </summary>
      public override ColoredStatements Invoke(NodePath ctx, Folded<ReportDataItems, ColoredStatements> dsi1acc, Folded<ReportDataItems, ColoredStatements> dsi2acc) =>
        SeqModule.Append(dsi1acc.Result, dsi2acc.Result);

      /// <summary>
      /// A single shared instance serves every fold because the object holds no state.
      /// </summary>
      internal static readonly DataItemsAppender DataItemsAppenderInstance = new DataItemsAppender();
    }

    /// <summary>
    /// Curried builder for an element paired with a property: the five-argument call defers the
    /// append until the position array is supplied.
    /// </summary>
    [Serializable]
    internal sealed class ElementPairBuilder : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<ReportDataItemElement, ColoredStatements>, Folded<Property, ColoredStatements>, FSharpFunc<ImmutableArray<Position>, ColoredStatements>>
    {
      internal ElementPairBuilder()
      {
      }

      /// <summary>
      /// Returns a fresh BoundElementJoin that holds this builder and all five arguments, so
      /// nothing is appended until that object is invoked.
      /// </summary>
      public override FSharpFunc<ImmutableArray<Position>, ColoredStatements> Invoke(NodePath ctx, Identifier id, ObjectReference tref, Folded<ReportDataItemElement, ColoredStatements> eltacc, Folded<Property, ColoredStatements> pacc) =>
        new BoundElementJoin(this, ctx, id, tref, eltacc, pacc);

      internal static readonly ElementPairBuilder ElementPairBuilderInstance = new ElementPairBuilder();
    }

    [Serializable]
    internal sealed class BoundElementJoin : FSharpFunc<ImmutableArray<Position>, ColoredStatements>
    {
      /// <summary>
      /// Captured arguments; of these, only eltacc and pacc take part in the result.
      /// </summary>
      public ElementPairBuilder Factory;
      public NodePath ctx;
      public Identifier id;
      public ObjectReference tref;
      public Folded<ReportDataItemElement, ColoredStatements> eltacc;
      public Folded<Property, ColoredStatements> pacc;

      internal BoundElementJoin(ElementPairBuilder factory, NodePath ctx, Identifier id, ObjectReference tref, Folded<ReportDataItemElement, ColoredStatements> eltacc, Folded<Property, ColoredStatements> pacc)
      {
        Factory = factory;
        this.ctx = ctx;
        this.id = id;
        this.tref = tref;
        this.eltacc = eltacc;
        this.pacc = pacc;
      }

      /// <summary>
      /// The position array p does not change the output: the element's statements come first, then
      /// the property's.
      /// </summary>
      public override ColoredStatements Invoke(ImmutableArray<Position> p) =>
        SeqModule.Append(eltacc.Result, pacc.Result);
    }

    /// <summary>
    /// Closure that returns the same sequence object it was built with on every call, whatever path
    /// it receives.
    /// </summary>
    [Serializable]
    internal sealed class ConstantSequence : FSharpFunc<NodePath, ColoredStatements>
    {
      public ColoredStatements initial;

      internal ConstantSequence(ColoredStatements initial)
      {
        this.initial = initial;
      }

      public override ColoredStatements Invoke(NodePath ctx) => initial;
    }

    [Serializable]
    internal sealed class ColumnsAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportColumns, ColoredStatements>, Folded<ReportColumns, ColoredStatements>, ColoredStatements>
    {
      internal ColumnsAppender()
      {
      }

      /// <summary>
      /// Same merge as DataItemsAppender, applied to column folds: first group's statements, then
      /// the second's.
      /// </summary>
      public override ColoredStatements Invoke(NodePath ctx, Folded<ReportColumns, ColoredStatements> dsi1acc, Folded<ReportColumns, ColoredStatements> dsi2acc) =>
        SeqModule.Append(dsi1acc.Result, dsi2acc.Result);

      internal static readonly ColumnsAppender ColumnsAppenderInstance = new ColumnsAppender();
    }

    [Serializable]
    internal sealed class ExpressionPairBuilder : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, ColoredStatements>, Folded<Property, ColoredStatements>, Position, FSharpFunc<ImmutableArray<Position>, ColoredStatements>>
    {
      internal ExpressionPairBuilder()
      {
      }

      /// <summary>
      /// Mirrors ElementPairBuilder.Invoke, but the fifth argument is the expression's Position,
      /// which is stored in the join rather than used.
      /// </summary>
      public override FSharpFunc<ImmutableArray<Position>, ColoredStatements> Invoke(NodePath ctx, Identifier id, Folded<Expression, ColoredStatements> eacc, Folded<Property, ColoredStatements> pacc, Position epos) =>
        new BoundExpressionJoin(this, ctx, id, eacc, pacc, epos);

      internal static readonly ExpressionPairBuilder ExpressionPairBuilderInstance = new ExpressionPairBuilder();
    }

    [Serializable]
    internal sealed class BoundExpressionJoin : FSharpFunc<ImmutableArray<Position>, ColoredStatements>
    {
      public ExpressionPairBuilder Factory;
      public NodePath ctx;
      public Identifier id;
      public Folded<Expression, ColoredStatements> eacc;
      public Folded<Property, ColoredStatements> pacc;
      public Position epos;

      internal BoundExpressionJoin(ExpressionPairBuilder factory, NodePath ctx, Identifier id, Folded<Expression, ColoredStatements> eacc, Folded<Property, ColoredStatements> pacc, Position epos)
      {
        Factory = factory;
        this.ctx = ctx;
        this.id = id;
        this.eacc = eacc;
        this.pacc = pacc;
        this.epos = epos;
      }

      /// <summary>
      /// Expression statements precede property statements; neither p nor the stored epos alters
      /// the result.
      /// </summary>
      public override ColoredStatements Invoke(ImmutableArray<Position> p) =>
        SeqModule.Append(eacc.Result, pacc.Result);
    }

    /// <summary>
    /// Behaves exactly like ConstantSequence: the stored sequence is returned for any path.
    /// </summary>
    [Serializable]
    internal sealed class FixedSequence : FSharpFunc<NodePath, ColoredStatements>
    {
      public ColoredStatements initial;

      internal FixedSequence(ColoredStatements initial)
      {
        this.initial = initial;
      }

      public override ColoredStatements Invoke(NodePath ctx) => initial;
    }

    [Serializable]
    internal sealed class ElementsAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportDataItemElement, ColoredStatements>, Folded<ReportDataItemElement, ColoredStatements>, ColoredStatements>
    {
      internal ElementsAppender()
      {
      }

      /// <summary>
      /// Appends the second element's statements after the first's, in the order the fold passes
      /// the two children.
      /// </summary>
      public override ColoredStatements Invoke(NodePath ctx, Folded<ReportDataItemElement, ColoredStatements> di1acc, Folded<ReportDataItemElement, ColoredStatements> di2acc) =>
        SeqModule.Append(di1acc.Result, di2acc.Result);

      internal static readonly ElementsAppender ElementsAppenderInstance = new ElementsAppender();
    }

    [Serializable]
    internal sealed class ReportElementResult : OptimizedClosures.FSharpFunc<NodePath, Folded<ReportElement, ColoredStatements>, ColoredStatements>
    {
      internal ReportElementResult()
      {
      }

      /// <summary>
      /// Passes a report element's folded Result through as the same reference, with no wrapping or
      /// further combining.
      /// </summary>
      public override ColoredStatements Invoke(NodePath ctx, Folded<ReportElement, ColoredStatements> reacc) => reacc.Result;

      internal static readonly ReportElementResult ReportElementResultInstance = new ReportElementResult();
    }
  }
}
