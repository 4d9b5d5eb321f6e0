/*
 * Turns one OutlineTree node into AL-style source lines, recursing into itself for nested nodes.
 * Leaf kinds are handed to sibling helpers such as renderField, renderProc and renderAction.
 * Section kinds that can hold change sections get their own loops, because each of them quotes
 * move targets with a different quoter: name in layout, key in analysis views, id in actions,
 * title in views and label at the top level. Braced sections end with a blank line; change blocks
 * and data items do not. basePath is threaded down unchanged except under a requestpage section,
 * and the trigger flag is recomputed for each child rather than inherited.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    using System;
    using System.Linq;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    internal static partial class AlOutlineWriter
    {
        /// <summary>
        /// Writes one outline node as source text at the indentation held by w, dispatching on the
        /// node's union tag. Every nested block gets a fresh IndentedWriter over the same builder
        /// with depth plus one, so all output lands in one buffer and only the depth differs.
        /// isTriggerSection is forwarded only to procedures, which render differently when they sit
        /// inside a triggers section.
        /// </summary>
        internal static void renderNode(AlOutlineWriter.IndentedWriter w, WorkspaceQuery.OutlineTree tree, Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, AlOutlineWriter.TriggerBucket bucket, FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> basePath, bool isTriggerSection, AlOutlineWriter.AlOutlineOptions opts)
        {
            {
                // The integer tags follow the case order of OutlineTree, so reordering or
                // inserting cases in that union shifts every number here and in the nested
                // switches.
                switch (tree.Tag)
                {
                    // Fields receive the trigger bucket and base path, as controls and field
                    // blocks do. Keys, field groups and views get only the symbol index.
                    case 0:
                        {
                            // This cast matches tag 0 only. If the tag order and the case classes
                            // drift apart, the cast throws InvalidCastException instead of
                            // rendering the wrong case.
                            var f = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Field)tree).item;
                            AlOutlineWriter.renderField(w, f, symbols, bucket, basePath, opts);
                            break;
                        }

                    // Keys take no options, so flags in opts never change how a key is written.
                    case 1:
                        {
                            var k = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Key)tree).item;
                            AlOutlineWriter.renderKey(w, k, symbols);
                            break;
                        }

                    case 2:
                        {
                            var p = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Procedure)tree).item;
                            // Procedures are the only leaf that receives isTriggerSection. Every
                            // other case drops it.
                            AlOutlineWriter.renderProc(w, p, symbols, basePath, isTriggerSection, opts);
                            break;
                        }

                    case 3:
                        {
                            var ev = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Event)tree).item;
                            // Events get the base path and options but not the trigger bucket.
                            AlOutlineWriter.renderEvent(w, ev, symbols, basePath, opts);
                            break;
                        }

                    case 4:
                        {
                            var ev = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.EnumValue)tree).item;
                            // Enum values need only the symbol index and options.
                            AlOutlineWriter.renderEnumValue(w, ev, symbols, opts);
                            break;
                        }

                    case 5:
                        {
                            var c = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Control)tree).item;
                            // Controls get the same bucket and base path as fields.
                            AlOutlineWriter.renderControl(w, c, symbols, bucket, basePath, opts);
                            break;
                        }

                    case 6:
                        {
                            // sourceFieldOption is an F# option, and its None case is null in C#.
                            // A null check is therefore the test for a missing source field.
                            var qc = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.QueryColumn)tree).item;
                            // A query column is written as column(Name; Source) with an empty
                            // body. When no source field is recorded, the column name is repeated
                            // as the source, e.g. column("Amount"; "Amount") { }.
                            AlOutlineWriter.line(w, ((((@"column(" + AlOutlineWriter.QuoteIdentifier(qc.columnName)) + "; ") + AlOutlineWriter.QuoteIdentifier(qc.sourceFieldOption != null ? qc.sourceFieldOption.Value : qc.columnName)) + ") { }"));
                            // A query column is a single line, and no blank line follows it.
                            break;
                        }

                    case 7:
                        {
                            var fg = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.FieldGroup)tree).item;
                            // Field groups get only the symbol index.
                            AlOutlineWriter.renderFieldGroup(w, fg, symbols);
                            break;
                        }

                    case 8:
                        {
                            // The column name is quoted, but SourceExprText is passed through
                            // exactly as stored.
                            var rc = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ReportColumn)tree).item;
                            // Unlike query columns, the report column source expression is emitted
                            // verbatim without quoting, because it is expression text rather than
                            // a single identifier.
                            AlOutlineWriter.line(w, ((((@"column(" + AlOutlineWriter.QuoteIdentifier(rc.ColumnName)) + "; ") + rc.SourceExprText) + ") { }"));
                            break;
                        }

                    case 9:
                        {
                            // Top-level views use renderView. Views inside an analysisviews
                            // section never reach this case.
                            var v = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.View)tree).item;
                            AlOutlineWriter.renderView(w, v, symbols);
                            break;
                        }

                    case 10:
                        {
                            // None of the three permission parts goes through QuoteIdentifier,
                            // since the line is only a comment.
                            var pm = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Permission)tree).item;
                            // Permissions are emitted as comment lines only, e.g. "// tabledata
                            // Customer = RIMD", so they appear in the outline without producing
                            // source statements.
                            AlOutlineWriter.line(w, ((((@"// " + pm.ObjectTypeName) + " ") + pm.TargetName) + (@" = " + pm.PermissionText)));
                            break;
                        }

                    // Tag 11 produces no output at all.
                    case 11:
                        {
                            // Return and break act the same here, because nothing runs after the
                            // outer switch.
                            return;
                        }

                    case 12:
                        {
                            // gv is an F# list of string pairs, and TailOrNull is null only on the
                            // empty list. Testing it avoids counting the elements.
                            var gv = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.GlobalVars)tree).item;
                            // The var block is written only when the option is on and the list has
                            // at least one entry, so an empty list never yields a bare "var"
                            // keyword.
                            if (opts.showGlobalVarsFlag && gv.TailOrNull != null)
                            {
                                // The keyword sits at the current depth, and the entries go one
                                // level deeper.
                                AlOutlineWriter.line(w, "var");
                                var vw = new AlOutlineWriter.IndentedWriter(w.writerBuilder, (w.indentDepth + 1));
                                var entries = gv;
                                // This walks the F# list by following TailOrNull until the empty
                                // list. For example, [a; b] visits a, then b, and stops at the
                                // empty tail.
                                while (entries.TailOrNull != null)
                                {
                                    // non-empty
                                    var bt = entries.HeadOrDefault;
                                    // Item1 comes before the colon and Item2 after it, with no
                                    // quoting. For example, ("Cust", "Record Customer") gives
                                    // "Cust: Record Customer;".
                                    AlOutlineWriter.line(vw, (bt.Item1 + ": " + bt.Item2 + ";"));
                                    // Advancing to the tail is what ends the loop, since the final
                                    // empty list has a null TailOrNull.
                                    entries = entries.TailOrNull;
                                }
                                // A blank line follows the var block to separate it from the
                                // members that come after it.
                                var snippet = w.writerBuilder.AppendLine();
                            }
                            break;
                        }

                    case 13:
                        {
                            // The section kind is a union of its own, and its tags are numbered
                            // separately from OutlineTree's. Kinds 3, 4, 5, 6 and 14 are handled
                            // specially, and all others take the generic keyword path.
                            var kind = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._kind;
                            switch (kind.Tag)
                            {
                                // The layout section needs its own loop because change sections
                                // and area sections inside it are written differently from the
                                // generic section path.
                                case 3:
                                    {
                                        // Children are read from the outer node, because the kind
                                        // carries only the kind.
                                        var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._children;
                                        // The keyword and opening brace sit at the section's own
                                        // depth.
                                        AlOutlineWriter.line(w, "layout");
                                        AlOutlineWriter.line(w, "{");
                                        // Every child of layout renders one level deeper through
                                        // cw.
                                        var cw = new AlOutlineWriter.IndentedWriter(w.writerBuilder, (w.indentDepth + 1));
                                        var part = ch;
                                        while (part.TailOrNull != null)
                                        {
                                            // non-empty
                                            var c = part.HeadOrDefault;
                                            // The inner switch uses OutlineTree tags, so 18 is a
                                            // change section and 13 a nested section, not section
                                            // kinds.
                                            switch (c.Tag)
                                            {
                                                case 18:
                                                    {
                                                        var verb = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._verb;
                                                        var children = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._children;
                                                        var anchor = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._anchor;
                                                        // changeVerbKw supplies the keyword, and isMoveVerb
                                                        // alone decides between the argument-list form and
                                                        // the braced form.
                                                        var verbKw = AlOutlineWriter.changeVerbKw(verb);
                                                        // Move verbs take their targets as an argument list
                                                        // instead of a body. The layout case quotes children
                                                        // by name, e.g. movefirst("General"; "Name",
                                                        // "Address") with an anchor, or (...) without one.
                                                        if (AlOutlineWriter.isMoveVerb(verb))
                                                        {
                                                            var details = Microsoft.FSharp.Collections.ListModule.Map<WorkspaceQuery.OutlineTree, string>(AlOutlineWriter.OutlineNodeNameQuoter.SharedOutlineNodeNameQuoter, children);
                                                            // Quoted children are joined by a comma and a space,
                                                            // in list order.
                                                            var joined = Microsoft.FSharp.Core.StringModule.Concat(", ", details);
                                                            // With no children, joined is empty, so the result
                                                            // is "()" without an anchor, or the quoted anchor
                                                            // followed by "; " and then ")" with one.
                                                            var argList = anchor == null
                                                                ? ("(" + joined + ")")
                                                                : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + "; " + joined + ")");
                                                            // The move form is one line with no braces and no
                                                            // recursion, so the moved children's own bodies are
                                                            // never written.
                                                            AlOutlineWriter.line(cw, (verbKw + argList));
                                                        }
                                                        else
                                                        {
                                                            // A non-move change with an anchor puts only the
                                                            // quoted anchor in parentheses. Without an anchor,
                                                            // the bare keyword opens the block.
                                                            var anchorText = anchor == null
                                                                ? ""
                                                                : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + ")");
                                                            AlOutlineWriter.line(cw, (verbKw + anchorText));
                                                            AlOutlineWriter.line(cw, "{");
                                                            // The block body sits two levels below the layout
                                                            // keyword: one for layout, one for the change block.
                                                            var fw = new AlOutlineWriter.IndentedWriter(cw.writerBuilder, (cw.indentDepth + 1));
                                                            var childPart = children;
                                                            while (childPart.TailOrNull != null)
                                                            {
                                                                // non-empty
                                                                var fc = childPart.HeadOrDefault;
                                                                // Inside a non-move change block, only procedure
                                                                // children (tag 2) are treated as trigger members.
                                                                AlOutlineWriter.renderNode(fw, fc, symbols, bucket, basePath, fc.Tag == 2, opts);
                                                                // Each child is rendered before the list advances,
                                                                // so output order equals list order.
                                                                childPart = childPart.TailOrNull;
                                                            }
                                                            // The change block closes without a trailing blank
                                                            // line, unlike the layout section itself.
                                                            AlOutlineWriter.line(cw, "}");
                                                        }
                                                        break;
                                                    }

                                                // Nested sections are checked for the area kind
                                                // before the generic path is used.
                                                case 13:
                                                    {
                                                        var sk = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)c)._kind;
                                                        // Tag 17 is the area section kind. It is written
                                                        // here as area(Label) { ... } using the area's own
                                                        // label, because the generic section keyword path
                                                        // has no label argument.
                                                        if (sk.Tag == 17)
                                                        {
                                                            // Area
                                                            var label = ((global::Vallavan.Services.WorkspaceQuery.SectionKind.Area)sk).item;
                                                            // The area body comes from the same node, read as a
                                                            // section, that supplied the label.
                                                            var body = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)c)._children;
                                                            AlOutlineWriter.line(cw, ("area(" + AlOutlineWriter.QuoteIdentifier(label) + ")"));
                                                            AlOutlineWriter.line(cw, "{");
                                                            // The area body renders one level below the area
                                                            // line.
                                                            var aw = new AlOutlineWriter.IndentedWriter(cw.writerBuilder, (cw.indentDepth + 1));
                                                            var bodyPart = body;
                                                            while (bodyPart.TailOrNull != null)
                                                            {
                                                                // non-empty
                                                                var bn = bodyPart.HeadOrDefault;
                                                                // Area children never get the trigger flag, whatever
                                                                // their node kind.
                                                                AlOutlineWriter.renderNode(aw, bn, symbols, bucket, basePath, false, opts);
                                                                bodyPart = bodyPart.TailOrNull;
                                                            }
                                                            // The area closes without a blank line, so
                                                            // consecutive areas stay adjacent.
                                                            AlOutlineWriter.line(cw, "}");
                                                        }
                                                        else
                                                        {
                                                            // A non-area section inside layout falls through to
                                                            // the generic rendering at the layout's inner depth.
                                                            AlOutlineWriter.renderNode(cw, c, symbols, bucket, basePath, false, opts);
                                                        }
                                                        break;
                                                    }

                                                default:
                                                    {
                                                        // Any other layout child renders at the layout's
                                                        // inner depth without the trigger flag.
                                                        AlOutlineWriter.renderNode(cw, c, symbols, bucket, basePath, false, opts);
                                                        break;
                                                    }
                                            }

                                            // Advancing happens after the switch, so every branch
                                            // moves on to the next child.
                                            part = part.TailOrNull;
                                        }
                                        // The closing brace returns to the section's own depth, w,
                                        // rather than cw.
                                        AlOutlineWriter.line(w, "}");
                                        // A blank line after the closing brace separates this
                                        // section from the next member. The same applies to every
                                        // braced section below.
                                        var snippet = w.writerBuilder.AppendLine();
                                        break;
                                    }

                                // Analysis views need their own loop because view nodes there go
                                // through RenderAnalysisView instead of the plain renderView used
                                // by tag 9 at the top level.
                                case 6:
                                    {
                                        // Same shape as layout: the keyword, a brace, then
                                        // children one level deeper.
                                        var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._children;
                                        // The literal keyword is written here rather than taken
                                        // from sectionKw.
                                        AlOutlineWriter.line(w, "analysisviews");
                                        AlOutlineWriter.line(w, "{");
                                        var cw = new AlOutlineWriter.IndentedWriter(w.writerBuilder, (w.indentDepth + 1));
                                        var part = ch;
                                        while (part.TailOrNull != null)
                                        {
                                            // non-empty
                                            var c = part.HeadOrDefault;
                                            // Views, change sections and everything else each take
                                            // a different path here.
                                            switch (c.Tag)
                                            {
                                                // Direct view children take the analysis form.
                                                // RenderAnalysisView takes the symbol index before
                                                // the writer, the reverse of renderNode's order.
                                                case 9:
                                                    {
                                                        var view = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.View)c).item;
                                                        AlOutlineWriter.RenderAnalysisView(symbols, cw, view);
                                                        break;
                                                    }

                                                case 18:
                                                    {
                                                        var verb = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._verb;
                                                        var children = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._children;
                                                        var anchor = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._anchor;
                                                        var verbKw = AlOutlineWriter.changeVerbKw(verb);
                                                        // The move branch differs from layout only in its
                                                        // quoter.
                                                        if (AlOutlineWriter.isMoveVerb(verb))
                                                        {
                                                            // In analysis views, moved children are quoted by
                                                            // key rather than by name as in layout.
                                                            var details = Microsoft.FSharp.Collections.ListModule.Map<WorkspaceQuery.OutlineTree, string>(AlOutlineWriter.OutlineNodeKeyQuoter.SharedOutlineNodeKeyQuoter, children);
                                                            // Keys are joined in list order with a comma and a
                                                            // space.
                                                            var joined = Microsoft.FSharp.Core.StringModule.Concat(", ", details);
                                                            // Empty children again give "()", or the quoted
                                                            // anchor followed by "; " and then ")".
                                                            var argList = anchor == null
                                                                ? ("(" + joined + ")")
                                                                : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + "; " + joined + ")");
                                                            AlOutlineWriter.line(cw, (verbKw + argList));
                                                        }
                                                        else
                                                        {
                                                            // A non-move block opens with the keyword, plus the
                                                            // quoted anchor in parentheses when one exists.
                                                            var anchorText = anchor == null
                                                                ? ""
                                                                : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + ")");
                                                            AlOutlineWriter.line(cw, (verbKw + anchorText));
                                                            AlOutlineWriter.line(cw, "{");
                                                            // The change block's body sits one level below cw.
                                                            var fw = new AlOutlineWriter.IndentedWriter(cw.writerBuilder, (cw.indentDepth + 1));
                                                            var childPart = children;
                                                            while (childPart.TailOrNull != null)
                                                            {
                                                                // non-empty
                                                                var fc = childPart.HeadOrDefault;
                                                                // Views nested inside a change block also use the
                                                                // analysis-view form, so they match the views
                                                                // written directly in this section.
                                                                if (fc.Tag == 9)
                                                                {
                                                                    var view = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.View)fc).item;
                                                                    // A nested view is written at the change block's
                                                                    // inner depth, not the section's.
                                                                    AlOutlineWriter.RenderAnalysisView(symbols, fw, view);
                                                                }
                                                                else
                                                                {
                                                                    // Non-view children here are never flagged as
                                                                    // triggers, even procedures, unlike in layout and
                                                                    // actions change blocks.
                                                                    AlOutlineWriter.renderNode(fw, fc, symbols, bucket, basePath, false, opts);
                                                                }
                                                                childPart = childPart.TailOrNull;
                                                            }
                                                            // Closes the change block at cw's depth.
                                                            AlOutlineWriter.line(cw, "}");
                                                        }
                                                        break;
                                                    }

                                                default:
                                                    {
                                                        // Other analysis-view children take the generic path
                                                        // without the trigger flag.
                                                        AlOutlineWriter.renderNode(cw, c, symbols, bucket, basePath, false, opts);
                                                        break;
                                                    }
                                            }

                                            part = part.TailOrNull;
                                        }
                                        // Closes the analysisviews section at its own depth; a
                                        // blank line follows.
                                        AlOutlineWriter.line(w, "}");
                                        var snippet = w.writerBuilder.AppendLine();
                                        break;
                                    }

                                // Action sections unpack Action nodes here and pass their shape,
                                // name, children and source straight to renderAction.
                                case 4:
                                    {
                                        // Same shape again: keyword, brace, children one level
                                        // deeper.
                                        var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._children;
                                        AlOutlineWriter.line(w, "actions");
                                        AlOutlineWriter.line(w, "{");
                                        var cw = new AlOutlineWriter.IndentedWriter(w.writerBuilder, (w.indentDepth + 1));
                                        var part = ch;
                                        while (part.TailOrNull != null)
                                        {
                                            // non-empty
                                            var c = part.HeadOrDefault;
                                            // Actions, change sections and nested sections each
                                            // have their own branch; the rest go generic.
                                            switch (c.Tag)
                                            {
                                                case 14:
                                                    {
                                                        // renderAction takes the shape first and the writer
                                                        // second, so the fields are unpacked in that
                                                        // argument order.
                                                        var src = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)c)._source;
                                                        var sh = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)c)._shape;
                                                        var n = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)c)._name;
                                                        var actionChildren = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)c)._children;
                                                        // Direct action children render at cw, one level
                                                        // inside the actions block.
                                                        AlOutlineWriter.renderAction(sh, cw, n, actionChildren, src, symbols, bucket, basePath, opts);
                                                        break;
                                                    }

                                                case 18:
                                                    {
                                                        var verb = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._verb;
                                                        var children = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._children;
                                                        var anchor = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._anchor;
                                                        var verbKw = AlOutlineWriter.changeVerbKw(verb);
                                                        // Only the quoter differs from the other move
                                                        // branches.
                                                        if (AlOutlineWriter.isMoveVerb(verb))
                                                        {
                                                            // In action sections, moved children are quoted by
                                                            // id. Each section kind picks its own quoter for the
                                                            // move argument list.
                                                            var details = Microsoft.FSharp.Collections.ListModule.Map<WorkspaceQuery.OutlineTree, string>(AlOutlineWriter.OutlineNodeIdQuoter.SharedOutlineNodeIdQuoter, children);
                                                            // Ids are joined in list order with a comma and a
                                                            // space.
                                                            var joined = Microsoft.FSharp.Core.StringModule.Concat(", ", details);
                                                            // Without an anchor the list stands alone in
                                                            // parentheses. With one, the quoted anchor and "; "
                                                            // come first.
                                                            var argList = anchor == null
                                                                ? ("(" + joined + ")")
                                                                : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + "; " + joined + ")");
                                                            AlOutlineWriter.line(cw, (verbKw + argList));
                                                        }
                                                        else
                                                        {
                                                            // Non-move form: the keyword, the optional quoted
                                                            // anchor, then a braced body.
                                                            var anchorText = anchor == null
                                                                ? ""
                                                                : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + ")");
                                                            AlOutlineWriter.line(cw, (verbKw + anchorText));
                                                            AlOutlineWriter.line(cw, "{");
                                                            // The body of the change block sits two levels below
                                                            // the actions keyword.
                                                            var fw = new AlOutlineWriter.IndentedWriter(cw.writerBuilder, (cw.indentDepth + 1));
                                                            var childPart = children;
                                                            while (childPart.TailOrNull != null)
                                                            {
                                                                // non-empty
                                                                var fc = childPart.HeadOrDefault;
                                                                // Action children of a change block bypass
                                                                // renderNode so that they are written with the same
                                                                // renderAction call used for direct action children.
                                                                if (fc.Tag == 14)
                                                                {
                                                                    // The node is cast once and its four fields read
                                                                    // from that one reference.
                                                                    var an = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)fc);
                                                                    AlOutlineWriter.renderAction(an._shape, fw, an._name, an._children, an._source, symbols, bucket, basePath, opts);
                                                                }
                                                                else
                                                                {
                                                                    // Other children of an actions change block flag
                                                                    // procedures as triggers, as layout does.
                                                                    AlOutlineWriter.renderNode(fw, fc, symbols, bucket, basePath, fc.Tag == 2, opts);
                                                                }
                                                                childPart = childPart.TailOrNull;
                                                            }
                                                            // The change block closes without a trailing blank
                                                            // line.
                                                            AlOutlineWriter.line(cw, "}");
                                                        }
                                                        break;
                                                    }

                                                case 13:
                                                    {
                                                        var sk = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)c)._kind;
                                                        // A nested section of kind 14 is skipped inside
                                                        // actions. This matches the top-level kind 14 case
                                                        // below, which also writes nothing.
                                                        if (sk.Tag != 14)
                                                        {
                                                            // Any other nested section goes through the generic
                                                            // path, so a nested section kind with its own case
                                                            // here gets its own full block, keyword and blank
                                                            // line included.
                                                            AlOutlineWriter.renderNode(cw, c, symbols, bucket, basePath, false, opts);
                                                        }
                                                        break;
                                                    }

                                                default:
                                                    {
                                                        // Remaining action-section children render without
                                                        // the trigger flag.
                                                        AlOutlineWriter.renderNode(cw, c, symbols, bucket, basePath, false, opts);
                                                        break;
                                                    }
                                            }

                                            part = part.TailOrNull;
                                        }
                                        // Closes actions at its own depth; a blank line follows.
                                        AlOutlineWriter.line(w, "}");
                                        var snippet = w.writerBuilder.AppendLine();
                                        break;
                                    }

                                // In views sections, move targets are quoted by title. Non-move
                                // change children are never flagged as trigger members here,
                                // unlike in layout.
                                case 5:
                                    {
                                        // The views section keeps the same frame as the other
                                        // special sections.
                                        var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._children;
                                        AlOutlineWriter.line(w, "views");
                                        AlOutlineWriter.line(w, "{");
                                        var cw = new AlOutlineWriter.IndentedWriter(w.writerBuilder, (w.indentDepth + 1));
                                        var part = ch;
                                        while (part.TailOrNull != null)
                                        {
                                            // non-empty
                                            var c = part.HeadOrDefault;
                                            // Only change sections are special here, and views
                                            // have no direct-child case.
                                            switch (c.Tag)
                                            {
                                                case 18:
                                                    {
                                                        var verb = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._verb;
                                                        var children = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._children;
                                                        var anchor = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)c)._anchor;
                                                        var verbKw = AlOutlineWriter.changeVerbKw(verb);
                                                        // Move targets are quoted by title; see the note
                                                        // above this case.
                                                        if (AlOutlineWriter.isMoveVerb(verb))
                                                        {
                                                            var details = Microsoft.FSharp.Collections.ListModule.Map<WorkspaceQuery.OutlineTree, string>(AlOutlineWriter.OutlineNodeTitleQuoter.SharedOutlineNodeTitleQuoter, children);
                                                            // Titles are joined in list order with a comma and a
                                                            // space.
                                                            var joined = Microsoft.FSharp.Core.StringModule.Concat(", ", details);
                                                            // The same empty-list result, "()" or anchor plus ";
                                                            // ", applies here.
                                                            var argList = anchor == null
                                                                ? ("(" + joined + ")")
                                                                : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + "; " + joined + ")");
                                                            AlOutlineWriter.line(cw, (verbKw + argList));
                                                        }
                                                        else
                                                        {
                                                            // The non-move form writes an optional quoted
                                                            // anchor, then a braced body.
                                                            var anchorText = anchor == null
                                                                ? ""
                                                                : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + ")");
                                                            AlOutlineWriter.line(cw, (verbKw + anchorText));
                                                            AlOutlineWriter.line(cw, "{");
                                                            var fw = new AlOutlineWriter.IndentedWriter(cw.writerBuilder, (cw.indentDepth + 1));
                                                            var childPart = children;
                                                            while (childPart.TailOrNull != null)
                                                            {
                                                                // non-empty
                                                                var fc = childPart.HeadOrDefault;
                                                                // Every child of a views change block, procedures
                                                                // included, gets false as the trigger flag.
                                                                AlOutlineWriter.renderNode(fw, fc, symbols, bucket, basePath, false, opts);
                                                                childPart = childPart.TailOrNull;
                                                            }
                                                            // The change block closes at cw's depth with no
                                                            // blank line.
                                                            AlOutlineWriter.line(cw, "}");
                                                        }
                                                        break;
                                                    }

                                                default:
                                                    {
                                                        // Other views children take the generic path without
                                                        // the trigger flag.
                                                        AlOutlineWriter.renderNode(cw, c, symbols, bucket, basePath, false, opts);
                                                        break;
                                                    }
                                            }

                                            part = part.TailOrNull;
                                        }
                                        // Closes views at its own depth; a blank line follows.
                                        AlOutlineWriter.line(w, "}");
                                        var snippet = w.writerBuilder.AppendLine();
                                        break;
                                    }

                                // Sections of kind 14 produce no output.
                                case 14:
                                    {
                                        // Returning skips the whole section, children included,
                                        // and no blank line is written.
                                        return;
                                    }

                                default:
                                    {
                                        // Every remaining section kind comes here, and sectionKw
                                        // decides whether it gets a keyword block or is flattened.
                                        var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._children;
                                        // kw is an F# option, so null stands for None, the
                                        // no-keyword case.
                                        var kw = AlOutlineWriter.sectionKw(kind);
                                        // A section kind with no keyword is flattened: its
                                        // children are written at the current depth with no
                                        // braces. Trigger events are dropped entirely in that
                                        // case.
                                        if (kw == null)
                                        {
                                            // Equals compares union cases. A TriggerEvents section
                                            // without a keyword skips all its children, so none of
                                            // them produce output.
                                            if (!kind.Equals(Vallavan.Services.WorkspaceQuery.SectionKind.TriggerEvents))
                                            {
                                                // The flag is computed once for the section and
                                                // passed to every child.
                                                var isTrigger = kind.Equals(Vallavan.Services.WorkspaceQuery.SectionKind.Triggers);
                                                // Flattened children are written through w itself,
                                                // so they keep the parent's depth rather than
                                                // gaining one.
                                                var part = ch;
                                                while (part.TailOrNull != null)
                                                {
                                                    // non-empty
                                                    var c = part.HeadOrDefault;
                                                    // Children of a triggers section are rendered with
                                                    // the trigger flag set, so their procedures render
                                                    // in trigger form.
                                                    AlOutlineWriter.renderNode(w, c, symbols, bucket, basePath, isTrigger, opts);
                                                    // The blank line is decided after the child is
                                                    // rendered, so it always comes after the member,
                                                    // never before it.
                                                    switch (c.Tag)
                                                    {
                                                        // Only procedures and events get a trailing blank
                                                        // line in a flattened section. Other members stay
                                                        // adjacent.
                                                        case 2:
                                                        // Tags 2 and 3 share this branch, and only those
                                                        // tags add a blank line.
                                                        case 3:
                                                            {
                                                                // Procedure / Event: blank separator between members
                                                                var snippet = w.writerBuilder.AppendLine();
                                                                break;
                                                            }

                                                        default:
                                                            {
                                                                // Other members add no separator, so consecutive
                                                                // fields or keys stay on adjacent lines.
                                                                break;
                                                            }
                                                    }

                                                    // The list advances after the separator decision, so
                                                    // each child is handled exactly once.
                                                    part = part.TailOrNull;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // kw is known to hold a value here, so Value is read
                                            // without a further check.
                                            var kwOk = kw.Value;
                                            // The keyword and brace are written at the section's
                                            // own depth.
                                            AlOutlineWriter.line(w, kwOk);
                                            AlOutlineWriter.line(w, "{");
                                            // Every child of a braced triggers section gets true,
                                            // but among the leaves only procedures use it.
                                            var isTrigger = kind.Equals(Vallavan.Services.WorkspaceQuery.SectionKind.Triggers);
                                            // Children go one level deeper through childWriter.
                                            var childWriter = new AlOutlineWriter.IndentedWriter(w.writerBuilder, (w.indentDepth + 1));
                                            // Only a requestpage section extends the path: a
                                            // requestpage step is appended to the base path, so
                                            // nested nodes resolve under the request page. With no
                                            // base path, the result stays none. Every other
                                            // section passes the base path through unchanged.
                                            var childBasePath = kind.Equals(Vallavan.Services.WorkspaceQuery.SectionKind.Requestpage)
                                                ? (basePath == null
                                                    ? (FSharpOption<Vallavan.Syntax.PrismPath.PrismPath>)null
                                                    : FSharpOption<Vallavan.Syntax.PrismPath.PrismPath>.Some(new Vallavan.Syntax.PrismPath.PrismPath(Microsoft.FSharp.Core.Operators.op_Append<Vallavan.Syntax.PrismPath.PrismPathStep>(basePath.Value.Steps, FSharpList<Vallavan.Syntax.PrismPath.PrismPathStep>.Cons(new Vallavan.Syntax.PrismPath.PrismPathStep(Vallavan.Syntax.PrismPath.PrismPathStepKind.RequestPage, Vallavan.Syntax.PrismPath.PrismPathStepValue.NewName("requestpage")), FSharpList<Vallavan.Syntax.PrismPath.PrismPathStep>.Empty)))))
                                                : basePath;
                                            // This walks the section's children in list order.
                                            var part = ch;
                                            while (part.TailOrNull != null)
                                            {
                                                // non-empty
                                                var c = part.HeadOrDefault;
                                                // Children get childBasePath, so only a requestpage
                                                // section changes the path seen below it.
                                                AlOutlineWriter.renderNode(childWriter, c, symbols, bucket, childBasePath, isTrigger, opts);
                                                part = part.TailOrNull;
                                            }
                                            // The closing brace returns to the section's own
                                            // depth.
                                            AlOutlineWriter.line(w, "}");
                                            // The blank line is written straight to the shared
                                            // builder rather than through line.
                                            var snippet = w.writerBuilder.AppendLine();
                                        }

                                        break;
                                    }
                            }

                            // Ends the section case once whichever section branch ran has
                            // finished.
                            break;
                        }

                    // A top-level action is written without an enclosing actions block, using the
                    // same renderAction arguments as inside one.
                    case 14:
                        {
                            // The same four Action fields are read as in the actions section.
                            var src = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)tree)._source;
                            var sh = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)tree)._shape;
                            var n = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)tree)._name;
                            var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)tree)._children;
                            // The action renders at w's depth, since there is no enclosing block.
                            AlOutlineWriter.renderAction(sh, w, n, ch, src, symbols, bucket, basePath, opts);
                            break;
                        }

                    case 15:
                        {
                            // A control group passes its name, group kind and children to
                            // renderControlGroup, which renders the body.
                            var n = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ControlGroup)tree)._name;
                            var gk = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ControlGroup)tree)._groupKind;
                            var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ControlGroup)tree)._children;
                            // The group also gets the bucket and base path, like controls and
                            // fields.
                            AlOutlineWriter.renderControlGroup(w, n, gk, ch, symbols, bucket, basePath, opts);
                            break;
                        }

                    case 16:
                        {
                            // A field block pairs a field with nested children, and
                            // renderFieldBlock writes both.
                            var fd = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.FieldBlock)tree)._field;
                            var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.FieldBlock)tree)._children;
                            AlOutlineWriter.renderFieldBlock(w, fd, ch, symbols, bucket, basePath, opts);
                            break;
                        }

                    case 17:
                        {
                            // tn is an F# option: null means the data item has no table.
                            var tn = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.DataItem)tree)._tableName;
                            var n = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.DataItem)tree)._name;
                            var ch = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.DataItem)tree)._children;
                            // The table reference is present only when a table name exists. For
                            // example, name "Cust" with table Customer gives dataitem("Cust";
                            // Customer), and without a table it gives dataitem("Cust").
                            var tref = tn == null ? "" : ("; " + tn.Value);
                            // For xmlports, the keyword depends on whether a table is bound:
                            // tableelement when it is, textelement when it is not. Every other
                            // object kind always uses dataitem.
                            AlOutlineWriter.line(w, (((((opts.objectKindValue == global::Vallavan.Services.ModelContextProtocol.Data.McpObjectKind.XmlPort ? tn == null ? "textelement" : "tableelement" : "dataitem") + "(") + AlOutlineWriter.QuoteIdentifier(n)) + tref) + ")"));
                            // The brace sits at the data item's own depth.
                            AlOutlineWriter.line(w, "{");
                            // Children are written one level deeper through cw.
                            var cw = new AlOutlineWriter.IndentedWriter(w.writerBuilder, (w.indentDepth + 1));
                            // The children are partitioned so that the nodes matching the tag-two
                            // predicate are written after all other children, keeping that order
                            // regardless of how they appear in the source list. Those nodes are
                            // also rendered with the trigger flag set.
                            var partsAndChildren = Microsoft.FSharp.Collections.ListModule.Partition<WorkspaceQuery.OutlineTree>(AlOutlineWriter.TagTwoPredicate.SharedTagTwoPredicate, ch);
                            // ListModule.Partition returns the matching elements first and the
                            // rest second, each keeping its original order.
                            var parts = partsAndChildren.Item1;
                            // The non-matching elements, which are written first.
                            var children = partsAndChildren.Item2;
                            // First pass: every node that fails the predicate, in source order.
                            var part = children;
                            while (part.TailOrNull != null)
                            {
                                // non-empty
                                var c = part.HeadOrDefault;
                                // The first pass always passes false as the trigger flag.
                                AlOutlineWriter.renderNode(cw, c, symbols, bucket, basePath, false, opts);
                                part = part.TailOrNull;
                            }
                            // The same cursor is reused for the second pass over the matching
                            // nodes.
                            part = parts;
                            while (part.TailOrNull != null)
                            {
                                // non-empty
                                var c = part.HeadOrDefault;
                                // The second pass always passes true as the trigger flag.
                                AlOutlineWriter.renderNode(cw, c, symbols, bucket, basePath, true, opts);
                                part = part.TailOrNull;
                            }
                            // Closes at the data item's depth, with no blank line.
                            AlOutlineWriter.line(w, "}");
                            // Unlike sections, a data item gets no trailing blank line, so nested
                            // data items stay directly adjacent.
                            break;
                        }

                    // A change section outside any special section goes through this case.
                    case 18:
                        {
                            var verb = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)tree)._verb;
                            var children = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)tree)._children;
                            var anchor = ((global::Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)tree)._anchor;
                            // The keyword comes from changeVerbKw, as in the nested forms.
                            var verbKw = AlOutlineWriter.changeVerbKw(verb);
                            if (AlOutlineWriter.isMoveVerb(verb))
                            {
                                // A top-level change section quotes move targets by label. Its
                                // non-move body follows the same pattern as the nested change
                                // blocks, with procedures flagged as trigger members.
                                var details = Microsoft.FSharp.Collections.ListModule.Map<WorkspaceQuery.OutlineTree, string>(AlOutlineWriter.OutlineNodeLabelQuoter.SharedOutlineNodeLabelQuoter, children);
                                // Labels are joined in list order with a comma and a space.
                                var joined = Microsoft.FSharp.Core.StringModule.Concat(", ", details);
                                // Without an anchor, the joined labels stand alone in parentheses.
                                // With one, the quoted anchor and "; " come first, and an empty
                                // list gives the anchor followed by "; )".
                                var argList = anchor == null
                                    ? ("(" + joined + ")")
                                    : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + "; " + joined + ")");
                                // The move form is written at w's own depth and adds no braces.
                                AlOutlineWriter.line(w, (verbKw + argList));
                            }
                            else
                            {
                                // The non-move form writes an optional quoted anchor, then a
                                // braced body.
                                var anchorText = anchor == null
                                    ? ""
                                    : ("(" + AlOutlineWriter.QuoteIdentifier(anchor.Value) + ")");
                                AlOutlineWriter.line(w, (verbKw + anchorText));
                                AlOutlineWriter.line(w, "{");
                                // The body sits one level below w.
                                var fw = new AlOutlineWriter.IndentedWriter(w.writerBuilder, (w.indentDepth + 1));
                                var childPart = children;
                                while (childPart.TailOrNull != null)
                                {
                                    // non-empty
                                    var fc = childPart.HeadOrDefault;
                                    // Procedure children get true as the trigger flag, and every
                                    // other kind gets false.
                                    AlOutlineWriter.renderNode(fw, fc, symbols, bucket, basePath, fc.Tag == 2, opts);
                                    childPart = childPart.TailOrNull;
                                }
                                // The block closes at w's depth without a trailing blank line.
                                AlOutlineWriter.line(w, "}");
                            }
                            break;
                        }
                }
            }
        }
    }
}
