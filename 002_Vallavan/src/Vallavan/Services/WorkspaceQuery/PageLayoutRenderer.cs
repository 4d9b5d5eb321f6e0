/*
 * Turns a merged PageLayout into plain text lines built in one StringBuilder that every helper
 * appends to. render writes the header and underline, then picks a body by layout kind: FastTabs
 * for vertical and embedded layouts, header tabs plus repeater plus footer tabs for list grids, or
 * a fixed note for role centers. It then adds FactBox and Action sections only when their lists
 * are non-empty. Each FastTab goes through renderFastTab, which uses renderItem for a single
 * column or RenderSideBySide for two. Field text in every path comes from fieldLabel.
 */
using System;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Renders a merged <see cref="PageLayout"/> to a human-readable line-format text string.
///
/// Output format (line-oriented, suitable for MCP and CLI):
/// <code>
/// page "&lt;objectName&gt;"  [&lt;layoutType&gt;]
/// ─────────────────────────────────────────────────────...
///
///   FastTab "&lt;caption&gt;"  [&lt;expression&gt;]
///     "&lt;field&gt;"
///
///   Repeater "&lt;name&gt;"  [fills space]  [&lt;n&gt; column(s)]
///
/// ── FactBoxes ──────────────────────────────────────────...
///   "&lt;name&gt;" "&lt;relatedPage&gt;"
///
/// ── Actions ────────────────────────────────────────────...
///   &lt;area&gt;: ▸"&lt;groupName&gt;", "&lt;actionName&gt;" ...
/// </code>
/// </summary>
public static class PageLayoutRenderer
{
    // ─────────────────────────────────────────────────────────────────────────
    // Helpers
    // ─────────────────────────────────────────────────────────────────────────

    internal static string visibilityMark(FieldVisibility _arg1) => 
        _arg1.IsStandard 
            ? ""
            : _arg1.IsAdditional 
                ? " [·]"
                : " [↑]";

    internal static string fieldLabel(LayoutField f)
    {
        // An F# None option is represented as null, so the null test below checks for a missing
        // caption.
        FSharpOption<string> sourceExpr = f.captionValue;
        string nameOrExpr;
        // The caption is shown only when it differs from the field name, e.g. caption "Customer
        // No." with name "No." gives "\"Customer No.\"", while a missing caption or one equal to
        // the name gives "\"No.\"".
        if (sourceExpr is not null && !string.Equals(sourceExpr.Value, f.nameValue))
            nameOrExpr = $"\"{sourceExpr.Value}\"";
        else
            nameOrExpr = $"\"{f.nameValue}\"";

        // Uses the same mapping as visibilityMark: standard adds nothing, additional adds " [·]",
        // and any other visibility adds " [↑]".
        string visMark = f.visibilityValue.IsStandard 
            ? ""
            : f.visibilityValue.IsAdditional
                ? " [·]"
                : " [↑]";

        return nameOrExpr + visMark;
    }

    // ─────────────────────────────────────────────────────────────────────────
    // rendering one FastTabItem
    // ─────────────────────────────────────────────────────────────────────────

