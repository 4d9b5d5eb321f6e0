/*
 * Renders action and page-control nodes of an outline tree as AL-like source text through an
 * indented writer. renderAction handles three action shapes: a leaf action with trigger stubs and
 * annotation comments, an area, and a group. renderControlGroup writes one control with its
 * keyword arguments, then its children in a fixed order, with its trigger-like children in a
 * nested actions block. Both walk F# lists directly and hand any node they don't handle to
 * renderNode, passing the same symbols, bucket, base path and options down the whole recursion.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Services.ModelContextProtocol.Tools;

internal static partial class AlOutlineWriter
{
  /// <summary>
  /// Writes one action node as a leaf action, an area or a group, chosen by shape, with the
  /// children nested one indent level deeper; only the leaf shape emits paths, trigger events and
  /// procedure stubs.
  /// </summary>
  internal static void renderAction(
    ActionShape shape,
    AlOutlineWriter.IndentedWriter w,
    string name,
    FSharpList<OutlineTree> children,
    FSharpOption<int> source,
    Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols,
    AlOutlineWriter.TriggerBucket bucket,
    FSharpOption<PrismPath> basePath,
    AlOutlineWriter.AlOutlineOptions opts)
  {
    if (shape.IsLeaf)
    {
      // The member path for a leaf action is the base path plus a single Action step carrying the
      // action name; emitMemberPath also receives the source line and symbol index.
      AlOutlineWriter.emitMemberPath(w, symbols, basePath, source, FSharpList<PrismPathStep>.Cons(new PrismPathStep(PrismPathStepKind.Action, PrismPathStepValue.NewName(name)), FSharpList<PrismPathStep>.Empty), null);
      AlOutlineWriter.line(w, $"action({AlOutlineWriter.QuoteIdentifier(name)})");
      AlOutlineWriter.line(w, "{");
      // The child writer shares the parent's builder, so text from both lands in one buffer and
      // only the indent depth differs.
      AlOutlineWriter.IndentedWriter w1 = new AlOutlineWriter.IndentedWriter(w.writerBuilder, w.indentDepth + 1);
      // Trigger events are looked up by action name in the bucket; a name with no entry gives an
      // empty list, so no event lines appear.
      FSharpList<OutlineTriggerEventInfo> init = MapModule.TryFind<string, FSharpList<OutlineTriggerEventInfo>>(name, bucket.actionTriggers)?.Value ?? FSharpList<OutlineTriggerEventInfo>.Empty;
      AlOutlineWriter.IndentedWriter w2 = w1;
      FSharpOption<PrismPath> fsharpOption1;
      // With no base path, trigger events are emitted with no path; otherwise the path is the base
      // steps with the Action step appended.
      if (basePath != null)
      {
        PrismPath actionPath = basePath.Value;
        FSharpList<PrismPathStep> steps1 = FSharpList<PrismPathStep>.Cons(new PrismPathStep(PrismPathStepKind.Action, PrismPathStepValue.NewName(name)), FSharpList<PrismPathStep>.Empty);
        fsharpOption1 = FSharpOption<PrismPath>.Some(new PrismPath(Operators.op_Append<PrismPathStep>(actionPath.Steps, steps1)));
      }
      else
        fsharpOption1 = null;
      AlOutlineWriter.emitTriggerEvents(w2, fsharpOption1, init);
      FSharpList<OutlineTree> fsharpList = children;
      // F# list walk: TailOrNull is null only on the empty list, so the loop stops there and
      // HeadOrDefault is read only for non-empty cells.
      FSharpList<OutlineTree> tail = fsharpList.TailOrNull;
      while (tail != null)
      {
        OutlineTree head = fsharpList.HeadOrDefault;
        // Procedure children become trigger stubs whose body is always an empty begin/end,
        // preceded by optional annotation comments; every other child is delegated to renderNode.
        if (head is OutlineTree.Procedure procedure)
        {
          OutlineProcInfo p = procedure.item;
          AlOutlineWriter.emitTriggerPath(w1, p, opts);
          FSharpOption<string> fsharpOption2 = AlOutlineWriter.srcName(p.SourceLine, symbols);
          if (fsharpOption2 != null)
          {
            FSharpOption<string> fsharpOption3 = fsharpOption2;
            string src = fsharpOption3.Value;
            // The string literal holds an escaped backslash, so the written line begins with two
            // slashes and one backslash, like the graph annotation below.
            AlOutlineWriter.line(w1, $"//\\ ext: {src}");
          }
          // The graph annotation needs a key from the procedure and a metrics table in the
          // options; without either, or when the table has no entry for that key, nothing is
          // written.
          FSharpOption<int> fsharpOption4 = AlOutlineWriter.graphMetricsKey(p);
          if (fsharpOption4 != null)
          {
            FSharpOption<int> scopeId = fsharpOption4;
            int key = scopeId.Value;
            FSharpOption<FrozenDictionary<int, ProcedureInsightMetrics>> graphMetrics = opts.graphMetricsTable;
            if (graphMetrics != null)
            {
              FrozenDictionary<int, ProcedureInsightMetrics> fd = graphMetrics.Value;
              ProcedureInsightMetrics insight;
              if (fd.TryGetValue(key, out insight))
              {
                List<string> list = new List<string>();
                // Only positive totals are listed, formatted with the invariant culture so the
                // digits don't depend on the machine's locale.
                if (insight.commitTotal > 0)
                  list.Add($"Commit[{insight.commitTotal.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture)}]");
                if (insight.userActionTotal > 0)
                  list.Add($"UserAction[{insight.userActionTotal.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture)}]");
                if (insight.eventPublisherTotal > 0)
                  list.Add($"EventPublisher[{insight.eventPublisherTotal.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture)}]");
                // The occurrence list is grouped by the node-label classifier, reduced by the
                // count selector to (classification, count) pairs, then ordered by the rank
                // selector before being appended.
                FSharpList<Tuple<RimdPlus, int>> fsharpList2 = ListModule.SortBy<Tuple<RimdPlus, int>, int>(AlOutlineWriter.RimdPlusRankSelector.SharedRimdPlusRankSelector, ListModule.Choose<Tuple<FSharpValueOption<RimdPlus>, FSharpList<Tuple<int, NodeLabel>>>, Tuple<RimdPlus, int>>(AlOutlineWriter.ClassifiedNodeCountSelector.SharedClassifiedNodeCountSelector, ListModule.GroupBy<Tuple<int, NodeLabel>, FSharpValueOption<RimdPlus>>(AlOutlineWriter.NodeLabelTupleClassifier.SharedNodeLabelTupleClassifier, insight.rimdOccurrenceList)));
                FSharpList<Tuple<RimdPlus, int>> fsharpList3 = fsharpList2;
                FSharpList<Tuple<RimdPlus, int>> tuple2_1 = fsharpList3.TailOrNull;
                while (tuple2_1 != null)
                {
                  Tuple<RimdPlus, int> tuple2_2 = fsharpList3.HeadOrDefault;
                  // Each classified entry is written as its name with the count in brackets, the
                  // same form as the totals.
                  list.Add(tuple2_2.Item1.ToString() + "[" + tuple2_2.Item2.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture) + "]");
                  fsharpList3 = tuple2_1;
                  tuple2_1 = fsharpList3.TailOrNull;
                }
                // Entries are joined with " | "; for example commitTotal 2, userActionTotal 0,
                // eventPublisherTotal 1 and no classified occurrences give "graph: Commit[2] |
                // EventPublisher[1]". An empty list writes no line.
                if (list.Count > 0)
                {
                  string str = StringModule.Concat(" | ", (IEnumerable<string>) list);
                  AlOutlineWriter.line(w1, $"//\\ graph: {str}");
                }
              }
            }
          }
          // The complexity/line-count line is gated per procedure by the Metrics detail group, and
          // metricsLine may still return none.
          if (AlOutlineWriter.has(McpDetailGroup.Metrics, AlOutlineWriter.MemberKeyModule.ofProc(p), opts))
          {
            // The source-name option variable is reused here; it is no longer needed once the ext
            // line has been written.
            fsharpOption2 = AlOutlineWriter.metricsLine(p.Complexity, p.LineCount);
            if (fsharpOption2 != null)
            {
              FSharpOption<string> fsharpOption5 = fsharpOption2;
              string str = fsharpOption5.Value;
              AlOutlineWriter.line(w1, str);
            }
          }
          AlOutlineWriter.line(w1, $"trigger {p.ProcName}({AlOutlineWriter.formatParams(p.ProcParameters)})");
          AlOutlineWriter.line(w1, "begin");
          AlOutlineWriter.line(w1, "end;");
        }
        else
          AlOutlineWriter.renderNode(w1, head, symbols, bucket, basePath, false, opts);
        fsharpList = tail;
        tail = fsharpList.TailOrNull;
      }
      AlOutlineWriter.line(w, "}");
    }
    else if (shape.IsArea)
    {
      // Areas and groups differ only in keyword: both render every child through renderNode with
      // no paths, events or stubs of their own.
      AlOutlineWriter.line(w, $"area({AlOutlineWriter.QuoteIdentifier(name)})");
      AlOutlineWriter.line(w, "{");
      AlOutlineWriter.IndentedWriter w4 = new AlOutlineWriter.IndentedWriter(w.writerBuilder, w.indentDepth + 1);
      FSharpList<OutlineTree> fsharpList4 = children;
      FSharpList<OutlineTree> tuple2_2 = fsharpList4.TailOrNull;
      while (tuple2_2 != null)
      {
        OutlineTree tuple2_1 = fsharpList4.HeadOrDefault;
        AlOutlineWriter.renderNode(w4, tuple2_1, symbols, bucket, basePath, false, opts);
        fsharpList4 = tuple2_2;
        tuple2_2 = fsharpList4.TailOrNull;
      }
      AlOutlineWriter.line(w, "}");
    }
    else
    {
      AlOutlineWriter.line(w, $"group({AlOutlineWriter.QuoteIdentifier(name)})");
      AlOutlineWriter.line(w, "{");
      AlOutlineWriter.IndentedWriter w5 = new AlOutlineWriter.IndentedWriter(w.writerBuilder, w.indentDepth + 1);
      FSharpList<OutlineTree> fsharpList5 = children;
      FSharpList<OutlineTree> tuple2_1 = fsharpList5.TailOrNull;
      while (tuple2_1 != null)
      {
        OutlineTree tuple2_2 = fsharpList5.HeadOrDefault;
        AlOutlineWriter.renderNode(w5, tuple2_2, symbols, bucket, basePath, false, opts);
        fsharpList5 = tuple2_1;
        tuple2_1 = fsharpList5.TailOrNull;
      }
      AlOutlineWriter.line(w, "}");
    }
  }

  /// <summary>
  /// Writes one control as "keyword(args) { ... }". The control's own info may be the first child;
  /// when it is, it supplies the arguments and is dropped from the rendered children.
  /// </summary>
  internal static void renderControlGroup(
    AlOutlineWriter.IndentedWriter w,
    string name,
    string kind,
    FSharpList<OutlineTree> children,
    Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols,
    AlOutlineWriter.TriggerBucket bucket,
    FSharpOption<PrismPath> basePath,
    AlOutlineWriter.AlOutlineOptions opts)
  {
    // XmlPortField is written with the keyword fieldelement; every other kind is just lowercased,
    // so "Part" becomes "part".
    string str1 = kind.Equals("XmlPortField") ? "fieldelement" : kind.ToLowerInvariant();
    FSharpOption<OutlineControlInfo> head;
    // The first child counts as this control's own info only if it is a Control node whose name
    // and kind text both match exactly, by ordinal comparison.
    if (children.TailOrNull != null && children.HeadOrDefault is OutlineTree.Control control && string.Equals(control.item.controlName, name) && string.Equals(control.item.controlKindText, kind))
      head = FSharpOption<OutlineControlInfo>.Some(control.item);
    else
      head = null;
    string str3;
    // Field and XmlPortField take the source expression as second argument, falling back to the
    // quoted name when there is no info node or no expression.
    if (kind.Equals("XmlPortField"))
    {
      FSharpOption<string> sourceExpr = head != null ? head.Value.sourceExprOption : null;
      string str5 = sourceExpr != null ? sourceExpr.Value : AlOutlineWriter.QuoteIdentifier(name);
      str3 = $"{AlOutlineWriter.QuoteIdentifier(name)}; {str5}";
    }
    else if (kind.Equals("Field"))
    {
      FSharpOption<string> sourceExpr = head != null ? head.Value.sourceExprOption : null;
      string str6 = sourceExpr != null ? sourceExpr.Value : AlOutlineWriter.QuoteIdentifier(name);
      str3 = $"{AlOutlineWriter.QuoteIdentifier(name)}; {str6}";
    }
    else if (kind.Equals("Part") || kind.Equals("UserControl"))
    {
      FSharpOption<string> sourcePageId = head != null ? head.Value.relatedPageOption : null;
      string str7 = sourcePageId != null ? sourcePageId.Value : AlOutlineWriter.QuoteIdentifier(name);
      str3 = $"{AlOutlineWriter.QuoteIdentifier(name)}; {str7}";
    }
    else if (kind.Equals("SystemPart"))
    {
      FSharpOption<string> sourcePageId = head != null ? head.Value.relatedPageOption : null;
      // SystemPart falls back to the raw name, unquoted, while the first argument stays quoted.
      string src = sourcePageId != null ? sourcePageId.Value : name;
      str3 = $"{AlOutlineWriter.QuoteIdentifier(name)}; {src}";
    }
    else if (kind.Equals("Chart"))
    {
      FSharpOption<string> sourcePageId = head != null ? head.Value.relatedPageOption : null;
      // A chart gets a second argument only when a related page exists, and that page is quoted;
      // other kinds get the quoted name alone.
      if (sourcePageId != null)
      {
        string src = sourcePageId.Value;
        str3 = $"{AlOutlineWriter.QuoteIdentifier(name)}; {AlOutlineWriter.QuoteIdentifier(src)}";
      }
      else
        str3 = AlOutlineWriter.QuoteIdentifier(name);
    }
    else
      str3 = AlOutlineWriter.QuoteIdentifier(name);
    AlOutlineWriter.line(w, $"{str1}({str3})");
    AlOutlineWriter.line(w, "{");
    AlOutlineWriter.IndentedWriter w1 = new AlOutlineWriter.IndentedWriter(w.writerBuilder, w.indentDepth + 1);
    // Field trigger events are emitted only for Field controls with a matching info node, keyed by
    // name in the bucket's field triggers, under the base path plus a Field step.
    if (kind.Equals("Field") && head != null)
    {
      AlOutlineWriter.IndentedWriter w2 = w1;
      FSharpOption<PrismPath> fsharpOption3;
      if (basePath != null)
      {
        PrismPath fieldPath = basePath.Value;
        FSharpList<PrismPathStep> steps1 = FSharpList<PrismPathStep>.Cons(new PrismPathStep(PrismPathStepKind.Field, PrismPathStepValue.NewName(name)), FSharpList<PrismPathStep>.Empty);
        fsharpOption3 = FSharpOption<PrismPath>.Some(new PrismPath(Operators.op_Append<PrismPathStep>(fieldPath.Steps, steps1)));
      }
      else
        fsharpOption3 = null;
      FSharpOption<FSharpList<OutlineTriggerEventInfo>> fsharpOption4 = MapModule.TryFind<string, FSharpList<OutlineTriggerEventInfo>>(name, bucket.fieldTriggers);
      FSharpList<OutlineTriggerEventInfo> init = FSharpList<OutlineTriggerEventInfo>.Empty;
      FSharpList<OutlineTriggerEventInfo> orderedEvents = fsharpOption4 == null ? init : fsharpOption4.Value;
      AlOutlineWriter.emitTriggerEvents(w2, fsharpOption3, orderedEvents);
    }
    FSharpList<OutlineTree> fsharpList2;
    // This repeats the info-node test so that the matched node is skipped and not rendered again
    // as a child.
    if (children.TailOrNull != null && children.HeadOrDefault is OutlineTree.Control head1 && string.Equals(head1.item.controlName, name) && string.Equals(head1.item.controlKindText, kind))
      fsharpList2 = children.TailOrNull;
    else
      fsharpList2 = children;
    FSharpList<OutlineTree> fsharpList3 = fsharpList2;
    // The children are split into three groups; filtering keeps the original relative order within
    // each group.
    FSharpList<OutlineTree> triggers = ListModule.Filter<OutlineTree>(AlOutlineWriter.TagFourteenPredicate.SharedTagFourteenPredicate, fsharpList3);
    FSharpList<OutlineTree> rest = ListModule.Filter<OutlineTree>(AlOutlineWriter.NotTagFourteenPredicate.SharedNotTagFourteenPredicate, fsharpList3);
    FSharpList<OutlineTree> dataItems = ListModule.Filter<OutlineTree>(AlOutlineWriter.TagTwoMatchPredicate.SharedTagTwoMatchPredicate, rest);
    FSharpList<OutlineTree> rest1 = ListModule.Filter<OutlineTree>(AlOutlineWriter.NotTagTwoPredicate.SharedNotTagTwoPredicate, rest);
    FSharpList<OutlineTree> fsharpList4 = rest1;
    FSharpList<OutlineTree> tuple2_1 = fsharpList4.TailOrNull;
    // Output order is fixed: children outside both tag groups first, then the tag-two data items
    // with the flag set to true, then the actions block.
    while (tuple2_1 != null)
    {
      OutlineTree tuple2_2 = fsharpList4.HeadOrDefault;
      AlOutlineWriter.renderNode(w1, tuple2_2, symbols, bucket, basePath, false, opts);
      fsharpList4 = tuple2_1;
      tuple2_1 = fsharpList4.TailOrNull;
    }
    fsharpList4 = dataItems;
    tuple2_1 = fsharpList4.TailOrNull;
    while (tuple2_1 != null)
    {
      OutlineTree tuple2_2 = fsharpList4.HeadOrDefault;
      AlOutlineWriter.renderNode(w1, tuple2_2, symbols, bucket, basePath, true, opts);
      fsharpList4 = tuple2_1;
      tuple2_1 = fsharpList4.TailOrNull;
    }
    // An actions block is written only when at least one tag-fourteen child exists, so a control
    // without any produces no empty block.
    if (triggers.TailOrNull != null)
    {
      AlOutlineWriter.line(w1, "actions");
      AlOutlineWriter.line(w1, "{");
      AlOutlineWriter.IndentedWriter w2 = new AlOutlineWriter.IndentedWriter(w1.writerBuilder, w1.indentDepth + 1);
      fsharpList4 = triggers;
      tuple2_1 = fsharpList4.TailOrNull;
      while (tuple2_1 != null)
      {
        OutlineTree tuple2_2 = fsharpList4.HeadOrDefault;
        // Action nodes here are rendered directly through renderAction with their own shape, name,
        // children and source; any other node in this group falls back to renderNode.
        if (tuple2_2 is OutlineTree.Action action)
          AlOutlineWriter.renderAction(action._shape, w2, action._name, action._children, action._source, symbols, bucket, basePath, opts);
        else
          AlOutlineWriter.renderNode(w2, tuple2_2, symbols, bucket, basePath, false, opts);
        fsharpList4 = tuple2_1;
        tuple2_1 = fsharpList4.TailOrNull;
      }
      AlOutlineWriter.line(w1, "}");
    }
    // Closes the control at the caller's indent depth; the nested writers need no closing of their
    // own because they only carry a deeper depth.
    AlOutlineWriter.line(w, "}");
  }
}
