namespace Vallavan.Services.Dump.Canonical.Diff;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

/// <summary>
/// Two-dump comparison logic consumed by `prism diff &lt;before&gt; &lt;after&gt;`.
///
/// Top-level result: <see cref="build"/> composes the manifest diff, the provenance
/// comparison and the per-stream diffs into a single <see cref="ComparisonReport"/>.
/// </summary>
public static partial class DiffReport
{
    /// <summary>
    /// Relative path of a canonical NDJSON stream file.
    /// </summary>
    internal static string streamRelativePath(string sectionName, string streamName) {
        return streamName + ".ndjson";
    }

    // ===========================================================================
    // Build
    // ===========================================================================

    /// <summary>
    /// Diffs one stream file between the two dump directories. Returns null when
    /// the file exists on neither side.
    /// </summary>
    /// <param name="beforeRoot">
    /// Path to the before-side dump directory.
    /// </param>
    /// <param name="afterRoot">
    /// Path to the after-side dump directory.
    /// </param>
    internal static StreamReport? buildStreamReport(string beforeRoot, string afterRoot, string relativePath, bool manifestFlagged) {
        var beforeFile = System.IO.Path.Combine(beforeRoot, relativePath);
        var afterFile = System.IO.Path.Combine(afterRoot, relativePath);

        var beforeExists = File.Exists(beforeFile);
        var afterExists = File.Exists(afterFile);

        // Returning null here, rather than an empty report, lets build drop flagged streams that
        // have no file on either side.
        if (!beforeExists && !afterExists)
            return null;

        // A side whose file is missing is diffed against an empty row list, so every record on the
        // other side shows up as removed or added.
        var diff =
            beforeExists && afterExists
                ? StreamDiff.diffFiles(beforeFile, afterFile)
            : beforeExists  // afterExists is false here
                ? diffOnlyBefore(beforeFile)
            : // afterExists is true (and beforeExists is false by construction)
                diffOnlyAfter(afterFile);

        // Field-level changes, one entry for each record change the selector picks.
        return new StreamReport(
            relativePath,
            manifestFlagged,
            diff.Header,
            diff.Changes,
            diff.Changes
                .Select(FieldChangeSelector)
                .Where(fc => fc != null)
                .Select(fc => fc!)
                .ToArray());
    }

    /// <summary>
    /// Diff for the case where only the before-side file exists. The header line
    /// is parsed (raising on an empty file) and the remaining rows are diffed
    /// against an empty after side.
    /// </summary>
    private static StreamDiff.StreamDiffResult diffOnlyBefore(string beforeFile) {
        var beforeLines = File.ReadAllLines(beforeFile);

        // The first line must be the stream header, so a zero-line file cannot be parsed and fails
        // loudly instead of being treated as an empty stream.
        if (beforeLines.Length == 0)
            throw new InvalidOperationException("Empty stream file: " + beforeFile);

        // The one header is passed as both the before and after header, so the header comparison
        // sees no change and only the rows differ.
        var beforeHeader = System.Text.Json.JsonSerializer.Deserialize<RecordContracts.StreamHeader>(beforeLines[0], RecordContracts.recordJsonOptions);
        // Blank lines are dropped so a trailing newline does not produce an empty record.
        var beforeRows = beforeLines.Skip(1).Where(line => line.Length > 0).ToArray();

        return StreamDiff.diffParsed(beforeHeader, beforeRows, beforeHeader, Array.Empty<string>());
    }

    private static StreamDiff.StreamDiffResult diffOnlyAfter(string afterFile) {
        var afterLines = File.ReadAllLines(afterFile);

        if (afterLines.Length == 0)
            throw new InvalidOperationException("Empty stream file: " + afterFile);

        // As on the before side, the one header fills both header slots so only the rows differ.
        var afterHeader = System.Text.Json.JsonSerializer.Deserialize<RecordContracts.StreamHeader>(afterLines[0], RecordContracts.recordJsonOptions);
        var afterRows = afterLines.Skip(1).Where(line => line.Length > 0).ToArray();

        return StreamDiff.diffParsed(afterHeader, Array.Empty<string>(), afterHeader, afterRows);
    }

