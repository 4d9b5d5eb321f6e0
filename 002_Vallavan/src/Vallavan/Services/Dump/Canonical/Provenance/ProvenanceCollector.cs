using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical.Provenance
{
    /// Provenance: the records of what a dump was built from. Collects the
    /// top-level root, the real input file set (`*.app`, `*.al`,
    /// `app.json`, NavxManifest, .prism-commit, symbol cache `*.dal`,
    /// ruleset, VS Code), attaches per-package logical hashes, and
    /// extracts `al.*` settings from `.vscode/settings.json` and the user
    /// settings file. Files that cannot be classified are skipped.
    public static partial class ProvenanceCollector
    {
        internal const string KindApp = "app";
        internal const string KindAl = "al";
        internal const string KindAppJson = "appJson";
        internal const string KindNavxManifest = "navxManifest";
        internal const string KindVsCodeSettings = "vsCodeSettings";
        internal const string KindVsCodeWorkspace = "vsCodeWorkspace";
        internal const string KindVsCodeUserSettings = "vsCodeUserSettings";
        internal const string KindPrismCommit = "prismPackageCacheCommit";
        internal const string KindSymbolCache = "symbolCache";
        internal const string KindRuleset = "ruleset";
        internal const string KindOther = "other";

        internal const string LogicalEmpty = "";
        internal const string LogicalAppManifest = "appManifest";
        internal const string LogicalAbsent = "absent";
        internal const string UserSettingsRelPath = "@user/settings.json";

        /// Classify a real file by filename. `*.ruleset.json` is checked
        /// first, so a ruleset is never taken for another kind.
        internal static string classify(string path)
        {
            string name = Path.GetFileName(path);
            string lower = name.ToLowerInvariant();
            string ext = Path.GetExtension(path).ToLowerInvariant();
            // Must run before the extension checks: `foo.ruleset.json` has extension `.json` and
            // would otherwise fall through to "other".
            if (lower.EndsWith(".ruleset.json")) return KindRuleset;
            // `.dep.app` files share the `.app` extension but are kept out of the package kind, so
            // they land in "other" and are not recorded.
            if (string.Equals(ext, ".app") && !lower.EndsWith(".dep.app")) return KindApp;
            if (string.Equals(ext, ".al")) return KindAl;
            if (string.Equals(lower, "app.json")) return KindAppJson;
            if (string.Equals(lower, "navxmanifest.xml")) return KindNavxManifest;
            if (string.Equals(lower, ".prism-commit")) return KindPrismCommit;
            if (string.Equals(ext, ".dal")) return KindSymbolCache;
            // Matched on the whole lower-cased name, so `Settings.JSON` under `.VSCode` is also
            // recognised.
            if (string.Equals(lower, "settings.json"))
            {
                // Directory name check (case-insensitive): `.vscode/settings.json`.
                // Other `settings.json` in the workspace tree are left unclassified
                // ("other").
                string parentName = Path.GetFileName(Path.GetDirectoryName(path));
                // GetDirectoryName returns null for a root path; GetFileName(null) returns null
                // and the comparison is then false, giving "other".
                if (string.Equals(parentName, ".vscode", StringComparison.OrdinalIgnoreCase)) return KindVsCodeSettings;
                return KindOther;
            }
            if (string.Equals(ext, ".code-workspace")) return KindVsCodeWorkspace;
            return KindOther;
        }

        /// Only kinds other than "other" are recorded; the caller skips
        /// "other"-classified files entirely.
        internal static bool isRecorded(string kind) => !string.Equals(kind, KindOther);

        /// Directory names to skip. Build outputs, VCS bookkeeping, editor
        /// caches. Hidden-dir catchall handles `.vs` already, but naming it
        /// explicitly keeps the skip list self-documenting.
        internal static FSharpSet<string> deniedDirSegments { get; } =
            new FSharpSet<string>(new[]
            {
                ".git",
                ".vs",
                "obj",
                "bin",
                ".nuPkgs",
                "symbols",
                "Cache",
                "settingsCache",
                "logs",
                ".altools",
            });

        /// Denied directory names as a list, without `.altemplates`.
        internal static FSharpList<string> DeniedDirSegmentList { get; } =
            ListModule.OfSeq(deniedDirSegments.Where(s => !string.Equals(s, ".altemplates", StringComparison.OrdinalIgnoreCase)));

        /// True if any directory segment of the path is a denied directory.
        /// `root` is the workspace (project or multi-project container); only
        /// segments *under* root are checked, so a denied name in the root
        /// itself doesn't cause every file to be skipped. Hidden directories
        /// other than `.vscode`, `.alpackages` and `.altemplates` are denied.
        internal static bool isDenied(string root, string full)
        {
            string rel;
            try
            {
                // GetRelativePath can throw on malformed input; the fallback then checks every
                // segment of the full path, root included.
                rel = Path.GetRelativePath(root, full);
            }
            catch (Exception)
            {
                rel = full;
            }
            // Split on both separator kinds, so a path carrying `/` or `\` still yields its
            // directory segments on every platform.
            string[] segs = rel.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
            bool hit = false;
            int i = 0;
            // The last segment is the file name itself, not a directory.
            while (!hit && i < segs.Length - 1)
            {
                string seg = segs[i];
                bool denied =
                    deniedDirSegments.Contains(seg)
                    || (seg.StartsWith(".")
                        && !string.Equals(seg, ".")
                        && !string.Equals(seg, "..")
                        && !string.Equals(seg, ".vscode")
                        && !string.Equals(seg, ".alpackages")
                        && !string.Equals(seg, ".altemplates"));
                if (denied) hit = true;
                i++;
            }
            return hit;
        }

        /// Canonical root path for the `classify` / `isDenied` walks: the
        /// `DirectoryInfo.FullName` of the root, or `Path.GetFullPath` when
        /// that cannot be built. `DirectoryInfo.FullName` restores the native
        /// separator style, so `Path.GetRelativePath` lines up with the paths
        /// the directory walk returns.
        internal static string canonicalRoot(string root)
        {
            try
            {
                return new DirectoryInfo(root).FullName;
            }
            catch (Exception)
            {
                return Path.GetFullPath(root);
            }
        }

        private static readonly FSharpFunc<Vallavan.Workspace.PackageProcessingStatus, FSharpAsync<Unit>> ignoreStatus =
            FSharpFunc<Vallavan.Workspace.PackageProcessingStatus, FSharpAsync<Unit>>.FromConverter(
                _ => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());

        /// Defers a task-based computation into a cold F# async that runs
        /// with the async's cancellation token.
        private static FSharpAsync<T> FromTask<T>(Func<CancellationToken, Task<T>> start)
        {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.Delay(FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ =>
                builder.Bind(
                    FSharpAsync.CancellationToken,
                    FSharpFunc<CancellationToken, FSharpAsync<T>>.FromConverter(ct => FSharpAsync.AwaitTask(start(ct))))));
        }

        private static Task<T> RunAsync<T>(FSharpAsync<T> computation, CancellationToken ct) =>
            FSharpAsync.StartAsTask(computation, null, FSharpOption<CancellationToken>.Some(ct));

        /// One attempt at hashing an `.app` package's NavxManifest. Any
        /// failure (unreadable file, no manifest) comes back as an error.
        private static async Task<FSharpResult<string, Exception>> HashFileAsync(string path, CancellationToken ct)
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    FSharpResult<Tuple<Vallavan.Workspace.Module, string>, Exception> extractResult =
                        await RunAsync(Vallavan.Workspace.Package.extractPackageManifestFromStreamAsync(stream, ignoreStatus), ct);
                    if (extractResult.IsError)
                    {
                        return FSharpResult<string, Exception>.NewError(extractResult.ErrorValue);
                    }
                    // The manifest text is hashed as UTF-8 bytes, so the logical hash stays the
                    // same when the package is repacked without a manifest change, while the file
                    // hash changes.
                    byte[] bytes = Encoding.UTF8.GetBytes(extractResult.ResultValue.Item2);
                    return FSharpResult<string, Exception>.NewOk(Hashing.sha256HexBytes(new ReadOnlySpan<byte>(bytes)));
                }
            }
            catch (Exception ex) when (!(ex is OperationCanceledException && ct.IsCancellationRequested))
            {
                return FSharpResult<string, Exception>.NewError(ex);
            }
        }

        private static async Task<string> HashManifestWithRetryAsync(string path, CancellationToken ct)
        {
            FSharpResult<string, Exception> first = await HashFileAsync(path, ct);
            if (first.IsOk)
            {
                return first.ResultValue;
            }
            // The delay honours the token, so cancellation during the pause throws instead of
            // starting the second attempt.
            await Task.Delay(250, ct);
            FSharpResult<string, Exception> second = await HashFileAsync(path, ct);
            if (second.IsOk)
            {
                return second.ResultValue;
            }
            // The second failure is wrapped as the inner exception, so the first failure's details
            // are lost.
            throw new Exception($"Failed to extract AL package manifest after retry: {path}", second.ErrorValue);
        }

        /// Logical hash of an `.app` package: SHA-256 of its NavxManifest
        /// text. A failed extraction is retried once after 250 ms; a second
        /// failure raises.
        internal static FSharpAsync<string> hashAppManifestAsync(string path) =>
            FromTask<string>(ct => HashManifestWithRetryAsync(path, ct));

        internal static FSharpAsync<ProvenanceStreams.InputRecord> buildAppRecord(string relPath, string full) =>
            FromTask<ProvenanceStreams.InputRecord>(async ct =>
            {
                FileInfo info = new FileInfo(full);
                // The file hash is taken before the manifest read; both open the file separately,
                // so a file replaced in between can give hashes from two versions.
                string fileSha = Hashing.sha256HexFile(full);
                string logical = await RunAsync(hashAppManifestAsync(full), ct);
                return new ProvenanceStreams.InputRecord(relPath, KindApp, info.Length, fileSha, logical, LogicalAppManifest);
            });

        /// Record entry for the per-user settings file. When the file is
        /// absent the record is still written, with zero size, no hashes
        /// and LogicalAbsent, so removal of the file shows as a change.
        internal static ProvenanceStreams.InputRecord buildUserSettingsRecord(string path)
        {
            // A null or empty path is treated as an absent file rather than failing the whole
            // collection.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new ProvenanceStreams.InputRecord(
                    UserSettingsRelPath,
                    KindVsCodeUserSettings,
                    0L,
                    "",
                    "",
                    LogicalAbsent);
            }
            FileInfo info = new FileInfo(path);
            string sha = Hashing.sha256HexFile(path);
            // For the user settings file the whole file is the logical content, so the file hash
            // doubles as the logical hash and no logical kind is set.
            return new ProvenanceStreams.InputRecord(UserSettingsRelPath, KindVsCodeUserSettings, info.Length, sha, sha, "");
        }

        /// Relaxed JSON-parse options for reading `.vscode/settings.json`
        /// and the user settings file. VS Code writes these as JSONC: line
        /// and block comments and trailing commas are allowed.
        internal static JsonDocumentOptions alSettingsParseOptions { get; } =
            new JsonDocumentOptions
            {
                CommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true,
            };

        internal static JsonDocumentOptions ParseOptionsOverride { get; set; }

        /// The raw JSON text of a setting value. JSON `null` becomes an
        /// empty string; everything else (strings, numbers, booleans,
        /// arrays, objects) is the raw JSON text, not reformatted.
        internal static string valueAsRawText(JsonElement v)
        {
            // Null and an empty string value both become "", so they cannot be told apart in the
            // output; `""` as a JSON string comes back with its quotes from GetRawText.
            if (v.ValueKind == JsonValueKind.Null) return "";
            return v.GetRawText();
        }

        /// Enumerate an object's direct children whose names are `al.*`
        /// keys. Returns (key, rawJson) pairs in file order.
        internal static IEnumerable<Tuple<string, string>> extractAlFromObject(JsonElement obj)
        {
            // A non-object (array, scalar) yields nothing instead of throwing from
            // EnumerateObject.
            if (obj.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in obj.EnumerateObject())
                {
                    if (isAlKey(p.Name))
                    {
                        yield return new Tuple<string, string>(p.Name, valueAsRawText(p.Value));
                    }
                }
            }
        }

        /// Walk a `.code-workspace` file for `settings.al.*` keys.
        internal static IEnumerable<Tuple<string, string>> extractAlFromWorkspaceFile(JsonElement root)
        {
            // Only a top-level object with a `settings` member is searched; any other `al.*` keys
            // elsewhere in the workspace file are ignored.
            if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("settings", out JsonElement items))
            {
                foreach (Tuple<string, string> item in extractAlFromObject(items))
                {
                    yield return item;
                }
            }
        }

        /// Resolve the workspace root for a given source.
        /// Returns (inputContextLabel, rootDirPath, basename):
        ///   WorkspaceFile(path)       → ("WorkspaceFile", directory of path,
        ///                                  file name of path)
        ///   Directory(dir)            → ("Directory", dir,
        ///                                  last name of dir)
        ///   SinglePackage(pkg)        → ("SinglePackage", directory of pkg,
        ///                                  file name of pkg)
        ///   SingleCompilationUnit     → ("SingleCompilationUnit", modulePath,
        ///                                  last name of modulePath)
        /// Any other source has no root.
        public static FSharpOption<Tuple<string, string, string>> resolveRoot(Vallavan.Workspace.WorkspaceSourceRef sourceRef)
        {
            switch (sourceRef)
            {
                case Vallavan.Workspace.WorkspaceSourceRef.WorkspaceFile wsPath:
                {
                    // For a workspace file, the root is its folder; the whole folder is walked,
                    // not only the folders the workspace lists.
                    string path = wsPath.Item1.Name;
                    string dir = Path.GetDirectoryName(path);
                    string basename = Path.GetFileName(path);
                    return FSharpOption<Tuple<string, string, string>>.Some(new Tuple<string, string, string>("WorkspaceFile", dir, basename));
                }
                case Vallavan.Workspace.WorkspaceSourceRef.Directory dir:
                {
                    string path = dir.Item.Name;
                    // Trailing separators are trimmed only for the basename; given `C:\proj\`,
                    // GetFileName would return "" without the trim. The untrimmed path is still
                    // returned as the root.
                    string root = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    string basename = Path.GetFileName(root);
                    return FSharpOption<Tuple<string, string, string>>.Some(new Tuple<string, string, string>("Directory", path, basename));
                }
                case Vallavan.Workspace.WorkspaceSourceRef.SinglePackage pkgRef:
                {
                    string path = pkgRef.Item.Name;
                    string dir = Path.GetDirectoryName(path);
                    string basename = Path.GetFileName(path);
                    return FSharpOption<Tuple<string, string, string>>.Some(new Tuple<string, string, string>("SinglePackage", dir, basename));
                }
                case Vallavan.Workspace.WorkspaceSourceRef.SingleCompilationUnit cuRef:
                {
                    string path = cuRef.modulePath.Name;
                    string root = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    string basename = Path.GetFileName(root);
                    return FSharpOption<Tuple<string, string, string>>.Some(new Tuple<string, string, string>("SingleCompilationUnit", path, basename));
                }
                default:
                    // Returning null is how F# represents None for an option, which the caller
                    // checks.
                    return null;
            }
        }

        /// The build commit from `PRISM_BUILD_COMMIT`, trimmed and lowered;
        /// empty when the variable is unset or empty.
        internal static string prismCommit()
        {
            string s = Environment.GetEnvironmentVariable("PRISM_BUILD_COMMIT");
            // A value of only whitespace is not empty here, so it trims to "" and still ends up
            // empty.
            if (string.IsNullOrEmpty(s)) return LogicalEmpty;
            return s.Trim().ToLowerInvariant();
        }

        /// Render the scope text: the names of the parts whose flag is set
        /// in `scope`, sorted ordinally and joined with `|`. When no part is
        /// set, returns "none" rather than producing a bare `scope=`.
        public static string scopeText(int scope, IEnumerable<Tuple<int, string>> parts)
        {
            // Sorting makes the text independent of the order of `parts`; a name listed under two
            // set flags appears twice.
            List<string> rendered = parts
                .Where(part => (scope & part.Item1) != 0)
                .Select(part => part.Item2)
                .OrderBy(s => s, StringComparer.Ordinal)
                .ToList();
            // Example: scope 0, or no part whose flag overlaps, gives "none"; with flags 1 "b" and
            // 2 "a" and scope 3, the result is "a|b".
            if (rendered.Count == 0) return "none";
            return string.Join("|", rendered);
        }

        /// Collect the provenance inputs for a dump: every classifiable file
        /// under the resolved root (denied directories skipped), the user
        /// settings file, the `al.*` settings, prism version and commit, the
        /// scope text and debug details. None when the source has no root.
        public static FSharpAsync<FSharpOption<ProvenanceStreams.ProvenanceInputs>> collectAsync(
            Vallavan.Workspace.WorkspaceSourceRef sourceRef,
            Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols,
            string dumpScopeText) =>
            FromTask<FSharpOption<ProvenanceStreams.ProvenanceInputs>>(
                ct => CollectInputsAsync(sourceRef, symbols, dumpScopeText, ct));

        private static async Task<FSharpOption<ProvenanceStreams.ProvenanceInputs>> CollectInputsAsync(
            Vallavan.Workspace.WorkspaceSourceRef sourceRef,
            Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols,
            string dumpScopeText,
            CancellationToken ct)
        {
            // Step 1 & 2 & 3: resolve root, enumerate, filter.
            FSharpOption<Tuple<string, string, string>> resolved = resolveRoot(sourceRef);
            if (resolved == null) return null;

            string kindStr = resolved.Value.Item1;
            string rootDir = resolved.Value.Item2;
            string basename = resolved.Value.Item3;

            // Both the enumeration and GetRelativePath use this same root, so relative paths line
            // up with the enumerated files.
            string canonRoot = canonicalRoot(rootDir);
            string[] realFiles =
                Directory.Exists(canonRoot)
                    ? Directory.EnumerateFiles(canonRoot, "*.*", SearchOption.AllDirectories)
                        .Where(f => !isDenied(canonRoot, f))
                        .ToArray()
                    : Array.Empty<string>();

            // Step 4 & 6: classify + build records. Only classifiable kinds
            // are recorded.
            List<ProvenanceStreams.InputRecord> records = new List<ProvenanceStreams.InputRecord>();

            foreach (string full in realFiles)
            {
                string kind = classify(full);
                if (isRecorded(kind))
                {
                    string r = Path.GetRelativePath(canonRoot, full);
                    // Relative paths are stored with `/` on every platform, so records from
                    // different operating systems compare equal.
                    string rel = r.Replace(Path.DirectorySeparatorChar, '/').Replace('\\', '/');

                    if (string.Equals(kind, KindApp))
                    {
                        // Packages are hashed one at a time in walk order; record order follows
                        // Directory.EnumerateFiles, which is not sorted here.
                        ProvenanceStreams.InputRecord entry = await RunAsync(buildAppRecord(rel, full), ct);
                        records.Add(entry);
                    }
                    else
                    {
                        records.Add(buildPlainRecord(kind, rel, full));
                    }
                }
            }

            // Step 9: the user settings file as a provenance input. Recorded
            // even when absent, since removal is itself a change.
            string userSettingsPath = Vallavan.Basis.PrismEnv.UserSettingsPath;
            // Added after all workspace files, so its `@user/` path never collides with a relative
            // workspace path.
            records.Add(buildUserSettingsRecord(userSettingsPath));

            // Step 10: collect the `al.*` settings from the recorded inputs
            // and the user settings file.
            ProvenanceStreams.InputRecord[] sortedInputs = records.ToArray();
            ProvenanceStreams.AlSettingRecord[] alSettings = collectAlSettings(canonRoot, sortedInputs, userSettingsPath);
            string prismVer = prismVersion();
            string prismCommitStr = prismCommit();
            string scopeTextValue = dumpScopeText;
            string kindValue = kindStr;
            string bn = basename;
            int mc = symbols.ModuleCount;
            // Counts come from the symbol index passed in, not from the files found here, so they
            // can differ from the recorded file set.
            int cuc = symbols.IndexedCompilationUnits.Length;

            ProvenanceStreams.ProvenanceInputs result = new ProvenanceStreams.ProvenanceInputs(
                sortedInputs,
                alSettings,
                prismVer,
                prismCommitStr,
                scopeTextValue,
                kindValue,
                bn,
                mc,
                cuc,
                RuntimeInformation.FrameworkDescription,
                RuntimeInformation.OSDescription);
            return FSharpOption<ProvenanceStreams.ProvenanceInputs>.Some(result);
        }
    }
}
