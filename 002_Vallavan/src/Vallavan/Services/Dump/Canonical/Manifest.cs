using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical;

/// <summary>
/// manifest.json at a dump root: per section the streams written, each with its record count and
/// the SHA-256 of its file; rootSha256 hashes all of these.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Manifest
{
    public const string FileName = "manifest.json";

    public const int SchemaVersion = 1;

    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ManifestStreamEntry
    {
        [JsonConstructor]
        public ManifestStreamEntry(string name, int recordCount, string sha256)
        {
            Name = name;
            RecordCount = recordCount;
            Sha256 = sha256;
        }

        /// <summary>The stream name, also the file's path under the root without ".ndjson".</summary>
        public string Name { get; }
        public int RecordCount { get; }
        public string Sha256 { get; }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ManifestSection
    {
        [JsonConstructor]
        public ManifestSection(string name, ManifestStreamEntry[] streamEntries)
        {
            Name = name;
            StreamEntries = streamEntries ?? [];
        }

        public string Name { get; }
        [JsonPropertyName("streams")] public ManifestStreamEntry[] StreamEntries { get; }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ManifestDocument
    {
        [JsonConstructor]
        public ManifestDocument(int schemaVersion, string rootSha256, ManifestSection[] sections)
        {
            SchemaVersion = schemaVersion;
            RootSha256 = rootSha256;
            Sections = sections ?? [];
        }

        public int SchemaVersion { get; }
        public string RootSha256 { get; }
        public ManifestSection[] Sections { get; }
    }

    /// <summary>
    /// SHA-256 (lower-case hex) over one line "section\tstream\tcount\tsha256" per stream, in section
    /// order and within a section in ordinal stream order.
    /// </summary>
    public static string rootSha(IEnumerable<ManifestSection> sections)
    {
        var text = new StringBuilder();
        foreach (var section in sections)
            foreach (var s in section.StreamEntries.OrderBy(s => s.Name, StringComparer.Ordinal))
                text.Append(section.Name).Append('\t').Append(s.Name).Append('\t').Append(s.RecordCount).Append('\t').Append(s.Sha256).Append('\n');
        return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text.ToString())));
    }

    /// <summary>A section from the stream table a producer returns (name to count and file hash).</summary>
    public static ManifestSection buildSection(string name, IReadOnlyDictionary<string, (int Count, string GlobalHash)> streams) =>
        new(name, streams.OrderBy(kv => kv.Key, StringComparer.Ordinal)
            .Select(kv => new ManifestStreamEntry(kv.Key, kv.Value.Count, kv.Value.GlobalHash)).ToArray());

    /// <summary>One stream table from several producers' tables; a stream written twice raises.</summary>
    public static IReadOnlyDictionary<string, (int Count, string GlobalHash)> mergeStreams(IEnumerable<IReadOnlyDictionary<string, (int Count, string GlobalHash)>> tables)
    {
        var merged = new Dictionary<string, (int Count, string GlobalHash)>(StringComparer.Ordinal);
        foreach (var table in tables)
            foreach (var kv in table)
                if (!merged.TryAdd(kv.Key, kv.Value))
                    throw new InvalidOperationException("Stream written twice: " + kv.Key);
        return merged;
    }

    /// <summary>
    /// Writes manifest.json for the sections, in their order, and returns it; the root is created
    /// when no stream was written into it.
    /// </summary>
    public static ManifestDocument write(string root, ManifestSection[] sections)
    {
        var doc = new ManifestDocument(SchemaVersion, rootSha(sections), sections);
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, FileName), JsonSerializer.Serialize(doc, RecordContracts.manifestJsonOptions) + "\n", new UTF8Encoding(false));
        return doc;
    }

    /// <summary>Reads manifest.json of a dump root; a missing or malformed file raises.</summary>
    public static ManifestDocument load(string root)
    {
        var path = Path.Combine(root, FileName);
        if (!File.Exists(path))
            throw new FileNotFoundException("Canonical dump manifest not found: " + path, path);
        ManifestDocument doc;
        try
        {
            doc = JsonSerializer.Deserialize<ManifestDocument>(File.ReadAllText(path), RecordContracts.manifestJsonOptions);
        }
        catch (JsonException ex)
        {
            throw new InvalidDataException("Malformed manifest " + path + ": " + ex.Message, ex);
        }
        return doc ?? throw new InvalidDataException("Empty manifest: " + path);
    }
}
