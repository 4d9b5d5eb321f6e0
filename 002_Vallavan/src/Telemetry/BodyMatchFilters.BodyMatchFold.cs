/*
 * Runs the body-filter stage of an object outline search. Given the clauses that carry a body
 * filter, it loads the object's source text, scans each procedure body with each clause's regex
 * and merges the hits into one report map keyed by procedure index. applyBodyFilterFilteringAsync
 * drives this flow. SkippedRangeSelector supplies skipped-code offsets for the set of lines the
 * scan ignores. For each clause, BodyMatchFoldFunction folds that clause's matches into the shared
 * map through BodyFilterReportBuilder, so later clauses see the entries left by earlier ones. When
 * the source or procedure ranges are missing, the method returns early through BuildFilteredResult
 * with a note explaining why.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Telemetry
{
    internal static partial class BodyMatchFilters
    {
        internal sealed partial class ClauseOutlineFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlineTree, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.WorkspaceQuery.OutlineTree>>
        {
            /// <summary>
            /// Wraps SearchObjectOutlineTool.filterTreeMulti as an F# function over one outline
            /// tree, passing in the clause list, the global-variable flag and the match indexes
            /// held by this class.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.WorkspaceQuery.OutlineTree> Invoke(global::Vallavan.Services.WorkspaceQuery.OutlineTree tree)
            {
                return global::Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.filterTreeMulti(compiledClauses, showGlobalVars, clauseMatchIndexes, tree);
            }
        }

        /// <summary>
        /// Singleton predicate over compiled clauses that is true when a clause has a body filter;
        /// an F# None option is null here, so a non-null bodyFilter means Some.
        /// </summary>
        [Serializable]
        internal sealed class ClauseFilterPredicates : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.CompiledClause, bool>
        {
            internal static readonly ClauseFilterPredicates Instance = new ClauseFilterPredicates();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClauseFilterPredicates()
            {
            }

            public override bool Invoke(global::Vallavan.Services.ModelContextProtocol.Tools.CompiledClause c)
            {
                return c.bodyFilter != null;
            }
        }

        /// <summary>
        /// Reads the object's source once and reuses the same text, line-offset table and
        /// skipped-line set for every clause. A clause whose regex fails to compile throws and
        /// aborts the whole call, so no partial reports are returned. The result pairs the
        /// augmented trees with an optional note; a null note means None.
        /// </summary>
        internal static async Task<Tuple<FSharpList<OutlineTree>, FSharpOption<string>>> applyBodyFilterFilteringAsync(SearchObjectOutlineTool tool, int objectSymbol, FSharpList<CompiledClause> compiledClauses, FSharpList<CompiledClause> clausesWithBody, FSharpList<OutlineTree> filteredTrees, CancellationToken ct)
        {
            // The lookup runs as a task tied to ct, so cancellation stops it before any scanning
            // starts.
            ObjectLookupResult objectLookupResult = await FSharpAsync.StartAsTask<ObjectLookupResult>(Typex_WorkspaceSymbolIndex.LookupObjectWithSourceAsync(tool.symbols, objectSymbol), null, FSharpOption<CancellationToken>.Some(ct));
            FSharpValueOption<SourceFileInfo> sourceCode = objectLookupResult.SourceCode;
            // Tag 1 is ValueSome; any other tag means the object has no source to scan.
            if (sourceCode.Tag != 1)
            {
                return OutlineQueryHelpers.BuildFilteredResult(compiledClauses, filteredTrees, FSharpOption<string>.Some("no source text is available for this object"));
            }

            SourceFileInfo sourceInfo = sourceCode.Item;
            (int, int, int)[] procRanges = BodyScan.collectProcedureRanges(filteredTrees);
            // With no procedure ranges there is nothing to scan, and a note is given only when the
            // module is marked SymbolsUnavailable; otherwise the note is None.
            if (procRanges.Length == 0)
            {
                FSharpOption<string> emptyOutcome = PrismToolServiceHelper.sourceProvenanceOf(tool.symbols, tool.symbols.ModuleId(objectSymbol)) == McpData.SourceProvenance.SymbolsUnavailable
                    ? FSharpOption<string>.Some("this object's module carries no AL source (sourceProvenance SymbolsUnavailable), so procedure bodies are absent from the index")
                    : null;
                return OutlineQueryHelpers.BuildFilteredResult(compiledClauses, filteredTrees, emptyOutcome);
            }

            string sourceText = await FSharpAsync.StartAsTask<string>(sourceInfo.Source.ReadTextAsync(), null, FSharpOption<CancellationToken>.Some(ct));
            // Line offsets let the scan and the fold turn character positions into line numbers
            // without rescanning the text.
            int[] lineOffsets = BodyScan.buildLineOffsetTable(sourceText);
            CompilationUnitInfo compilationUnit = tool.symbols.CompilationUnit(objectSymbol);
            // Turns each skipped-code region into a (StartOffset, EndOffset) pair so
            // buildSkippedLineSet can mark those lines, using the source's Offset and length to
            // place them within this text.
            FSharpList<Tuple<int, int>> skippedRanges = ListModule.Map<SkippedCode, Tuple<int, int>>(SkippedRangeSelector.Instance, compilationUnit.SkippedCode);
            FSharpSet<int> skippedSet = BodyScan.buildSkippedLineSet(skippedRanges, sourceInfo.Offset, sourceText.Length, lineOffsets);

            Task<FSharpValueOption<int>> startLineTask;
            // The object's start line is read from the file only if some clause may use the file
            // basis; otherwise a completed ValueNone task avoids the file read.
            if (OutlineQueryHelpers.AnyFileBasisBodyFilter(clausesWithBody))
            {
                startLineTask = BodyScan.tryReadObjectStartLineAsync(tool.symbols.FileProvider, sourceInfo, ct);
            }
            else
            {
                startLineTask = Task.FromResult(FSharpValueOption<int>.ValueNone);
            }

            FSharpValueOption<int> objectStartLine = await startLineTask;

            FSharpMap<int, Tuple<FSharpList<BodyMatchLine>, BodyFilterReport>> reports = MapModule.Empty<int, Tuple<FSharpList<BodyMatchLine>, BodyFilterReport>>();
            foreach (CompiledClause clause in clausesWithBody)
            {
                OutlineMcpData.BodyFilter bodyFilter = clause.bodyFilter.Value;
                FSharpOption<McpLineBasis> lineBasis = bodyFilter.lineBasis;
                // A clause without a lineBasis defaults to the file basis.
                McpLineBasis requestedBasis = lineBasis == null ? McpLineBasis.File : lineBasis.Value;

                McpLineBasis effectiveBasis;
                int fileStartLine;
                if (requestedBasis == McpLineBasis.File)
                {
                    if (objectStartLine.Tag == 0)
                    {
                        effectiveBasis = McpLineBasis.Object;
                        fileStartLine = 0;
                    }
                    else
                    {
                        effectiveBasis = McpLineBasis.File;
                        fileStartLine = objectStartLine.Item;
                    }
                }
                else
                {
                    // The procedure and object bases need no file offset, so fileStartLine stays
                    // 0.
                    effectiveBasis = requestedBasis;
                    fileStartLine = 0;
                }

                string basisLabel;
                switch (effectiveBasis)
                {
                    case McpLineBasis.File:
                        basisLabel = "file";
                        break;
                    case McpLineBasis.Procedure:
                        basisLabel = "procedure";
                        break;
                    case McpLineBasis.Object:
                        basisLabel = "object";
                        break;
                    default:
                        throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Services\\ModelContextProtocol\\Tools\\SearchObjectOutlineTool.fs", 4115, 58);
                }

                FSharpOption<int> contextLinesOption = bodyFilter.contextLines;
                // Missing options take the defaults of 2 context lines and 5 matches per
                // procedure.
                int contextLines = contextLinesOption == null ? 2 : contextLinesOption.Value;
                FSharpOption<int> maxMatchesOption = bodyFilter.maxMatchesPerProcedure;
                int maxMatchesPerProcedure = maxMatchesOption == null ? 5 : maxMatchesOption.Value;

                // The pattern is taken verbatim. Tag 1 is the Error case, whose text goes into the
                // thrown message.
                FSharpResult<Regex, string> regexResult = TextSearchPattern.TryVerbatimRegex(bodyFilter.lineTextRegex, null);
                if (regexResult.Tag == 1)
                {
                    throw new Exception("bodyFilter.lineTextRegex is invalid: " + regexResult.ErrorValue);
                }

                Regex regex = regexResult.ResultValue;
                // Produces, for this clause alone, a map from procedure index to its matched lines
                // and an integer total.
                FSharpMap<int, Tuple<FSharpList<BodyMatchLine>, int>> matches = BodyScan.BuildProcedureMatchMap(regex, contextLines, maxMatchesPerProcedure, procRanges, sourceText, lineOffsets, skippedSet);
                // Folds this clause's matches into the running reports; each procedure index is
                // updated through MapModule.Change, so an entry already placed by an earlier
                // clause is handed to the builder rather than overwritten blindly.
                reports = MapModule.Fold<int, Tuple<FSharpList<BodyMatchLine>, int>, FSharpMap<int, Tuple<FSharpList<BodyMatchLine>, BodyFilterReport>>>(new BodyMatchFoldFunction(procRanges, lineOffsets, fileStartLine, effectiveBasis, basisLabel, contextLines), reports, matches);
            }

            int extensionCount = 0;
            // Sums node counts over every tree in filteredTrees; checked arithmetic throws
            // OverflowException instead of wrapping. For example, trees of 3 and 4 nodes give 7.
            foreach (OutlineTree tree in filteredTrees)
            {
                extensionCount = checked(extensionCount + OutlineQueryHelpers.CountTreeNodes(tree));
            }

            FSharpOption<string> note;
            // The note appears only when the count is positive and the clauses target procedures.
            // The count is formatted with the invariant culture so its digits do not depend on the
            // server locale.
            if (extensionCount > 0 && SearchObjectOutlineTool.bodyFilterTargetsProcedures(compiledClauses))
            {
                note = FSharpOption<string>.Some("'bodyFilter' scans the addressed object's own source only: " + extensionCount.ToString(CultureInfo.InvariantCulture) + " procedure(s) contributed by extension objects were not scanned and are omitted from body-filter clauses. Address the extension object directly to body-filter its procedures.");
            }
            else
            {
                note = null;
            }

            // Receives the reports merged from all clauses together with the same filtered trees
            // that supplied the procedure ranges.
            FSharpList<OutlineTree> trees = SearchObjectOutlineTool.augmentAndFilterTree(compiledClauses, reports, filteredTrees);
            return new Tuple<FSharpList<OutlineTree>, FSharpOption<string>>(trees, note);
        }

        /// <summary>
        /// Stateless singleton used as the mapper for ListModule.Map over a compilation unit's
        /// skipped code.
        /// </summary>
        [Serializable]
        internal sealed class SkippedRangeSelector : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.SkippedCode, global::System.Tuple<int, int>>
        {
            internal static readonly SkippedRangeSelector Instance = new SkippedRangeSelector();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SkippedRangeSelector()
            {
            }

            public override global::System.Tuple<int, int> Invoke(global::Vallavan.Syntax.SkippedCode sc)
            {
                // Only the start and end offsets are kept; they stay relative to the compilation
                // unit, and buildSkippedLineSet receives the source offset separately.
                CompilationUnitPosition item = sc.Item;
                return new global::System.Tuple<int, int>(item.StartOffset, item.EndOffset);
            }
        }

        /// <summary>
        /// Per-clause fold step over one clause's match map. Its fields capture that clause's
        /// effective basis, label, start line and context size, along with the shared range and
        /// offset tables, so each procedure entry is built with the same settings.
        /// </summary>
        [Serializable]
        internal sealed class BodyMatchFoldFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpMap<int, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>>, int, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, int>, global::Microsoft.FSharp.Collections.FSharpMap<int, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>>>
        {
            public (int, int, int)[] procRanges;

            public int[] lineOffsets;

            public int fileStartLine;

            public global::Vallavan.Services.ModelContextProtocol.Data.McpLineBasis effectiveBasis;

            public string basisLabel;

            public int contextLines;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BodyMatchFoldFunction((int, int, int)[] procRanges, int[] lineOffsets, int fileStartLine, global::Vallavan.Services.ModelContextProtocol.Data.McpLineBasis effectiveBasis, string basisLabel, int contextLines)
            {
                this.procRanges = procRanges;
                this.lineOffsets = lineOffsets;
                this.fileStartLine = fileStartLine;
                this.effectiveBasis = effectiveBasis;
                this.basisLabel = basisLabel;
                this.contextLines = contextLines;
            }

            /// <summary>
            /// Each match entry supplies its lines and total. MapModule.Change passes the current
            /// report at key k, or None when absent, to the builder and stores whatever option it
            /// returns. Because the map is immutable, the fold threads the returned map into the
            /// next step.
            /// </summary>
            public override global::Microsoft.FSharp.Collections.FSharpMap<int, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>> Invoke(global::Microsoft.FSharp.Collections.FSharpMap<int, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>> m, int k, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, int> tupledArg)
            {
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine> item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>>> func = new BodyFilterReportBuilder(procRanges, lineOffsets, fileStartLine, effectiveBasis, basisLabel, contextLines, k, item, item2);
                return global::Microsoft.FSharp.Collections.MapModule.Change<int, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>>(k, func, m);
            }
        }

        [Serializable]
        internal sealed partial class BodyFilterReportBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine>, global::Vallavan.Services.WorkspaceQuery.BodyFilterReport>>>
        {
            /// <summary>
            /// Shares the procedure range table built from the filtered trees.
            /// </summary>
            public (int, int, int)[] procRanges;

            public int[] lineOffsets;

            /// <summary>
            /// This is 0 unless the effective basis is File with a known object start line.
            /// </summary>
            public int fileStartLine;

            public global::Vallavan.Services.ModelContextProtocol.Data.McpLineBasis effectiveBasis;

            public string basisLabel;

            public int contextLines;

            /// <summary>
            /// The key of the report entry this builder produces.
            /// </summary>
            public int ProcedureIndex;

            /// <summary>
            /// The matched lines this clause found for that procedure.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine> newLines;

            /// <summary>
            /// The integer the match map paired with those lines.
            /// </summary>
            public int newTotal;

            /// <summary>
            /// Built once for each procedure entry of each clause, and used as the Change function
            /// that maps the existing report option to the one to store.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BodyFilterReportBuilder((int, int, int)[] procRanges, int[] lineOffsets, int fileStartLine, global::Vallavan.Services.ModelContextProtocol.Data.McpLineBasis effectiveBasis, string basisLabel, int contextLines, int procedureIndex, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.BodyMatchLine> newLines, int newTotal)
            {
                this.procRanges = procRanges;
                this.lineOffsets = lineOffsets;
                this.fileStartLine = fileStartLine;
                this.effectiveBasis = effectiveBasis;
                this.basisLabel = basisLabel;
                this.contextLines = contextLines;
                this.ProcedureIndex = procedureIndex;
                this.newLines = newLines;
                this.newTotal = newTotal;
            }
        }
    }
}
