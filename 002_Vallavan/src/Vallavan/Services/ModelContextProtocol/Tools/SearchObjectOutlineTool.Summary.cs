/*
 * Builds the outline summary of one object by walking each top-level outline tree. It counts
 * members per section and per member kind, and adds each tree's leaf count to a running total.
 * Section labels come from the tree's union case through F# reflection, except areas, which use
 * their own label. The clause filters wrap the compiled clauses as curried F# functions for the
 * outline search.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;
using global::Analysis;
using global::Telemetry;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    public partial class SearchObjectOutlineTool
    {
        /// <summary>
        /// The server creates the tool per call with the current index, the graph provider and the
        /// logger.
        /// </summary>
        public SearchObjectOutlineTool(WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider, ILogger logger)
        {
            this.symbols = symbols;
            this.graphProvider = graphProvider;
            this.logger = logger;
        }

        internal static FSharpFunc<OutlineMcpData.OutlineNodeKind, FSharpFunc<McpDetailGroup, bool>> clauseFilter(FSharpList<CompiledClause> compiledClauses) =>
            new BodyMatchFilters.ClauseFilter(compiledClauses);

        internal static FSharpFunc<OutlineMcpData.OutlineNodeKind, FSharpFunc<McpExpand, bool>> kindHasExpandFilter(FSharpList<CompiledClause> compiledClauses) =>
            new BodyMatchFilters.KindHasExpandFilter(compiledClauses);

        /// <summary>
        /// Counts the leaves of each top-level section (by member kind) and of each member kind
        /// across sections; trigger events hosted by a field are counted under the field only.
        /// </summary>
        internal static OutlineMcpData.OutlineSummaryResult buildSummary(McpObjectKind objectKind, string objectName, HashSet<string> hosts, FSharpList<OutlineTree> trees)
        {
            // counts holds one total per section, breakdowns holds the counts per kind inside each
            // section, and kindCounts holds the counts per kind over all sections.
            var counts = new Dictionary<string, int>();
            var breakdowns = new Dictionary<string, Dictionary<string, int>>();
            var kindCounts = new Dictionary<string, int>();
            int total = 0;
            foreach (var tree in trees)
            {
                string section = sectionLabel(tree);
                countMembers(tree);
                // The total comes from countLeaves, not from the counts below, and checked
                // arithmetic throws OverflowException past int.MaxValue.
                total = checked(total + countLeaves(hosts, tree));

                // Declared inside the loop, so it captures the current section.
                void countMembers(OutlineTree t)
                {
                    switch (t)
                    {
                        // A hosted trigger event is skipped together with its whole subtree, since
                        // the return comes before its children are visited.
                        case OutlineTree.TriggerEvent te when isHosted(hosts, te.item):
                            return;
                        // Each global variable counts once under GlobalVariable in its section's
                        // counts only; kindCounts is not raised for it.
                        case OutlineTree.GlobalVars gv:
                            foreach (var _ in gv.item)
                                OutlineQueryHelpers.IncrementSectionCount(counts, breakdowns, section, FSharpOption<string>.Some("GlobalVariable"));
                            return;
                    }
                    var key = AlOutlineWriter.MemberKeyModule.ofNode(t);
                    var children = childrenOf(t);
                    // A node counts when it has a member key and either has no children or is a
                    // field block. A field block's children are still walked, so the field block
                    // and each keyed leaf under it are counted once each.
                    if (key.IsSome && (children.IsEmpty || t is OutlineTree.FieldBlock))
                    {
                        var kind = key.Item.nodeKind.ToString();
                        OutlineQueryHelpers.IncrementSectionCount(counts, breakdowns, section, FSharpOption<string>.Some(kind));
                        OutlineQueryHelpers.IncrementKindCount(kindCounts, kind);
                    }
                    foreach (var child in children)
                        countMembers(child);
                }
            }
            // Sections follow the dictionary's enumeration order, while kinds become an F# map,
            // which is ordered by key.
            var sections = ListModule.OfSeq(SeqModule.Map(new BodyMatchFilters.SectionSummaryMapper(breakdowns), counts));
            var kinds = MapModule.OfSeq(SeqModule.Map(BodyMatchFilters.KeyValueToTuple.Instance, kindCounts));
            return new OutlineMcpData.OutlineSummaryResult(objectKind, objectName, total, sections, kinds);
        }

        /// <summary>
        /// Only these six cases have children; every other case is treated as a leaf.
        /// </summary>
        static FSharpList<OutlineTree> childrenOf(OutlineTree t) => t switch
        {
            OutlineTree.Section s => s._children,
            OutlineTree.ControlGroup c => c._children,
            OutlineTree.FieldBlock f => f._children,
            OutlineTree.DataItem d => d._children,
            OutlineTree.ChangeSection c => c._children,
            OutlineTree.Action a => a._children,
            _ => FSharpList<OutlineTree>.Empty,
        };

        /// <summary>
        /// A section is named after its kind (an area after its label); any other top-level node
        /// after its own case.
        /// </summary>
        static string sectionLabel(OutlineTree tree)
        {
            if (tree is OutlineTree.Section s)
            {
                if (s._kind is SectionKind.Area area)
                    return area.item;
                // Other section kinds are named by their union case name, read through F#
                // reflection; null is the F# None for the binding flags.
                return FSharpValue.GetUnionFields(s._kind, typeof(SectionKind), null).Item1.Name;
            }
            return FSharpValue.GetUnionFields(tree, typeof(OutlineTree), null).Item1.Name;
        }
    }
}
