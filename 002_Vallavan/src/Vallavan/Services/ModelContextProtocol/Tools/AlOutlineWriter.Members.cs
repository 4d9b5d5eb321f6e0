/*
 * Renders single members of an AL object outline as text lines through an IndentedWriter: fields,
 * keys, field groups, views, enum values, procedures and events. Each renderer first writes "//\
 * ext:" or "//\ path:" comment lines, taken from the symbol index or the options, and then writes
 * the declaration. Nested blocks use a second IndentedWriter over the same writerBuilder at depth
 * + 1, so inner and outer lines stay in call order. has and hasOptIn decide, per member key, which
 * optional parts appear. Procedure and event paths are the container path rooted from basePath
 * plus member steps, and field trigger events get basePath plus a Field step.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

#nullable enable

using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;

internal static partial class AlOutlineWriter
{
  /// <summary>
  /// Per-field line, with an optional ext comment, then trigger events.
  /// </summary>
  internal static void renderField(IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineFieldInfo f, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, TriggerBucket bucket, FSharpOption<PrismPath> basePath, AlOutlineOptions opts)
  {
    {
      // srcName yields an F# option, and None is represented as null, so the ext comment is
      // written only when a source name was found.
      FSharpOption<string> s = srcName(f.sourceOption, symbols);

      if (s != null)
      {
        line(w, "//" + @"\" + " ext: " + s.Value);
      }
    }

    List<string> props = fieldProps(f, opts);
    // Looks up this field's trigger events by field name; a missing entry becomes the empty list,
    // so the checks below treat it as having no events.
    var events =
      MapModule.TryFind(f.fieldName, bucket.fieldTriggers)?.Value ??
      FSharpList<global::Vallavan.Services.WorkspaceQuery.OutlineTriggerEventInfo>.Empty;

    string propsS = StringModule.Concat("; ", props);

    // TailOrNull is null only for the empty F# list. There are three shapes: no properties and no
    // events gives "field(...) { }"; properties only gives one inline line; otherwise a multi-line
    // block is written.
    if (props.Count == 0 && events.TailOrNull == null)
    {
      line(w, "field(" + f.fieldNumber.ToString(global::System.Globalization.CultureInfo.InvariantCulture) + "; " + QuoteIdentifier(f.fieldName) + "; " + f.typeName + ") { }");
      return;
    }

    if (events.TailOrNull == null)
    {
      // With props ["Caption = 'X'", "Editable = false"], propsS is "Caption = 'X'; Editable =
      // false", and the line ends "{ Caption = 'X'; Editable = false; }".
      line(w, "field(" + f.fieldNumber.ToString(global::System.Globalization.CultureInfo.InvariantCulture) + "; " + QuoteIdentifier(f.fieldName) + "; " + f.typeName + ") { " + propsS + "; }");
      return;
    }

    line(w, "field(" + f.fieldNumber.ToString(global::System.Globalization.CultureInfo.InvariantCulture) + "; " + QuoteIdentifier(f.fieldName) + "; " + f.typeName + ")");
    line(w, "{");

    // The inner writer shares the builder with w, so its lines land between the braces; the
    // closing brace below is written through w at the outer depth.
    IndentedWriter inner = new IndentedWriter(w.writerBuilder, w.indentDepth + 1);

    foreach (string p in props)
    {
      line(inner, p + ";");
    }

    // Trigger-event paths extend basePath with a Field step named after this field; when basePath
    // is None, evBase is also None.
    FSharpOption<PrismPath>? evBase =
      basePath is FSharpOption<PrismPath> some
        ? FSharpOption<PrismPath>.Some(new PrismPath(Operators.op_Append(some.Value.Steps, ListModule.OfArray(new PrismPathStep[]
        {
          new PrismPathStep(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Field, PrismPathStepValue.NewName(f.fieldName)),
        }))))
        : null;

    emitTriggerEvents(inner, evBase, events);

    line(w, "}");
  }

  internal static void renderKey(IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineKeyInfo k, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols)
  {
    {
      FSharpOption<string> s = srcName(k.keySource, symbols);

      if (s != null)
      {
        line(w, "//" + @"\" + " ext: " + s.Value);
      }
    }

    FSharpOption<bool> clustered = k.clusteredOption;
    // Only an explicit Some(true) writes Clustered; None and Some(false) both give an empty block.
    string extra = clustered != null && clustered.Value ? " { Clustered = true; }" : " { }";
    // Key columns are quoted one by one through KeyNameFormatter.SharedNameQuoter and joined with
    // ", ", in the order of fieldList.
    string cols = StringModule.Concat(", ", ListModule.Map(KeyNameFormatter.SharedNameQuoter, k.fieldList));

    line(w, "key(" + QuoteIdentifier(k.keyName) + "; " + cols + ")" + extra);
  }

  internal static void renderFieldGroup(IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineFieldGroupInfo fg, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols)
  {
    {
      FSharpOption<string> s = srcName(fg.sourceIndexOption, symbols);

      if (s != null)
      {
        line(w, "//" + @"\" + " ext: " + s.Value);
      }
    }

    // Group members are quoted with FieldGroupNameFormatter.SharedNameQuoterAlt, not the key
    // quoter, and joined with ", ".
    string names = StringModule.Concat(", ", ListModule.Map(FieldGroupNameFormatter.SharedNameQuoterAlt, fg.fieldList));

    line(w, "fieldgroup(" + QuoteIdentifier(fg.groupName) + "; " + names + ") { }");
  }

  internal static void renderView(IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineViewInfo vi, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols)
  {
    {
      FSharpOption<string> s = srcName(vi.SourceIndex, symbols);

      if (s != null)
      {
        line(w, "//" + @"\" + " ext: " + s.Value);
      }
    }

    line(w, "view(" + QuoteIdentifier(vi.ViewName) + ") { }");
  }

  /// <summary>
  /// Render a single enum value member with its trailing block and obsolete state.
  /// </summary>
  internal static void renderEnumValue(IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineEnumValueInfo v, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, AlOutlineOptions opts)
  {
    {
      FSharpOption<string> s = srcName(v.SourceId, symbols);

      if (s != null)
      {
        line(w, "//" + @"\" + " ext: " + s.Value);
      }
    }

    // The obsolete block is written only when the Obsolete group is enabled for this value and
    // ObsoleteState is Some with a state whose Tag is not 0; every other case takes the
    // single-line form below.
    if (has(McpDetailGroup.Obsolete, MemberKeyModule.ofEnumValue(v), opts) &&
        v.ObsoleteState is FSharpOption<global::Vallavan.Services.WorkspaceQuery.ObsoleteInfo> { Value.obsoleteState: { Tag: not 0 } obs })
    {
      // Maps the state case to its keyword; any case not matched here falls back to "Pending".
      string stateName = obs switch
      {
        { IsPending: true } => "Pending",
        { IsPendingMove: true } => "PendingMove",
        { IsRemoved: true } => "Removed",
        { IsMoved: true }   => "Moved",
        _                   => "Pending"
      };
      FSharpOption<string> reason = v.ObsoleteState.Value.reasonOption;

      line(w, "value(" + v.OrdinalValue.ToString(global::System.Globalization.CultureInfo.InvariantCulture) + "; " + QuoteIdentifier(v.NameText) + ")");
      line(w, "{");

      IndentedWriter inner = new IndentedWriter(w.writerBuilder, w.indentDepth + 1);

      line(inner, "ObsoleteState = " + stateName + ";");

      // ObsoleteReason is written only when a reason is present; its text goes between single
      // quotes as given.
      if (reason is FSharpOption<string> r)
      {
        line(inner, "ObsoleteReason = '" + r.Value + "';");
      }

      line(w, "}");
    }
    else
    {
      line(w, "value(" + v.OrdinalValue.ToString(global::System.Globalization.CultureInfo.InvariantCulture) + "; " + QuoteIdentifier(v.NameText) + ") { }");
    }
  }

  /// <summary>
  /// Emit a member's full path with container reconstruction and optional ext.
  /// </summary>
  internal static void emitMemberPath(IndentedWriter w, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, FSharpOption<PrismPath> basePath, FSharpOption<int> declaring, FSharpList<PrismPathStep> steps, FSharpOption<string> ext)
  {
    {
      // A path line needs both a Some basePath and a container that rootedAt resolves for the
      // declaring source; if either is missing, no path is written, but the ext comment still is.
      FSharpOption<PrismPath>? container =
        basePath is FSharpOption<PrismPath> some ? rootedAt(symbols, declaring, some.Value) : null;

      if (container is FSharpOption<PrismPath> s)
      {
        // The full path is the container's steps followed by the member's own steps, so the member
        // is addressed inside its rebuilt container.
        PrismPath full = new PrismPath(Operators.op_Append(s.Value.Steps, steps));
        emitPath(w, full);
      }
    }

    if (ext is FSharpOption<string> sExt)
    {
      line(w, "//" + @"\" + " ext: " + sExt.Value);
    }
  }

  /// <summary>
  /// Emit a trigger path comment resolved through the options.
  /// </summary>
  internal static void emitTriggerPath(IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineProcInfo p, AlOutlineOptions opts)
  {
    {
      // The resolver alone decides the trigger path; a None result means no path comment is
      // written.
      FSharpOption<string> pth = opts.triggerPathResolver.Invoke(p);

      if (pth is null)
      {
        return;
      }

      line(w, "//" + @"\" + " path: " + pth.Value);
    }
  }

  /// <summary>
  /// Render a procedure member in the outline — handles all three
  /// presentation modes (interface, no-local-vars, local-vars).
  /// </summary>
  internal static void renderProc(IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineProcInfo p, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, FSharpOption<PrismPath> basePath, bool isTrigger, AlOutlineOptions opts)
  {
    {
      FSharpOption<string> s = srcName(p.SourceLine, symbols);

      // Triggers get their path from the options resolver and then the ext comment; other
      // procedures go through emitMemberPath, which writes the path before the ext.
      if (isTrigger)
      {
        emitTriggerPath(w, p, opts);
        if (s != null)
        {
          line(w, "//" + @"\" + " ext: " + s.Value);
        }
      }
      else
      {
        FSharpOption<int> overloadIndex = p.OverloadIndex;
        // When an overload index is present, an Overload step follows the Procedure step, so
        // overloaded procedures with the same name get distinct paths.
        FSharpOption<PrismPathStep>? segStep =
          overloadIndex != null
            ? FSharpOption<PrismPathStep>.Some(new PrismPathStep(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Overload, PrismPathStepValue.NewIndex(overloadIndex.Value)))
            : null;
        FSharpList<PrismPathStep> segSteps =
          segStep is FSharpOption<PrismPathStep> segSome
            ? ListModule.OfArray(new PrismPathStep[] { segSome.Value })
            : FSharpList<PrismPathStep>.Empty;

        emitMemberPath(
          w,
          symbols,
          basePath,
          p.SourceLine,
          Operators.op_Append(ListModule.OfArray(new PrismPathStep[] { new PrismPathStep(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Procedure, PrismPathStepValue.NewName(p.ProcName)) }), segSteps),
          s);

        // Mark interface procedures that carry an implementation block.
        if (opts.objectKindValue == McpObjectKind.Interface && p.BodyPresent)
        {
          line(w, "//" + @"\" + " implementation: default");
        }
      }
    }

    // Obsolete attributes follow the Obsolete group, all others the Attributes group.
    foreach (string attr in p.AttributeNames)
    {
      // Each attribute is filtered on its own: text starting with "[Obsolete" is gated by the
      // Obsolete group, and everything else by the Attributes group.
      bool isObsolete = attr.StartsWith("[Obsolete");
      McpDetailGroup group = isObsolete ? McpDetailGroup.Obsolete : McpDetailGroup.Attributes;

      if (has(group, MemberKeyModule.ofProc(p), opts))
      {
        line(w, attr);
      }
    }

    // With the Signature group off, both parameters and return type are empty, so the header
    // becomes "procedure Name()".
    string pl = has(McpDetailGroup.Signature, MemberKeyModule.ofProc(p), opts) ? formatParams(p.ProcParameters) : "";
    string rt = has(McpDetailGroup.Signature, MemberKeyModule.ofProc(p), opts) ? formatReturn(p.ProcReturnType) : "";

    // Per-callable Complexity/Lines line.
    if (has(McpDetailGroup.Metrics, MemberKeyModule.ofProc(p), opts) &&
        metricsLine(p.Complexity, p.LineCount) is FSharpOption<string> some)
    {
      line(w, some.Value);
    }

    // Graph metrics, when the callable has a metrics key and the options carry a table.
    if (graphMetricsKey(p) is FSharpOption<int> graphKey &&
        opts.graphMetricsTable is FSharpOption<FrozenDictionary<int, global::Vallavan.Services.WorkspaceQuery.ProcedureInsightMetrics>> idx)
    {
      RenderInsightMetrics(w, graphKey.Value, idx, null);
    }

    string kw = isTrigger ? "trigger" : scopeKw(p.ProcScope) + "procedure";
    string nm = global::Vallavan.Syntax.AlQuoting.quotedWhenRequired(p.ProcName);
    // The body writer is one level deeper and serves both branches that write a begin/end body.
    IndentedWriter bodyW = new IndentedWriter(w.writerBuilder, w.indentDepth + 1);

    // Body-filter manifest as a comment line above the procedure header.
    if (p.FilterReport is FSharpOption<global::Vallavan.Services.WorkspaceQuery.BodyFilterReport> fr)
    {
      BodyFilterReport report = fr.Value;
      // With matchesKept 3, matchesTotal 10, contextLines 2 and skippedLineCount 0, the comment
      // reads "matches=3/10 context=2 lines=" plus lineBasis, then " truncated"; " skipped=N" is
      // added only when N > 0.
      string truncatedSuffix = report.matchesTotal > report.matchesKept ? " truncated" : "";
      string skippedSuffix = report.skippedLineCount > 0 ? " skipped=" + report.skippedLineCount.ToString(global::System.Globalization.CultureInfo.InvariantCulture) : "";

      line(w,
        "//" + @"\" + " body-filter: matches=" + report.matchesKept.ToString(global::System.Globalization.CultureInfo.InvariantCulture) +
        "/" + report.matchesTotal.ToString(global::System.Globalization.CultureInfo.InvariantCulture) +
        " context=" + report.contextLines.ToString(global::System.Globalization.CultureInfo.InvariantCulture) +
        " lines=" + report.lineBasis + skippedSuffix + truncatedSuffix);
    }

    // Interface members end in ";" with no body; this return comes after the attributes, metrics
    // and body-filter comments have been written.
    if (opts.objectKindValue == McpObjectKind.Interface)
    {
      line(w, kw + " " + nm + "(" + pl + ")" + rt + ";");
      return;
    }

    // With the LocalVars opt-in, a var section is written only when there are locals; each (name,
    // type) pair becomes "name: type;" one level deeper.
    if (hasOptIn(McpExpand.LocalVars, MemberKeyModule.ofProc(p), opts))
    {
      line(w, kw + " " + nm + "(" + pl + ")" + rt);

      if (!p.LocalVariables.IsEmpty)
      {
        line(w, "var");

        IndentedWriter varW = new IndentedWriter(w.writerBuilder, w.indentDepth + 1);

        foreach (Tuple<string, string> varPair in p.LocalVariables)
        {
          string tp = varPair.Item2;
          string nmv = varPair.Item1;
          line(varW, nmv + ": " + tp + ";");
        }
      }

      line(w, "begin");

      RenderProcBody(p, bodyW, null);

      line(w, "end;");
      return;
    }

    // Default mode writes the same header and body as the LocalVars branch, without a var section.
    line(w, kw + " " + nm + "(" + pl + ")" + rt);

    line(w, "begin");

    RenderProcBody(p, bodyW, null);

    line(w, "end;");
  }

  /// <summary>
  /// Render a single event member: path and ext comments, attributes,
  /// then the declaration.
  /// </summary>
  internal static void renderEvent(IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineEventInfo e, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, FSharpOption<PrismPath> basePath, AlOutlineOptions opts)
  {
    {
      FSharpOption<string> s = srcName(e.EventSource, symbols);

      emitMemberPath(
        w,
        symbols,
        basePath,
        e.EventSource,
        ListModule.OfArray(new PrismPathStep[] { new PrismPathStep(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Event, PrismPathStepValue.NewName(e.EventName)) }),
        s);
    }

    // Event attributes are shown or hidden together under the Attributes group, unlike procedures,
    // which split Obsolete attributes out.
    if (has(McpDetailGroup.Attributes, MemberKeyModule.ofEvent(e), opts))
    {
      foreach (string attr in e.EventAttributes)
      {
        line(w, attr);
      }
    }

    string pl = has(McpDetailGroup.Signature, MemberKeyModule.ofEvent(e), opts) ? formatParams(e.EventParameters) : "";
    string nm = global::Vallavan.Syntax.AlQuoting.quotedWhenRequired(e.EventName);

    // Control add-in events are written as bare "event" declarations with no body; other events
    // become a scoped procedure with an empty begin/end block.
    if (opts.objectKindValue == McpObjectKind.ControlAddIn)
    {
      line(w, "event " + nm + "(" + pl + ")");
      return;
    }

    string kw = scopeKw(e.EventScope) + "procedure";
    line(w, kw + " " + nm + "(" + pl + ")");
    line(w, "begin");
    line(w, "end;");
  }
}
