/*
 * Provides the F# function values (FSharpFunc subclasses) that the outline search hands to list
 * and option operations. Each type captures a few values in public fields when constructed, then
 * forwards every call to SearchObjectOutlineTool.filterTree, OutlineQueryHelpers.FilterOutlineTree
 * or OutlineQueryHelpers.ApplyBodyMatches, or reads one field of a CompiledClause.
 * SelectionClauseCompiler turns a selection clause into a CompiledClause or an error string, and
 * CompiledClauseOption reduces that result to an option. Most of the other types work on clauses
 * paired with, or looked up by, an int index. Throughout, a null FSharpOption is None, and a
 * Result's Tag is 0 for Ok and 1 for Error, which every Tag test below relies on.
 */
namespace Telemetry
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using ModelContextProtocol = global::Vallavan.Services.ModelContextProtocol;
    using OutlineMcpData = global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData;
    using WorkspaceQuery = global::Vallavan.Services.WorkspaceQuery;

    internal static partial class BodyMatchFilters
    {
        /// <summary>
        /// Wraps filterTree as a one-argument tree function by fixing its first four arguments.
        /// KindTreeFilter, PropertyTreeFilter and ScopedTreeFilter have the same fields and the
        /// same body, so all four produce the same result for the same captured values.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PatternTreeFilter : global::Microsoft.FSharp.Core.FSharpFunc<WorkspaceQuery.OutlineTree, Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree>> {
            public Regex pattern;
            /// <summary>
            /// None (null) is passed to filterTree unchanged; the HashSet is held by reference, so
            /// later changes to it by its owner are seen by later calls.
            /// </summary>
            public FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter;
            public ModelContextProtocol.Tools.PropFilter pf;
            public bool showGlobalVars;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PatternTreeFilter(System.Text.RegularExpressions.Regex pattern, Microsoft.FSharp.Core.FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter, ModelContextProtocol.Tools.PropFilter pf, bool showGlobalVars) {
                this.pattern = pattern;
                this.kindsFilter = kindsFilter;
                this.pf = pf;
                this.showGlobalVars = showGlobalVars;
            }

            /// <summary>
            /// The result is whatever filterTree returns for this one tree; null means None.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree> Invoke(WorkspaceQuery.OutlineTree tree) {
                return ModelContextProtocol.Tools.SearchObjectOutlineTool.filterTree(pattern, kindsFilter, pf, showGlobalVars, tree);
            }
        }

        [global::System.Serializable]
        internal sealed class KindTreeFilter : global::Microsoft.FSharp.Core.FSharpFunc<WorkspaceQuery.OutlineTree, Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree>> {
            public Regex pattern;
            public FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter;
            public ModelContextProtocol.Tools.PropFilter pf;
            public bool showGlobalVars;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal KindTreeFilter(System.Text.RegularExpressions.Regex pattern, Microsoft.FSharp.Core.FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter, ModelContextProtocol.Tools.PropFilter pf, bool showGlobalVars) {
                this.pattern = pattern;
                this.kindsFilter = kindsFilter;
                this.pf = pf;
                this.showGlobalVars = showGlobalVars;
            }

            public override Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree> Invoke(WorkspaceQuery.OutlineTree tree) {
                return ModelContextProtocol.Tools.SearchObjectOutlineTool.filterTree(pattern, kindsFilter, pf, showGlobalVars, tree);
            }
        }

        [global::System.Serializable]
        internal sealed class PropertyTreeFilter : global::Microsoft.FSharp.Core.FSharpFunc<WorkspaceQuery.OutlineTree, Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree>> {
            public Regex pattern;
            public FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter;
            public ModelContextProtocol.Tools.PropFilter pf;
            public bool showGlobalVars;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTreeFilter(System.Text.RegularExpressions.Regex pattern, Microsoft.FSharp.Core.FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter, ModelContextProtocol.Tools.PropFilter pf, bool showGlobalVars) {
                this.pattern = pattern;
                this.kindsFilter = kindsFilter;
                this.pf = pf;
                this.showGlobalVars = showGlobalVars;
            }

            public override Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree> Invoke(WorkspaceQuery.OutlineTree tree) {
                return ModelContextProtocol.Tools.SearchObjectOutlineTool.filterTree(pattern, kindsFilter, pf, showGlobalVars, tree);
            }
        }

        [global::System.Serializable]
        internal sealed class ScopedTreeFilter : global::Microsoft.FSharp.Core.FSharpFunc<WorkspaceQuery.OutlineTree, Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree>> {
            public Regex pattern;
            public FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter;
            public ModelContextProtocol.Tools.PropFilter pf;
            public bool showGlobalVars;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ScopedTreeFilter(System.Text.RegularExpressions.Regex pattern, Microsoft.FSharp.Core.FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter, ModelContextProtocol.Tools.PropFilter pf, bool showGlobalVars) {
                this.pattern = pattern;
                this.kindsFilter = kindsFilter;
                this.pf = pf;
                this.showGlobalVars = showGlobalVars;
            }

            public override Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree> Invoke(WorkspaceQuery.OutlineTree tree) {
                return ModelContextProtocol.Tools.SearchObjectOutlineTool.filterTree(pattern, kindsFilter, pf, showGlobalVars, tree);
            }
        }

        /// <summary>
        /// Compiles one OutlineMcpData.SelectionClause into a CompiledClause, returning Error with
        /// a message naming the offending JSON path when a regex does not parse.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SelectionClauseCompiler : global::Microsoft.FSharp.Core.FSharpFunc<OutlineMcpData.SelectionClause, Microsoft.FSharp.Core.FSharpResult<ModelContextProtocol.Tools.CompiledClause, string>> {
            /// <summary>
            /// Passed through to compilePropFilter together with the clause's obsolete, access,
            /// field-class and event-role options.
            /// </summary>
            public FSharpOption<ModelContextProtocol.Data.McpExtensionsMode> extMode;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SelectionClauseCompiler(Microsoft.FSharp.Core.FSharpOption<ModelContextProtocol.Data.McpExtensionsMode> extMode) {
                this.extMode = extMode;
            }

            /// <summary>
            /// Every part is computed first and errors are checked only afterwards. So when both
            /// patterns are invalid, the queryRegex error is returned and the bodyFilter error is
            /// discarded.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpResult<ModelContextProtocol.Tools.CompiledClause, string> Invoke(OutlineMcpData.SelectionClause sc) {
                // A missing projection yields None for detailGroups and for expand alike.
                FSharpOption<FSharpList<ModelContextProtocol.Data.McpDetailGroup>> detailGroups =
                    sc.projection != null ? sc.projection.Value.detailGroups : null;
                // expand is reduced to a plain list so that CompiledClause.expand is never None: a
                // clause without projection or without expand gets the empty list.
                FSharpOption<FSharpList<ModelContextProtocol.Data.McpExpand>> expandOption =
                    sc.projection != null ? sc.projection.Value.expand : null;
                FSharpList<ModelContextProtocol.Data.McpExpand> expand =
                    expandOption != null ? expandOption.Value : FSharpList<ModelContextProtocol.Data.McpExpand>.Empty;

                FSharpResult<Regex, string> fsharpResult;
                if (sc.queryRegex != null) {
                    string text = sc.queryRegex.Value;
                    // The query text is parsed as a verbatim regex; the second argument is passed
                    // as null.
                    FSharpResult<Regex, string> parsedQuery = global::Vallavan.Basis.TextSearchPattern.TryVerbatimRegex(text, null);
                    // Tag 1 is Error; any other tag is treated as a successful parse.
                    if (parsedQuery.Tag != 1) {
                        fsharpResult = global::Microsoft.FSharp.Core.FSharpResult<Regex, string>.NewOk(parsedQuery.ResultValue);
                    } else {
                        // The error message carries the path "selection[].queryRegex", the raw
                        // text and the parser's detail.
                        fsharpResult = global::Microsoft.FSharp.Core.FSharpResult<Regex, string>.NewError(global::Vallavan.Services.ModelContextProtocol.Data.McpPatternText.invalidPatternDetails("selection[].queryRegex", text, parsedQuery.ErrorValue));
                    }
                } else {
                    // With no queryRegex the clause matches on the shared matchAllMembers pattern
                    // instead of failing.
                    fsharpResult = global::Microsoft.FSharp.Core.FSharpResult<Regex, string>.NewOk(ModelContextProtocol.Tools.SearchObjectOutlineTool.matchAllMembers);
                }

                // The body regex is only checked here: on success the parsed Regex is not kept,
                // and the clause carries the original sc.bodyFilter forward unchanged.
                FSharpResult<Unit, string> bodyFilterResult;
                if (sc.bodyFilter != null) {
                    OutlineMcpData.BodyFilter value = sc.bodyFilter.Value;
                    FSharpResult<Regex, string> parsedBody = global::Vallavan.Basis.TextSearchPattern.TryVerbatimRegex(value.lineTextRegex, null);
                    if (parsedBody.Tag != 1) {
                        bodyFilterResult = global::Microsoft.FSharp.Core.FSharpResult<Unit, string>.NewOk(null);
                    } else {
                        bodyFilterResult = global::Microsoft.FSharp.Core.FSharpResult<Unit, string>.NewError(global::Vallavan.Services.ModelContextProtocol.Data.McpPatternText.invalidPatternDetails("selection[].bodyFilter.lineTextRegex", value.lineTextRegex, parsedBody.ErrorValue));
                    }
                } else {
                    bodyFilterResult = global::Microsoft.FSharp.Core.FSharpResult<Unit, string>.NewOk(null);
                }

                FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kinds;
                // A clause with a body filter but no explicit kinds defaults to Procedure and
                // Trigger. For example kinds = None and bodyFilter = Some { lineTextRegex = "x" }
                // passes Some [Procedure; Trigger] to ToOutlineNodeKinds, while kinds = None
                // without a body filter passes None through.
                if (sc.kinds == null && sc.bodyFilter != null) {
                    kinds = global::Analysis.OutlineQueryHelpers.ToOutlineNodeKinds(Microsoft.FSharp.Core.FSharpOption<FSharpList<OutlineMcpData.OutlineSelectionKind>>.Some(FSharpList<OutlineMcpData.OutlineSelectionKind>.Cons(OutlineMcpData.OutlineSelectionKind.Procedure, FSharpList<OutlineMcpData.OutlineSelectionKind>.Cons(OutlineMcpData.OutlineSelectionKind.Trigger, FSharpList<OutlineMcpData.OutlineSelectionKind>.Empty))));
                } else {
                    kinds = global::Analysis.OutlineQueryHelpers.ToOutlineNodeKinds(sc.kinds);
                }

                // Tag 0 is Ok, so any other tag returns the query error before the body error is
                // examined.
                if (fsharpResult.Tag != 0) {
                    return global::Microsoft.FSharp.Core.FSharpResult<ModelContextProtocol.Tools.CompiledClause, string>.NewError(fsharpResult.ErrorValue);
                }

                if (bodyFilterResult.Tag != 0) {
                    return global::Microsoft.FSharp.Core.FSharpResult<ModelContextProtocol.Tools.CompiledClause, string>.NewError(bodyFilterResult.ErrorValue);
                }

                Regex queryRegex = fsharpResult.ResultValue;
                // Builds the final CompiledClause from the query regex, the resolved kinds, the
                // compiled property filter, the raw body filter, the detail groups and the expand
                // list.
                return global::Microsoft.FSharp.Core.FSharpResult<ModelContextProtocol.Tools.CompiledClause, string>.NewOk(new ModelContextProtocol.Tools.CompiledClause(queryRegex, kinds, ModelContextProtocol.Tools.SearchObjectOutlineTool.compilePropFilter(sc.includeObsolete, sc.access, sc.fieldClass, sc.eventRole, this.extMode), sc.bodyFilter, detailGroups, expand));
            }
        }

        /// <summary>
        /// Stateless, so a single shared Instance is used. It maps Ok to Some and Error to None,
        /// which drops the error text; a caller that needs the message must read it before this
        /// step.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompiledClauseOption : global::Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpResult<ModelContextProtocol.Tools.CompiledClause, string>, Microsoft.FSharp.Core.FSharpOption<ModelContextProtocol.Tools.CompiledClause>> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompiledClauseOption()
            {
            }

            public override Microsoft.FSharp.Core.FSharpOption<ModelContextProtocol.Tools.CompiledClause> Invoke(FSharpResult<ModelContextProtocol.Tools.CompiledClause, string> _arg2) {
                FSharpResult<ModelContextProtocol.Tools.CompiledClause, string> fsharpResult = _arg2;
                if (fsharpResult.Tag != 1) {
                    ModelContextProtocol.Tools.CompiledClause item = fsharpResult.ResultValue;
                    return global::Microsoft.FSharp.Core.FSharpOption<ModelContextProtocol.Tools.CompiledClause>.Some(item);
                }

                // null is None here, for any Error result.
                return null;
            }

            internal static readonly global::Telemetry.BodyMatchFilters.CompiledClauseOption Instance = new global::Telemetry.BodyMatchFilters.CompiledClauseOption();
        }

        /// <summary>
        /// Tests one (index, clause) pair against the captured node. It returns Some index when
        /// filterTree, using that clause's pattern, kinds and property filter, keeps the node, and
        /// None otherwise.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClauseMatchFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<int, ModelContextProtocol.Tools.CompiledClause>, global::Microsoft.FSharp.Core.FSharpOption<int>> {
            public bool showGlobalVars;
            /// <summary>
            /// The same node is tested against every pair this instance receives.
            /// </summary>
            public WorkspaceQuery.OutlineTree node;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClauseMatchFilter(bool showGlobalVars, WorkspaceQuery.OutlineTree node) {
                this.showGlobalVars = showGlobalVars;
                this.node = node;
            }

            public override Microsoft.FSharp.Core.FSharpOption<int> Invoke(global::System.Tuple<int, ModelContextProtocol.Tools.CompiledClause> tupledArg) {
                int item = tupledArg.Item1;
                ModelContextProtocol.Tools.CompiledClause item2 = tupledArg.Item2;
                Regex value = item2.pattern;
                FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> value2 = item2.kindsFilter;
                ModelContextProtocol.Tools.PropFilter value3 = item2.propFilter;
                // Only the presence of a filtered tree matters; its contents are discarded.
                if (ModelContextProtocol.Tools.SearchObjectOutlineTool.filterTree(value, value2, value3, this.showGlobalVars, this.node) != null) {
                    return global::Microsoft.FSharp.Core.FSharpOption<int>.Some(item);
                }

                return null;
            }
        }

        /// <summary>
        /// A two-argument function (OptimizedClosures form) so both arguments can be applied in one
        /// call. It forwards the clause list and tree to FilterOutlineTree together with the
        /// captured flag and dictionary.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TreeClauseMatcher : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<FSharpList<global::System.Tuple<int, ModelContextProtocol.Tools.CompiledClause>>, WorkspaceQuery.OutlineTree, Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree>> {
            public bool showGlobalVars;
            /// <summary>
            /// Held by reference: every call passes the same dictionary instance the constructor
            /// received, so FilterOutlineTree works on state shared with the code that created this
            /// matcher.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Dictionary<ModelContextProtocol.Tools.AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TreeClauseMatcher(bool showGlobalVars, Dictionary<ModelContextProtocol.Tools.AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes) {
                this.showGlobalVars = showGlobalVars;
                this.clauseMatchIndexes = clauseMatchIndexes;
            }

            public override Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree> Invoke(FSharpList<global::System.Tuple<int, ModelContextProtocol.Tools.CompiledClause>> clauses, WorkspaceQuery.OutlineTree tree) {
                return global::Analysis.OutlineQueryHelpers.FilterOutlineTree(this.showGlobalVars, this.clauseMatchIndexes, clauses, tree);
            }
        }

        /// <summary>
        /// Stateless predicate with a shared Instance. It ignores the index in each pair and keeps
        /// a pair exactly when ClauseAllowsActions accepts its clause.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClausePredicate : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<int, ModelContextProtocol.Tools.CompiledClause>, bool> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClausePredicate() {
            }

            public override bool Invoke(global::System.Tuple<int, ModelContextProtocol.Tools.CompiledClause> x) {
                return global::Analysis.OutlineQueryHelpers.ClauseAllowsActions(x.Item2);
            }

            internal static readonly global::Telemetry.BodyMatchFilters.ClausePredicate Instance = new global::Telemetry.BodyMatchFilters.ClausePredicate();
        }

        /// <summary>
        /// Applies the body-match data to one tree through ApplyBodyMatches;
        /// BodyFilterOutlineFilter has the same fields and body and returns the same result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClauseBodyTreeFilter : global::Microsoft.FSharp.Core.FSharpFunc<WorkspaceQuery.OutlineTree, Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree>> {
            public FSharpList<ModelContextProtocol.Tools.CompiledClause> compiledClauses;
            /// <summary>
            /// Int-keyed map of (matched lines, report) pairs, passed to ApplyBodyMatches unchanged
            /// on every call.
            /// </summary>
            public FSharpMap<int, global::System.Tuple<FSharpList<WorkspaceQuery.BodyMatchLine>, WorkspaceQuery.BodyFilterReport>> allBodyData;
            /// <summary>
            /// Forwarded as given to ApplyBodyMatches, which decides how it affects the result.
            /// </summary>
            public bool bodyFilterAppliesToProcs;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClauseBodyTreeFilter(FSharpList<ModelContextProtocol.Tools.CompiledClause> compiledClauses, FSharpMap<int, global::System.Tuple<FSharpList<WorkspaceQuery.BodyMatchLine>, WorkspaceQuery.BodyFilterReport>> allBodyData, bool bodyFilterAppliesToProcs) {
                this.compiledClauses = compiledClauses;
                this.allBodyData = allBodyData;
                this.bodyFilterAppliesToProcs = bodyFilterAppliesToProcs;
            }

            public override Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree> Invoke(WorkspaceQuery.OutlineTree tree) {
                // A None (null) result is returned as is, so a caller mapping over options can
                // drop the tree.
                return global::Analysis.OutlineQueryHelpers.ApplyBodyMatches(this.compiledClauses, this.allBodyData, this.bodyFilterAppliesToProcs, tree);
            }
        }

        [global::System.Serializable]
        internal sealed class BodyFilterOutlineFilter : global::Microsoft.FSharp.Core.FSharpFunc<WorkspaceQuery.OutlineTree, Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree>> {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<ModelContextProtocol.Tools.CompiledClause> compiledClauses;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpMap<int, global::System.Tuple<FSharpList<WorkspaceQuery.BodyMatchLine>, WorkspaceQuery.BodyFilterReport>> allBodyData;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool bodyFilterAppliesToProcs;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BodyFilterOutlineFilter(FSharpList<ModelContextProtocol.Tools.CompiledClause> compiledClauses, FSharpMap<int, global::System.Tuple<FSharpList<WorkspaceQuery.BodyMatchLine>, WorkspaceQuery.BodyFilterReport>> allBodyData, bool bodyFilterAppliesToProcs) {
                this.compiledClauses = compiledClauses;
                this.allBodyData = allBodyData;
                this.bodyFilterAppliesToProcs = bodyFilterAppliesToProcs;
            }

            public override Microsoft.FSharp.Core.FSharpOption<WorkspaceQuery.OutlineTree> Invoke(WorkspaceQuery.OutlineTree tree) {
                return global::Analysis.OutlineQueryHelpers.ApplyBodyMatches(this.compiledClauses, this.allBodyData, this.bodyFilterAppliesToProcs, tree);
            }
        }

        /// <summary>
        /// Same call as ClauseBodyTreeFilter, but it never drops a tree: when ApplyBodyMatches
        /// yields None, the input tree comes back unchanged. That makes it suitable for mapping
        /// children where the count has to stay the same.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClauseBodyTreeReplacer : global::Microsoft.FSharp.Core.FSharpFunc<WorkspaceQuery.OutlineTree, WorkspaceQuery.OutlineTree> {
            public FSharpList<ModelContextProtocol.Tools.CompiledClause> compiledClauses;
            public FSharpMap<int, global::System.Tuple<FSharpList<WorkspaceQuery.BodyMatchLine>, WorkspaceQuery.BodyFilterReport>> allBodyData;
            public bool bodyFilterAppliesToProcs;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClauseBodyTreeReplacer(FSharpList<ModelContextProtocol.Tools.CompiledClause> compiledClauses, FSharpMap<int, global::System.Tuple<FSharpList<WorkspaceQuery.BodyMatchLine>, WorkspaceQuery.BodyFilterReport>> allBodyData, bool bodyFilterAppliesToProcs) {
                this.compiledClauses = compiledClauses;
                this.allBodyData = allBodyData;
                this.bodyFilterAppliesToProcs = bodyFilterAppliesToProcs;
            }

            public override WorkspaceQuery.OutlineTree Invoke(WorkspaceQuery.OutlineTree c) {
                FSharpOption<WorkspaceQuery.OutlineTree> filtered = global::Analysis.OutlineQueryHelpers.ApplyBodyMatches(this.compiledClauses, this.allBodyData, this.bodyFilterAppliesToProcs, c);
                if (filtered != null) {
                    return filtered.Value;
                }

                // Reached when ApplyBodyMatches returned None; the original tree, not a copy, is
                // returned.
                return c;
            }
        }

        /// <summary>
        /// Looks up a compiled clause by its zero-based position in the captured list.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClauseIndexLookup : global::Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<ModelContextProtocol.Tools.CompiledClause>> {
            public FSharpList<ModelContextProtocol.Tools.CompiledClause> clauses;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClauseIndexLookup(Microsoft.FSharp.Collections.FSharpList<ModelContextProtocol.Tools.CompiledClause> clauses) {
                this.clauses = clauses;
            }

            /// <summary>
            /// TryItem gives None for an index outside the list, negative ones included, instead of
            /// throwing. For example, with three clauses, index 3 yields None.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpOption<ModelContextProtocol.Tools.CompiledClause> Invoke(int i) {
                return global::Microsoft.FSharp.Collections.ListModule.TryItem<ModelContextProtocol.Tools.CompiledClause>(i, this.clauses);
            }
        }

        /// <summary>
        /// Stateless projection with a shared Instance; the result is None whenever the clause had
        /// no projection or no detailGroups.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClauseDetailGroupSelector : global::Microsoft.FSharp.Core.FSharpFunc<ModelContextProtocol.Tools.CompiledClause, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClauseDetailGroupSelector() {
            }

            public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>> Invoke(ModelContextProtocol.Tools.CompiledClause c) {
                return c.detailGroups;
            }

            internal static readonly global::Telemetry.BodyMatchFilters.ClauseDetailGroupSelector Instance = new global::Telemetry.BodyMatchFilters.ClauseDetailGroupSelector();
        }

        /// <summary>
        /// Stateless projection with a shared Instance. Because SelectionClauseCompiler substitutes
        /// the empty list, compiled clauses from it always give a list here and never null.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClauseExpandSelector : global::Microsoft.FSharp.Core.FSharpFunc<ModelContextProtocol.Tools.CompiledClause, Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Data.McpExpand>> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClauseExpandSelector() {
            }

            public override Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Data.McpExpand> Invoke(ModelContextProtocol.Tools.CompiledClause c) {
                return c.expand;
            }

            internal static readonly global::Telemetry.BodyMatchFilters.ClauseExpandSelector Instance = new global::Telemetry.BodyMatchFilters.ClauseExpandSelector();
        }

        /// <summary>
        /// Decides, for the clause at index i, whether the captured tree passes that clause's
        /// body-filter requirement.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClauseBodyMatchPredicate : global::Microsoft.FSharp.Core.FSharpFunc<int, bool> {
            public FSharpList<ModelContextProtocol.Tools.CompiledClause> clauses;
            public WorkspaceQuery.OutlineTree tree;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClauseBodyMatchPredicate(Microsoft.FSharp.Collections.FSharpList<ModelContextProtocol.Tools.CompiledClause> clauses, WorkspaceQuery.OutlineTree tree) {
                this.clauses = clauses;
                this.tree = tree;
            }

            /// <summary>
            /// Worked cases with two clauses: i = 5 finds no clause and yields true; i = 0 for a
            /// clause without bodyFilter yields true; i = 1 for a clause with bodyFilter yields
            /// true only for a Procedure whose BodyMatchList holds at least one line.
            /// </summary>
            public override bool Invoke(int i) {
                FSharpOption<ModelContextProtocol.Tools.CompiledClause> item = global::Microsoft.FSharp.Collections.ListModule.TryItem<ModelContextProtocol.Tools.CompiledClause>(i, this.clauses);
                // An index outside the list and a clause without a body filter both fall through
                // to true, so only clauses that have a body filter can reject a tree.
                if (item != null && item.Value.bodyFilter != null) {
                    // Only the Procedure case of OutlineTree can satisfy a body filter; any other
                    // case, Trigger nodes included, returns false.
                    if (this.tree is WorkspaceQuery.OutlineTree.Procedure procedure) {
                        WorkspaceQuery.OutlineProcInfo info = procedure.item;
                        // BodyMatchList must be Some and non-empty; an F# list's TailOrNull is
                        // null only for the empty list, so Some [] also returns false.
                        return info.BodyMatchList != null && info.BodyMatchList.Value.TailOrNull != null;
                    }

                    return false;
                }

                // Reached when the index finds no clause or the clause has no body filter.
                return true;
            }
        }
    }
}
