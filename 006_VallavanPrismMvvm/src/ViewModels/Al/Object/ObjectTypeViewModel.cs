/*
 * Provides one shared view model per ObjectType value, all built once in a frozen dictionary and
 * reached through Lookup or the named static properties; its flags and sort order come from
 * ObjectType extension methods. The same file defines ParseErrorView, which turns a source string,
 * a character offset, the offending token and the expected items into a summary, a 1-based line
 * and column, a trimmed expected list and a few surrounding lines. On the error line the text is
 * split around the token so it can be highlighted.
 */
using System.Collections.Frozen;
using CommunityToolkit.Mvvm.ComponentModel;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public class ObjectTypeViewModel : ViewModel
{
    /// <summary>
    /// Frozen lookup: ObjectType → singleton instance.
    /// Created once at type initialization; never recreated.
    /// </summary>
    private static readonly FrozenDictionary<ObjectType, ObjectTypeViewModel> objectTypeMap =
        System.Enum.GetValues<ObjectType>()
            .Select(objectType => new ObjectTypeViewModel
            {
                ObjectType = objectType
            })
            .ToFrozenDictionary(
                s => s.ObjectType,
                s => s
            );

    public required ObjectType ObjectType { get; init; }
    /// <summary>
    /// Name is virtual but GroupName is not, so a subclass that overrides Name still groups under
    /// the plain type name.
    /// </summary>
    public virtual string Name => Typex_ObjectType.GetObjectTypeName(ObjectType);

    public string GroupName => Typex_ObjectType.GetObjectTypeName(ObjectType);

    public int TypeSortOrder => ObjectType.SortOrder();

    public bool IsBase => ObjectType.IsBase();
    public bool IsExtensible => ObjectType.IsExtensible();
    public bool IsExtension => ObjectType.IsExtension();
    public bool IsCustomization => ObjectType.IsCustomization();

    /// <summary>
    /// Lookup a singleton instance by ObjectType.
    /// </summary>
    public static ObjectTypeViewModel Lookup(ObjectType objectType)
    {
        // The map holds every declared enum value, so only an undefined cast value misses, and the
        // dictionary indexer then throws KeyNotFoundException.
        return objectTypeMap[objectType];
    }

    // Convenience static properties for markup / binding
    public static ObjectTypeViewModel Table => objectTypeMap[ObjectType.Table];
    /// <summary>
    /// Each of these returns the same instance that Lookup returns for that value.
    /// </summary>
    public static ObjectTypeViewModel TableExtension => objectTypeMap[ObjectType.TableExtension];
    public static ObjectTypeViewModel Page => objectTypeMap[ObjectType.Page];
    public static ObjectTypeViewModel PageExtension => objectTypeMap[ObjectType.PageExtension];
    public static ObjectTypeViewModel Report => objectTypeMap[ObjectType.Report];
    public static ObjectTypeViewModel ReportExtension => objectTypeMap[ObjectType.ReportExtension];
    public static ObjectTypeViewModel Codeunit => objectTypeMap[ObjectType.Codeunit];
    public static ObjectTypeViewModel XmlPort => objectTypeMap[ObjectType.XmlPort];
    public static ObjectTypeViewModel Query => objectTypeMap[ObjectType.Query];
    public static ObjectTypeViewModel ControlAddIn => objectTypeMap[ObjectType.ControlAddIn];
    public static ObjectTypeViewModel Enum => objectTypeMap[ObjectType.Enum];
    public static ObjectTypeViewModel EnumExtension => objectTypeMap[ObjectType.EnumExtension];
    public static ObjectTypeViewModel PageCustomization => objectTypeMap[ObjectType.PageCustomization];
    public static ObjectTypeViewModel Profile => objectTypeMap[ObjectType.Profile];
    public static ObjectTypeViewModel ProfileExtension => objectTypeMap[ObjectType.ProfileExtension];
    public static ObjectTypeViewModel PermissionSet => objectTypeMap[ObjectType.PermissionSet];
    public static ObjectTypeViewModel PermissionSetExtension => objectTypeMap[ObjectType.PermissionSetExtension];
    public static ObjectTypeViewModel Entitlement => objectTypeMap[ObjectType.Entitlement];
    public static ObjectTypeViewModel DotNet => objectTypeMap[ObjectType.DotNet];
    public static ObjectTypeViewModel Interface => objectTypeMap[ObjectType.Interface];
}

