/*
 * Declares immutable records that compare field by field.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public sealed record SearchPalettePrefix(string Text);

public sealed record SearchPaletteCodeSearch(string Text);

public sealed record SearchPaletteToken(string Text);

/// <summary>
/// An omitted More or Pinned defaults to 0 or false.
/// </summary>
public sealed record SearchPaletteRequest(
    string Query,
    SearchPaletteGroupBy GroupBy,
    int More = 0,
    bool Pinned = false);

public sealed record SearchPalettePin(
    string Query,
    IReadOnlyList<string> Tokens,
    SearchPaletteGroupBy GroupBy,
    int SelectedIndex);
