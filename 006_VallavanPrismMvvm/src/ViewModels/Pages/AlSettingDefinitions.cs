namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

using System.Text.Json;
using System.Text.Encodings.Web;

/// <summary>
/// The static, data-driven definition of the <c>al.*</c> configuration catalog shown by the Settings pane.
/// </summary>
public static class AlSettingDefinitions
{
    /// <summary>
    /// Largest file the Settings pane will read settings from. Keeps a huge JSON file from blowing up memory.
    /// </summary>
    internal const long MaxSettingsFileBytes = 16 * 1024 * 1024;

    /// <summary>
    /// Depth 0 is the root, so with a depth of 4 the root and three nested levels are written out
    /// in full, and anything deeper collapses.
    /// </summary>
    const int DefaultJsonMaxDepth = 4;
    /// <summary>
    /// This is a cap of 65,536 characters on the rendered text, checked both while building it and
    /// once afterwards.
    /// </summary>
    internal const int MaxJsonTextLength = 64 * 1024;

    /// <summary>
    /// True when <paramref name="path"/> resolves to an existing file ≤ <see cref="MaxSettingsFileBytes"/>; false on a missing path, an over-large file, or an unreadable one.
    /// </summary>
    static bool IsReadable(string path)
    {
        try
        {
            FileInfo file = new(path);
            // The && short-circuits, so Length is never read on a missing file; reading it there
            // would throw.
            return file.Exists && file.Length <= MaxSettingsFileBytes;
        }
        catch (IOException) { return false; }
    }

    /// <summary>The catalog in display order.</summary>
    public static readonly (string Category, string[] SettingNames)[] AlSettingGroups =
    [
        ("Compiler & Build Behavior",
            ["al.incrementalBuild", "al.compilerOptions", "al.useLegacyRuntime", "al.enablePreviewFeatures"]),
        ("Code Analysis & Quality Rules",
            ["al.enableCodeAnalysis", "al.codeAnalyzers", "al.ruleSetPath", "al.enableExternalRules", "al.enableLegacyCodeActions"]),
        ("Symbol Management & Dependency Resolution",
            ["al.packageCachePath", "al.autoDownloadSymbols", "al.assemblyProbingPaths"]),
        ("Testing & Test Runner Integration",
            ["al.testRunner", "al.enableLongRunningTests"]),
        ("Localization & Translation",
            ["al.translationFile", "al.translationFormat"]),
        ("Editor & Productivity Features",
            ["al.enableCodeActions"]),
        ("Telemetry & Diagnostics",
            ["al.enableTelemetry"]),
    ];

    /// <summary>
    /// Pulls <see cref="AlSettingGroups"/> setting names' values out of a parsed JSON object into a name → value text dict, with null marking a setting absent from the file.
    /// </summary>
    public static Dictionary<string, string?> ExtractSettingValues(JsonElement rootElement)
    {
        Dictionary<string, string?> values = new();
        // Values are added in catalog order. Every catalog name gets an entry, so callers can tell
        // an absent setting (null) apart from any value actually present.
        foreach ((_, string[] settingNames) in AlSettingGroups)
        {
            foreach (string settingName in settingNames)
            {
                string? value = null;
                // TryGetProperty matches names case-sensitively. If the element is not an object
                // it throws, and the Try* readers' catch turns that into null.
                if (rootElement.TryGetProperty(settingName, out JsonElement element))
                    value = element.ValueKind switch
                    {
                        JsonValueKind.String => element.GetString(),
                        JsonValueKind.True => "true",
                        JsonValueKind.False => "false",
                        JsonValueKind.Array => string.Join("; ", EnumerateArrayStrings(element)),
                        JsonValueKind.Object => FormatJsonCompact(element),
                        _ => element.GetRawText(),
                    };
                // The indexer overwrites rather than throws, so a name listed in two groups would
                // keep a single entry.
                values[settingName] = value;
            }
        }
        return values;
    }