    public static ComparisonReport build(string beforeRoot, string afterRoot) {
        // Both manifests must load before anything else; a load failure stops the comparison
        // before any stream file is read.
        var before = Manifest.load(beforeRoot);
        var after = Manifest.load(afterRoot);
        var manifestDelta = ManifestDiff.diff(before, after);
        var provenance = ProvenanceDiff.compare(beforeRoot, afterRoot);

        // Collect the set of artifact streams that the manifest diff flagged.
        // Each StreamChange carries its Manifest.ManifestStreamEntry; its stream
        // name plus the ".ndjson" suffix locates the stream file.
        var streamSet = new SortedSet<string>(StringComparer.Ordinal);

        // The SortedSet with ordinal comparison removes duplicate paths and fixes the order of
        // stream reports, so the same two dumps always give the same report order.
        foreach (var section in manifestDelta.SectionChanges) {
            switch (section) {
                // An added or removed section flags every stream it lists, since each of those
                // files exists on only one side.
                case ManifestDiff.SectionChange.SectionAdded added:
                    foreach (var s in added.After.StreamEntries)
                        streamSet.Add(s.Name + ".ndjson");
                    break;
                case ManifestDiff.SectionChange.SectionRemoved removed:
                    foreach (var s in removed.Before.StreamEntries)
                        streamSet.Add(s.Name + ".ndjson");
                    break;
                case ManifestDiff.SectionChange.SectionChanged changed:
                    foreach (var c in changed.StreamChanges) {
                        switch (c) {
                            case ManifestDiff.StreamChange.StreamAdded add:
                                streamSet.Add(add.After.Name + ".ndjson");
                                break;
                            case ManifestDiff.StreamChange.StreamRemoved rem:
                                streamSet.Add(rem.Before.Name + ".ndjson");
                                break;
                            // Content and count changes take the before-side entry's name.
                            case ManifestDiff.StreamChange.StreamContentChanged cc:
                                streamSet.Add(cc.Before.Name + ".ndjson");
                                break;
                            case ManifestDiff.StreamChange.StreamCountChanged cc:
                                streamSet.Add(cc.Before.Name + ".ndjson");
                                break;
                        }
                    }
                    break;
            }
        }

        // Stream-diff each path that exists in the artifacts tree on either (or
        // both) sides.
        var streamReports =
            streamSet
                .Select(p => buildStreamReport(beforeRoot, afterRoot, p, true))
                .Where(opt => opt != null)
                .Select(opt => opt!)
                .ToArray();

        // The dumps count as equal only when the manifests match, the schema versions agree, the
        // stream check passes and the provenance matches. Any one of these alone makes the result
        // "differs".
        return new ComparisonReport(
            manifestDelta,
            streamReports,
            LabelResolver.load(new[] { beforeRoot, afterRoot }),
            provenance,
            manifestDelta.IsEqual
                && manifestDelta.SchemaVersionMismatch == null
                && AllStreamsHaveNoRecords(streamReports, streamReports.Length, 0)
                && provenance.IsEqual
        );
    }

    // ===========================================================================
    // Filter + render
    // ===========================================================================

    /// <summary>
    /// Compile a glob pattern to a .NET Regex anchored at both ends.
    ///
    /// Glob semantics:
    ///   - `*` matches any sequence of characters
    ///   - `?` matches any single character
    ///   - `.`, `+`, `(`, `)`, `[`, `]`, `{`, `}`, `^`, `$`, `|`, `\` are escaped
    ///   - everything else is matched literally
    /// </summary>
    internal static Regex globToRegex(string glob) {
        var sb = new StringBuilder();
        // Anchoring at both ends means the whole name must match. For example, "a*.json" becomes
        // ^a.*\.json$, so it matches "ab.json" but not "xab.json" or "ab.json.bak".
        sb.Append('^');
        for (int i = 0; i < glob.Length; i++) {
            var c = glob[i];
            switch (c) {
                case '*':
                    sb.Append(".*");
                    break;
                case '?':
                    sb.Append('.');
                    break;
                // These characters have special meaning in a regex, so each is escaped with a
                // backslash to match itself.
                case '.' or '+' or '(' or ')' or '[' or ']' or '{' or '}' or '^' or '$' or '|' or '\\':
                    sb.Append('\\').Append(c);
                    break;
                default:
                    sb.Append(c);
                    break;
            }
        }
        sb.Append('$');
        // No RegexOptions are given, so matching is case-sensitive and culture-invariant.
        return new Regex(sb.ToString());
    }

