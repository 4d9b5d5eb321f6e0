namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// A styled character range within an inline code snippet, positioned by line and column.
/// </summary>
public sealed record SnippetStyleSpan(
    int Line,
    int Column,
    int Length,
    string? StyleKey);
