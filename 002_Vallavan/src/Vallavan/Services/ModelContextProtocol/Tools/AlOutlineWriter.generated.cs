/*
 * Renders one control of an outline as lines of AL-like source text through an IndentedWriter. It
 * first writes comment lines for the extension that declared the control and for each extension
 * move applied to it. It then collects property text into a prefix list: the importance and, when
 * the options allow it, obsolete details. The control kind chooses the declaration keyword and its
 * source argument. Field controls with trigger subscriptions in the bucket get a braced block
 * holding their properties and trigger events, under a path extended by the control's name; every
 * other case writes one line ending in the property block.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
  internal static partial class AlOutlineWriter
  {
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1 })]
    internal static void renderControl(global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.IndentedWriter w, global::Vallavan.Services.WorkspaceQuery.OutlineControlInfo ci, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.TriggerBucket bucket, FSharpOption<global::Vallavan.Syntax.PrismPath.PrismPath> basePath, global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.AlOutlineOptions opts)
    {
      // srcName resolves the control's optional source index against the symbol index; when it
      // yields a value, the control is marked as coming from that extension.
      FSharpOption<string> srcId = global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.srcName(ci.sourceIndexOption, symbols);
      if (srcId is not null)
      {
        var id = srcId.Value;
        global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "//\\ ext: " + id);
      }

      // extensionMoveList holds (symbol id, verb, anchor name) tuples. The loop walks the F# list
      // by tail: a null tail marks the empty list, so the head is read only while a tail exists.
      FSharpList<Tuple<int, global::Vallavan.Services.WorkspaceQuery.ChangeVerb, string>> moves = ci.extensionMoveList;
      FSharpList<Tuple<int, global::Vallavan.Services.WorkspaceQuery.ChangeVerb, string>> movesTail = moves.TailOrNull;
      while (movesTail is not null)
      {
        var move = moves.HeadOrDefault;
        var verb = move.Item2;
        var symId = move.Item1;
        var moveSource = move.Item3;
        // Each move verb has its own arrow. MoveAfter with anchor Name gives "↓ 'Name'", MoveFirst
        // gives "⇑ in 'Name'", and any other verb prints the anchor text bare.
        string dirStr = verb.Tag switch
        {
          global::Vallavan.Services.WorkspaceQuery.ChangeVerb.Tags.MoveAfter => $"↓ '{moveSource}'",
          global::Vallavan.Services.WorkspaceQuery.ChangeVerb.Tags.MoveBefore => $"↑ '{moveSource}'",
          global::Vallavan.Services.WorkspaceQuery.ChangeVerb.Tags.MoveFirst => $"⇑ in '{moveSource}'",
          global::Vallavan.Services.WorkspaceQuery.ChangeVerb.Tags.MoveLast => $"⇓ in '{moveSource}'",
          _ => moveSource,
        };
        // The move's symbol id is turned into a name through the symbol index, to show which
        // object applied the move.
        global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "//\\ moved: " + dirStr + "  by " + symbols.Name(symId));
        moves = movesTail;
        movesTail = moves.TailOrNull;
      }

      // Both output shapes share these property strings. Single-line forms join them into the
      // trailing block, and the Field block writes them one per line.
      var pfx = new global::System.Collections.Generic.List<string>();
      // srcId is reused here for the importance text, and below for the obsolete reason.
      srcId = ci.importanceOption;
      if (srcId is not null)
      {
        var txt = srcId.Value;
        pfx.Add("Importance = " + txt);
      }

      FSharpOption<global::Vallavan.Services.WorkspaceQuery.ObsoleteInfo> obsoleteInfo;
      global::Vallavan.Syntax.ObsoleteState st;
      // Obsolete details appear only when three things hold: the options enable the Obsolete
      // detail group for this control's member key, the control carries obsolete info, and its
      // state is not No.
      if (global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.has(global::Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup.Obsolete, global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKeyModule.ofControl(ci), opts) && (obsoleteInfo = ci.obsoleteInfoOption) is not null && (obsoleteInfo.Value.obsoleteState.Tag != global::Vallavan.Syntax.ObsoleteState.Tags.No))
      {
        st = obsoleteInfo.Value.obsoleteState;
        srcId = obsoleteInfo.Value.reasonOption;
        // Tags other than Moved, PendingMove and Removed print as "Pending".
        string stateText = st.Tag switch
        {
          global::Vallavan.Syntax.ObsoleteState.Tags.Moved => "Moved",
          global::Vallavan.Syntax.ObsoleteState.Tags.PendingMove => "PendingMove",
          global::Vallavan.Syntax.ObsoleteState.Tags.Removed => "Removed",
          _ => "Pending",
        };
        pfx.Add("ObsoleteState = " + stateText);
        // The reason is added only when present, wrapped in single quotes.
        if (srcId is not null)
        {
          var reason = srcId.Value;
          pfx.Add("ObsoleteReason = '" + reason + "'");
        }
      }

      string props = global::Microsoft.FSharp.Core.StringModule.Concat("; ", pfx);
      // With no properties the block is "{ }". With importance "Additional" and state Removed it
      // reads "{ Importance = Additional; ObsoleteState = Removed; }", each entry followed by a
      // semicolon.
      string lead = pfx.Count == 0 ? "{ }" : "{ " + props + "; }";
      string kindText = ci.controlKindText;
      // The kind text picks the keyword. Unrecognised kinds fall to the default and print as a
      // field whose source is its own quoted name.
      switch(kindText)
      {
        case "Field":
          // When the control has no source expression, its quoted name is used as the source.
          string sourceExpr = OptionModule.DefaultValue(global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName), ci.sourceExprOption);
          var listenerTarget = sourceExpr;
          // Trigger subscriptions are looked up by the control's name in the bucket's field
          // trigger map; a missing entry counts as an empty list.
          FSharpList<global::Vallavan.Services.WorkspaceQuery.OutlineTriggerEventInfo> triggSubs = OptionModule.DefaultValue(FSharpList<global::Vallavan.Services.WorkspaceQuery.OutlineTriggerEventInfo>.Empty, global::Microsoft.FSharp.Collections.MapModule.TryFind(ci.controlName, bucket.fieldTriggers));
          var overrideNames = triggSubs;
          // An empty list (null tail) keeps the compact one-line form with the property block
          // appended, and the method returns at once.
          if (overrideNames.TailOrNull is null)
          {
            global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "field(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + "; " + listenerTarget + ") " + lead);
            return;
          }
          // With triggers, the declaration line has no inline block; the properties move into the
          // braced body instead.
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "field(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + "; " + listenerTarget + ")");
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "{");
          // The body writer shares the same builder one indent level deeper, so property lines and
          // trigger events nest under the field.
          var innerW = new global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.IndentedWriter(w.writerBuilder, w.indentDepth + 1);
          foreach(var p in pfx)
          {
            global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(innerW, p + ";");
          }

          IndentedWriter subW = innerW;
          FSharpOption<global::Vallavan.Syntax.PrismPath.PrismPath> childPath;
          // With no base path, the trigger events get no path. Otherwise the base path's steps get
          // one trailing Control step carrying the control's name, so events are addressed beneath
          // this field.
          if (basePath is null)
          {
            childPath = null;
          }
          else
          {
            var parentPath = basePath.Value;
            childPath = FSharpOption<global::Vallavan.Syntax.PrismPath.PrismPath>.Some(new global::Vallavan.Syntax.PrismPath.PrismPath(global::Microsoft.FSharp.Core.Operators.op_Append<global::Vallavan.Syntax.PrismPath.PrismPathStep>(parentPath.Steps, ListModule.Singleton<global::Vallavan.Syntax.PrismPath.PrismPathStep>(new global::Vallavan.Syntax.PrismPath.PrismPathStep(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Control, global::Vallavan.Syntax.PrismPath.PrismPathStepValue.NewName(ci.controlName))))));
          }

          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.emitTriggerEvents(subW, childPath, overrideNames);
          // The closing brace uses the outer writer, so it lines up with the field declaration.
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "}");
          break;
        case "XmlPortField":
          // XmlPort field elements and field attributes use the same source fallback as fields:
          // the source expression if present, else the quoted name.
          string elementSource = OptionModule.DefaultValue(global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName), ci.sourceExprOption);
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "fieldelement(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + "; " + elementSource + ") " + lead);
          break;
        case "XmlPortTextAttr":
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "textattribute(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + ") " + lead);
          break;
        case "XmlPortFieldAttr":
          string attributeSource = OptionModule.DefaultValue(global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName), ci.sourceExprOption);
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "fieldattribute(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + "; " + attributeSource + ") " + lead);
          break;
        case "Label":
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "label(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + ") " + lead);
          break;
        case "SystemPart":
          // For system parts, the related page text is used as given and the fallback is the
          // control name unquoted. Part and UserControl fall back to the quoted name.
          string systemPartSource = OptionModule.DefaultValue(ci.controlName, ci.relatedPageOption);
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "systempart(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + "; " + systemPartSource + ") " + lead);
          break;
        case "Part":
          string partSource = OptionModule.DefaultValue(global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName), ci.relatedPageOption);
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "part(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + "; " + partSource + ") " + lead);
          break;
        case "UserControl":
          string userControlSource = OptionModule.DefaultValue(global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName), ci.relatedPageOption);
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "usercontrol(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + "; " + userControlSource + ") " + lead);
          break;
        case "Chart":
          // A chart's related page is optional. When it is absent the argument list holds only the
          // quoted name; otherwise "; " and the quoted page are appended.
          FSharpOption<string> relatedPage = ci.relatedPageOption;
          FSharpOption<string> chartSuffix;
          if (relatedPage is null)
          {
            chartSuffix = null;
          }
          else
          {
            string t = relatedPage.Value;
            chartSuffix = FSharpOption<string>.Some("; " + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(t));
          }

          string chartText = chartSuffix == null ? "" : chartSuffix.Value;
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "chart(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + chartText + ") " + lead);
          break;
        default:
          global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.line(w, "field(" + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + "; " + global::Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.QuoteIdentifier(ci.controlName) + ") " + lead);
          break;
      }
    }
  }
}
