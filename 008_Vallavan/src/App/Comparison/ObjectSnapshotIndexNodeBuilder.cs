/*
 * Fills name-keyed lookup tables of a snapshot index: page views and analysis views are added from
 * change nodes, and report data items are walked as a tree. The tree walk exists twice, once
 * against a builder's table and once through a node's Unsafe table. Both register a parent before
 * its children, and both point each child's Parent at the item that contains it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Snapshot;

namespace App.Comparison
{
    internal static class ReportDataItemIndexer
    {
        internal static void RegisterDataItems<c>(ObjectSnapshotIndexNodeBuilder<c> @this, ReportDataItemIndexNode<c> dataItem)
        {
            // Items at every depth of the tree land in this one flat table keyed by name alone, so
            // nested items share one namespace with top-level ones.
            @this.reportDataItemsByName.TryAdd(dataItem.identifier.Name, dataItem);

            // Recurse into children
            foreach (ReportDataItemIndexNode<c> child in SeqModule.ToList(dataItem.dataItems))
            {
                RegisterDataItems(@this, child);
                // Parent is set only after the child's own subtree has been registered.
                // Registration reads names only, so this order does not change which entries are
                // added.
                child.Parent = ReportDataItemParentRef<c>.NewDataItem(dataItem);
            }
        }
    }

    internal static class ObjectSnapshotRegistrar
    {
        internal static void RegisterViews<c>(ObjectSnapshotIndexNode<c> @this, AddViewChangeIndexNode<c> node, Unit unit)
        {
            foreach (PageViewIndexNode<c> control in node.controls)
            {
                @this.pageViewsByName.Unsafe.Add(control.identifier.Name, control);
            }
        }

        internal static void RegisterAnalysisViews<c>(ObjectSnapshotIndexNode<c> @this, AddAnalysisViewChangeIndexNode<c> node, Unit unit)
        {
            foreach (AnalysisViewIndexNode<c> view in node.views)
            {
                @this.analysisViewsByName.Unsafe.Add(view.identifier.Name, view);
            }
        }

        internal static void RegisterDataItemTree<c>(ObjectSnapshotIndexNode<c> @this, ReportDataItemIndexNode<c> dataItem)
        {
            @this.reportDataItemsByName.Unsafe.TryAdd(dataItem.identifier.Name, dataItem);

            foreach (ReportDataItemIndexNode<c> child in SeqModule.ToList(dataItem.dataItems))
            {
                RegisterDataItemTree(@this, child);
                child.Parent = ReportDataItemParentRef<c>.NewDataItem(dataItem);
            }
        }
    }
}
