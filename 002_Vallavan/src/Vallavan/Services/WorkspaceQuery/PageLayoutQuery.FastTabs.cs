namespace Vallavan.Services.WorkspaceQuery
{
    using System;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;

    public static partial class PageLayoutQuery {
        /// <summary>
        /// The children of the named area of a layout section, or none when it has no such area.
        /// </summary>
        internal static FSharpList<OutlineTree> AreaChildrenOrEmpty(FSharpList<OutlineTree> children, string areaName) {
            FSharpOption<FSharpList<OutlineTree>> area = FindAreaChildren(areaName, children);
            return area != null ? area.Value : FSharpList<OutlineTree>.Empty;
        }

        /// <summary>
        /// One FastTab from a content group: its items (transform drops the children with no
        /// FastTab presence) balanced into a left and a right column, captioned by the group's
        /// name and marked with its kind.
        /// </summary>
        internal static FastTab GroupToFastTab(FSharpFunc<OutlineTree, FSharpOption<FastTabItem>> transform, string name, string groupKind, FSharpList<OutlineTree> children) {
            FSharpList<FastTabItem> items = ListModule.Choose(transform, children);
            Tuple<FSharpList<FastTabItem>, FSharpList<FastTabItem>> columns = balanceTwoColumns(items);
            FSharpList<FastTabItem> left = ListModule.Map(FuncConvert.FromFunc<FastTabItem, FastTabItem>(item => assignColumn(Column.Left, item)), columns.Item1);
            FSharpList<FastTabItem> right = ListModule.Map(FuncConvert.FromFunc<FastTabItem, FastTabItem>(item => assignColumn(Column.Right, item)), columns.Item2);
            return new FastTab(FSharpOption<string>.Some(name), FSharpOption<string>.Some(groupKind), left, right, SectionSizing.SizeToContent);
        }

        /// <summary>
        /// A left-column LayoutField from a field or label control as the outline query reports
        /// it: its zone from Importance, its visibility, mandatory mark, source and the moves
        /// extensions made of it.
        /// </summary>
        internal static LayoutField OutlineToLayoutField(OutlineControlInfo info) {
            return new LayoutField(info.controlName, info.captionOption, info.sourceExprOption, ImportanceToVisibility(info.importanceOption), Column.Left, info.visibleOption, false, null, info.showMandatoryFlag, info.sourceIndexOption, info.extensionMoveList, FSharpList<Tuple<string, FSharpOption<int>>>.Empty, null, null, false, null);
        }
    }
}
