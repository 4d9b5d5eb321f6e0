/*
 * Filters outline trees against a list of compiled query clauses and gathers, per member, the
 * detail groups and expands that shape how matches are reported. FilterOutlineTree walks a tree
 * and prunes branches that no clause selects. As it goes, it records in a shared dictionary keyed
 * by member which clause indexes matched each member. MatchingIndexesForKey and
 * CollectMemberBreakdowns later read that dictionary back, so filtering has to run before them.
 * ApplyBodyMatches is a separate pass that attaches body-scan results to procedures and drops
 * containers left empty. The remaining helpers are scans over F# lists and options, plus small
 * counters for summary statistics.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Telemetry;

namespace Analysis
{
    /// <summary>
    /// Every list scan here treats a cell whose TailOrNull is null as the empty list, so an empty
    /// input ends a scan at once. F# None is represented as null, so a pattern such as `is
    /// FSharpOption&lt;T&gt; x` matches only Some, and `== null` on an option field tests for None.
    /// </summary>
    internal static class OutlineQueryHelpers
    {
        /// <summary>
        /// Copies the items into a new set with the default equality comparer, so duplicates
        /// collapse: [1; 1; 2] gives a set of two. A null sequence makes the HashSet constructor
        /// throw ArgumentNullException.
        /// </summary>
        internal static HashSet<T> CreateHashSet<T>(IEnumerable<T> items) => new HashSet<T>(items);

        /// <summary>
        /// True when at least one element of ks satisfies the MembershipPredicate built over
        /// allowed. An empty ks gives false, because Exists has nothing to test.
        /// </summary>
        internal static bool SetContainsAny<T>(FSharpSet<T> allowed, FSharpSet<T> ks) => SetModule.Exists<T>(new BodyMatchFilters.MembershipPredicate<T>(allowed), ks);

        /// <summary>
        /// Needs Some list with at least two cells. A non-null first tail means the list is
        /// non-empty, and a non-null second tail means a second element exists. So None, [] and [x]
        /// give false, and [x; y] gives true.
        /// </summary>
        internal static bool HasTwoOrMoreItems<T>(FSharpOption<FSharpList<T>> lo)
        {
            if (lo is FSharpOption<FSharpList<T>> some)
            {
                return some.Value.TailOrNull != null && some.Value.TailOrNull.TailOrNull != null;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Walks xs1 cell by cell, returning true at the first GraphInsights value and false on
        /// reaching the empty list.
        /// </summary>
        internal static bool ExpandsContainGraphInsights<T>(T e, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpExpand> xs1)
        {
            while (true)
            {
                if (xs1.TailOrNull == null)
                {
                    return false;
                }
                else if (Vallavan.Services.ModelContextProtocol.Data.McpExpand.GraphInsights == xs1.HeadOrDefault)
                {
                    return true;
                }
                else
                {
                    xs1 = xs1.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// Works on selection clauses before compilation, where projection and its expand are both
        /// options. A clause counts only when projection is Some, its expand is Some, and that list
        /// holds GraphInsights. A clause with no projection, or with a projection but no expand, is
        /// skipped rather than treated as a match.
        /// </summary>
        internal static bool AnyClauseWantsGraphInsights(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.SelectionClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                else if (list.HeadOrDefault.projection is FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.SelectionProjection> projection && projection.Value.expand is FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpExpand>> expands && ExpandsContainGraphInsights<Vallavan.Services.ModelContextProtocol.Data.McpExpand>(Vallavan.Services.ModelContextProtocol.Data.McpExpand.GraphInsights, expands.Value))
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// Same scan as the GraphInsights variant, but looking for GlobalVars; an empty list gives
        /// false.
        /// </summary>
        internal static bool ExpandsContainGlobalVars<T>(T e, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpExpand> xs1)
        {
            while (true)
            {
                if (xs1.TailOrNull == null)
                {
                    return false;
                }
                else if (Vallavan.Services.ModelContextProtocol.Data.McpExpand.GlobalVars == xs1.HeadOrDefault)
                {
                    return true;
                }
                else
                {
                    xs1 = xs1.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// A compiled clause's expand is a plain list rather than an option, so no None check is
        /// needed here. A clause with an empty expand list simply fails the scan, and the first
        /// clause asking for GlobalVars ends the loop with true.
        /// </summary>
        internal static bool AnyClauseWantsGlobalVars(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                else if (ExpandsContainGlobalVars<Vallavan.Services.ModelContextProtocol.Data.McpExpand>(Vallavan.Services.ModelContextProtocol.Data.McpExpand.GlobalVars, list.HeadOrDefault.expand))
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// Runs augmentAndFilterTree with an empty body-data map, so no procedure in the result
        /// gains match lines or a report from this call. The warning is produced only when reason
        /// is Some and bodyFilterTargetsProcedures reports that the clauses aim a body filter at
        /// procedures. Otherwise the second tuple item is None, even when a reason was given.
        /// </summary>
        internal static Tuple<FSharpList<Vallavan.Services.WorkspaceQuery.OutlineTree>, FSharpOption<string>> BuildFilteredResult(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> compiledClauses, FSharpList<Vallavan.Services.WorkspaceQuery.OutlineTree> filteredTrees, FSharpOption<string> reason)
        {
            // The reason is spliced into the middle of a fixed message. For example, reason Some
            // "scan failed" yields: 'bodyFilter' could not be evaluated — scan failed. This is
            // followed by the note that procedures and triggers selected only by a bodyFilter
            // clause were dropped.
            var warning = reason is FSharpOption<string> someReason && Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.bodyFilterTargetsProcedures(compiledClauses) ? FSharpOption<string>.Some("'bodyFilter' could not be evaluated — " + someReason.Value + ". Procedures and triggers selected only by a bodyFilter clause were dropped; none are reported as body matches.") : default(FSharpOption<string>);
            return new Tuple<FSharpList<Vallavan.Services.WorkspaceQuery.OutlineTree>, FSharpOption<string>>(Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.augmentAndFilterTree(compiledClauses, MapModule.Empty<int, Tuple<FSharpList<Vallavan.Services.WorkspaceQuery.BodyMatchLine>, Vallavan.Services.WorkspaceQuery.BodyFilterReport>>(), filteredTrees), warning);
        }

        /// <summary>
        /// A clause counts when it has a body filter whose lineBasis is either None or explicitly
        /// File, so an omitted line basis is handled exactly like File. Clauses without a body
        /// filter never count, and an empty list gives false.
        /// </summary>
        internal static bool AnyFileBasisBodyFilter(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                else if (list.HeadOrDefault.bodyFilter is FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.BodyFilter> bodyFilter && (bodyFilter.Value.lineBasis == null || bodyFilter.Value.lineBasis.Value == Vallavan.Services.ModelContextProtocol.Data.McpLineBasis.File))
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// Searches procRanges from index i onward for the first entry whose first item equals lk,
        /// and returns that entry's second item; the third item is never read. When i is at or
        /// beyond Length, the result is None at once. Duplicate keys resolve to the earliest entry
        /// at or after i. For example, [(7, 120, a); (9, 300, b)] with lk 9 and i 0 gives Some 300.
        /// A negative i throws IndexOutOfRangeException on the first access.
        /// </summary>
        internal static FSharpOption<int> FindProcEndLine(ValueTuple<int, int, int>[] procRanges, int lk, int i)
        {
            while (true)
            {
                if (i >= procRanges.Length)
                {
                    return default(FSharpOption<int>);
                }
                else if (procRanges[i].Item1 == lk)
                {
                    return FSharpOption<int>.Some(procRanges[i].Item2);
                }
                else
                {
                    i = 1 + i;
                    continue;
                }
            }
        }

        /// <summary>
        /// Converts the end offset found for lk into a line number through BodyScan.offsetToLine
        /// over lineOffsets. When lk has no entry, the method returns 0 without calling
        /// offsetToLine.
        /// </summary>
        internal static int LineOfProcEnd(ValueTuple<int, int, int>[] procRanges, int[] lineOffsets, int lk)
        {
            // The null check runs before the search, so a null procRanges fails here with
            // ArgumentNullException rather than inside FindProcEndLine. lineOffsets is passed on
            // unchecked.
            ArgumentNullException.ThrowIfNull(procRanges);
            return FindProcEndLine(procRanges, lk, 0) is FSharpOption<int> endOffset ? Vallavan.Services.ModelContextProtocol.Tools.BodyScan.offsetToLine(lineOffsets, endOffset.Value) : 0;
        }

        /// <summary>
        /// Returns true only when every line has isContext set, and also for an empty list. The
        /// first line with isContext false ends the scan with false. For example, [context;
        /// context] gives true, while [context; non-context] gives false.
        /// </summary>
        internal static bool AllLinesMatch(FSharpList<Vallavan.Services.WorkspaceQuery.BodyMatchLine> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return true;
                }
                else if (list.HeadOrDefault.isContext)
                {
                    list = list.TailOrNull;
                    continue;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Counts procedures that carry a SourceLine, descending through the six container kinds.
        /// Containers themselves add nothing. For example, a Section holding a ControlGroup with
        /// two procedures, one with SourceLine Some and one with None, returns 1.
        /// </summary>
        internal static int CountTreeNodes(Vallavan.Services.WorkspaceQuery.OutlineTree tree)
        {
            FSharpList<Vallavan.Services.WorkspaceQuery.OutlineTree> children;
            switch (tree.Tag)
            {
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Procedure:
                    {
                        // A procedure contributes 1 only when SourceLine is Some. None is null, so
                        // a procedure without a source line adds 0.
                        if (((Vallavan.Services.WorkspaceQuery.OutlineTree.Procedure)tree).item.SourceLine == null)
                        {
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Action:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.Action)tree)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.ControlGroup:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.ControlGroup)tree)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.FieldBlock:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.FieldBlock)tree)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.DataItem:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.DataItem)tree)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.ChangeSection:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)tree)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Section:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._children;
                        break;
                    }
                // Any tag not listed above counts as zero and is not descended into.
                default:
                    {
                        return 0;
                    }
            }
            // An empty child list returns 0 straight away; the loop below would also produce 0 for
            // it.
            if (children.TailOrNull == null)
            {
                return 0;
            }
            else
            {
                var total = 0;
                var current = children;
                var rest = current.TailOrNull;
                // Visits each head until the cell whose tail is null, which is the empty-list
                // sentinel, so every child is counted exactly once.
                while (rest != null)
                {
                    var child = current.HeadOrDefault;
                    // The checked context makes an overflowing sum throw OverflowException instead
                    // of wrapping to a negative count.
                    total = checked(total + CountTreeNodes(child));
                    current = rest;
                    rest = current.TailOrNull;
                }
                return total;
            }
        }

        /// <summary>
        /// Linear scan for GraphInsights that returns at the first hit; an empty list gives false.
        /// </summary>
        internal static bool ExpandsIncludeGraphInsights<T>(T e, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpExpand> xs1)
        {
            while (true)
            {
                if (xs1.TailOrNull == null)
                {
                    return false;
                }
                else if (Vallavan.Services.ModelContextProtocol.Data.McpExpand.GraphInsights == xs1.HeadOrDefault)
                {
                    return true;
                }
                else
                {
                    xs1 = xs1.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// A clause qualifies only when its expand asks for GraphInsights and its kinds filter
        /// admits Procedure, Trigger or Action. A None filter counts as admitting them. A
        /// GraphInsights clause limited to other kinds does not count, and an empty clause list
        /// gives false.
        /// </summary>
        internal static bool AnyClauseSelectsCodeNodes(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                var clause = list.HeadOrDefault;
                if (ExpandsIncludeGraphInsights<Vallavan.Services.ModelContextProtocol.Data.McpExpand>(Vallavan.Services.ModelContextProtocol.Data.McpExpand.GraphInsights, clause.expand) && (clause.kindsFilter == null || clause.kindsFilter.Value.Contains(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind.Procedure) || clause.kindsFilter.Value.Contains(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind.Trigger) || clause.kindsFilter.Value.Contains(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind.Action)))
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// None stays None. Some maps each selection kind through toOutlineKind into a new set. An
        /// empty Some list gives Some of an empty set, which is distinct from None. Several
        /// selection kinds that map to the same node kind collapse into one entry.
        /// </summary>
        internal static FSharpOption<HashSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind>> ToOutlineNodeKinds(FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind>> ks)
        {
            if (ks is FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind>> selectionKinds)
            {
                var kinds = new HashSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind>();
                var current = selectionKinds.Value;
                var rest = current.TailOrNull;
                // Reads each head once, stopping at the empty-list sentinel, so the order of the
                // input list has no effect on the resulting set.
                while (rest != null)
                {
                    var selectionKind = current.HeadOrDefault;
                    kinds.Add(Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.toOutlineKind(selectionKind));
                    current = rest;
                    rest = current.TailOrNull;
                }
                return FSharpOption<HashSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind>>.Some(kinds);
            }
            else
            {
                return default(FSharpOption<HashSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind>>);
            }
        }

        /// <summary>
        /// Returns the message of the earliest Error in list order and stops there, so later errors
        /// are not reported. An empty list, or one holding only Ok results, yields None.
        /// </summary>
        internal static FSharpOption<string> FirstClauseError(FSharpList<FSharpResult<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause, string>> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return default(FSharpOption<string>);
                }
                else
                {
                    var rest = list.TailOrNull;
                    var result = list.HeadOrDefault;
                    if (result.IsError)
                    {
                        return FSharpOption<string>.Some(result.ErrorValue);
                    }
                    else
                    {
                        list = rest;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the matching indexes to the set stored under key, first creating and storing an
        /// empty set when the key is new. The dictionary is mutated in place and shared across a
        /// filtering pass, so a member recorded twice accumulates the union. For example, recording
        /// [0; 2] and then [2; 3] leaves {0, 2, 3}. An empty matching list still creates the entry.
        /// </summary>
        internal static void RecordClauseMatches(Dictionary<Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes, Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey key, FSharpList<int> matching)
        {
            if (!clauseMatchIndexes.TryGetValue(key, out var indexes))
            {
                indexes = new HashSet<int>();
                clauseMatchIndexes[key] = indexes;
            }
            var current = matching;
            var rest = current.TailOrNull;
            while (rest != null)
            {
                var index = current.HeadOrDefault;
                indexes.Add(index);
                current = rest;
                rest = current.TailOrNull;
            }
        }

        /// <summary>
        /// With no kinds filter every kind is allowed, so the clause may match actions. With a
        /// filter present, Action must be in the set.
        /// </summary>
        internal static bool ClauseAllowsActions(Vallavan.Services.ModelContextProtocol.Tools.CompiledClause c)
        {
            if (c.kindsFilter is FSharpOption<HashSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind>> kinds)
            {
                return kinds.Value.Contains(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind.Action);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Runs ClauseMatchFilter, built from showGlobalVars and node, over each (index, clause)
        /// pair and keeps the integers it chooses. Choose preserves the order of clauses. Callers
        /// treat an empty result as no clause matching node.
        /// </summary>
        internal static FSharpList<int> MatchingClauseIndexes(bool showGlobalVars, FSharpList<Tuple<int, Vallavan.Services.ModelContextProtocol.Tools.CompiledClause>> clauses, Vallavan.Services.WorkspaceQuery.OutlineTree node) => ListModule.Choose<Tuple<int, Vallavan.Services.ModelContextProtocol.Tools.CompiledClause>, int>(new BodyMatchFilters.ClauseMatchFilter(showGlobalVars, node), clauses);

        /// <summary>
        /// Returns the tree trimmed to what the clauses select, or None when nothing under it
        /// survives. As a side effect it records, per member key, which clause indexes matched. A
        /// container keeps only the children the child matcher chooses and is rebuilt with its own
        /// metadata around that reduced list, so a container whose children all drop is removed
        /// too.
        /// </summary>
        internal static FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree> FilterOutlineTree(bool showGlobalVars, Dictionary<Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes, FSharpList<Tuple<int, Vallavan.Services.ModelContextProtocol.Tools.CompiledClause>> clauses, Vallavan.Services.WorkspaceQuery.OutlineTree tree)
        {
            // The child matcher carries the same showGlobalVars and dictionary as this call.
            // Invoke(clauses) yields the chooser applied to each child list below, so any matches
            // found for children land in the same record.
            var childFilter = new BodyMatchFilters.TreeClauseMatcher(showGlobalVars, clauseMatchIndexes);
            switch (tree.Tag)
            {
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.GlobalVars:
                    {
                        // Global-variable nodes bypass clause matching. They survive only when
                        // showGlobalVars is set, and they never add clause indexes to the
                        // dictionary.
                        if (showGlobalVars)
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(tree);
                        }
                        else
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Section:
                    {
                        var within = ((Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._kind;
                        var children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree)._children;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter.Invoke(clauses), children);
                        // A section with no surviving child is dropped rather than returned empty;
                        // otherwise it is rebuilt with the same kind and only the kept children.
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewSection(within, kept));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.ChangeSection:
                    {
                        var changeSection = (Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)tree;
                        var verb = changeSection._verb;
                        var source = changeSection._source;
                        var children = changeSection._children;
                        var anchor = changeSection._anchor;
                        // Verb, anchor and source carry over unchanged; only the children are
                        // replaced by the kept subset, or the whole change section is dropped when
                        // none remain.
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter.Invoke(clauses), children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewChangeSection(verb, anchor, kept, source));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Action:
                    {
                        var action = (Vallavan.Services.WorkspaceQuery.OutlineTree.Action)tree;
                        // A leaf-shaped action is matched two ways at once. ClausePredicate splits
                        // the clauses: the accepted group is tested against the action node
                        // itself, and the rest are applied to its children.
                        if (action._shape.IsLeaf)
                        {
                            var name = action._name;
                            var children = action._children;
                            var source = action._source;
                            // Partition keeps list order in both halves. Item1 holds the pairs the
                            // predicate accepts and Item2 the remainder, so each clause is used on
                            // exactly one side.
                            var partitioned = ListModule.Partition<Tuple<int, Vallavan.Services.ModelContextProtocol.Tools.CompiledClause>>(BodyMatchFilters.ClausePredicate.Instance, clauses);
                            var actionClauses = partitioned.Item1;
                            var childClauses = partitioned.Item2;
                            var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter.Invoke(childClauses), children);
                            var matching = MatchingClauseIndexes(showGlobalVars, actionClauses, tree);
                            // No clause matched the action itself. It then survives only as a
                            // holder for children that matched on their own, rebuilt as a Leaf
                            // with just those children, and nothing is recorded under the action's
                            // key.
                            if (matching.TailOrNull == null)
                            {
                                if (kept.TailOrNull == null)
                                {
                                    return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                                }
                                else
                                {
                                    return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewAction(name, Vallavan.Services.WorkspaceQuery.ActionShape.Leaf, kept, source));
                                }
                            }
                            else
                            {
                                // The action matched, so its key, built from name and source, gets
                                // the matching indexes. Every child with a member key gets the
                                // same indexes, so each child reports the clauses that selected
                                // its parent. The original tree is returned with all its children.
                                RecordClauseMatches(clauseMatchIndexes, Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKeyModule.ofAction(name, source), matching);
                                var current = children;
                                var rest = current.TailOrNull;
                                while (rest != null)
                                {
                                    var child = current.HeadOrDefault;
                                    var childKey = Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKeyModule.ofNode(child);
                                    // A child without a member key stays in the returned tree but
                                    // gets no entry in the dictionary.
                                    if (childKey.IsSome)
                                    {
                                        RecordClauseMatches(clauseMatchIndexes, childKey.Value, matching);
                                    }
                                    current = rest;
                                    rest = current.TailOrNull;
                                }
                                return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(tree);
                            }
                        }
                        else
                        {
                            // Any other shape acts purely as a container here. All clauses go to
                            // its children, and the action is rebuilt with its original shape and
                            // metadata, or dropped when no child survives.
                            var shape = action._shape;
                            var name = action._name;
                            var children = action._children;
                            var source = action._source;
                            var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter.Invoke(clauses), children);
                            if (kept.TailOrNull == null)
                            {
                                return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                            }
                            else
                            {
                                return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewAction(name, shape, kept, source));
                            }
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.ControlGroup:
                    {
                        var controlGroup = (Vallavan.Services.WorkspaceQuery.OutlineTree.ControlGroup)tree;
                        var name = controlGroup._name;
                        var groupKind = controlGroup._groupKind;
                        var source = controlGroup._source;
                        var children = controlGroup._children;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter.Invoke(clauses), children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewControlGroup(name, groupKind, kept, source));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.FieldBlock:
                    {
                        var field = ((Vallavan.Services.WorkspaceQuery.OutlineTree.FieldBlock)tree)._field;
                        var children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.FieldBlock)tree)._children;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter.Invoke(clauses), children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewFieldBlock(field, kept));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.DataItem:
                    {
                        var dataItem = (Vallavan.Services.WorkspaceQuery.OutlineTree.DataItem)tree;
                        var tlname = dataItem._tableName;
                        var name = dataItem._name;
                        var source = dataItem._source;
                        var children = dataItem._children;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter.Invoke(clauses), children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewDataItem(name, tlname, kept, source));
                        }
                    }
                default:
                    {
                        // Remaining tags are leaves matched directly against every clause. No
                        // match drops the node without touching the dictionary.
                        var matching = MatchingClauseIndexes(showGlobalVars, clauses, tree);
                        if (matching.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        var memberKey = Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKeyModule.ofNode(tree);
                        if (memberKey.IsSome)
                        {
                            RecordClauseMatches(clauseMatchIndexes, memberKey.Value, matching);
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(tree);
                        }
                        // Matches are recorded by member key and read back by key when building
                        // breakdowns. A leaf that matched but produced no key therefore throws
                        // instead of being kept without a record.
                        throw new Exception("Unreachable: leaf matched but carries no member key");
                    }
            }
        }

        /// <summary>
        /// True when some clause has a body filter and its kinds filter is None or includes
        /// Procedure or Trigger. A body-filter clause restricted to other kinds, such as Action
        /// alone, does not count.
        /// </summary>
        internal static bool AnyBodyFilterTargetsProcs(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                var clause = list.HeadOrDefault;
                if (clause.bodyFilter != null && (clause.kindsFilter == null || clause.kindsFilter.Value.Contains(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind.Procedure) || clause.kindsFilter.Value.Contains(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind.Trigger)))
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// Wraps the procedure as a tree node and asks filterTree whether any clause without a body
        /// filter selects it by pattern, kinds and property filter, passing false for every clause.
        /// Clauses with a body filter are skipped. As a result, a procedure reached only through a
        /// body-filter clause gives false. An empty clause list also gives false.
        /// </summary>
        internal static bool ProcMatchedByClauses(Vallavan.Services.WorkspaceQuery.OutlineProcInfo p, FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                var clause = list.HeadOrDefault;
                if (clause.bodyFilter == null && Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.filterTree(clause.pattern, clause.kindsFilter, clause.propFilter, false, Vallavan.Services.WorkspaceQuery.OutlineTree.NewProcedure(p)) != null)
                {
                    return true;
                }
                else
                {
                    // There is no continue statement; the loop simply re-tests the shortened list
                    // at the top.
                    list = list.TailOrNull;
                }
            }
        }

        /// <summary>
        /// Same test as ProcMatchedByClauses, applied to an arbitrary node: any clause without a
        /// body filter for which filterTree returns Some counts as a match.
        /// </summary>
        internal static bool TreeMatchedByClauses(Vallavan.Services.WorkspaceQuery.OutlineTree tree, FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                var clause = list.HeadOrDefault;
                if (clause.bodyFilter == null && Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.filterTree(clause.pattern, clause.kindsFilter, clause.propFilter, false, tree) != null)
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                }
            }
        }

        /// <summary>
        /// A pass that merges body-scan results into an already filtered tree. Containers are
        /// filtered through ClauseBodyTreeFilter and dropped when no child survives. When
        /// bodyFilterAppliesToProcs is set, procedures receive their match lines and report from
        /// allBodyData, looked up by local key. Nodes of any other kind pass through unchanged.
        /// </summary>
        internal static FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree> ApplyBodyMatches(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> compiledClauses, FSharpMap<int, Tuple<FSharpList<Vallavan.Services.WorkspaceQuery.BodyMatchLine>, Vallavan.Services.WorkspaceQuery.BodyFilterReport>> allBodyData, bool bodyFilterAppliesToProcs, Vallavan.Services.WorkspaceQuery.OutlineTree tree)
        {
            // One filter instance, holding the clauses, body data and flag, is shared by every
            // container branch below.
            var childFilter = new BodyMatchFilters.ClauseBodyTreeFilter(compiledClauses, allBodyData, bodyFilterAppliesToProcs);
            switch (tree.Tag)
            {
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.ControlGroup:
                    {
                        var controlGroup = (Vallavan.Services.WorkspaceQuery.OutlineTree.ControlGroup)tree;
                        var name = controlGroup._name;
                        var groupKind = controlGroup._groupKind;
                        var source = controlGroup._source;
                        var children = controlGroup._children;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter, children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewControlGroup(name, groupKind, kept, source));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.FieldBlock:
                    {
                        var fieldBlock = (Vallavan.Services.WorkspaceQuery.OutlineTree.FieldBlock)tree;
                        var field = fieldBlock._field;
                        var children = fieldBlock._children;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter, children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewFieldBlock(field, kept));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.DataItem:
                    {
                        var dataItem = (Vallavan.Services.WorkspaceQuery.OutlineTree.DataItem)tree;
                        var tlname = dataItem._tableName;
                        var name = dataItem._name;
                        var source = dataItem._source;
                        var children = dataItem._children;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter, children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewDataItem(name, tlname, kept, source));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.ChangeSection:
                    {
                        var changeSection = (Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)tree;
                        var verb = changeSection._verb;
                        var source = changeSection._source;
                        var children = changeSection._children;
                        var anchor = changeSection._anchor;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter, children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewChangeSection(verb, anchor, kept, source));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Action:
                    {
                        var action = (Vallavan.Services.WorkspaceQuery.OutlineTree.Action)tree;
                        // A leaf action with no children is kept as is. When a clause without a
                        // body filter matches the action itself, every child is kept and rewritten
                        // through ClauseBodyTreeReplacer rather than filtered, so none is lost.
                        // Otherwise control falls through to the ordinary filtering below.
                        if (action._shape.IsLeaf)
                        {
                            if (action._children.TailOrNull == null)
                            {
                                return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(tree);
                            }
                            else if (TreeMatchedByClauses(tree, compiledClauses))
                            {
                                var mapped = ListModule.Map<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(new BodyMatchFilters.ClauseBodyTreeReplacer(compiledClauses, allBodyData, bodyFilterAppliesToProcs), action._children);
                                return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewAction(action._name, Vallavan.Services.WorkspaceQuery.ActionShape.Leaf, mapped, action._source));
                            }
                        }
                        // Reached by non-leaf actions and by leaf actions that no plain clause
                        // matched. The action keeps its original shape and is dropped if no child
                        // survives.
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter, action._children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewAction(action._name, action._shape, kept, action._source));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Section:
                    {
                        var section = (Vallavan.Services.WorkspaceQuery.OutlineTree.Section)tree;
                        var kind = section._kind;
                        var children = section._children;
                        var kept = ListModule.Choose<Vallavan.Services.WorkspaceQuery.OutlineTree, Vallavan.Services.WorkspaceQuery.OutlineTree>(childFilter, children);
                        if (kept.TailOrNull == null)
                        {
                            return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewSection(kind, kept));
                        }
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Procedure:
                    {
                        var procedure = (Vallavan.Services.WorkspaceQuery.OutlineTree.Procedure)tree;
                        // With bodyFilterAppliesToProcs false, procedures are returned unchanged
                        // regardless of what allBodyData holds.
                        if (bodyFilterAppliesToProcs)
                        {
                            var info = procedure.item;
                            // A procedure without a local key cannot be looked up in allBodyData,
                            // so it is kept unchanged.
                            if (info.LocalKeyValue is FSharpOption<int> localKey)
                            {
                                if (MapModule.TryFind<int, Tuple<FSharpList<Vallavan.Services.WorkspaceQuery.BodyMatchLine>, Vallavan.Services.WorkspaceQuery.BodyFilterReport>>(localKey.Value, allBodyData) is FSharpOption<Tuple<FSharpList<Vallavan.Services.WorkspaceQuery.BodyMatchLine>, Vallavan.Services.WorkspaceQuery.BodyFilterReport>> bodyData)
                                {
                                    var report = bodyData.Value.Item2;
                                    var matchLines = bodyData.Value.Item1;
                                    // Rebuilds the info record, copying every field except the
                                    // match-line and report slots, which become Some of the
                                    // scanned data. The local key and all other values stay as
                                    // they were.
                                    return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(Vallavan.Services.WorkspaceQuery.OutlineTree.NewProcedure(new Vallavan.Services.WorkspaceQuery.OutlineProcInfo(info.ProcName, info.ProcScope, info.ProcParameters, info.ProcReturnType, info.IsPublisher, info.IntegrationFlag, info.SubscriberFlag, info.SubscriberRef, info.ObsoleteData, info.AttributeNames, info.LocalVariables, info.TriggerFlag, info.BodyPresent, info.Complexity, info.LineCount, info.SourceLine, info.LocalKeyValue, info.BodySpan, FSharpOption<FSharpList<Vallavan.Services.WorkspaceQuery.BodyMatchLine>>.Some(matchLines), FSharpOption<Vallavan.Services.WorkspaceQuery.BodyFilterReport>.Some(report), info.OverloadIndex)));
                                }
                                else
                                {
                                    // There is no body data for this key. The procedure is kept
                                    // only if a clause without a body filter selects it; one
                                    // selected solely through a body filter is dropped here.
                                    if (ProcMatchedByClauses(info, compiledClauses))
                                    {
                                        return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(tree);
                                    }
                                    else
                                    {
                                        return default(FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>);
                                    }
                                }
                            }
                            else
                            {
                                return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(tree);
                            }
                        }
                        else
                        {
                            return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(tree);
                        }
                    }
                // Leaves other than procedures, including global-variable nodes, are kept without
                // any check.
                default:
                    {
                        return FSharpOption<Vallavan.Services.WorkspaceQuery.OutlineTree>.Some(tree);
                    }
            }
        }

        /// <summary>
        /// True as soon as one clause has detailGroups None; an empty list gives false.
        /// </summary>
        internal static bool AnyClauseLacksDetails(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                else if (list.HeadOrDefault.detailGroups == null)
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// Resolves the indexes to clauses through ClauseIndexLookup, dropping any index it does
        /// not choose. From the matched clauses it derives two things: their detail groups and the
        /// distinct union of their expands. Detail groups are the concatenated lists with repeats
        /// removed, first occurrence first. For example, groups [A; B] and [B; C] give Some [A; B;
        /// C].
        /// </summary>
        internal static Tuple<FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpExpand>> BuildDetailGroups(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> clauses, IEnumerable<int> matchingClauseIndexes)
        {
            var matchedClauses = ListModule.OfSeq<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause>(SeqModule.Choose<int, Vallavan.Services.ModelContextProtocol.Tools.CompiledClause>(new BodyMatchFilters.ClauseIndexLookup(clauses), matchingClauseIndexes));
            FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>> detailGroups;
            if (matchedClauses.TailOrNull == null)
            {
                // No index resolved to a clause, so there are no detail groups to report.
                detailGroups = default(FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>);
            }
            else if (AnyClauseLacksDetails(matchedClauses))
            {
                // One matched clause without detail groups makes the whole detail result None,
                // even if the other matched clauses list groups.
                detailGroups = default(FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>);
            }
            else
            {
                var groupLists = ListModule.Choose<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>(BodyMatchFilters.ClauseDetailGroupSelector.Instance, matchedClauses);
                detailGroups = FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>.Some(ListModule.Distinct<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>(ListModule.Concat<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>(groupLists)));
            }
            // Expands are collected whether or not detail groups came out None. With no matched
            // clause this is the empty list, and Distinct keeps the first occurrence of each
            // value.
            return new Tuple<FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpExpand>>(detailGroups, ListModule.Distinct<Vallavan.Services.ModelContextProtocol.Data.McpExpand>(ListModule.Collect<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause, Vallavan.Services.ModelContextProtocol.Data.McpExpand>(BodyMatchFilters.ClauseExpandSelector.Instance, matchedClauses)));
        }

        /// <summary>
        /// Reads the indexes recorded for key during FilterOutlineTree and keeps those that
        /// ClauseBodyMatchPredicate, built from this clause list and node, accepts. An unrecorded
        /// key yields an empty sequence. The filter is lazy and enumerates the live HashSet, whose
        /// order is not guaranteed; that order also sets the order of the clauses BuildDetailGroups
        /// sees.
        /// </summary>
        internal static IEnumerable<int> MatchingIndexesForKey(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> clauses, Dictionary<Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes, Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey key, Vallavan.Services.WorkspaceQuery.OutlineTree tree)
        {
            if (clauseMatchIndexes.TryGetValue(key, out var indexes))
            {
                return SeqModule.Filter<int>(new BodyMatchFilters.ClauseBodyMatchPredicate(clauses, tree), indexes);
            }
            else
            {
                return SeqModule.Empty<int>();
            }
        }

        /// <summary>
        /// Pre-order walk that stores, for every node with a member key, the detail groups and
        /// expands of the clauses recorded as matching it. Descent goes through the six container
        /// kinds; any other node stops after its own entry.
        /// </summary>
        internal static void CollectMemberBreakdowns(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> clauses, Dictionary<Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes, Dictionary<Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey, Tuple<FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpExpand>>> dict, Vallavan.Services.WorkspaceQuery.OutlineTree t)
        {
            var memberKey = Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKeyModule.ofNode(t);
            if (memberKey.IsSome)
            {
                var key = memberKey.Value;
                // The indexer replaces an existing entry instead of throwing, so a later node with
                // an equal key overwrites the earlier one. ListModule.OfSeq inside
                // BuildDetailGroups consumes the lazy index sequence immediately.
                dict[key] = BuildDetailGroups(clauses, MatchingIndexesForKey(clauses, clauseMatchIndexes, key, t));
            }
            FSharpList<Vallavan.Services.WorkspaceQuery.OutlineTree> children;
            switch (t.Tag)
            {
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Section:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.Section)t)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.ControlGroup:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.ControlGroup)t)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.FieldBlock:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.FieldBlock)t)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.DataItem:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.DataItem)t)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.ChangeSection:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.ChangeSection)t)._children;
                        break;
                    }
                case Vallavan.Services.WorkspaceQuery.OutlineTree.Tags.Action:
                    {
                        children = ((Vallavan.Services.WorkspaceQuery.OutlineTree.Action)t)._children;
                        break;
                    }
                // Leaf nodes have no children to visit, so the walk ends here for them.
                default:
                    {
                        return;
                    }
            }
            var current = children;
            var rest = current.TailOrNull;
            while (rest != null)
            {
                var child = current.HeadOrDefault;
                CollectMemberBreakdowns(clauses, clauseMatchIndexes, dict, child);
                current = rest;
                rest = current.TailOrNull;
            }
        }

        /// <summary>
        /// Linear membership test comparing g with each head using ==; it returns true at the first
        /// equal element and false for the empty list.
        /// </summary>
        internal static bool DetailGroupsContain<T>(Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup g, T e, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup> xs1)
        {
            while (true)
            {
                if (xs1.TailOrNull == null)
                {
                    return false;
                }
                else if (g == xs1.HeadOrDefault)
                {
                    return true;
                }
                else
                {
                    xs1 = xs1.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// A clause without detailGroups counts as containing every group, so such a clause makes
        /// the answer true for any g. Otherwise g must appear in that clause's own list.
        /// </summary>
        internal static bool AnyClauseHasDetailGroup(Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup g, FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                var clause = list.HeadOrDefault;
                if (clause.detailGroups == null || DetailGroupsContain<Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>(g, g, clause.detailGroups.Value))
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// Same linear == scan as DetailGroupsContain, over expand values; an empty list gives
        /// false.
        /// </summary>
        internal static bool ExpandsContainValue<T>(Vallavan.Services.ModelContextProtocol.Data.McpExpand g, T e, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpExpand> xs1)
        {
            while (true)
            {
                if (xs1.TailOrNull == null)
                {
                    return false;
                }
                else if (g == xs1.HeadOrDefault)
                {
                    return true;
                }
                else
                {
                    xs1 = xs1.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// True when any clause's expand list contains g. Because expand is a plain list, a clause
        /// with none requested never matches.
        /// </summary>
        internal static bool AnyClauseHasExpand(Vallavan.Services.ModelContextProtocol.Data.McpExpand g, FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return false;
                }
                else if (ExpandsContainValue<Vallavan.Services.ModelContextProtocol.Data.McpExpand>(g, g, list.HeadOrDefault.expand))
                {
                    return true;
                }
                else
                {
                    list = list.TailOrNull;
                    continue;
                }
            }
        }

        /// <summary>
        /// Starts a kind at 1 the first time it is seen and adds 1 on each later call; for example,
        /// three calls with the same kind leave 3. A null kind makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        internal static void IncrementKindCount(Dictionary<string, int> kindCounts, string kind)
        {
            if (kindCounts.TryGetValue(kind, out var count))
            {
                kindCounts[kind] = count + 1;
            }
            else
            {
                kindCounts[kind] = 1;
            }
        }

        /// <summary>
        /// Always bumps the section total. A Some bdKey also bumps a nested per-section counter,
        /// creating that inner dictionary on first use. For example, calls with (s, Some k), (s,
        /// Some k) and (s, None) leave counts[s] = 3 and breakdowns[s][k] = 2, so breakdown sums
        /// can be lower than the section count.
        /// </summary>
        internal static void IncrementSectionCount(Dictionary<string, int> counts, Dictionary<string, Dictionary<string, int>> breakdowns, string section, FSharpOption<string> bdKey)
        {
            if (counts.TryGetValue(section, out var count))
            {
                counts[section] = count + 1;
            }
            else
            {
                counts[section] = 1;
            }
            // With None no breakdown entry is created for the section, so breakdowns only holds
            // sections that received at least one keyed call.
            if (bdKey is FSharpOption<string> someKey)
            {
                var breakdownKey = someKey.Value;
                if (!breakdowns.TryGetValue(section, out var breakdown))
                {
                    breakdown = new Dictionary<string, int>();
                    breakdowns[section] = breakdown;
                }
                if (breakdown.TryGetValue(breakdownKey, out var breakdownCount))
                {
                    breakdown[breakdownKey] = breakdownCount + 1;
                }
                else
                {
                    breakdown[breakdownKey] = 1;
                }
            }
        }
    }
}
