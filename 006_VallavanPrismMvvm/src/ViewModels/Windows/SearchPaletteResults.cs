namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>The grouped hits a search produces: Groups each one tier of hits; Notice a footer line.</summary>
public sealed record SearchPaletteResults(IReadOnlyList<SearchPaletteGroup> Groups, string Notice);
