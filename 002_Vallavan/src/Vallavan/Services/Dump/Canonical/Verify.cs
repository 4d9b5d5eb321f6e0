/*
 * Checks a dump directory against its manifest and returns one named pass or fail entry per check.
 * verify loads the manifest first; if that throws an I/O, format or access error, the result holds
 * only that failure. Otherwise it adds the schema version, the recomputed root hash, one entry per
 * listed stream from checkStream, and a last entry for stream files that no entry names. Later
 * checks still run after one fails, so one report shows every problem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.FSharp.Core;
using Vallavan.Services.Dump.Canonical.Diff;

namespace Vallavan.Services.Dump.Canonical;

/// <summary>
/// Integrity check of a dump directory against its manifest: the manifest reads and has the
/// supported schema, its rootSha256 matches its entries, every listed stream file exists with the
/// listed hash and record count, a header naming that stream and its records in canonical order,
/// and no stream file lies outside the manifest.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Verify
{
    /// <summary>
    /// verify leaves Detail empty for a passing check and puts the problem text there for a failing
    /// one.
    /// </summary>
    public sealed record CheckResult(string Name, bool Ok, string Detail);

    public sealed record VerifyResult(string Root, CheckResult[] Checks)
    {
        public bool AllOk => Checks.All(c => c.Ok);
    }

    /// <summary>
    /// Returns null when the stream passes, else the first problem found. Existence, hash, header
    /// name, record count and order are checked in that order, so an earlier failure hides any
    /// later one.
    /// </summary>
    static string checkStream(string root, Manifest.ManifestStreamEntry entry)
    {
        // Entry names use '/' between parts, so the entry "a/b" maps to root/a/b.ndjson on any
        // platform.
        var path = Path.Combine(root, entry.Name.Replace('/', Path.DirectorySeparatorChar) + ".ndjson");
        if (!File.Exists(path))
            return "file missing: " + path;
        // The whole file is hashed at once. The hex is lowercase, and the manifest value is
        // matched without regard to case.
        var sha = Convert.ToHexStringLower(SHA256.HashData(File.ReadAllBytes(path)));
        if (!string.Equals(sha, entry.Sha256, StringComparison.OrdinalIgnoreCase))
            return $"sha256 mismatch: manifest {entry.Sha256}, file {sha}";
        var (header, rows) = StreamDiff.readFile(path);
        if (!string.Equals(header.Stream, entry.Name, StringComparison.Ordinal))
            return $"header names stream '{header.Stream}'";
        if (rows.Length != entry.RecordCount)
            return $"record count mismatch: manifest {entry.RecordCount}, file {rows.Length}";
        // Equal keys pass. Under Set semantics the raw rows are then compared ordinally, so rows
        // with the same key must still be in text order, and identical rows pass.
        string[] previousKey = null;
        string previous = null;
        for (int i = 0; i < rows.Length; i++)
        {
            var key = StreamDiff.sortKeyOf(header, rows[i]);
            // The first row has no predecessor and gets -1, so it can never fail.
            int c = previousKey == null ? -1 : StreamDiff.compareKeys(previousKey, key);
            if (c == 0 && header.OrderingSemantics == RecordContracts.OrderingSemantics.Set)
                c = string.CompareOrdinal(previous, rows[i]);
            if (c > 0)
                return $"record {i + 1} out of canonical order";
            previousKey = key;
            previous = rows[i];
        }
        return null;
    }

    public static VerifyResult verify(string root)
    {
        var checks = new List<CheckResult>();
        Manifest.ManifestDocument manifest;
        try
        {
            manifest = Manifest.load(root);
        }
        catch (Exception ex) when (ex is IOException or InvalidDataException or UnauthorizedAccessException)
        {
            // Without a manifest nothing else can be checked, so this is the only entry.
            return new VerifyResult(root, [new CheckResult("manifest", false, ex.Message)]);
        }
        checks.Add(manifest.SchemaVersion == Manifest.SchemaVersion
            ? new CheckResult("manifest", true, "")
            : new CheckResult("manifest", false, $"schema version {manifest.SchemaVersion}, expected {Manifest.SchemaVersion}"));
        var rootSha = Manifest.rootSha(manifest.Sections);
        bool rootOk = string.Equals(rootSha, manifest.RootSha256, StringComparison.OrdinalIgnoreCase);
        checks.Add(new CheckResult("rootSha256", rootOk, rootOk ? "" : $"manifest {manifest.RootSha256}, entries hash to {rootSha}"));
        foreach (var entry in manifest.Sections.SelectMany(s => s.StreamEntries))
        {
            string problem;
            try
            {
                // Only I/O, invalid-operation and JSON errors become this stream's failure; any
                // other exception escapes verify.
                problem = checkStream(root, entry);
            }
            catch (Exception ex) when (ex is IOException or InvalidOperationException or System.Text.Json.JsonException)
            {
                problem = ex.Message;
            }
            checks.Add(new CheckResult(entry.Name, problem == null, problem ?? ""));
        }
        var listed = manifest.Sections.SelectMany(s => s.StreamEntries).Select(e => e.Name).ToHashSet(StringComparer.Ordinal);
        // Each file under root, at any depth, is turned back into an entry name: relative path,
        // '/' separators, .ndjson cut off, so root/a/b.ndjson gives "a/b". Ordinal sorting keeps
        // the detail text the same on every run.
        var unlisted = Directory.EnumerateFiles(root, "*.ndjson", SearchOption.AllDirectories)
            .Select(f => Path.GetRelativePath(root, f).Replace(Path.DirectorySeparatorChar, '/')[..^".ndjson".Length])
            .Where(name => !listed.Contains(name))
            .OrderBy(name => name, StringComparer.Ordinal)
            .ToArray();
        checks.Add(new CheckResult("unlisted streams", unlisted.Length == 0, string.Join(", ", unlisted)));
        return new VerifyResult(root, checks.ToArray());
    }
}
