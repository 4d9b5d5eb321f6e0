/*
 * Predicate objects that test whether the identifier of an index snapshot node matches a stored
 * name, using an ordinal comparison that ignores case. Each class keeps its name in a public field
 * set by the constructor and exposes the test as an Invoke method taking one node.
 */
namespace App.NameResolution;

static class NodeMatchers {
    internal sealed class PageViewNameMatcher<TInfo> {
        public Vallavan.Syntax.Identifier id;
        public PageViewNameMatcher(Vallavan.Syntax.Identifier id) {
            this.id = id;
        }
        /// <summary>
        /// Only the names are compared. For example, a stored id named Sales matches a node whose
        /// identifier is SALES.
        /// </summary>
        internal bool Invoke(Vallavan.Index.Snapshot.PageViewIndexNode<TInfo> x) => string.Equals(x.identifier.Name, id.Name, System.StringComparison.OrdinalIgnoreCase);
    }

    internal sealed class AnalysisViewNameMatcher<TInfo> {
        public Vallavan.Syntax.Identifier id;
        public AnalysisViewNameMatcher(Vallavan.Syntax.Identifier id) {
            this.id = id;
        }
        internal bool Invoke(Vallavan.Index.Snapshot.AnalysisViewIndexNode<TInfo> x) => string.Equals(x.identifier.Name, id.Name, System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The anchor is taken as a plain string rather than an Identifier. A null anchor matches only
    /// a node whose name is also null.
    /// </summary>
    internal sealed class ReportDataItemAnchorMatcher<TInfo> {
        public string anchorName;
        public ReportDataItemAnchorMatcher(string anchorName) {
            this.anchorName = anchorName;
        }
        internal bool Invoke(Vallavan.Index.Snapshot.ReportDataItemIndexNode<TInfo> x) => string.Equals(x.identifier.Name, anchorName, System.StringComparison.OrdinalIgnoreCase);
    }

    internal sealed class ReportDataItemAnchorFilter<TInfo> {
        public string anchorName;
        public ReportDataItemAnchorFilter(string anchorName) {
            this.anchorName = anchorName;
        }
        internal bool Invoke(Vallavan.Index.Snapshot.ReportDataItemIndexNode<TInfo> x) => string.Equals(x.identifier.Name, anchorName, System.StringComparison.OrdinalIgnoreCase);
    }
}
