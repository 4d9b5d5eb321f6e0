using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Vallavan.Services.Dump.Canonical.Provenance
{
    public static partial class ProvenanceCollector
    {
        /// A VS Code setting of the AL extension: a key in the `al.` namespace.
        internal static bool isAlKey(string name) => name.StartsWith("al.", StringComparison.Ordinal);

        /// Record entry for a file other than a package: its whole content is the logical
        /// content, so the file hash is also the logical hash and no logical kind is set.
        internal static ProvenanceStreams.InputRecord buildPlainRecord(string kind, string relPath, string full)
        {
            string sha = Hashing.sha256HexFile(full);
            return new ProvenanceStreams.InputRecord(relPath, kind, new FileInfo(full).Length, sha, sha, LogicalEmpty);
        }

        /// The `al.*` settings of the recorded `.vscode/settings.json` and `.code-workspace`
        /// inputs and of the user settings file (under its `@user/` path). A file that does not
        /// parse gives no settings.
        internal static ProvenanceStreams.AlSettingRecord[] collectAlSettings(string root, ProvenanceStreams.InputRecord[] inputs, string userSettingsPath)
        {
            var settings = new List<ProvenanceStreams.AlSettingRecord>();
            void read(string relPath, string path, Func<JsonElement, IEnumerable<Tuple<string, string>>> extract)
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                    return;
                try
                {
                    using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), alSettingsParseOptions);
                    settings.AddRange(extract(doc.RootElement).Select(kv => new ProvenanceStreams.AlSettingRecord(relPath, kv.Item1, kv.Item2)));
                }
                catch (JsonException)
                {
                }
            }
            foreach (ProvenanceStreams.InputRecord input in inputs)
            {
                string full = Path.Combine(root, input.relPath.Replace('/', Path.DirectorySeparatorChar));
                if (string.Equals(input.kind, KindVsCodeSettings))
                    read(input.relPath, full, extractAlFromObject);
                else if (string.Equals(input.kind, KindVsCodeWorkspace))
                    read(input.relPath, full, extractAlFromWorkspaceFile);
            }
            read(UserSettingsRelPath, userSettingsPath, extractAlFromObject);
            return [.. settings];
        }

        /// The program's version as written into the tooling record.
        internal static string prismVersion() => Vallavan.Basis.PrismEnv.ProductVersion;
    }
}