/// <summary>
/// Before, Token and After together give the line's text; lines other than the error line carry all
/// of it in Before.
/// </summary>
public sealed record ParseErrorExcerptLine(int Number, string Before, string Token, string After, bool IsErrorLine);

/// <summary>
/// IsToken separates literal tokens, which are listed one by one, from other descriptions, which
/// Shaped joins into one trailing item.
/// </summary>
public sealed record ExpectedItemView(string Text, bool IsToken);

public sealed record ParseErrorView(string Summary, int Line, string Location, IReadOnlyList<ExpectedItemView> Expected, IReadOnlyList<ParseErrorExcerptLine> Excerpt)
{
    const int MaxExpectedTokens = 12;
    const int LinesBefore = 3;
    const int LinesAfter = 2;
    public bool HasExpected => Expected.Count > 0;

    public static ParseErrorView Create(string source, int offset, string token, IReadOnlyList<ExpectedItemView> expected, string summary)
    {
        // Clamping lets an offset past either end point at the start or end of the source instead
        // of making AsSpan throw.
        offset = Math.Clamp(offset, 0, source.Length);
        var prefix = source.AsSpan(0, offset);
        var lineIndex = prefix.Count('\n');
        var column = offset - (prefix.LastIndexOf('\n') + 1);
        return new(summary, lineIndex + 1, $"Line {lineIndex + 1}, column {column + 1}", Shaped(expected), ExcerptOf(source, lineIndex, column, token.Length));
    }

    private static List<ExpectedItemView> Shaped(IReadOnlyList<ExpectedItemView> expected)
    {
        var tokens = expected.Where(item => item.IsToken).ToList();
        var nonTokens = expected.Where(item => !item.IsToken).Select(item => item.Text).ToList();
        // Example: 15 tokens and one non-token "identifier" keep the first 12 tokens and become
        // "or identifier, 3 more".
        if (tokens.Count > MaxExpectedTokens)
        {
            nonTokens.Add($"{tokens.Count - MaxExpectedTokens} more");
            tokens.RemoveRange(MaxExpectedTokens, tokens.Count - MaxExpectedTokens);
        }
        if (nonTokens.Count > 0)
        {
            var joined = string.Join(", ", nonTokens);
            // The "or " prefix is used only when tokens come before the joined item.
            tokens.Add(new(tokens.Count > 0 ? "or " + joined : joined, false));
        }
        return tokens;
    }

    private static List<ParseErrorExcerptLine> ExcerptOf(string source, int line, int column, int tokenLength)
    {
        // Splitting on '\n' and trimming '\r' matches the newline count in Create, so line indices
        // agree for both LF and CRLF text.
        var lines = source.Split('\n');
        var excerpt = new List<ParseErrorExcerptLine>();
        for (var i = Math.Max(0, line - LinesBefore); i <= Math.Min(lines.Length - 1, line + LinesAfter); i++)
        {
            var text = lines[i].TrimEnd('\r');
            if (i == line)
            {
                // If the column or token runs past the trimmed line, start and length are capped
                // at the line end, and length never goes negative.
                var start = Math.Min(column, text.Length);
                var length = Math.Min(tokenLength, text.Length - start);
                excerpt.Add(new(i + 1, text[..start], text.Substring(start, length), text[(start + length)..], true));
            }
            else
            {
                excerpt.Add(new(i + 1, text, "", "", false));
            }
        }
        return excerpt;
    }
}