    /// <summary>
    /// Reads a project's <c>.vscode/settings.json</c> and extracts the Settings pane's <see cref="AlSettingGroups"/> setting values, or returns null when the file is missing or unreadable as JSON.
    /// </summary>
    public static Dictionary<string, string?>? TryReadSettingsFromFile(string path)
    {
        if (!File.Exists(path)) return null;
        try
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), JsonOptions);
            return ExtractSettingValues(doc.RootElement);
        }
        catch { return null; }
    }

    /// <summary>
    /// Reads the catalog values out of the file's top-level <c>settings</c> object, which is where VS Code's
    /// <c>.code-workspace</c> keeps them; null when the file is missing, unreadable as JSON, or has no such object.
    /// </summary>
    public static Dictionary<string, string?>? TryReadSettingsFromCodeWorkspaceFile(string path)
    {
        if (!File.Exists(path)) return null;
        try
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), JsonOptions);
            // A file with no "settings" object gives null rather than an empty dictionary.
            return doc.RootElement.TryGetProperty("settings", out JsonElement settings) ? ExtractSettingValues(settings) : null;
        }
        catch { return null; }
    }

    /// <summary>
    /// The per-module-folder form of <see cref="TryReadSettingsFromFile"/>: reads the folder's
    /// <c>.vscode/settings.json</c> directly, with the same <see cref="File.Exists"/>/parse guards.
    /// </summary>
    public static Dictionary<string, string?>? TryReadSettingsFromModuleDirectory(string moduleDirectoryPath) =>
        TryReadSettingsFromFile(Path.Combine(moduleDirectoryPath, ".vscode", "settings.json"));

    // Every key of the file, known or not.
    public static SettingsLayer? TryReadAllSettingsFromFile(string path)
    {
        // The size check runs before the whole file is read into memory.
        if (!IsReadable(path)) return null;
        try
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), JsonOptions);
            return SettingsLayer.Read(doc.RootElement);
        }
        catch { return null; }
    }

    public static SettingsLayer? TryReadAllSettingsFromCodeWorkspaceFile(string path)
    {
        if (!IsReadable(path)) return null;
        try
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), JsonOptions);
            return doc.RootElement.TryGetProperty("settings", out JsonElement settings)
                ? SettingsLayer.Read(settings) : null;
        }
        catch { return null; }
    }

    public static SettingsLayer? TryReadAllSettingsFromModuleDirectory(string moduleDirectoryPath) =>
        TryReadAllSettingsFromFile(Path.Combine(moduleDirectoryPath, ".vscode", "settings.json"));

    static IEnumerable<string> EnumerateArrayStrings(JsonElement array)
    {
        foreach (JsonElement value in array.EnumerateArray()) yield return value.ToString();
    }

    /// <summary>Pulls the non-catalog keys out of a parsed JSON object into a name → compact value dict (the same shape as <see cref="ExtractSettingValues"/>); skips keys matching any catalog name.</summary>
    public static Dictionary<string, string?> ExtractUnknownSettingValues(JsonElement rootElement)
    {
        // The set of known names is rebuilt on every call from the catalog, so it always matches
        // AlSettingGroups.
        HashSet<string> known = [];
        foreach ((_, string[] names) in AlSettingGroups)
            foreach (string name in names)
                known.Add(name);

        Dictionary<string, string?> values = [];
        foreach (JsonProperty property in rootElement.EnumerateObject())
        {
            if (known.Contains(property.Name)) continue;
            // If the file repeats a key, the later value wins, because the indexer overwrites.
            values[property.Name] = property.Value.ValueKind switch
            {
                JsonValueKind.String => property.Value.GetString(),
                JsonValueKind.True => "true",
                JsonValueKind.False => "false",
                // The "unknown" viewer is meant to surface *anything non-catalog* — numbers included
                // — so keep their raw text instead of dropping those.
                JsonValueKind.Number => property.Value.GetRawText(),
                JsonValueKind.Null => null,
                JsonValueKind.Object or JsonValueKind.Array => FormatJsonCompact(property.Value),
                _ => property.Value.GetRawText(),
            };
        }
        return values;
    }

    /// <summary>
    /// Renders a <see cref="JsonElement"/> as a compact, indented JSON text. Caps the recursion depth so genuinely large structures
    /// (whole <see cref="JsonValueKind.Object"/> blocks, multi-entry <see cref="JsonValueKind.Array"/>s) collapse to <c>{ … }</c> or <c>[ … ]</c>
    /// instead of dumping their full contents inline; also defends against the pathological-nesting case. The depth default is four (root + three nested levels).
    /// </summary>
    public static string FormatJsonCompact(JsonElement element, int maxDepth = DefaultJsonMaxDepth)
    {
        System.Text.StringBuilder sb = new();
        AppendJson(sb, element, maxDepth, 0);
        // For example, if the rendering reaches 70,000 characters, the first 65,536 are kept and a
        // note goes on its own line after them. The cut can land in the middle of a token.
        if (sb.Length > MaxJsonTextLength)
        {
            sb.Length = MaxJsonTextLength;
            sb.AppendLine().Append("… cut short here; the full value is in the settings file");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Relaxed escaping leaves non-ASCII characters and symbols such as &lt; and &amp; readable.
    /// The output is display text only.
    /// </summary>
    static string EscapeJson(string s) =>
        JsonEncodedText.Encode(s, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).Value;

    static void AppendIndent(System.Text.StringBuilder sb, int depth)
    {
        for (int i = 0; i < depth; i++)
            sb.Append("  ");
    }

    static void AppendJson(System.Text.StringBuilder sb, JsonElement el, int maxDepth, int depth)
    {
        switch (el.ValueKind)
        {
            case JsonValueKind.Object:
                // Once the depth limit is reached, the object is replaced by a placeholder no
                // matter how small it is.
                if (depth >= maxDepth)
                {
                    sb.Append("{ … }");
                    break;
                }
                using (JsonElement.ObjectEnumerator e = el.EnumerateObject().GetEnumerator())
                {
                    // An empty object renders as {} on one line, with no inner indentation.
                    if (!e.MoveNext())
                    {
                        sb.Append("{}");
                        break;
                    }
                    sb.Append('{');
                    bool first = true;
                    do
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        sb.AppendLine();
                        AppendIndent(sb, depth + 1);
                        sb.Append('"').Append(EscapeJson(e.Current.Name)).Append("\": ");
                        AppendJson(sb, e.Current.Value, maxDepth, depth + 1);
                    } while (e.MoveNext() && sb.Length < MaxJsonTextLength);
                    sb.AppendLine();
                    AppendIndent(sb, depth);
                    sb.Append('}');
                }
                break;

            case JsonValueKind.Array:
                // Arrays follow the same depth limit and empty case as objects.
                if (depth >= maxDepth)
                {
                    sb.Append("[ … ]");
                    break;
                }
                using (JsonElement.ArrayEnumerator e = el.EnumerateArray().GetEnumerator())
                {
                    if (!e.MoveNext())
                    {
                        sb.Append("[]");
                        break;
                    }
                    sb.Append('[');
                    bool first = true;
                    do
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        sb.AppendLine();
                        AppendIndent(sb, depth + 1);
                        AppendJson(sb, e.Current, maxDepth, depth + 1);
                    } while (e.MoveNext() && sb.Length < MaxJsonTextLength);
                    sb.AppendLine();
                    AppendIndent(sb, depth);
                    sb.Append(']');
                }
                break;

            case JsonValueKind.String:
                // GetString cannot return null for a String element, which justifies the ! here.
                sb.Append('"').Append(EscapeJson(el.GetString()!)).Append('"');
                break;

            case JsonValueKind.Null:
                sb.Append("null");
                break;

            default:
                // Numbers and booleans reach this branch and are written as their raw text.
                sb.Append(el.GetRawText());
                break;
        }
    }

    /// <summary>
    /// The same <c>JsonCommentHandling.Skip</c> + trailing-comma options the loader uses, so the Settings pane never reads a file the loader wouldn't accept.
    /// </summary>
    internal static readonly JsonDocumentOptions JsonOptions = new()
    {
        CommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
    };
}