    /// <summary>
    /// Writes the report title, both root checksums, a schema-version mismatch
    /// notice when present, and the RESULT line with its verification status.
    /// </summary>
    internal static void renderHeader(StringBuilder sb, RenderOptions opts, ComparisonReport report) {
        sb.Append("# Canonical Dump Diff Report").Append('\n');
        sb.Append($"before rootSha256: {report.ManifestDelta.BeforeRootSha256}").Append('\n');
        sb.Append($"after  rootSha256: {report.ManifestDelta.AfterRootSha256}").Append('\n');

        // Surface schema-version mismatches loudly; deeper diffs are still produced.
        switch (report.ManifestDelta.SchemaVersionMismatch) {
            // This branch runs only when a mismatch pair is present; a null value falls through to
            // the default and prints nothing.
            case { } versions: {
                var (before, after) = versions.Value;
                sb.Append($"SCHEMA VERSION MISMATCH: before={before} after={after} (deeper diffs may be invalid)").Append('\n');
                break;
            }
            default:
                break;
        }

        // The suffix reports how much was actually checked on disk. A side without the verify flag
        // is reported as trusted by its manifest checksums, not re-hashed.
        switch (report.IsEqual) {
            case true: {
                string suffix;
                if (opts.BeforeVerified && opts.AfterVerified)
                    suffix = "verified byte-identical";
                else if (opts.BeforeVerified)
                    suffix = "before-side verified; after-side trusted by manifest";
                else if (opts.AfterVerified)
                    suffix = "after-side verified; before-side trusted by manifest";
                else
                    suffix =
                        "manifest checksums match; file contents not re-verified " +
                        "(use 'prism verify' or 'prism diff --verify' to re-hash on disk)";
                // Only the equal result gets a suffix; a differing result prints no verification
                // status.
                sb.Append($"RESULT: equal ({suffix})").Append('\n');
                break;
            }
            default:
                sb.Append("RESULT: differs").Append('\n');
                break;
        }
    }

    /// <summary>
    /// Categorical comparison of the two sides' provenance/ sections.
    ///
    /// Skipped silently when both sides have no provenance. Surfaces a
    /// missing-side note only for the asymmetric cases.
    ///
    /// When both sides have provenance, the diff block is omitted entirely if
    /// every delta list is empty.
    /// </summary>
    internal static void renderProvenance(StringBuilder sb, ComparisonReport report) {
        switch (report.Provenance) {
            // The asymmetric one-side-missing cases are matched before the Both case, so a missing
            // side produces only a note and no delta block.
            case { IsNoProvenanceBefore: true }: {
                sb.Append("").Append('\n');
                sb.Append("## Provenance").Append('\n');
                sb.Append("  NOTE: after-side dump has no provenance/ section.").Append('\n');
                sb.Append("        It was produced by an earlier PrismCmd build that predates").Append('\n');
                sb.Append("        canonical provenance recording. Input equivalence cannot be").Append('\n');
                sb.Append("        proven from the manifest alone — re-run `prism dump` on the").Append('\n');
                sb.Append("        after-side workspace with a current PrismCmd to compare.").Append('\n');
                break;
            }
            case { IsNoProvenanceAfter: true }: {
                sb.Append("").Append('\n');
                sb.Append("## Provenance").Append('\n');
                sb.Append("  NOTE: before-side dump has no provenance/ section.").Append('\n');
                sb.Append("        It was produced by an earlier PrismCmd build that predates").Append('\n');
                sb.Append("        canonical provenance recording. Input equivalence cannot be").Append('\n');
                sb.Append("        proven from the manifest alone — re-run `prism dump` on the").Append('\n');
                sb.Append("        before-side workspace with a current PrismCmd to compare.").Append('\n');
                break;
            }
            // When neither side has provenance, nothing is written, not even the section heading.
            case { IsNoProvenanceBoth: true }:
                break;
            case ProvenanceDiff.ProvenanceComparison.Both both: {
                var workspaceDeltas = both.WorkspaceDeltas;
                var toolingDeltas = both.ToolingDeltas;
                var inputDeltas = both.InputDeltas;
                var environmentDeltas = both.EnvironmentDeltas;
                var alSettingDeltas = both.AlSettingDeltas;
                // The `is { Length: 0 }` pattern is false for a null list, so a null delta list
                // does not count as empty and the block is still rendered.
                var allEmpty =
                    inputDeltas is { Length: 0 }
                    && toolingDeltas is { Length: 0 }
                    && workspaceDeltas is { Length: 0 }
                    && environmentDeltas is { Length: 0 }
                    && alSettingDeltas is { Length: 0 };
                // If every delta list is empty, the whole Provenance section is left out rather
                // than printed with no content.
                if (allEmpty)
                    break;
                renderProvenanceDiffBlock(
                    sb,
                    workspaceDeltas,
                    toolingDeltas,
                    inputDeltas,
                    environmentDeltas,
                    alSettingDeltas,
                    null
                );
                break;
            }
        }
    }
}
