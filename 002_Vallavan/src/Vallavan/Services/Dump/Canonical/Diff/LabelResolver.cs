using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical.Diff;

/// <summary>
/// Readable labels for the hashed identity keys a report shows, taken from the dumps' identity
/// streams (symbolIndex/identity/*.ndjson): each record's key maps to its other text fields, e.g.
/// an object key to "Codeunit Sales Post".
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class LabelResolver
{
    public sealed class Resolver
    {
        readonly Dictionary<string, string> labels;
        int resolved;
        int unresolved;

        internal Resolver(Dictionary<string, string> labels, string packagePath)
        {
            this.labels = labels;
            PackagePath = packagePath;
        }

        /// <summary>The identity folder labels were read from ("" when no dump has one).</summary>
        public string PackagePath { get; }

        public string ResolutionSummary => labels.Count == 0
            ? "no identity streams; keys shown as stored"
            : $"{labels.Count} labels from {PackagePath}; {resolved} keys resolved, {unresolved} unresolved";

        /// <summary>(resolved, unresolved) keys met so far, or None without labels.</summary>
        public FSharpOption<Tuple<int, int>> ResolutionCounts =>
            labels.Count == 0 ? null : FSharpOption<Tuple<int, int>>.Some(Tuple.Create(resolved, unresolved));

        internal string hlr => PackagePath;
        internal string hls => ResolutionSummary;
        internal FSharpOption<Tuple<int, int>> hlt => ResolutionCounts;

        /// <summary>
        /// The value as stored, followed by its label in parentheses when it is (or is the JSON
        /// string of) a known key.
        /// </summary>
        public string Format(string value)
        {
            if (value == null)
                return "null";
            string bare = value;
            if (value.Length >= 2 && value[0] == '"')
            {
                try { bare = JsonSerializer.Deserialize<string>(value); }
                catch (JsonException) { }
            }
            if (labels.TryGetValue(bare, out var label))
            {
                resolved++;
                return value + " (" + label + ")";
            }
            if (bare.Length == 64 && bare.All(Uri.IsHexDigit))
                unresolved++;
            return value;
        }

        public string FormatSortKey(string[] key) => string.Join(", ", key.Select(Format));
    }

    /// <summary>Reads the identity streams of every root that has them; the first label of a key wins.</summary>
    public static Resolver load(string[] roots)
    {
        var labels = new Dictionary<string, string>(StringComparer.Ordinal);
        string packagePath = "";
        foreach (var root in roots)
        {
            var dir = Path.Combine(root, "symbolIndex", "identity");
            if (!Directory.Exists(dir))
                continue;
            if (packagePath.Length == 0)
                packagePath = dir;
            foreach (var file in Directory.GetFiles(dir, "*.ndjson").OrderBy(f => f, StringComparer.Ordinal))
            {
                var (header, rows) = StreamDiff.readFile(file);
                if (header.SortKey.Length == 0)
                    continue;
                foreach (var row in rows)
                {
                    var key = StreamDiff.sortKeyOf(header, row)[0];
                    using var doc = JsonDocument.Parse(row);
                    var label = string.Join(" ", doc.RootElement.EnumerateObject()
                        .Where(p => p.Value.ValueKind == JsonValueKind.String && !p.Name.EndsWith("Key", StringComparison.Ordinal))
                        .Select(p => p.Value.GetString()));
                    if (label.Length > 0)
                        labels.TryAdd(key, label);
                }
            }
        }
        return new Resolver(labels, packagePath);
    }
}
