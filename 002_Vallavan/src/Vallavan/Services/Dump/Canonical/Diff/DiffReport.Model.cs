/*
 * Holds the model that a dump diff is rendered from: render options, per-stream and
 * whole-comparison reports, the record shapes that JSON output uses, and helpers that write report
 * sections into a shared StringBuilder. renderWith is the entry point. For JSON it delegates to
 * renderJson. For text it appends header, manifest, provenance and stream sections to one builder
 * in that fixed order. streamPasses decides from the include and exclude globs which streams
 * appear. The small FSharpFunc subclasses let C# callbacks be passed where curried F# functions
 * are expected.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical.Diff;

public static partial class DiffReport
{
    /// <summary>Summary: record keys only; Changes: also the field changes; Full: also whole added and removed records.</summary>
    public sealed class DetailLevel : IStructuralEquatable
    {
        /// <summary>
        /// The constructor is private, so Summary, Changes and Full are the only instances and Tag
        /// fully identifies a level.
        /// </summary>
        DetailLevel(int tag) => Tag = tag;

        public int Tag { get; }
        public static DetailLevel Summary { get; } = new(0);
        public static DetailLevel Changes { get; } = new(1);
        public static DetailLevel Full { get; } = new(2);

        /// <summary>
        /// Equality and hash use only Tag and ignore the comparer passed in.
        /// </summary>
        public bool Equals(object other, IEqualityComparer comparer) => other is DetailLevel d && d.Tag == Tag;
        public int GetHashCode(IEqualityComparer comparer) => Tag;
        /// <summary>
        /// Any tag other than 0 or 1 prints as "Full".
        /// </summary>
        public override string ToString() => Tag switch { 0 => "Summary", 1 => "Changes", _ => "Full" };
    }

    /// <summary>
    /// There is no equality override, so callers compare by Tag, as renderWith does with
    /// OutputFormat.Json.Tag.
    /// </summary>
    public sealed class OutputFormat
    {
        OutputFormat(int tag) => Tag = tag;

        public int Tag { get; }
        public static OutputFormat Text { get; } = new(0);
        public static OutputFormat Json { get; } = new(1);
        public override string ToString() => Tag == 0 ? "Text" : "Json";
    }

    /// <summary>Include and exclude are stream globs; the verified flags say which sides were re-hashed.</summary>
    public sealed class RenderOptions(DetailLevel detail, string[] includes, string[] excludes, OutputFormat format, bool beforeVerified, bool afterVerified)
    {
        public DetailLevel Detail { get; } = detail;
        /// <summary>
        /// Null include or exclude arrays become empty. streamPasses can then read Length without
        /// null checks, and an empty include list lets every stream through.
        /// </summary>
        public string[] Includes { get; } = includes ?? [];
        public string[] Excludes { get; } = excludes ?? [];
        public OutputFormat Format { get; } = format;
        public bool BeforeVerified { get; } = beforeVerified;
        public bool AfterVerified { get; } = afterVerified;
        internal DetailLevel hgv => Detail;
    }

    /// <summary>The diff of one stream file; FieldChanges holds, per changed record's key, its field changes.</summary>
    public sealed class StreamReport(string relativePath, bool manifestFlagged, StreamDiff.HeaderConsistency header, StreamDiff.RecordChange[] recordChanges, Tuple<string[], FieldDiff.FieldChange[]>[] fieldChanges)
    {
        public string RelativePath { get; } = relativePath;
        /// <summary>
        /// StreamName is the relative path itself, including any ".ndjson" suffix; streamPasses is
        /// what strips that suffix before matching globs.
        /// </summary>
        public string StreamName => RelativePath;
        public bool ManifestFlagged { get; } = manifestFlagged;
        public StreamDiff.HeaderConsistency Header { get; } = header;
        public StreamDiff.RecordChange[] RecordChanges { get; } = recordChanges;
        public Tuple<string[], FieldDiff.FieldChange[]>[] FieldChanges { get; } = fieldChanges;
        /// <summary>
        /// The hgi to hgm members return the matching public properties unchanged.
        /// </summary>
        internal string hgi => RelativePath;
        internal bool hgj => ManifestFlagged;
        internal StreamDiff.HeaderConsistency hgk => Header;
        internal StreamDiff.RecordChange[] hgl => RecordChanges;
        internal Tuple<string[], FieldDiff.FieldChange[]>[] hgm => FieldChanges;
    }

    public sealed class ComparisonReport(ManifestDiff.ManifestDiffResult manifestDelta, StreamReport[] streamReports, LabelResolver.Resolver valueFormatter, ProvenanceDiff.ProvenanceComparison provenance, bool isEqual)
    {
        public ManifestDiff.ManifestDiffResult ManifestDelta { get; } = manifestDelta;
        public ManifestDiff.ManifestDiffResult Manifest => ManifestDelta;
        public StreamReport[] StreamReports { get; } = streamReports;
        /// <summary>The stream reports with a record change or a header mismatch.</summary>
        public StreamReport[] ChangedStreams => StreamReports.Where(s => s.RecordChanges.Length > 0 || !s.Header.IsConsistent).ToArray();
        public LabelResolver.Resolver ValueFormatter { get; } = valueFormatter;
        public ProvenanceDiff.ProvenanceComparison Provenance { get; } = provenance;
        public bool IsEqual { get; } = isEqual;
        /// <summary>
        /// IsEqual is taken as given by the constructor, not derived from the manifest, stream or
        /// provenance parts.
        /// </summary>
        public bool AllEqual => IsEqual;
        internal LabelResolver.Resolver hgn => ValueFormatter;
        internal StreamReport[] hgo => StreamReports;
        /// <summary>
        /// hgn and hgp both return ValueFormatter.
        /// </summary>
        internal LabelResolver.Resolver hgp => ValueFormatter;
        internal ProvenanceDiff.ProvenanceComparison hgq => Provenance;
        internal bool hgr => IsEqual;
    }

    /// <summary>
    /// Wraps streamPasses as an F# function over a StreamReport, matching on its StreamName with
    /// the options captured at construction.
    /// </summary>
    internal sealed class StreamFilter(RenderOptions opts) : FSharpFunc<StreamReport, bool>
    {
        public override bool Invoke(StreamReport sr) => streamPasses(opts, sr.StreamName);
    }

    /// <summary>
    /// bodyToFields builds these with Before always null, so a whole added or removed record reads
    /// as values on the after side.
    /// </summary>
    public sealed record JsonFieldChange(string Path, string Before, string After)
    {
        internal string hhd => Path;
        internal string hhf => After;
    }

    public sealed record JsonRecordChange(string Kind, string[] SortKey, string[] FormattedSortKey, JsonFieldChange[] Fields);

    public sealed record JsonStreamReport(string Stream, bool HeaderConsistent, int Added, int Removed, int Changed, JsonRecordChange[] Records);

    /// <summary>
    /// The fields mirror ProvenanceDiff.InputDelta one for one; toJsonInputDelta copies them
    /// across.
    /// </summary>
    public sealed record JsonProvenanceInputDelta(string Change, string RelPath, string Kind, string BeforeFileSha256, string AfterFileSha256, string BeforeLogicalSha256, string AfterLogicalSha256, string LogicalSource);

    public sealed record JsonProvenanceScalarDelta(string Name, string Before, string After);

    /// <summary>
    /// toJsonAlSettingDelta sets Before to null for "added" and After to null for "removed".
    /// </summary>
    public sealed record JsonProvenanceAlSettingDelta(string Change, string Source, string Name, string Before, string After);

    public sealed record JsonProvenance(string Status, bool Identical, bool SemanticallyEqual, JsonProvenanceInputDelta[] Inputs, JsonProvenanceScalarDelta[] Tooling, JsonProvenanceScalarDelta[] Workspace, JsonProvenanceScalarDelta[] Environment, JsonProvenanceAlSettingDelta[] AlSettings, string Note);

    public sealed record JsonReport(string PackagePath, string ResolutionSummary, int[] ResolutionCounts, bool Equal, JsonProvenance Provenance, JsonStreamReport[] Streams);

    /// <summary>
    /// Delegates Invoke to the wrapped curried function. Invoking with the first argument returns
    /// the next function in the chain. The four subclasses below only give each wrapped function
    /// shape its own type.
    /// </summary>
    internal class Forward<T, R>(FSharpFunc<T, R> f) : FSharpFunc<T, R>
    {
        public override R Invoke(T x) => f.Invoke(x);
    }

    internal sealed class ResolutionCountFormatter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> f) : Forward<int, FSharpFunc<int, FSharpFunc<int, string>>>(f);

    internal sealed class RemovedSettingFormatter(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> f) : Forward<string, FSharpFunc<string, FSharpFunc<string, string>>>(f);

    internal sealed class AddedSettingFormatter(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> f) : Forward<string, FSharpFunc<string, FSharpFunc<string, string>>>(f);

    internal sealed class ChangedSettingFormatter(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> f) : Forward<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>(f);

    /// <summary>A stream shows when no include glob is given or one matches, and no exclude glob
    /// matches; globs are tried on the file name and on the stream name without ".ndjson".</summary>
    internal static bool streamPasses(RenderOptions opts, string relativePath)
    {
        // [..^7] drops exactly the seven characters of ".ndjson", so "sales/lines.ndjson" is also
        // tried as "sales/lines". The check is ordinal, so a ".NDJSON" suffix is not trimmed.
        string trimmed = relativePath.EndsWith(".ndjson", StringComparison.Ordinal) ? relativePath[..^7] : relativePath;
        // Exclusion wins: a stream matched by both an include and an exclude glob is hidden.
        return (opts.Includes.Length == 0 || MatchesAnyGlob(relativePath, trimmed, opts.Includes))
            && !MatchesAnyGlob(relativePath, trimmed, opts.Excludes);
    }

    /// <summary>A changed record's key with its field changes; other changes have none (null).</summary>
    internal static Tuple<string[], FieldDiff.FieldChange[]> FieldChangeSelector(StreamDiff.RecordChange change) =>
        change is StreamDiff.RecordChange.RecordChanged c
            ? Tuple.Create(c._sortKey, FieldDiff.diff(c._beforeJson, c._afterJson))
            : null;

    /// <summary>A whole record as field entries, each value on the after side.</summary>
    internal static JsonFieldChange[] bodyToFields(LabelResolver.Resolver resolver, string json) =>
        FieldDiff.flatten(json).Select(f => new JsonFieldChange(f.Item1, null, resolver.Format(f.Item2))).ToArray();

    /// <summary>
    /// Writes one line per leaf value: six spaces, the marker, the path, " = " and the value
    /// formatted by report.ValueFormatter. For example, marker "+" with {"a":{"b":1}} writes one
    /// line for path "a.b".
    /// </summary>
    internal static void appendRecordPreview(StringBuilder sb, ComparisonReport report, string marker, string json)
    {
        // flatten parses the JSON, so a malformed record throws JsonException here, before
        // anything is appended.
        foreach (var f in FieldDiff.flatten(json))
            sb.Append("      ").Append(marker).Append(' ').Append(f.Item1).Append(" = ").Append(report.ValueFormatter.Format(f.Item2)).Append('\n');
    }

    /// <summary>
    /// Every property is overwritten by the with expression, so the result never depends on the
    /// template's values, only on d.
    /// </summary>
    internal static JsonProvenanceInputDelta toJsonInputDelta(JsonProvenanceInputDelta template, ProvenanceDiff.InputDelta d) =>
        template with
        {
            Change = d.Change, RelPath = d.RelPath, Kind = d.Kind,
            BeforeFileSha256 = d.BeforeFileSha256, AfterFileSha256 = d.AfterFileSha256,
            BeforeLogicalSha256 = d.BeforeLogicalSha256, AfterLogicalSha256 = d.AfterLogicalSha256,
            LogicalSource = d.LogicalSource
        };

    /// <summary>
    /// The AlSettingDelta constructor is private, so these three cases are the only ones; the
    /// throwing arm is reached only by some other object, such as null.
    /// </summary>
    internal static JsonProvenanceAlSettingDelta toJsonAlSettingDelta(ProvenanceDiff.AlSettingDelta d) => d switch
    {
        ProvenanceDiff.AlSettingDelta.AlSettingAdded a => new("added", a._source, a._name, null, a._value),
        ProvenanceDiff.AlSettingDelta.AlSettingRemoved r => new("removed", r._source, r._name, r._value, null),
        ProvenanceDiff.AlSettingDelta.AlSettingChanged c => new("changed", c._source, c._name, c._before, c._after),
        _ => throw new ArgumentOutOfRangeException(nameof(d))
    };

    /// <summary>
    /// A null or empty array prints nothing, not even the label. A null side prints "(none)": name
    /// "os", before null, after "linux" gives "    ~ os : (none) -&gt; linux".
    /// </summary>
    static void appendScalarDeltas(StringBuilder sb, string label, ProvenanceDiff.ScalarDelta[] deltas)
    {
        if (deltas == null || deltas.Length == 0)
            return;
        sb.Append("  ").Append(label).Append(':').Append('\n');
        foreach (var d in deltas)
            sb.Append("    ~ ").Append(d.Name).Append(" : ").Append(d.Before ?? "(none)").Append(" -> ").Append(d.After ?? "(none)").Append('\n');
    }

    /// <summary>
    /// The heading is always written. Sections then follow in the order inputs, tooling, workspace,
    /// environment, AL settings, which is not the parameter order.
    /// </summary>
    internal static void renderProvenanceDiffBlock(StringBuilder sb, ProvenanceDiff.ScalarDelta[] workspace, ProvenanceDiff.ScalarDelta[] tooling, ProvenanceDiff.InputDelta[] inputs, ProvenanceDiff.ScalarDelta[] environment, ProvenanceDiff.AlSettingDelta[] alSettings, Unit unitVar)
    {
        sb.Append('\n').Append("## Provenance").Append('\n');
        if (inputs is { Length: > 0 })
        {
            // Each Count rescans the array; one added and two changed inputs give "  inputs: +1 -0
            // ~2". A change word other than these three is counted in none of them.
            sb.Append($"  inputs: +{inputs.Count(d => d.Change == "added")} -{inputs.Count(d => d.Change == "removed")} ~{inputs.Count(d => d.Change == "changed")}").Append('\n');
            foreach (var d in inputs)
            {
                // Any change word other than "added" or "removed" is marked '~'.
                char mark = d.Change == "added" ? '+' : d.Change == "removed" ? '-' : '~';
                sb.Append("    ").Append(mark).Append(' ').Append(d.RelPath).Append(d.IsLogicallyEqual ? " (logically equal)" : "").Append('\n');
            }
        }
        appendScalarDeltas(sb, "tooling", tooling);
        appendScalarDeltas(sb, "workspace", workspace);
        appendScalarDeltas(sb, "environment", environment);
        // AL settings get a block only when at least one differs.
        if (alSettings is { Length: > 0 })
            AppendAlSettingDeltas(sb, alSettings, null);
    }

    /// <summary>Section and stream presence, count and content changes of the manifests.</summary>
    static void renderManifest(StringBuilder sb, ComparisonReport report)
    {
        // With no section changes the whole Manifest heading is skipped, even when the root hashes
        // or schema versions differ.
        if (report.ManifestDelta.SectionChanges.Length == 0)
            return;
        sb.Append('\n').Append("## Manifest").Append('\n');
        foreach (var change in report.ManifestDelta.SectionChanges)
        {
            switch (change)
            {
                case ManifestDiff.SectionChange.SectionAdded a:
                    sb.Append("  + section ").Append(a.After.Name).Append('\n');
                    break;
                case ManifestDiff.SectionChange.SectionRemoved r:
                    sb.Append("  - section ").Append(r.Before.Name).Append('\n');
                    break;
                case ManifestDiff.SectionChange.SectionChanged c:
                    sb.Append("  ~ section ").Append(c.Name).Append('\n');
                    // Each stream change is indented four spaces under its section. A count change
                    // shows before -> after, while a content change shows only the name.
                    foreach (var s in c.StreamChanges)
                        sb.Append(s switch
                        {
                            ManifestDiff.StreamChange.StreamAdded x => $"    + {x.After.Name} ({x.After.RecordCount} records)",
                            ManifestDiff.StreamChange.StreamRemoved x => $"    - {x.Before.Name} ({x.Before.RecordCount} records)",
                            ManifestDiff.StreamChange.StreamCountChanged x => $"    ~ {x.Before.Name} (records {x.Before.RecordCount} -> {x.After.RecordCount})",
                            ManifestDiff.StreamChange.StreamContentChanged x => $"    ~ {x.Before.Name} (content)",
                            _ => ""
                        }).Append('\n');
                    break;
            }
        }
    }

    /// <summary>The report as text (header, manifest changes, provenance, streams) or as JSON.</summary>
    public static string renderWith(RenderOptions opts, ComparisonReport report)
    {
        // JSON output gets a trailing newline appended here; text output ends with whatever the
        // last section wrote.
        if (opts.Format.Tag == OutputFormat.Json.Tag)
            return renderJson(opts, report) + "\n";
        var sb = new StringBuilder();
        // All four text sections append to the same builder, so their order here is the order of
        // the output.
        renderHeader(sb, opts, report);
        renderManifest(sb, report);
        renderProvenance(sb, report);
        renderStreamReports(sb, opts, report);
        return sb.ToString();
    }
}
