/*
 * Wraps each kind of index node for pages, analysis views, request pages, reports, queries and XML
 * ports in its own subclass of ObjectIndexSearchResult<c>. Every subclass has the same shape. An
 * internal constructor takes the node, passes a fixed integer to the base constructor, and stores
 * the node in a readonly field. A public Item property returns that field. After matching a result
 * to its subclass, a caller gets the node through Item already typed as that node kind. The
 * integers run from 24 to 42, one per subclass, and none repeats in this file.
 */
namespace Vallavan.Index.Snapshot;

using System;

public abstract partial class ObjectIndexSearchResult<c>
{
    /// <summary>
    /// Wraps a PageViewIndexNode&lt;c&gt;; 24 is the value this case passes to the base
    /// constructor.
    /// </summary>
    public class PageViewIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// Readonly, so the wrapped node is fixed once the constructor returns. Internal access
        /// lets code in the same assembly read it directly instead of through Item.
        /// </summary>
        internal readonly PageViewIndexNode<c> item;
        /// <summary>
        /// Internal, so only code in the same assembly can create this result. The node is stored
        /// as given, with no null check, so passing null makes Item return null.
        /// </summary>
        internal PageViewIndex(PageViewIndexNode<c> item) : base(24) { this.item = item; }
        /// <summary>
        /// Returns the same node instance the constructor received; there is no setter, so the
        /// wrapped node cannot be swapped later.
        /// </summary>
        public PageViewIndexNode<c> Item => item;
    }

    public class PageViewChangeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly PageViewChangeIndexNode<c> item;
        internal PageViewChangeIndex(PageViewChangeIndexNode<c> item) : base(25) { this.item = item; }
        public PageViewChangeIndexNode<c> Item => item;
    }

    public class AnalysisViewIndex : ObjectIndexSearchResult<c>
    {
        internal readonly AnalysisViewIndexNode<c> item;
        internal AnalysisViewIndex(AnalysisViewIndexNode<c> item) : base(26) { this.item = item; }
        public AnalysisViewIndexNode<c> Item => item;
    }

    public class AnalysisViewChangeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly AnalysisViewChangeIndexNode<c> item;
        internal AnalysisViewChangeIndex(AnalysisViewChangeIndexNode<c> item) : base(27) { this.item = item; }
        public AnalysisViewChangeIndexNode<c> Item => item;
    }

    /// <summary>
    /// The request page cases take 28 and 29, continuing after the analysis view cases that end at
    /// 27.
    /// </summary>
    public class RequestPageIndex : ObjectIndexSearchResult<c>
    {
        internal readonly RequestPageIndexNode<c> item;
        internal RequestPageIndex(RequestPageIndexNode<c> item) : base(28) { this.item = item; }
        public RequestPageIndexNode<c> Item => item;
    }

    public class ReportExtensionRequestPageIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportExtensionRequestPageIndexNode<c> item;
        internal ReportExtensionRequestPageIndex(ReportExtensionRequestPageIndexNode<c> item) : base(29) { this.item = item; }
        public ReportExtensionRequestPageIndexNode<c> Item => item;
    }

    /// <summary>
    /// The report cases take 30 through 34, one value each for data items, layouts, labels, changes
    /// and columns.
    /// </summary>
    public class ReportDataItemIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportDataItemIndexNode<c> item;
        internal ReportDataItemIndex(ReportDataItemIndexNode<c> item) : base(30) { this.item = item; }
        public ReportDataItemIndexNode<c> Item => item;
    }

    public class ReportLayoutIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportLayoutIndexNode<c> item;
        internal ReportLayoutIndex(ReportLayoutIndexNode<c> item) : base(31) { this.item = item; }
        public ReportLayoutIndexNode<c> Item => item;
    }

    public class ReportLabelIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportLabelIndexNode<c> item;
        internal ReportLabelIndex(ReportLabelIndexNode<c> item) : base(32) { this.item = item; }
        public ReportLabelIndexNode<c> Item => item;
    }

    public class ReportChangeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportChangeIndexNode<c> item;
        internal ReportChangeIndex(ReportChangeIndexNode<c> item) : base(33) { this.item = item; }
        public ReportChangeIndexNode<c> Item => item;
    }

    public class ReportColumnIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportColumnIndexNode<c> item;
        internal ReportColumnIndex(ReportColumnIndexNode<c> item) : base(34) { this.item = item; }
        public ReportColumnIndexNode<c> Item => item;
    }

    /// <summary>
    /// The query cases take 35 through 37. Adding a case between existing ones would mean choosing
    /// a value not already passed by another subclass here.
    /// </summary>
    public class QueryDataItemIndex : ObjectIndexSearchResult<c>
    {
        internal readonly QueryDataItemIndexNode<c> item;
        internal QueryDataItemIndex(QueryDataItemIndexNode<c> item) : base(35) { this.item = item; }
        public QueryDataItemIndexNode<c> Item => item;
    }

    public class QueryColumnIndex : ObjectIndexSearchResult<c>
    {
        internal readonly QueryColumnIndexNode<c> item;
        internal QueryColumnIndex(QueryColumnIndexNode<c> item) : base(36) { this.item = item; }
        public QueryColumnIndexNode<c> Item => item;
    }

    public class QueryFilterIndex : ObjectIndexSearchResult<c>
    {
        internal readonly QueryFilterIndexNode<c> item;
        internal QueryFilterIndex(QueryFilterIndexNode<c> item) : base(37) { this.item = item; }
        public QueryFilterIndexNode<c> Item => item;
    }

    /// <summary>
    /// The XML port cases take 38 through 42, the last values in the sequence, continuing after the
    /// query cases end at 37.
    /// </summary>
    public class XmlPortTableElementIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortTableElementIndexNode<c> item;
        internal XmlPortTableElementIndex(XmlPortTableElementIndexNode<c> item) : base(38) { this.item = item; }
        public XmlPortTableElementIndexNode<c> Item => item;
    }

    public class XmlPortTextElementIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortTextElementIndexNode<c> item;
        internal XmlPortTextElementIndex(XmlPortTextElementIndexNode<c> item) : base(39) { this.item = item; }
        public XmlPortTextElementIndexNode<c> Item => item;
    }

    public class XmlPortFieldElementIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortFieldElementIndexNode<c> item;
        internal XmlPortFieldElementIndex(XmlPortFieldElementIndexNode<c> item) : base(40) { this.item = item; }
        public XmlPortFieldElementIndexNode<c> Item => item;
    }

    public class XmlPortTextAttributeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortTextAttributeIndexNode<c> item;
        internal XmlPortTextAttributeIndex(XmlPortTextAttributeIndexNode<c> item) : base(41) { this.item = item; }
        public XmlPortTextAttributeIndexNode<c> Item => item;
    }

    public partial class XmlPortFieldAttributeIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// Like the other fields, this is set only by the constructor below and never reassigned,
        /// so Item always returns the node given at creation.
        /// </summary>
        internal readonly XmlPortFieldAttributeIndexNode<c> item;
        internal XmlPortFieldAttributeIndex(XmlPortFieldAttributeIndexNode<c> item) : base(42) { this.item = item; }
        public XmlPortFieldAttributeIndexNode<c> Item => item;
    }
}
