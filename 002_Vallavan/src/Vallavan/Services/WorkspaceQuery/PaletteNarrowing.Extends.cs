namespace Vallavan.Services.WorkspaceQuery;

public static partial class PaletteNarrowing
{
    /// <summary>
    /// Whether the new text only adds to the earlier one: it starts with it (ignoring case),
    /// so every name it matches the earlier text matched too.
    /// </summary>
    internal static bool extends(string earlier, string text) =>
        text.StartsWith(earlier, System.StringComparison.OrdinalIgnoreCase);
}
