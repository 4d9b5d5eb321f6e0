/*
 * Compares two manifests. Sections are paired by name: the before side is walked in its own order,
 * sections missing from after become removals, and sections new on the after side are appended at
 * the end. Inside a paired section, diffStreams pairs streams by name over the sorted union of
 * names and reports presence, record-count or hash changes. The result also carries both root
 * hashes and any schema version mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using static Vallavan.Services.Dump.Canonical.Manifest;

namespace Vallavan.Services.Dump.Canonical.Diff;

/// <summary>
/// Comparison of two manifests: sections and, within a section, streams are matched by name and
/// compared by record count and file hash.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ManifestDiff
{
    /// <summary>Tags 0 and 1 are the presence changes (a stream on one side only).</summary>
    public abstract class StreamChange
    {
        /// <summary>
        /// The private constructor closes the set of cases. Tag runs 0 added, 1 removed, 2 content,
        /// 3 count, which is not the order diffStreams checks them in.
        /// </summary>
        StreamChange() { }

        public abstract int Tag { get; }

        public sealed class StreamAdded(ManifestStreamEntry after) : StreamChange
        {
            public ManifestStreamEntry After { get; } = after;
            public override int Tag => 0;
        }

        public sealed class StreamRemoved(ManifestStreamEntry before) : StreamChange
        {
            public ManifestStreamEntry Before { get; } = before;
            public override int Tag => 1;
        }

        /// <summary>Same record count, other file hash.</summary>
        public sealed class StreamContentChanged(ManifestStreamEntry before, ManifestStreamEntry after) : StreamChange
        {
            public ManifestStreamEntry Before { get; } = before;
            public ManifestStreamEntry After { get; } = after;
            public override int Tag => 2;
        }

        public sealed class StreamCountChanged(ManifestStreamEntry before, ManifestStreamEntry after) : StreamChange
        {
            public ManifestStreamEntry Before { get; } = before;
            public ManifestStreamEntry After { get; } = after;
            public override int Tag => 3;
        }
    }

    public abstract class SectionChange
    {
        SectionChange() { }

        public abstract int Tag { get; }

        public sealed class SectionAdded(ManifestSection after) : SectionChange
        {
            public ManifestSection After { get; } = after;
            public override int Tag => 0;
        }

        public sealed class SectionRemoved(ManifestSection before) : SectionChange
        {
            public ManifestSection Before { get; } = before;
            public override int Tag => 1;
        }

        public sealed class SectionChanged(string name, StreamChange[] changes) : SectionChange
        {
            public string Name { get; } = name;
            public StreamChange[] StreamChanges { get; } = changes;
            /// <summary>
            /// Lower-case alias returning StreamChanges.
            /// </summary>
            public StreamChange[] streamChanges => StreamChanges;
            public override int Tag => 2;
        }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ManifestDiffResult(string beforeRootSha256, string afterRootSha256, FSharpOption<Tuple<int, int>> schemaVersionMismatch, SectionChange[] sectionChanges)
    {
        public string BeforeRootSha256 { get; } = beforeRootSha256;
        public string AfterRootSha256 { get; } = afterRootSha256;
        /// <summary>(before, after) when the manifests' schema versions differ, else None.</summary>
        public FSharpOption<Tuple<int, int>> SchemaVersionMismatch { get; } = schemaVersionMismatch;
        public SectionChange[] SectionChanges { get; } = sectionChanges;
        /// <summary>
        /// Schema version mismatch is ignored here: equal means no section changes and ordinally
        /// equal root hashes, and two null hashes also count as equal.
        /// </summary>
        public bool IsEqual => SectionChanges.Length == 0 && string.Equals(BeforeRootSha256, AfterRootSha256, StringComparison.Ordinal);
    }

    static StreamChange[] diffStreams(ManifestSection before, ManifestSection after)
    {
        // Streams are keyed by name per section, so two entries with the same name in one section
        // make ToDictionary throw.
        var a = after.StreamEntries.ToDictionary(s => s.Name, StringComparer.Ordinal);
        var b = before.StreamEntries.ToDictionary(s => s.Name, StringComparer.Ordinal);
        var changes = new List<StreamChange>();
        foreach (var name in b.Keys.Union(a.Keys).OrderBy(n => n, StringComparer.Ordinal))
        {
            bool inBefore = b.TryGetValue(name, out var x), inAfter = a.TryGetValue(name, out var y);
            // Checks run presence, then record count, then hash. A stream whose count and hash
            // both changed is reported only as a count change, and one with equal count and hash
            // gives nothing.
            if (!inAfter)
                changes.Add(new StreamChange.StreamRemoved(x));
            else if (!inBefore)
                changes.Add(new StreamChange.StreamAdded(y));
            else if (x.RecordCount != y.RecordCount)
                changes.Add(new StreamChange.StreamCountChanged(x, y));
            else if (!string.Equals(x.Sha256, y.Sha256, StringComparison.Ordinal))
                changes.Add(new StreamChange.StreamContentChanged(x, y));
        }
        return changes.ToArray();
    }

    /// <summary>Section changes in the before side's section order, then sections new on the after side.</summary>
    public static ManifestDiffResult diff(ManifestDocument before, ManifestDocument after)
    {
        var changes = new List<SectionChange>();
        foreach (var section in before.Sections)
        {
            // Only the first after-section with that name is paired, and a paired section with no
            // stream differences adds no entry.
            var other = after.Sections.FirstOrDefault(s => s.Name == section.Name);
            if (other == null)
                changes.Add(new SectionChange.SectionRemoved(section));
            else if (diffStreams(section, other) is { Length: > 0 } streams)
                changes.Add(new SectionChange.SectionChanged(section.Name, streams));
        }
        // New sections keep the after side's order and always come after every change found from
        // the before side.
        foreach (var section in after.Sections.Where(s => before.Sections.All(b => b.Name != s.Name)))
            changes.Add(new SectionChange.SectionAdded(section));
        // Differing versions, say 1 and 2, give Some((1, 2)); null here is F#'s None.
        var mismatch = before.SchemaVersion != after.SchemaVersion
            ? FSharpOption<Tuple<int, int>>.Some(Tuple.Create(before.SchemaVersion, after.SchemaVersion))
            : null;
        return new ManifestDiffResult(before.RootSha256, after.RootSha256, mismatch, changes.ToArray());
    }
}