    internal static void renderItem(StringBuilder sb, string indent, FastTabItem _arg1)
    {
        // Writes one or more lines per item at the given indent. None of the four cases has a
        // default branch, so an item of any other case writes nothing.
        switch (_arg1)
        {
            case FastTabItem.Field a:
            {
                var field = a.item;
                sb.AppendLine($"{indent}{fieldLabel(field)}");
                break;
            }
            // A sub-group writes a "group" header line, with its caption quoted when present, then
            // each of its fields on its own line two spaces deeper than the header.
            case FastTabItem.SubGroup b:
            {
                var subFields = b._fields;
                FSharpOption<string> caption = b._caption;
                string label;
                if (caption != null)
                {
                    var c = caption;
                    string cap = c.Value;
                    label = $"group {"\""}{cap}{"\""}";
                }
                else
                    label = "group";
                sb.AppendLine($"{indent}{label}");
                foreach (LayoutField field in subFields)
                {
                    sb.AppendLine($"{indent}  {fieldLabel(field)}");
                }
                break;
            }
            // A part is written as Part "name", followed by an arrow and the quoted related page
            // only when one is set.
            case FastTabItem.Part d:
            {
                FSharpOption<string> caption = d._relatedPage;
                string name = d._name;
                string relatedPage;
                if (caption != null)
                {
                    var e = caption;
                    string rp = e.Value;
                    relatedPage = $" {"→"} {"\""}{rp}{"\""}";
                }
                else
                    relatedPage = "";
                sb.AppendLine($"{indent}Part {"\""}{name}{"\""}{relatedPage}");
                break;
            }
            // A grid writes a count line, e.g. "[GridLayout: 3 cell(s)]" for three cells, then
            // each cell on its own line two spaces deeper. The count is formatted with the
            // invariant culture, so digits do not depend on the current locale.
            case FastTabItem.Grid f:
            {
                FSharpList<LayoutField> cells = f._cells;
                sb.AppendLine($"{indent}{"[GridLayout: "}{cells.Length.ToString(System.Globalization.CultureInfo.InvariantCulture)}{" cell(s)]"}");
                foreach (LayoutField column in cells)
                {
                    sb.AppendLine($"{indent}  {fieldLabel(column)}");
                }
                break;
            }
        }
    }

    // ─────────────────────────────────────────────────────────────────────────
    // Render a FastTab
    // ─────────────────────────────────────────────────────────────────────────

    internal static void renderFastTab(StringBuilder sb, FastTab tab)
    {
        // The tab header shows the quoted caption, or "(structural)" when the tab has none.
        string caption;
        FSharpOption<string> captionValue = tab.CaptionValue;
        if (captionValue != null)
        {
            FSharpOption<string> v = captionValue;
            string cap = v.Value;
            caption = $"{"\""}{cap}{"\""}";
        }
        else
            caption = "(structural)";

        // Only the fill-space sizing adds a marker; any other sizing adds nothing.
        string layoutMark = tab.SizingValue.IsSizeToFillSpace ? "  [fills space]" : "";

        string visibleExpr;
        // The optional KindValue string is appended in brackets after the sizing marker, e.g. a
        // value "Advanced" gives "  [Advanced]".
        FSharpOption<string> visExprValue = tab.KindValue;
        if (visExprValue != null)
        {
            FSharpOption<string> e = visExprValue;
            string expr = e.Value;
            visibleExpr = $"  {"["}{expr}{"]"}";
        }
        else
            visibleExpr = "";
        string visMark = visibleExpr;

        sb.AppendLine($"  {"FastTab"} {caption}{layoutMark}{visMark}");

        FSharpList<FastTabItem> left = tab.LeftItems;
        FSharpList<FastTabItem> right = tab.RightItems;

        // An empty F# list has a null tail, so these tests mean "list is empty". If both columns
        // are empty, a single "(empty)" line stands in for the body.
        if (left.TailOrNull is null && right.TailOrNull is null)
        {
            sb.AppendLine($"    {"(empty)"}");
            return;
        }
        // With only left items, each item is written through renderItem at a four-space indent.
        // With only right items, or with both, the tab falls through to the two-column layout.
        if (left.TailOrNull is not null && right.TailOrNull is null)
        {
            FSharpList<FastTabItem> renderList = left;
            FSharpList<FastTabItem> tail = renderList.TailOrNull;
            // Walks the list head by head until it reaches the empty list, whose tail is null, so
            // each item is rendered once in order.
            while (tail is not null)
            {
                var item = renderList.HeadOrDefault;
                renderItem(sb, "    ", item);
                renderList = tail;
                tail = renderList.TailOrNull;
            }
            return;
        }

        // RenderSideBySide takes the right list first, so the arguments are passed in its
        // parameter order.
        RenderSideBySide(sb, right, left, null);
    }

    // ─────────────────────────────────────────────────────────────────────────
    // Render a FactBox
    // ─────────────────────────────────────────────────────────────────────────

    internal static void renderFactBox(StringBuilder sb, FactBox fb)
    {
        // The FactBox line is the quoted name, followed by the quoted related value only when one
        // is set.
        FSharpOption<string> factboxTypeOpt = fb.RelatedValue;
        string typeSuffix;
        if (factboxTypeOpt != null)
        {
            FSharpOption<string> v = factboxTypeOpt;
            string t = v.Value;
            typeSuffix = $"{" \""}{t}{"\""}";
        }
        else
            typeSuffix = "";
        string suffix = typeSuffix;

        sb.AppendLine($"  {"\""}{fb.NameValue}{"\""}{suffix}");
    }

    // ─────────────────────────────────────────────────────────────────────────
    // Main renderer
    // ─────────────────────────────────────────────────────────────────────────

    /// <summary>
    /// Render a merged <see cref="PageLayout"/> to a human‐readable line‐format string.
    /// </summary>
    /// <param name="objectName">The name of the page object.</param>
    /// <param name="layout">The merged layout to render.</param>
    public static string render(string objectName, PageLayout layout)
    {
        StringBuilder sb = new System.Text.StringBuilder();

        // Any layout kind other than the three tested ones is labelled "EmbeddedPart".
        string label = layout.layoutKind switch
        {
            var _ when layout.layoutKind.IsVerticalFastTabs => "VerticalFastTabs",
            var _ when layout.layoutKind.IsListGrid => "ListGrid",
            var _ when layout.layoutKind.IsRoleCenter => "RoleCenter",
            _ => "EmbeddedPart"
        };

        sb.AppendLine($"{"page"} {"\""}{objectName}{"\""}  [{label}]");
        // Underline width is 10 plus the name and label lengths, capped at 72. For example,
        // "Customer Card" (13) with "VerticalFastTabs" (16) gives 39 dashes, and a 60-character
        // name gives 72.
        int nLine = 10 + objectName.Length + label.Length;
        sb.AppendLine(new string('─', nLine < 72 ? nLine : 72));

        if (layout.layoutKind.IsVerticalFastTabs)
        {
            // Only the vertical-FastTab body prints "(no layout)" for an empty tab list. The
            // embedded-part branch below writes nothing in that case.
            if (layout.contentTabList.TailOrNull is null)
            {
                sb.AppendLine($"  {"(no layout)"}");
            }
            else
            {
                FSharpList<FastTab> tabLoop = layout.contentTabList;
                var tabTail = tabLoop.TailOrNull;
                // Each tab is followed by a blank line so consecutive FastTabs are visually
                // separated.
                while (tabTail is not null)
                {
                    var tab = tabLoop.HeadOrDefault;
                    renderFastTab(sb, tab);
                    sb.AppendLine();
                    tabLoop = tabTail;
                    tabTail = tabLoop.TailOrNull;
                }
            }
        }
        else if (layout.layoutKind.IsListGrid)
        {
            // List grids use the header and footer tab lists plus the repeater, not
            // contentTabList.
            RenderTabsAndRepeater(layout, sb, null);
        }
        else if (layout.layoutKind.IsRoleCenter)
        {
            sb.AppendLine($"  {"(RoleCenter — embedded parts in navigation shell)"}");
        }
        else
        {
            var partTabLoop = layout.contentTabList;
            var partTabTail = partTabLoop.TailOrNull;
            while (partTabTail is not null)
            {
                var tab = partTabLoop.HeadOrDefault;
                renderFastTab(sb, tab);
                sb.AppendLine();
                partTabLoop = partTabTail;
                partTabTail = partTabLoop.TailOrNull;
            }
        }

        // The FactBoxes section, including its header, is written only when at least one FactBox
        // exists. Its rule is 13 characters of label plus 58 dashes, 71 in all.
        if (layout.factBoxList.TailOrNull is not null)
        {
            sb.AppendLine($"{"── FactBoxes "}{new string('─', 58)}");
            FSharpList<FactBox> factboxLoop = layout.factBoxList;
            var factboxTail = factboxLoop.TailOrNull;
            while (factboxTail is not null)
            {
                var fb = factboxLoop.HeadOrDefault;
                renderFactBox(sb, fb);
                factboxLoop = factboxTail;
                factboxTail = factboxLoop.TailOrNull;
            }
            sb.AppendLine();
        }

        if (layout.actionGroupList.TailOrNull is not null)
        {
            // Its rule is 11 characters of label plus 60 dashes, 71 in all, matching the FactBoxes
            // rule.
            sb.AppendLine($"{"── Actions "}{new string('─', 60)}");
            FSharpList<ActionGroup> actionGroupLoop = layout.actionGroupList;
            var actionGroupTail = actionGroupLoop.TailOrNull;
            while (actionGroupTail is not null)
            {
                var group = actionGroupLoop.HeadOrDefault;
                // Each group's nodes become labels through the shared ActionNodeLabeler and are
                // joined with ", ". A group named "Home" with nodes [Group "New", Leaf "Post"]
                // yields "  Home: ▸\"New\", \"Post\"".
                FSharpList<string> mapped = ListModule.Map<ActionNode, string>(
                    PageLayoutRenderer.ActionNodeLabeler.Instance,
                    group.nodes);

                string actionNames = string.Join(", ", mapped);
                sb.AppendLine($"  {group.areaName}: {actionNames}");
                actionGroupLoop = actionGroupTail;
                actionGroupTail = actionGroupLoop.TailOrNull;
            }
            sb.AppendLine();
        }

        return sb.ToString();
    }

    /// <summary>
    /// Writes the LEFT and RIGHT columns row by row. Row count is the longer list's length, so left
    /// 3 and right 1 give 3 rows, with empty right cells in rows 2 and 3.
    /// </summary>
    internal static void RenderSideBySide(StringBuilder sb, FSharpList<FastTabItem> right, FSharpList<FastTabItem> left, Microsoft.FSharp.Core.Unit unitVar)
    {
        int m = left.Length;
        int m2 = right.Length;
        int num = m2;
        if (m >= num)
        {
            num = m;
        }

        int maxRows = num;
        // The left column is padded to 42 characters and followed by two spaces, so the right
        // column starts 48 characters in when left cells fit. PadRight never truncates, so a
        // longer left cell pushes its right cell further over.
        string leftHeader = ("LEFT").PadRight(42);
        string leftSep = ("────────────────────────────────────────").PadRight(42);

        sb.AppendLine($"    {leftHeader}  RIGHT");
        sb.AppendLine($"    {leftSep}  ────────────────────────────────────────");

        // Both lists are copied into arrays of length maxRows, with None filling positions past a
        // list's end so the row loop can index both arrays the same way. Each left[i] lookup walks
        // the F# list from its head.
        var leftFormatted = new FSharpOption<FastTabItem>[maxRows];
        for (int i = 0; i < leftFormatted.Length; i = i + 1)
        {
            leftFormatted[i] = i < left.Length
                ? FSharpOption<FastTabItem>.Some(left[i])
                : FSharpOption<FastTabItem>.None;
        }

        var rightFormatted = new FSharpOption<FastTabItem>[maxRows];
        for (int i = 0; i < rightFormatted.Length; i = i + 1)
        {
            rightFormatted[i] = i < right.Length
                ? FSharpOption<FastTabItem>.Some(right[i])
                : FSharpOption<FastTabItem>.None;
        }

        // Each item is reduced to one line. A sub-group shows only its header, not its fields, and
        // a grid shows only its cell count, e.g. "[Grid: 4 cells]". Being static, this local
        // function captures nothing from the enclosing method.
        static string formatCell(FSharpOption<FastTabItem> option)
        {
            // A null option is F# None, the filler for rows past a shorter list's end, and renders
            // as an empty cell.
            if (option == null)
                return "";

            switch (option.Value)
            {
                case FastTabItem.Field caseField:
                    return fieldLabel(caseField.item);
                case FastTabItem.SubGroup caseSub:
                {
                    FSharpOption<string> caption = caseSub._caption;
                    if (caption != null)
                    {
                        string cap = caption.Value;
                        return $"{"group"} {"\""}{cap}{"\""}";
                    }
                    return "group";
                }
                case FastTabItem.Part casePart:
                {
                    var relatedPage = casePart._relatedPage;
                    string name = casePart._name;
                    string relatedPageText;
                    if (relatedPage != null)
                    {
                        var r = relatedPage.Value;
                        relatedPageText = $" {"→"} {"\""}{r}{"\""}";
                    }
                    else
                        relatedPageText = "";
                    return $"{"Part"} {"\""}{name}{"\""}{relatedPageText}";
                }
                case FastTabItem.Grid caseGrid:
                {
                    FSharpList<LayoutField> cells = caseGrid._cells;
                    return $"{"[Grid: "}{cells.Length.ToString(System.Globalization.CultureInfo.InvariantCulture)}{" cells]"}";
                }
                default:
                    return "";
            }
        }

        int idx = 0;
        int lastIdx = maxRows - 1;
        // The guard skips the do-while when maxRows is 0. Otherwise the loop runs indices 0
        // through maxRows - 1.
        if (lastIdx >= idx)
        {
            do
            {
                string leftFormattedCell = formatCell(leftFormatted[idx]);
                string rightFormattedCell = formatCell(rightFormatted[idx]);

                sb.AppendLine($"    {leftFormattedCell.PadRight(42)}  {rightFormattedCell}");
                idx = idx + 1;

            } while (idx != lastIdx + 1);
        }
    }

    /// <summary>
    /// Writes, in order, the header FastTabs, one repeater line, a blank line, then the footer
    /// FastTabs. Each tab is followed by its own blank line.
    /// </summary>
    internal static void RenderTabsAndRepeater(PageLayout layout, StringBuilder sb, Microsoft.FSharp.Core.Unit unitVar)
    {
        FSharpList<FastTab> verticalTabLoop = layout.headerTabList;
        var verticalTabTail = verticalTabLoop.TailOrNull;
        while (verticalTabTail is not null)
        {
            var tab = verticalTabLoop.HeadOrDefault;
            renderFastTab(sb, tab);
            sb.AppendLine();
            verticalTabLoop = verticalTabTail;
            verticalTabTail = verticalTabLoop.TailOrNull;
        }
        FSharpOption<string> repeaterCaptionOption = layout.repeaterName;
        // With a repeater name, the line always carries "[fills space]", and adds a column count
        // such as "  [5 column(s)]" only when the column list is non-empty.
        if (repeaterCaptionOption is not null)
        {
            FSharpOption<string> captionValue = repeaterCaptionOption;
            string caption = captionValue.Value;
            string countSuffix = "";
            if (layout.repeaterColumnList.TailOrNull is not null)
            {
                countSuffix = $"{"  ["}{layout.repeaterColumnList.Length.ToString(System.Globalization.CultureInfo.InvariantCulture)}{" column(s)]"}";
            }
            sb.AppendLine($"  {"Repeater"} {"\""}{caption}{"\""}  [fills space]{countSuffix}");
        }
        else
            sb.AppendLine($"  {"Repeater: (none)"}");

        sb.AppendLine();

        FSharpList<FastTab> infoTabLoop = layout.footerTabList;
        var infoTabTail = infoTabLoop.TailOrNull;
        while (infoTabTail is not null)
        {
            var tab = infoTabLoop.HeadOrDefault;
            renderFastTab(sb, tab);
            sb.AppendLine();
            infoTabLoop = infoTabTail;
            infoTabTail = infoTabLoop.TailOrNull;
        }
    }

    // ─────────────────────────────────────────────────────────────────────────
    // Private helpers
    // ─────────────────────────────────────────────────────────────────────────

    [System.Serializable]
    internal sealed class ActionNodeLabeler : FSharpFunc<ActionNode, string>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ActionNodeLabeler()
        {
        }

        /// <summary>
        /// An F# function object, so ListModule.Map can apply it to each ActionNode. Groups get a
        /// leading "▸" before the quoted name. Every other node is cast to Leaf, so a node of any
        /// other case would throw InvalidCastException.
        /// </summary>
        public override string Invoke(ActionNode _arg1)
        {
            if (_arg1 is ActionNode.Group group)
                return "▸\"" + group._name + "\"";
            return "\"" + ((ActionNode.Leaf)_arg1)._name + "\"";
        }

        /// <summary>
        /// The labeler holds no state, so one shared instance serves every call to Map.
        /// </summary>
        internal static readonly PageLayoutRenderer.ActionNodeLabeler Instance = new PageLayoutRenderer.ActionNodeLabeler();
    }
}
