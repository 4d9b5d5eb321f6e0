/*
 * Compares the provenance folders of two dump roots. compare first checks which roots have a
 * provenance directory and returns a shared marker unless both do. When both do, it reads the
 * workspace and tooling single-row streams and environment.json, and diffs their fields as text.
 * It also matches input rows by relPath and AL setting rows by source path and name. All five
 * delta arrays go into a Both instance, whose IsEqual and SemanticallyEqual judge them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical.Diff;

/// <summary>
/// Comparison of the provenance/ sections of two dumps: the input files (provenance/inputs), the
/// resolution-affecting AL settings (provenance/alSettings), and the single-row tooling, workspace
/// and environment records.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ProvenanceDiff
{
    /// <summary>One field of a single-row record that differs; a side without it reads null.</summary>
    public sealed class ScalarDelta(string name, string before, string after)
    {
        /// <summary>
        /// Field is an alias returning Name.
        /// </summary>
        public string Name { get; } = name;
        public string Field => Name;
        public string Before { get; } = before;
        public string After { get; } = after;
    }

    /// <summary>An input file added, removed or changed (change is "added", "removed" or "changed").</summary>
    public sealed class InputDelta(string change, string relPath, string kind, string beforeFileSha256, string afterFileSha256, string beforeLogicalSha256, string afterLogicalSha256, string logicalSource)
    {
        public string Change { get; } = change;
        public string RelPath { get; } = relPath;
        public string Kind { get; } = kind;
        public string BeforeFileSha256 { get; } = beforeFileSha256;
        public string AfterFileSha256 { get; } = afterFileSha256;
        public string BeforeLogicalSha256 { get; } = beforeLogicalSha256;
        public string AfterLogicalSha256 { get; } = afterLogicalSha256;
        public string LogicalSource { get; } = logicalSource;

        /// <summary>The file's bytes changed but its logical content (e.g. line endings aside) did not.</summary>
        public bool IsLogicallyEqual => Change == "changed" && BeforeLogicalSha256 != null && BeforeLogicalSha256 == AfterLogicalSha256;
    }

    public abstract class AlSettingDelta
    {
        internal readonly string _source;
        internal readonly string _name;

        AlSettingDelta(string source, string name)
        {
            _source = source;
            _name = name;
        }

        public bool IsAlSettingAdded => this is AlSettingAdded;
        public bool IsAlSettingRemoved => this is AlSettingRemoved;
        public bool IsAlSettingChanged => this is AlSettingChanged;

        public sealed class AlSettingAdded : AlSettingDelta
        {
            internal readonly string _value;
            internal AlSettingAdded(string source, string name, string value) : base(source, name) => _value = value;
        }

        public sealed class AlSettingRemoved : AlSettingDelta
        {
            internal readonly string _value;
            internal AlSettingRemoved(string source, string name, string value) : base(source, name) => _value = value;
        }

        public sealed class AlSettingChanged : AlSettingDelta
        {
            internal readonly string _before;
            internal readonly string _after;
            internal AlSettingChanged(string source, string name, string before, string after) : base(source, name)
            {
                _before = before;
                _after = after;
            }
        }
    }

    /// <summary>
    /// The private constructor closes the hierarchy. The three one-sided cases are shared Side
    /// singletons holding only a tag, and Both carries the deltas.
    /// </summary>
    public abstract class ProvenanceComparison
    {
        public static class Tags
        {
            public const int BothMissing = 0;
            public const int OnlyBefore = 1;
            public const int OnlyAfter = 2;
            public const int Both = 3;
        }

        ProvenanceComparison() { }

        public abstract int Tag { get; }

        /// <summary>Only the before side has provenance (the after side has none).</summary>
        public bool IsNoProvenanceBefore => Tag == Tags.OnlyBefore;
        /// <summary>Only the after side has provenance.</summary>
        public bool IsNoProvenanceAfter => Tag == Tags.OnlyAfter;
        public bool IsNoProvenanceBoth => Tag == Tags.BothMissing;

        /// <summary>Nothing differs (or neither side has provenance).</summary>
        public virtual bool IsEqual => Tag == Tags.BothMissing;

        /// <summary>The inputs are the same in content and settings, whatever tooling ran.</summary>
        public virtual bool SemanticallyEqual => Tag == Tags.BothMissing;

        /// <summary>
        /// The base IsEqual and SemanticallyEqual are true only for BothMissing, so OnlyBefore and
        /// OnlyAfter always count as different.
        /// </summary>
        public static ProvenanceComparison BothMissing { get; } = new Side(Tags.BothMissing);
        public static ProvenanceComparison OnlyBefore { get; } = new Side(Tags.OnlyBefore);
        public static ProvenanceComparison OnlyAfter { get; } = new Side(Tags.OnlyAfter);

        sealed class Side(int tag) : ProvenanceComparison
        {
            public override int Tag => tag;
        }

        public sealed class Both : ProvenanceComparison
        {
            internal readonly ScalarDelta[] _workspaceDeltas;
            internal readonly ScalarDelta[] _toolingDeltas;
            internal readonly InputDelta[] _inputDeltas;
            internal readonly ScalarDelta[] _environmentDeltas;
            internal readonly AlSettingDelta[] _alSettingDeltas;

            internal Both(ScalarDelta[] workspaceDeltas, ScalarDelta[] toolingDeltas, InputDelta[] inputDeltas, ScalarDelta[] environmentDeltas, AlSettingDelta[] alSettingDeltas)
            {
                _workspaceDeltas = workspaceDeltas;
                _toolingDeltas = toolingDeltas;
                _inputDeltas = inputDeltas;
                _environmentDeltas = environmentDeltas;
                _alSettingDeltas = alSettingDeltas;
            }

            public override int Tag => Tags.Both;
            public ScalarDelta[] WorkspaceDeltas => _workspaceDeltas;
            public ScalarDelta[] ToolingDeltas => _toolingDeltas;
            public InputDelta[] InputDeltas => _inputDeltas;
            public ScalarDelta[] EnvironmentDeltas => _environmentDeltas;
            public AlSettingDelta[] AlSettingDeltas => _alSettingDeltas;
            public ScalarDelta[] workspaceDeltas => _workspaceDeltas;
            public ScalarDelta[] toolingDeltas => _toolingDeltas;
            public InputDelta[] inputDeltas => _inputDeltas;
            public AlSettingDelta[] alSettingDeltas => _alSettingDeltas;

            /// <summary>
            /// True only when all five delta arrays are empty.
            /// </summary>
            public override bool IsEqual =>
                _workspaceDeltas.Length == 0 && _toolingDeltas.Length == 0 && _inputDeltas.Length == 0
                && _environmentDeltas.Length == 0 && _alSettingDeltas.Length == 0;

            /// <summary>
            /// Tooling and environment deltas are ignored here. Inputs may differ only where
            /// logically equal, and All on no inputs is true. One changed input with equal logical
            /// hashes still passes, while any added input fails.
            /// </summary>
            public override bool SemanticallyEqual =>
                _workspaceDeltas.Length == 0 && _alSettingDeltas.Length == 0 && _inputDeltas.All(d => d.IsLogicallyEqual);
        }
    }

    static string[] rows(string root, string stream)
    {
        // "provenance/inputs" maps to root/provenance/inputs.ndjson with the platform's separator.
        // A missing file yields no rows, not an error.
        var path = Path.Combine(root, stream.Replace('/', Path.DirectorySeparatorChar) + ".ndjson");
        return File.Exists(path) ? StreamDiff.readFile(path).Item2 : [];
    }

    /// <summary>
    /// A null record gives an empty dictionary. Every field on the other side then shows up as a
    /// delta against null.
    /// </summary>
    static Dictionary<string, string> fields(string json) =>
        json == null ? new(StringComparer.Ordinal) : FieldDiff.flatten(json).ToDictionary(f => f.Item1, f => text(f.Item2), StringComparer.Ordinal);

    /// <summary>A JSON value as plain text: a string without its quotes, null as null.</summary>
    static string text(string rawJson)
    {
        // A JSON string loses its quotes and JSON null becomes null. Numbers, booleans and empty
        // containers stay as raw text, so 42 reads "42".
        using var doc = JsonDocument.Parse(rawJson);
        return doc.RootElement.ValueKind switch
        {
            JsonValueKind.String => doc.RootElement.GetString(),
            JsonValueKind.Null => null,
            _ => rawJson
        };
    }

    /// <summary>
    /// A field missing on one side and a field that is JSON null both read null, so that pair is no
    /// delta. Before {"os":"win"} and after {"os":"linux","cpu":4} give cpu (null -&gt; "4") then
    /// os (win -&gt; linux).
    /// </summary>
    static ScalarDelta[] scalarDeltas(string before, string after)
    {
        var b = fields(before);
        var a = fields(after);
        return b.Keys.Union(a.Keys).OrderBy(k => k, StringComparer.Ordinal)
            .Select(k => new ScalarDelta(k, b.GetValueOrDefault(k), a.GetValueOrDefault(k)))
            .Where(d => d.Before != d.After)
            .ToArray();
    }

    /// <summary>
    /// Only the first row counts; an empty or missing stream gives null.
    /// </summary>
    static string singleRow(string root, string stream) => rows(root, stream).FirstOrDefault();

    static string environment(string root)
    {
        // The environment comes from a plain JSON file, not from an ndjson stream like the others.
        var path = Path.Combine(root, "provenance", "environment.json");
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    /// <summary>
    /// Rows are grouped by key and only the first row per key is kept, so later rows with a
    /// duplicate key are dropped.
    /// </summary>
    static Dictionary<string, Dictionary<string, string>> keyed(string root, string stream, Func<Dictionary<string, string>, string> key) =>
        rows(root, stream).Select(fields).GroupBy(key, StringComparer.Ordinal).ToDictionary(g => g.Key, g => g.First(), StringComparer.Ordinal);

    static InputDelta[] inputDeltas(string beforeRoot, string afterRoot)
    {
        // Rows without relPath all share the key "", so only the first of them survives.
        var b = keyed(beforeRoot, "provenance/inputs", f => f.GetValueOrDefault("relPath") ?? "");
        var a = keyed(afterRoot, "provenance/inputs", f => f.GetValueOrDefault("relPath") ?? "");
        var deltas = new List<InputDelta>();
        foreach (var path in b.Keys.Union(a.Keys).OrderBy(k => k, StringComparer.Ordinal))
        {
            var x = b.GetValueOrDefault(path);
            var y = a.GetValueOrDefault(path);
            // A path missing on the before side is "added" and one missing on the after side is
            // "removed".
            string change = x == null ? "added" : y == null ? "removed" : "changed";
            // A pair is skipped only when every field matches, not just the hashes; same field
            // count plus every before value found equal in after means identical dictionaries.
            if (x != null && y != null && x.Count == y.Count && x.All(kv => y.GetValueOrDefault(kv.Key) == kv.Value))
                continue;
            // Kind and logical source come from the after row when there is one, otherwise from
            // the before row.
            var any = y ?? x;
            deltas.Add(new InputDelta(change, path, any.GetValueOrDefault("kind"),
                x?.GetValueOrDefault("fileSha256"), y?.GetValueOrDefault("fileSha256"),
                x?.GetValueOrDefault("logicalSha256"), y?.GetValueOrDefault("logicalSha256"),
                any.GetValueOrDefault("logicalSource")));
        }
        return deltas.ToArray();
    }

    static AlSettingDelta[] alSettingDeltas(string beforeRoot, string afterRoot)
    {
        // The NUL separator keeps the pairs ("a", "bc") and ("ab", "c") on different keys; a
        // missing field joins in as empty.
        static string key(Dictionary<string, string> f) => f.GetValueOrDefault("sourceRelPath") + "\0" + f.GetValueOrDefault("settingName");
        var b = keyed(beforeRoot, "provenance/alSettings", key);
        var a = keyed(afterRoot, "provenance/alSettings", key);
        var deltas = new List<AlSettingDelta>();
        foreach (var k in b.Keys.Union(a.Keys).OrderBy(k => k, StringComparer.Ordinal))
        {
            var x = b.GetValueOrDefault(k);
            var y = a.GetValueOrDefault(k);
            var any = y ?? x;
            // Source and name are read from the after row when present, otherwise from the before
            // row.
            string source = any.GetValueOrDefault("sourceRelPath"), name = any.GetValueOrDefault("settingName");
            if (x == null)
                deltas.Add(new AlSettingDelta.AlSettingAdded(source, name, y.GetValueOrDefault("value")));
            else if (y == null)
                deltas.Add(new AlSettingDelta.AlSettingRemoved(source, name, x.GetValueOrDefault("value")));
            else if (x.GetValueOrDefault("value") != y.GetValueOrDefault("value"))
                deltas.Add(new AlSettingDelta.AlSettingChanged(source, name, x.GetValueOrDefault("value"), y.GetValueOrDefault("value")));
        }
        return deltas.ToArray();
    }

    /// <summary>A dump has provenance when its root holds a provenance/ folder.</summary>
    public static ProvenanceComparison compare(string beforeRoot, string afterRoot)
    {
        // Only the directory's existence is checked. An empty provenance folder still counts, and
        // then every stream reads as empty.
        bool before = Directory.Exists(Path.Combine(beforeRoot, "provenance"));
        bool after = Directory.Exists(Path.Combine(afterRoot, "provenance"));
        if (!before && !after)
            return ProvenanceComparison.BothMissing;
        if (!after)
            return ProvenanceComparison.OnlyBefore;
        if (!before)
            return ProvenanceComparison.OnlyAfter;
        // The arguments follow the Both constructor's order: workspace, tooling, inputs,
        // environment, AL settings.
        return new ProvenanceComparison.Both(
            scalarDeltas(singleRow(beforeRoot, "provenance/workspace"), singleRow(afterRoot, "provenance/workspace")),
            scalarDeltas(singleRow(beforeRoot, "provenance/tooling"), singleRow(afterRoot, "provenance/tooling")),
            inputDeltas(beforeRoot, afterRoot),
            scalarDeltas(environment(beforeRoot), environment(afterRoot)),
            alSettingDeltas(beforeRoot, afterRoot));
    }
}
