namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>The Show more button a palette keeps among a section's hits; it is not counted as a shown hit.</summary>
public sealed record SearchPaletteShowMore;
