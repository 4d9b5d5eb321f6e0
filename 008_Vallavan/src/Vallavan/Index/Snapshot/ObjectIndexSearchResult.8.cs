namespace Vallavan.Index.Snapshot;

using System;

public abstract partial class ObjectIndexSearchResult<C>
{
    /// <summary>
    /// Wraps one page view node. The constructor is internal, so only code in this assembly can
    /// create this result.
    /// </summary>
    public class PageViewIndex : ObjectIndexSearchResult<C>
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards. Code in the same assembly reads
        /// the field directly, and other code reads it through Item.
        /// </summary>
        internal readonly PageViewIndexNode<C> item;
        /// <summary>
        /// The number passed to the base constructor is distinct for each result kind and runs
        /// consecutively from 24 to 42 in this file. A new kind needs a value no other kind uses,
        /// and existing values should stay as they are.
        /// </summary>
        internal PageViewIndex(PageViewIndexNode<C> item) : base(24) { this.item = item; }
        public PageViewIndexNode<C> Item => item;
    }

    /// <summary>
    /// Result for a page view change node. It is a separate kind with its own number, so callers
    /// tell it apart from PageViewIndex by type.
    /// </summary>
    public class PageViewChangeIndex : ObjectIndexSearchResult<C>
    {
        internal readonly PageViewChangeIndexNode<C> item;
        internal PageViewChangeIndex(PageViewChangeIndexNode<C> item) : base(25) { this.item = item; }
        public PageViewChangeIndexNode<C> Item => item;
    }

    public class AnalysisViewIndex : ObjectIndexSearchResult<C>
    {
        internal readonly AnalysisViewIndexNode<C> item;
        internal AnalysisViewIndex(AnalysisViewIndexNode<C> item) : base(26) { this.item = item; }
        public AnalysisViewIndexNode<C> Item => item;
    }

    public class AnalysisViewChangeIndex : ObjectIndexSearchResult<C>
    {
        internal readonly AnalysisViewChangeIndexNode<C> item;
        internal AnalysisViewChangeIndex(AnalysisViewChangeIndexNode<C> item) : base(27) { this.item = item; }
        public AnalysisViewChangeIndexNode<C> Item => item;
    }

    public class RequestPageIndex : ObjectIndexSearchResult<C>
    {
        internal readonly RequestPageIndexNode<C> item;
        internal RequestPageIndex(RequestPageIndexNode<C> item) : base(28) { this.item = item; }
        public RequestPageIndexNode<C> Item => item;
    }

    /// <summary>
    /// A report extension's request page is its own kind, separate from RequestPageIndex. A match
    /// on RequestPageIndex does not catch it.
    /// </summary>
    public class ReportExtensionRequestPageIndex : ObjectIndexSearchResult<C>
    {
        internal readonly ReportExtensionRequestPageIndexNode<C> item;
        internal ReportExtensionRequestPageIndex(ReportExtensionRequestPageIndexNode<C> item) : base(29) { this.item = item; }
        public ReportExtensionRequestPageIndexNode<C> Item => item;
    }

    public class ReportDataItemIndex : ObjectIndexSearchResult<C>
    {
        internal readonly ReportDataItemIndexNode<C> item;
        internal ReportDataItemIndex(ReportDataItemIndexNode<C> item) : base(30) { this.item = item; }
        public ReportDataItemIndexNode<C> Item => item;
    }

    public class ReportLayoutIndex : ObjectIndexSearchResult<C>
    {
        internal readonly ReportLayoutIndexNode<C> item;
        internal ReportLayoutIndex(ReportLayoutIndexNode<C> item) : base(31) { this.item = item; }
        public ReportLayoutIndexNode<C> Item => item;
    }

    public class ReportLabelIndex : ObjectIndexSearchResult<C>
    {
        internal readonly ReportLabelIndexNode<C> item;
        internal ReportLabelIndex(ReportLabelIndexNode<C> item) : base(32) { this.item = item; }
        public ReportLabelIndexNode<C> Item => item;
    }

    /// <summary>
    /// Result for a report change node, numbered 33. It sits between the label kind and the column
    /// kind.
    /// </summary>
    public class ReportChangeIndex : ObjectIndexSearchResult<C>
    {
        internal readonly ReportChangeIndexNode<C> item;
        internal ReportChangeIndex(ReportChangeIndexNode<C> item) : base(33) { this.item = item; }
        public ReportChangeIndexNode<C> Item => item;
    }

    public class ReportColumnIndex : ObjectIndexSearchResult<C>
    {
        internal readonly ReportColumnIndexNode<C> item;
        internal ReportColumnIndex(ReportColumnIndexNode<C> item) : base(34) { this.item = item; }
        public ReportColumnIndexNode<C> Item => item;
    }

    public class QueryDataItemIndex : ObjectIndexSearchResult<C>
    {
        internal readonly QueryDataItemIndexNode<C> item;
        internal QueryDataItemIndex(QueryDataItemIndexNode<C> item) : base(35) { this.item = item; }
        public QueryDataItemIndexNode<C> Item => item;
    }

    public class QueryColumnIndex : ObjectIndexSearchResult<C>
    {
        internal readonly QueryColumnIndexNode<C> item;
        internal QueryColumnIndex(QueryColumnIndexNode<C> item) : base(36) { this.item = item; }
        public QueryColumnIndexNode<C> Item => item;
    }

    public class QueryFilterIndex : ObjectIndexSearchResult<C>
    {
        internal readonly QueryFilterIndexNode<C> item;
        internal QueryFilterIndex(QueryFilterIndexNode<C> item) : base(37) { this.item = item; }
        public QueryFilterIndexNode<C> Item => item;
    }

    /// <summary>
    /// The five XML port kinds, numbered 38 to 42, are one case per element or attribute flavour.
    /// Each wraps a node of its own type.
    /// </summary>
    public class XmlPortTableElementIndex : ObjectIndexSearchResult<C>
    {
        internal readonly XmlPortTableElementIndexNode<C> item;
        internal XmlPortTableElementIndex(XmlPortTableElementIndexNode<C> item) : base(38) { this.item = item; }
        public XmlPortTableElementIndexNode<C> Item => item;
    }

    public class XmlPortTextElementIndex : ObjectIndexSearchResult<C>
    {
        internal readonly XmlPortTextElementIndexNode<C> item;
        internal XmlPortTextElementIndex(XmlPortTextElementIndexNode<C> item) : base(39) { this.item = item; }
        public XmlPortTextElementIndexNode<C> Item => item;
    }

    public class XmlPortFieldElementIndex : ObjectIndexSearchResult<C>
    {
        internal readonly XmlPortFieldElementIndexNode<C> item;
        internal XmlPortFieldElementIndex(XmlPortFieldElementIndexNode<C> item) : base(40) { this.item = item; }
        public XmlPortFieldElementIndexNode<C> Item => item;
    }

    public class XmlPortTextAttributeIndex : ObjectIndexSearchResult<C>
    {
        internal readonly XmlPortTextAttributeIndexNode<C> item;
        internal XmlPortTextAttributeIndex(XmlPortTextAttributeIndexNode<C> item) : base(41) { this.item = item; }
        public XmlPortTextAttributeIndexNode<C> Item => item;
    }

    public partial class XmlPortFieldAttributeIndex : ObjectIndexSearchResult<C>
    {
        internal readonly XmlPortFieldAttributeIndexNode<C> item;
        /// <summary>
        /// The constructor stores the node without checking it. A null node stays null in the
        /// result.
        /// </summary>
        internal XmlPortFieldAttributeIndex(XmlPortFieldAttributeIndexNode<C> item) : base(42) { this.item = item; }
    }
}
