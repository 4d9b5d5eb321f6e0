/*
 * Turns a setting's raw text into WPF text inlines, choosing the format from the display mode and,
 * for AL settings, from the property name and the shape of the value. JSON-looking values are
 * parsed and written back as indented, colored tokens. Other values are split around regex matches
 * (${...}, $(...) or <name> variables, path separators, email delimiters or "; " list separators),
 * and each piece becomes its own Run. Any brush in FormatResources may be null, and then the run
 * keeps the default foreground.
 */
using System.Collections.Frozen;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows.Media;

namespace Vallavan.Prism.Mvvm.Formatting;

/// <summary>
/// Stateless formatter that converts a raw setting string into a list of inline elements for
/// <see cref="System.Windows.Controls.TextBlock"/>. Values shown in
/// <see cref="RichFormatMode.AlSettings"/>, <see cref="RichFormatMode.LaunchSettings"/>
/// and <see cref="RichFormatMode.DirectoryAppProps"/> mode are colored with the brushes from
/// <see cref="FormatResources"/>. Every other mode produces a single <see cref="Run"/>
/// with no styling.
/// </summary>
public static partial class SettingValueFormatter
{
    /// <summary>
    /// Objects or arrays reached at depth 4 or deeper (the root is depth 0) are shown as a muted "{
    /// … }" or "[ … ]" placeholder instead of being expanded.
    /// </summary>
    private const int JsonMaxDepth = 4;
    /// <summary>
    /// Two spaces per nesting level; MakeIndentRun repeats it depth times.
    /// </summary>
    private const string JsonIndent = "  ";

    /// <summary>
    /// Settings whose values are joined with "; ". The lookup ignores case, so "AL.CodeAnalyzers"
    /// matches too.
    /// </summary>
    private static readonly FrozenSet<string> SemicolonListSettings =
        new[] { "al.codeAnalyzers", "al.assemblyProbingPaths" }
            .ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Settings whose values may hold ${...} placeholders. Both semicolon-list names are listed
    /// here as well, so each of their segments takes the variable-plus-path route in FormatSegment.
    /// </summary>
    private static readonly FrozenSet<string> VsCodeVarSettings =
        new[]
        {
            "al.codeAnalyzers",
            "al.assemblyProbingPaths",
            "al.packageCachePath",
            "al.ruleSetPath",
            "al.translationFile",
            "al.compilerOptions"
        }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Comments are skipped and trailing commas are accepted, so such input still parses instead of
    /// falling back to a single plain code run.
    /// </summary>
    private static readonly JsonDocumentOptions JsonOptions = new()
    {
        CommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true
    };

    /// <summary>
    /// Three groups, e.g. "${workspaceFolder}" gives "${", "workspaceFolder" and "}". The name must
    /// be non-empty and cannot contain '}'.
    /// </summary>
    [GeneratedRegex(@"(\$\{)([^}]+)(\})")]
    private static partial Regex VsCodeVarPattern();

    /// <summary>
    /// $(Name) in the same three-group shape; used for DirectoryAppProps mode.
    /// </summary>
    [GeneratedRegex(@"(\$\()([^)]+)(\))")]
    private static partial Regex MsBuildVarPattern();

    /// <summary>
    /// The name must start with a letter and go on with letters, digits or underscores, so "a &lt;
    /// b &gt; c" does not match.
    /// </summary>
    [GeneratedRegex("(<)([A-Za-z][A-Za-z0-9_]*)(>)")]
    private static partial Regex AngleBracketVarPattern();

    [GeneratedRegex("[@.]")]
    private static partial Regex EmailDelimiterPattern();

    [GeneratedRegex(@"[/\\]")]
    private static partial Regex PathSeparatorPattern();

