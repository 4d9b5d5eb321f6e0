using System.Collections.ObjectModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>A "Search across" section, where Title is the section header and Kinds the rows it holds.</summary>
public sealed record SearchPaletteKindGroup(
	string Title,
	ReadOnlyObservableCollection<SearchPaletteKindViewModel> Kinds);
