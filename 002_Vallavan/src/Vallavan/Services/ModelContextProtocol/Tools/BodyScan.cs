/*
 * Finds regular-expression matches inside procedure bodies of a source text and returns them with
 * surrounding context lines. It also reads files to find the first object header line, or to turn
 * character-offset regions into line ranges. buildLineOffsetTable maps character offsets to line
 * numbers, and collectProcedureRanges flattens an outline into (key, start, end) offset triples
 * sorted by start. BuildProcedureMatchMap then tests every line, assigns each matching line to a
 * procedure through findProcedure, and passes each procedure's matches to collectLines for context
 * expansion. The nested FSharpFunc subclasses are the closures handed to the F# list, set and map
 * functions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Services;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Workspace;

namespace Vallavan.Services.ModelContextProtocol.Tools;

internal static partial class BodyScan
{
    // ── Shared: line table + file-line readers ────────────────────────────────────

    /// Build a table of character offsets at which each line begins.
    /// Returns an array where index i = offset of the first character of line i.
    /// lineOffsets[0] = 0 always (line 0 starts at offset 0).
    internal static int[] buildLineOffsetTable(string source)
    {
        // Only '\n' ends a line, so "ab\ncd\n" gives [0, 3, 6]: a trailing newline adds one final
        // empty line, and a '\r' before '\n' stays part of the previous line.
        var offsets = new List<int>() { 0 };
        for (var i = 0; i < source.Length; i++)
        {
            if (source[i] == '\n')
            {
                offsets.Add(i + 1);  // next line starts right after
            }
        }
        return offsets.ToArray();
    }

    /// Binary-search: returns the largest index `i` such that lineOffsets[i] ≤ offset.
    /// This gives the 0-based line number for a character offset.
    internal static int offsetToLine(int[] lineOffsets, int offset)
    {
        var lo = 0;
        var hi = lineOffsets.Length - 1;
        while (lo < hi)
        {
            var mid = (lo + hi + 1) / 2;
            if (lineOffsets[mid] <= offset) lo = mid;
            else hi = mid - 1;
        }
        return lo;
    }

    /// <summary>
    /// Returns the procedure's match lines plus context lines clipped to the procedure, together
    /// with the full match count before truncation. procLines is the procedure's (first, last)
    /// 0-based line pair, and matchLineNos must be 0-based line numbers.
    /// </summary>
    internal static Tuple<FSharpList<BodyMatchLine>, int>
        collectLines(
        string source,
        int[] lineOffsets,
        ValueTuple<int, int> procLines,
        FSharpList<int> matchLineNos,
        int contextLines,
        int maxPerProc,
        FSharpSet<int> skippedSet
    )
    {
        var (_lo, _hi) = procLines;
        // Counted before truncation, so callers can tell how many matches were left out when it
        // exceeds maxPerProc.
        var totalMatches = matchLineNos.Length;
        var truncated = ListModule.Truncate(count: maxPerProc, list: matchLineNos);
        // Built from every match, not just the truncated ones, so a later match that shows up only
        // as context of an earlier one is still flagged as a match.
        var matchSet = new FSharpSet<int>(elements: matchLineNos);
        var lineNos =
            ListModule.Sort(
                ListModule.Distinct(
                    ListModule.Filter(
                        new LineInRange(_hi, _lo),
                        ListModule.Collect(
                            new ContextLineRange(contextLines),
                            truncated
                        )
                    )
                )
            );
        var bodyLines =
            ListModule.Map(
                new BodyMatchLineMapper(source, lineOffsets, skippedSet, matchSet),
                lineNos
                );
        return new Tuple<FSharpList<BodyMatchLine>, int>(bodyLines, totalMatches);
    }

    /// <summary>
    /// Returns (key, start offset, end offset) triples sorted by start offset, the order
    /// findProcedure's binary search depends on.
    /// </summary>
    internal static ValueTuple<int, int, int>[] collectProcedureRanges(
        FSharpList<OutlineTree> trees
    )
    {
        var acc = new List<ValueTuple<int, int, int>>();
        foreach (var tree in trees)
        {
            AddProcedureRanges(acc, tree);
        }
        var arr = acc.ToArray();
        // ProcedureEndSelector returns Item2, which is the start offset of each triple.
        ArrayModule.SortInPlaceBy(ProcedureEndSelector.Instance, arr);
        return arr;
    }

    /// Binary search for the procedure whose character range overlaps [lineStart, lineEnd].
    /// Returns ValueSome(key) if found, ValueNone if no procedure covers the range.
    internal static FSharpValueOption<int> findProcedure(
        ValueTuple<int, int, int>[] procRanges,
        int lineStart,
        int lineEnd
    )
    {
        var lo = 0;
        var hi = procRanges.Length - 1;
        var result = FSharpValueOption<int>.ValueNone;
        while (lo <= hi && result.IsNone)
        {
            var mid = (lo + hi) / 2;
            var (procKey, procStart, procEnd) = procRanges[mid];
            // Overlap test against the line's span. A procedure that starts exactly at lineEnd
            // does not count. Otherwise the search goes left when the procedure starts at or after
            // the line, and right when it ends before it.
            if (procStart < lineEnd && procEnd >= lineStart)
            {
                result = FSharpValueOption<int>.NewValueSome(procKey);
            }
            else if (procStart >= lineEnd) { hi = mid - 1; }
            else { lo = mid + 1; }
        }
        return result;
    }

    /// <summary>
    /// Yields the 1-based line number of the first line that parseOBJECTHeaderLine accepts, or
    /// ValueNone when no line matches or the token was cancelled before a match.
    /// </summary>
    internal static Task<FSharpValueOption<int>>
        tryReadObjectStartLineAsync(
        IFileProvider fileProvider,
        SourceFileInfo sourceInfo,
        System.Threading.CancellationToken ct
    )
    {
        async Task<FSharpValueOption<int>> ReadAsync()
        {
            await using var stream = fileProvider.OpenRead(FileName.NewFile(sourceInfo.FileStamp.Path));
            using var lineReader = new StreamReader(stream, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);

            var lineNumber = 0;
            var result = FSharpValueOption<int>.ValueNone;
            while (!result.IsSome && !ct.IsCancellationRequested)
            {
                // A null result means end of stream. It is stored as -1 so the loop can end, and
                // is turned into ValueNone after the loop.
                var lineText = await lineReader.ReadLineAsync(ct);
                if (lineText is null)
                {
                    result = FSharpValueOption<int>.NewValueSome(-1); // sentinel: EOF
                }
                else if (Vallavan.Diagnostics.ActiveRegionScanner.parseOBJECTHeaderLine(lineText).IsSome)
                {
                    // lineNumber is 0-based, so a header on the third line returns 3.
                    result = FSharpValueOption<int>.NewValueSome(lineNumber + 1);
                }
                else
                {
                    lineNumber = lineNumber + 1;
                }
            }

            if (result.IsSome && result.Value == -1) return FSharpValueOption<int>.ValueNone; // EOF without match
            return result;
        }

        SynchronizationContext SynchronizationContextDuringStart = SynchronizationContext.Current;
        // With no synchronization context and the default scheduler, the read runs on the caller.
        // Otherwise Task.Run moves it to the thread pool, so its awaits do not resume on the
        // captured context.
        if ((SynchronizationContextDuringStart is null) && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
        {
            return ReadAsync();
        }
        return Task.Run<FSharpValueOption<int>>(ReadAsync);
    }

    /// <summary>
    /// Turns character-offset regions into 0-based line ranges holding only the lines strictly
    /// between each region's start line and end line, sorted by first line. ValueNone means
    /// cancellation.
    /// </summary>
    internal static Task<FSharpValueOption<FSharpList<Tuple<int, int>>>> tryReadInactiveLineRangesAsync(
        IFileProvider fileProvider, FileName fileName, FSharpList<Tuple<int, int>> regions, CancellationToken ct
    )
    {
        async Task<FSharpValueOption<FSharpList<Tuple<int, int>>>> ReadAsync()
        {
            // No regions means nothing to map, so the file is never opened.
            if (regions.IsEmpty)
            {
                return FSharpValueOption<FSharpList<Tuple<int, int>>>.NewValueSome(FSharpList<Tuple<int, int>>.Empty);
            }

            var maxPos = regions.Max(region => region.Item2);
            // Only text up to the largest region end, plus 1024 characters of slack, is needed to
            // locate every region's lines, so reading stops once this buffer is full.
            var prefix = new char[maxPos + 1024];
            var n = 0;
            var scanning = true;

            await using var stream = fileProvider.OpenRead(fileName);
            using var reader = new StreamReader(stream, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);

            while (scanning && n < prefix.Length && !ct.IsCancellationRequested)
            {
                var line = await reader.ReadLineAsync(ct);
                if (line is null)
                {
                    scanning = false;
                }
                else
                {
                    // ReadLine drops line terminators, so each line is copied back followed by a
                    // single '\n'. The offsets that buildLineOffsetTable later sees therefore
                    // count one character per line break, and a line that overflows the buffer is
                    // cut off.
                    var cap = Math.Min(line.Length, prefix.Length - n);
                    var chars = new char[cap];
                    line.CopyTo(0, chars, 0, cap);
                    Array.Copy(chars, 0, prefix, n, cap);
                    n = n + cap;
                    if (n < prefix.Length && !ct.IsCancellationRequested)
                    {
                        prefix[n] = '\n';
                        n = n + 1;
                    }
                }
            }

            if (ct.IsCancellationRequested) return FSharpValueOption<FSharpList<Tuple<int, int>>>.ValueNone;

            var source = new string(prefix, 0, Math.Min(n, prefix.Length));
            var lineOffsets = buildLineOffsetTable(source);

            var lineRanges =
                ListModule.SortBy(
                    FirstItemSelector.Instance,
                    ListModule.Filter(
                        RangeIsValid.Instance,
                        ListModule.Map(new RegionToLineRange(lineOffsets), regions)
                    )
                );

            return FSharpValueOption<FSharpList<Tuple<int, int>>>.NewValueSome(lineRanges);
        }

        SynchronizationContext SynchronizationContextDuringStart = SynchronizationContext.Current;
        if ((SynchronizationContextDuringStart is null) && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
        {
            return ReadAsync();
        }
        return Task.Run<FSharpValueOption<FSharpList<Tuple<int, int>>>>(ReadAsync);
    }

    internal static string GetLineText(string source, int[] lineOffsets, int lineNo)
    {
        var start = lineOffsets[lineNo];
        // For every line except the last, end is the position of its '\n'. The last line runs to
        // the end of the source.
        var end = lineNo + 1 < lineOffsets.Length ? lineOffsets[lineNo + 1] - 1 : source.Length;
        if (end <= start) return "";
        var from = Math.Max(start, 0);
        var to = Math.Min(end - 1, source.Length - 1);
        var length = source.Length == 0 || to < from ? 0 : to - from + 1;
        var text = length <= 0 ? string.Empty : source.Substring(from, length);
        return text.TrimEnd('\r');
    }

    /// <summary>
    /// Adds a triple only for procedures that have a LocalKeyValue and a BodySpan but no
    /// SourceLine, and it does not look inside procedures. Action, section, field block, data item
    /// and control group nodes are searched recursively, and any other node kind is skipped.
    /// </summary>
    internal static void AddProcedureRanges(List<ValueTuple<int, int, int>> acc, OutlineTree tree)
    {
        switch (tree)
        {
            case OutlineTree.Procedure procedure:
                var info = procedure.item;
                if (info.SourceLine is null && info.LocalKeyValue is not null && info.BodySpan is not null)
                {
                    acc.Add(new ValueTuple<int, int, int>(info.LocalKeyValue.Value, info.BodySpan.Value.Item1, info.BodySpan.Value.Item2));
                }
                break;
            case OutlineTree.Action action:
                foreach (var child in action._children) AddProcedureRanges(acc, child);
                break;
            case OutlineTree.Section section:
                foreach (var child in section._children) AddProcedureRanges(acc, child);
                break;
            case OutlineTree.FieldBlock fieldBlock:
                foreach (var child in fieldBlock._children) AddProcedureRanges(acc, child);
                break;
            case OutlineTree.DataItem dataItem:
                foreach (var child in dataItem._children) AddProcedureRanges(acc, child);
                break;
            case OutlineTree.ControlGroup controlGroup:
                foreach (var child in controlGroup._children) AddProcedureRanges(acc, child);
                break;
        }
    }

    /// <summary>
    /// Maps each procedure key to collectLines' result for that procedure. Procedures with no
    /// matching line get no entry.
    /// </summary>
    internal static FSharpMap<int, Tuple<FSharpList<BodyMatchLine>, int>> BuildProcedureMatchMap(
        Regex pattern,
        int contextLines,
        int maxPerProc,
        ValueTuple<int, int, int>[] procRanges,
        string source,
        int[] lineOffsets,
        FSharpSet<int> skippedSet
    )
    {
        var matchesByProc = new Dictionary<int, List<int>>();
        // Lines are visited in ascending order, so each procedure's list of matches is already
        // sorted when collectLines truncates it.
        for (var lineNo = 0; lineNo < lineOffsets.Length; lineNo++)
        {
            var lineStart = lineOffsets[lineNo];
            var lineEnd = lineNo + 1 < lineOffsets.Length ? lineOffsets[lineNo + 1] - 1 : source.Length;
            // The pattern is tested against the line with the trailing '\r' already removed, so a
            // pattern anchored at the line's end still matches on CRLF text.
            var text = GetLineText(source, lineOffsets, lineNo);
            if (!pattern.IsMatch(text)) continue;
            var proc = findProcedure(procRanges, lineStart, lineEnd);
            // Matches outside every procedure body are dropped.
            if (proc.IsNone) continue;
            if (!matchesByProc.TryGetValue(proc.Item, out var lines))
            {
                lines = new List<int>();
                matchesByProc[proc.Item] = lines;
            }
            lines.Add(lineNo);
        }

        // Converts each procedure's offset span into the (first, last) line pair that collectLines
        // uses for clipping. Every key in matchesByProc came from procRanges, so the lookup in
        // ProcedureMatchMapper finds an entry.
        var procLines = new Dictionary<int, ValueTuple<int, int>>();
        foreach (var (procKey, procStart, procEnd) in procRanges)
        {
            procLines[procKey] = new ValueTuple<int, int>(offsetToLine(lineOffsets, procStart), offsetToLine(lineOffsets, procEnd));
        }

        return MapModule.OfSeq(
            SeqModule.Map(
                new ProcedureMatchMapper(contextLines, maxPerProc, source, lineOffsets, skippedSet, procLines),
                matchesByProc
            )
        );
    }

    /// <summary>
    /// Expands match line m into m - contextLines .. m + contextLines inclusive. Example: m 5 and
    /// contextLines 2 give [3..7]. Values can fall below 0, which LineInRange later removes.
    /// </summary>
    internal sealed class ContextLineRange : FSharpFunc<int, FSharpList<int>> {
        public int contextLines;
        internal ContextLineRange(int contextLines) { this.contextLines = contextLines; }
        public override FSharpList<int> Invoke(int m) {
            var first = m - contextLines;
            var last = m + contextLines;
            var lines = new List<int>();
            for (var line = first; line <= last; line++) { lines.Add(line); }
            return ListModule.OfSeq(lines);
        }
    }
    /// <summary>
    /// Inclusive bounds: true only when firstLine ≤ l ≤ lastLine.
    /// </summary>
    internal sealed class LineInRange : FSharpFunc<int, bool> {
        public int lastLine;
        public int firstLine;
        internal LineInRange(int lastLine, int firstLine) { this.lastLine = lastLine; this.firstLine = firstLine; }
        public override bool Invoke(int l) {
            if (l >= firstLine) {
                return l <= lastLine;
            } else {
                return false;
            }
        }
    }
    internal sealed class BodyMatchLineMapper : FSharpFunc<int, BodyMatchLine> {
        public string source;
        public int[] lineOffsets;
        public FSharpSet<int> skippedSet;
        public FSharpSet<int> matchSet;
        internal BodyMatchLineMapper(string source, int[] lineOffsets, FSharpSet<int> skippedSet, FSharpSet<int> matchSet) { this.source = source; this.lineOffsets = lineOffsets; this.skippedSet = skippedSet; this.matchSet = matchSet; }
        public override BodyMatchLine Invoke(int ln) {
            // The third argument is true for lines that are only context, not matches. The fourth
            // is true for lines in skippedSet.
            return new BodyMatchLine(ln, GetLineText(source, lineOffsets, ln), !SetModule.Contains(ln, matchSet), SetModule.Contains(ln, skippedSet));
        }
    }
    internal sealed class ProcedureEndSelector : FSharpFunc<ValueTuple<int, int, int>, int> {
        internal ProcedureEndSelector() { }
        public override int Invoke(ValueTuple<int, int, int> range) {
            return range.Item2;
        }
        internal static readonly ProcedureEndSelector Instance = new ProcedureEndSelector();
    }
    internal sealed class ProcedureMatchMapper : FSharpFunc<KeyValuePair<int, List<int>>, Tuple<int, Tuple<FSharpList<BodyMatchLine>, int>>> {
        public int contextLines;
        public int maxPerProc;
        public string source;
        public int[] lineOffsets;
        public FSharpSet<int> skippedSet;
        public Dictionary<int, ValueTuple<int, int>> procLines;
        internal ProcedureMatchMapper(int contextLines, int maxPerProc, string source, int[] lineOffsets, FSharpSet<int> skippedSet, Dictionary<int, ValueTuple<int, int>> procLines) { this.contextLines = contextLines; this.maxPerProc = maxPerProc; this.source = source; this.lineOffsets = lineOffsets; this.skippedSet = skippedSet; this.procLines = procLines; }
        public override Tuple<int, Tuple<FSharpList<BodyMatchLine>, int>> Invoke(KeyValuePair<int, List<int>> kvp) {
            var lines = collectLines(source, lineOffsets, procLines[kvp.Key], SeqModule.ToList(kvp.Value), contextLines, maxPerProc, skippedSet);
            return new Tuple<int, Tuple<FSharpList<BodyMatchLine>, int>>(kvp.Key, lines);
        }
    }
    /// <summary>
    /// Converts an offset pair into the 0-based lines strictly inside it: one past the line holding
    /// the start, and one before the line holding the end.
    /// </summary>
    internal sealed class RegionToLineRange : FSharpFunc<Tuple<int, int>, Tuple<int, int>> {
        public int[] lineOffsets;
        internal RegionToLineRange(int[] lineOffsets) { this.lineOffsets = lineOffsets; }
        public override Tuple<int, int> Invoke(Tuple<int, int> tupledArg) {
            var startByte = tupledArg.Item1;
            var endByte = tupledArg.Item2;
            return new Tuple<int, int>(item1: BodyScan.offsetToLine(lineOffsets, startByte) + 1, item2: BodyScan.offsetToLine(lineOffsets, endByte) - 1);
        }
    }
    /// <summary>
    /// Keeps only ranges that hold at least one line.
    /// </summary>
    internal sealed class RangeIsValid : FSharpFunc<Tuple<int, int>, bool> {
        internal RangeIsValid() { }
        public override bool Invoke(Tuple<int, int> tupledArg) {
            var a = tupledArg.Item1;
            var b = tupledArg.Item2;
            return a <= b;
        }
        internal static readonly RangeIsValid Instance = new RangeIsValid();
    }
    internal sealed class FirstItemSelector : FSharpFunc<Tuple<int, int>, int> {
        internal FirstItemSelector() { }
        public override int Invoke(Tuple<int, int> tupledArg) {
            return tupledArg.Item1;
        }
        internal static readonly FirstItemSelector Instance = new FirstItemSelector();
    }
}