    /// <summary>
    /// Formats <paramref name="text"/> as rich inline runs according to <paramref name="mode"/>.
    /// Returns a list of inline elements (never null; blank input yields a single empty <see cref="Run"/>).
    /// </summary>
    public static IList<Inline> FormatValue(string? text, RichFormatMode mode, string? propertyName, FormatResources res)
    {
        // Null or empty input skips all detection. Null becomes an empty Run, so callers always
        // receive one element.
        if (string.IsNullOrEmpty(text))
            return [new Run(text ?? string.Empty)];

        try
        {
            // propertyName is passed on with the null-forgiving operator. FormatAlSetting still
            // checks it after the JSON test, and FormatLaunchSetting does not use it.
            return mode switch
            {
                RichFormatMode.AlSettings       => FormatAlSetting(text, propertyName!, res),
                RichFormatMode.LaunchSettings   => FormatLaunchSetting(text, propertyName!, res),
                RichFormatMode.DirectoryAppProps => HighlightVariables(text, MsBuildVarPattern(), res),
                _ => [new Run(text)]
            };
        }
        catch
        {
            // An exception from parsing or regex work falls back to the unformatted text.
            return [new Run(text)];
        }
    }

    // ---- Property-name classification -------------------------------------------------

    private static bool IsPathProperty(string name) =>
        name != null && (
        name.EndsWith("Path",  StringComparison.OrdinalIgnoreCase) ||
        name.EndsWith("Paths", StringComparison.OrdinalIgnoreCase) ||
        name.EndsWith("Folder",StringComparison.OrdinalIgnoreCase) ||
        name.EndsWith("File",  StringComparison.OrdinalIgnoreCase) ||
        name.EndsWith("Dir",   StringComparison.OrdinalIgnoreCase) ||
        name.EndsWith("Directory", StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Case-insensitive suffix test like the path-name check above, e.g. "serverUrl" matches; a
    /// null name returns false.
    /// </summary>
    private static bool IsUrlProperty(string name) =>
        name != null && (
        name.EndsWith("Url", StringComparison.OrdinalIgnoreCase) ||
        name.EndsWith("Uri", StringComparison.OrdinalIgnoreCase));

    // ---- Value-content detection ---------------------------------------------------------

    private static bool LooksLikePath(string text) =>
        text.Length > 1 &&
        (text.Contains('\\') ||
         text.StartsWith("./",  StringComparison.Ordinal) ||
         text.StartsWith("../", StringComparison.Ordinal) ||
         text.StartsWith("~/",  StringComparison.Ordinal) ||
         (text.Length >= 3 && char.IsLetter(text[0]) && text[1] == ':' && text[2] == '\\') ||
         (text.Contains('/') && !text.Contains(' ')));

    private static bool LooksLikeUri(string text) =>
        text.StartsWith("http://",  StringComparison.OrdinalIgnoreCase) ||
        text.StartsWith("https://", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The cheap Contains checks skip the regex for most strings. The regex then needs a
    /// well-formed &lt;name&gt;, so "&lt;appName&gt;.app" qualifies but "a&lt;b&gt;" with no
    /// closing match on a letter-led name, or "a&lt;b", does not.
    /// </summary>
    private static bool LooksLikeTemplate(string text) =>
        text.Contains('<') && text.Contains('>') &&
        AngleBracketVarPattern().IsMatch(text);

    private static bool LooksLikeEmail(string text) =>
        text.Contains('@') && text.Contains('.') &&
        !text.Contains(' ');

    // ---- al.xxx settings -----------------------------------------------------------------

    private static IList<Inline> FormatAlSetting(string text, string propertyName, FormatResources res)
    {
        // JSON is tried before the name is looked at, so an array value of a semicolon-list
        // setting is still shown as JSON.
        if (LooksLikeJson(text))
            return FormatJson(text, res);

        if (propertyName == null)
        {
            return [new Run(text)];             // null propertyName → plain text
        }

        bool isSemicolonList  = SemicolonListSettings.Contains(propertyName);
        bool useVsCodeVars   = VsCodeVarSettings.Contains(propertyName);
        // Names ending in Path, Paths, Folder, File, Dir, Directory, Url or Uri
        // (case-insensitive), e.g. "al.packageCachePath", turn on path highlighting.
        bool usePathHighlight = IsPathProperty(propertyName) || IsUrlProperty(propertyName);

        if (!isSemicolonList && !useVsCodeVars && !usePathHighlight)
        {
            // Value-based detection for settings not explicitly listed above
            if (LooksLikePath(text) || LooksLikeUri(text))
                return HighlightPathSeparators(text, res.AccentBrush);
            if (LooksLikeTemplate(text))
                return HighlightVariables(text, AngleBracketVarPattern(), res);
            if (LooksLikeEmail(text))
                return HighlightDelimiters(text, EmailDelimiterPattern(), res.AccentBrush);
            return [new Run(text)];
        }

        if (isSemicolonList)
        {
            // Splits on the exact two-character separator, e.g. "${workspaceFolder}/a; ./b" gives
            // two segments. "a;b" without a space stays one segment and goes through FormatSegment
            // whole.
            var segments = text.Split("; ");
            if (segments.Length <= 1)
                return FormatSegment(text, useVsCodeVars, usePathHighlight, res);

            var inlines = new List<Inline>();
            for (int i = 0; i < segments.Length; i++)
            {
                if (i > 0)
                    inlines.Add(MakeSemicolonRun(res.AccentBrush));   // "; " in the accent color
                // Segments force usePaths to true. For the two listed names useVsCodeVars is also
                // true, so each segment gets variable-plus-path highlighting.
                inlines.AddRange(FormatSegment(segments[i], useVsCodeVars, true, res));
            }
            return inlines;
        }

        // Non-list settings that are named as path/URL settings or as variable settings.
        return FormatSegment(text, useVsCodeVars, usePathHighlight, res);
    }

 // ---- Shared segment formatter (used for single values AND semicolon-list segments)
    private static IList<Inline> FormatSegment(string text, bool useVsCodeVars, bool usePaths, FormatResources res)
    {
        // Variable highlighting wins, and it also colors separators in path-like text between
        // variables, so usePaths is not consulted on this branch.
        if (useVsCodeVars)
            return HighlightVariablesAndPaths(text, VsCodeVarPattern(), res);
        // A path-named setting whose value is neither path-like nor http(s), e.g. "none", stays
        // plain.
        if (usePaths && (LooksLikePath(text) || LooksLikeUri(text)))
            return HighlightPathSeparators(text, res.AccentBrush);

        return [new Run(text)];                                    // not path-like → plain
    }

    // ---- launch.json settings ------------------------------------------------------------

    private static IList<Inline> FormatLaunchSetting(string text, string propertyName, FormatResources res)
    {
        // Any launch.json value that does not start with '[' or '{' gets ${...} plus path
        // highlighting; propertyName plays no part.
        if (LooksLikeJson(text))
            return FormatJson(text, res);

        return HighlightVariablesAndPaths(text, VsCodeVarPattern(), res);
    }

    // ---- JSON highlighting -------------------------------------------------------------
    // The parsed JSON is written back as indented text, one Run per token, with brackets,
    // punctuation, keys, strings, numbers and keywords each in their own brush. Nesting
    // deeper than JsonMaxDepth is collapsed.

    private static Brush? BracketBrushForDepth(int depth, FormatResources res)
    {
        // Cycles through the pair brushes by depth, e.g. with 3 brushes depth 4 uses index 1; an
        // opening and closing bracket share one depth and so one color. An empty list falls back
        // to the single bracket brush, which may be null.
        if (res.JsonBracketPairBrushes.Count > 0)
            return res.JsonBracketPairBrushes[depth % res.JsonBracketPairBrushes.Count];

        return res.JsonBracketBrush;
    }

    private static bool LooksLikeJson(string text)
    {
        // Only the first non-whitespace character is checked, so " [1, 2" passes here and then
        // fails parsing in FormatJson. All-whitespace text returns false.
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (char.IsWhiteSpace(c)) continue;
            return c == '[' || c == '{';
        }
        return false;
    }

    private static IList<Inline> FormatJson(string text, FormatResources res)
    {
        try
        {
            // The using disposes the parsed document on return; AppendJson has already copied all
            // the text it needs into Runs by then.
            using var doc = JsonDocument.Parse(text, JsonOptions);
            var inlines = new List<Inline>();
            AppendJson(inlines, doc.RootElement, res, depth: 0);
            return inlines;
        }
        catch
        {
            // Invalid JSON is still shown in the code font, as one run with the default
            // foreground.
            return [MakeCodeRun(text, res, null)];
        }
    }

    private static void AppendJson(List<Inline> inlines, JsonElement el, FormatResources res, int depth)
    {
        // Brushes are resolved on each call. The JSON-specific ones fall back to the general
        // accent, var-name, string and muted brushes.
        var bracketBrush  = BracketBrushForDepth(depth, res);
        var punctBrush    = res.JsonPunctuationBrush   ?? res.AccentBrush;
        var keyBrush      = res.JsonKeyBrush            ?? res.VarNameBrush;
        var stringBrush   = res.JsonStringBrush         ?? res.StringBrush;
        var numberBrush   = res.JsonNumberBrush;          // null → default foreground
        var keywordBrush  = res.JsonKeywordBrush        ?? res.MutedBrush;

        switch (el.ValueKind)
        {
            case JsonValueKind.Object:
                // The depth check comes before enumeration, so a deep container prints only its
                // placeholder and none of its contents.
                if (depth >= JsonMaxDepth)
                {
                    inlines.Add(MakeCodeRun("{ … }", res, res.MutedBrush));
                    return;
                }
                var props = el.EnumerateObject();
                // An empty object prints "{}" on one line. Otherwise the first MoveNext has
                // already moved to the first property, which is why a do-while follows.
                if (!props.MoveNext())
                {
                    inlines.Add(MakeCodeRun("{}", res, bracketBrush));
                    return;
                }
                inlines.Add(MakeCodeRun("{", res, bracketBrush));
                bool first = true;
                do
                {
                    if (!first)
                        inlines.Add(MakeCodeRun(",", res, punctBrush));
                    first = false;
                    // Each member starts on a new line one level deeper. {"a":1,"b":2} at depth 0
                    // yields "{", newline, two spaces, "a": 1, ",", newline, two spaces, "b": 2,
                    // newline, "}".
                    inlines.Add(new LineBreak());
                    inlines.Add(MakeIndentRun(depth + 1, res));
                    inlines.Add(MakeCodeRun($"\"{EscapeJson(props.Current.Name)}\"", res, keyBrush));
                    inlines.Add(MakeCodeRun(": ", res, punctBrush));
                    // The value continues on the key's line. A nested container closes at indent
                    // depth + 1, which lines up with the key.
                    AppendJson(inlines, props.Current.Value, res, depth + 1);
                }
                while (props.MoveNext());
                inlines.Add(new LineBreak());
                inlines.Add(MakeIndentRun(depth, res));
                inlines.Add(MakeCodeRun("}", res, bracketBrush));
                break;

            case JsonValueKind.Array:
                // Arrays follow the same collapse, empty-case and do-while pattern as objects,
                // minus the key and colon.
                if (depth >= JsonMaxDepth)
                {
                    inlines.Add(MakeCodeRun("[ … ]", res, res.MutedBrush));
                    return;
                }
                var items = el.EnumerateArray();
                if (!items.MoveNext())
                {
                    inlines.Add(MakeCodeRun("[]", res, bracketBrush));
                    return;
                }
                inlines.Add(MakeCodeRun("[", res, bracketBrush));
                bool firstItem = true;
                do
                {
                    if (!firstItem) inlines.Add(MakeCodeRun(",", res, punctBrush));
                    firstItem = false;
                    inlines.Add(new LineBreak());
                    inlines.Add(MakeIndentRun(depth + 1, res));
                    AppendJson(inlines, items.Current, res, depth + 1);
                }
                while (items.MoveNext());
                inlines.Add(new LineBreak());
                inlines.Add(MakeIndentRun(depth, res));
                inlines.Add(MakeCodeRun("]", res, bracketBrush));
                break;

            case JsonValueKind.String:
                inlines.Add(MakeCodeRun($"\"{EscapeJson(el.GetString()!)}\"", res, stringBrush));
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
            case JsonValueKind.Null:
                // true, false and null print their raw text in the keyword brush.
                inlines.Add(MakeCodeRun(el.GetRawText(), res, keywordBrush));
                break;
            default:
                // Numbers keep their source text, so 1.50 stays "1.50" instead of being
                // reformatted.
                inlines.Add(MakeCodeRun(el.GetRawText(), res, numberBrush));
                break;
        }
    }

    /// <summary>
    /// Returns the escaped content without surrounding quotes; callers add the quotes.
    /// </summary>
    private static string EscapeJson(string s) =>
        JsonEncodedText.Encode(s, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).Value;

    private static Run MakeCodeRun(string text, FormatResources res, Brush? foreground)
    {
        var run = new Run(text);
        // A null font or brush is left unset, so the Run inherits it from its parent text element.
        if (res.CodeFontFamily != null) run.FontFamily = res.CodeFontFamily;
        if (foreground != null)         run.Foreground = foreground;
        return run;
    }

    private static Run MakeIndentRun(int depth, FormatResources res)
    {
        // The capacity is exact, e.g. depth 3 gives 6 spaces.
        var sb = new StringBuilder(depth * JsonIndent.Length);
        for (int i = 0; i < depth; i++)
            sb.Append(JsonIndent);
        return MakeCodeRun(sb.ToString(), res, null);
    }

    // ---- Variable highlighting ----------------------------------------------------------
    // Each ${...}, $(...), or <...> becomes: delimiter Run + var-name Run + delimiter Run.
    // Delimiter brush (capture groups 1 and 3) = res.AccentBrush.
    // Variable name brush = res.VarNameBrush.

    private static IList<Inline> HighlightVariables(string text, Regex pattern, FormatResources res)
    {
        // Matches come back in order and do not overlap, so pos only moves forward. "$(OutDir)bin"
        // yields "$(", "OutDir", ")" and then "bin" as a plain Run.
        var matches = pattern.Matches(text);
        if (matches.Count == 0) return [new Run(text)];

        var inlines = new List<Inline>();
        int pos = 0;

        foreach (Match m in matches)
        {
            if (m.Index > pos)
                inlines.Add(new Run(text[pos..m.Index]));

            AppendVariableRuns(inlines, m, res);
            pos = m.Index + m.Length;
        }
        if (pos < text.Length)
            inlines.Add(new Run(text[pos..]));

        return inlines;
    }

    /// <summary>
    /// Variable highlighting plus path highlighting: in any segment between variable matches
    /// that looks like a file path or URI, the path separators get the accent brush; everything
    /// else stays the default foreground.
    /// </summary>
    private static IList<Inline> HighlightVariablesAndPaths(string text, Regex varPattern, FormatResources res)
    {
        // Same walk as HighlightVariables, but each gap is tested on its own.
        // "${workspaceFolder}/.alpackages" yields the three variable runs, then an accented "/"
        // and a plain ".alpackages".
        var matches = varPattern.Matches(text);
        if (matches.Count == 0)
        {
            // With no variables the whole value gets the path test, as in FormatSegment's path
            // branch.
            if (LooksLikePath(text) || LooksLikeUri(text))
                return HighlightPathSeparators(text, res.AccentBrush);
            return [new Run(text)];
        }

        var inlines = new List<Inline>();
        int pos = 0;

        foreach (Match m in matches)
        {
            if (m.Index > pos)
            {
                var before = text[pos..m.Index];
                // A one-character gap, such as a lone "/" between two variables, fails
                // LooksLikePath and stays unaccented.
                if (LooksLikePath(before) || LooksLikeUri(before))
                    inlines.AddRange(HighlightPathSeparators(before, res.AccentBrush));
                else
                    inlines.Add(new Run(before));
            }

            AppendVariableRuns(inlines, m, res);
            pos = m.Index + m.Length;
        }
        if (pos < text.Length)
        {
            var rest = text[pos..];
            if (LooksLikePath(rest) || LooksLikeUri(rest))
                inlines.AddRange(HighlightPathSeparators(rest, res.AccentBrush));
            else
                inlines.Add(new Run(rest));
        }

        return inlines;
    }

    // ---- Path-separator highlighting ----------------------------------------------------
    // Highlights '/' and '\' in a path-like string with the accent brush, leaving the rest in
    // the default foreground.

    private static IList<Inline> HighlightPathSeparators(string text, Brush? separatorBrush)
    {
        var matches = PathSeparatorPattern().Matches(text);
        // A null brush returns the text as one Run instead of splitting it into uncolored pieces.
        if (matches.Count == 0 || separatorBrush == null) return [new Run(text)];

        var inlines = new List<Inline>();
        int pos = 0;

        foreach (Match m in matches)
        {
            // E.g. "C:\a\b" yields "C:", "\", "a", "\", "b", with only the backslashes colored.
            if (m.Index > pos) inlines.Add(new Run(text[pos..m.Index]));
            inlines.Add(new Run(m.Value) { Foreground = separatorBrush });
            pos = m.Index + m.Length;
        }
        if (pos < text.Length) inlines.Add(new Run(text[pos..]));

        return inlines;
    }

    // ---- Delimiter highlighting ---------------------------------------------------------
    // Highlights '@' and '.' in an email address with the same accent brush the path/angle
    // formatters use.

    private static IList<Inline> HighlightDelimiters(string text, Regex pattern, Brush? delimiterBrush)
    {
        var matches = pattern.Matches(text);
        if (matches.Count == 0 || delimiterBrush == null) return [new Run(text)];

        var inlines = new List<Inline>();
        int pos = 0;

        foreach (Match m in matches)
        {
            if (m.Index > pos) inlines.Add(new Run(text[pos..m.Index]));
            inlines.Add(new Run(m.Value) { Foreground = delimiterBrush });
            pos = m.Index + m.Length;
        }
        if (pos < text.Length) inlines.Add(new Run(text[pos..]));

        return inlines;
    }

    /// <summary>Creates a "; " run in the accent color.</summary>
    private static Run MakeSemicolonRun(Brush? accentBrush)
    {
        var run = new Run("; ");
        if (accentBrush != null)
            run.Foreground = accentBrush;
        return run;
    }

    /// <summary>
    /// Appends the inline runs for a variable-reference match. When the pattern has three
    /// capture groups (g1 = opening delimiter, g2 = var name, g3 = closing delimiter — i.e.
    /// <see cref="VsCodeVarPattern"/> and <see cref="AngleBracketVarPattern"/>), both delimiter
    /// captures are rendered with <paramref name="res"/>'s accent brush and the var name with
    /// <c>VarNameBrush</c>. Any single-group pattern falls back to one var-name run for the
    /// whole match (no delimiter is known to highlight).
    /// </summary>
    private static void AppendVariableRuns(List<Inline> inlines, Match match, FormatResources res)
    {
        // Groups.Count includes group 0, the whole match, so three capture groups give a count of
        // 4.
        if (match.Groups.Count >= 4)
        {
            inlines.Add(MakeDelimiterRun(match.Groups[1].Value, res.AccentBrush));
            inlines.Add(MakeVarNameRun(match.Groups[2].Value, res));
            inlines.Add(MakeDelimiterRun(match.Groups[3].Value, res.AccentBrush));
        }
        else
        {
            // Fallback for a pattern without the three groups: the whole match becomes one
            // var-name run.
            inlines.Add(MakeVarNameRun(match.Value, res));
        }
    }

    private static Run MakeDelimiterRun(string token, Brush? accentBrush)
    {
        var run = new Run(token);
        // A null accent brush leaves the delimiter in the default foreground and text font.
        if (accentBrush != null) run.Foreground = accentBrush;
        return run;
    }

    private static Run MakeVarNameRun(string name, FormatResources res)
    {
        var run = new Run(name);
        if (res.VarNameBrush != null)
            run.Foreground = res.VarNameBrush;
        // Variable names get the code font as well as their brush, while the delimiter runs around
        // them keep the normal text font.
        if (res.CodeFontFamily != null)
            run.FontFamily = res.CodeFontFamily;
        return run;
    }
}
