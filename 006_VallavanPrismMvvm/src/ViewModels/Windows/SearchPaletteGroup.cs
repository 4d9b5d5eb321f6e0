using System.Runtime.CompilerServices;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>One tier of the grouped hits: Title the palette's section caption; Hits the hits it shows; Keyed whether Hits are
/// keyed occurrences; Total the matches that qualified, of which Hits may show only part; Kind the tier's kind.</summary>
public sealed record SearchPaletteGroup(string Title, IReadOnlyList<SearchPaletteHit> Hits, bool Keyed = false, int Total = 0,
	SearchPaletteGroupKind Kind = SearchPaletteGroupKind.Results)
{
	/// <summary>How many hits are searched symbols rather than the <see cref="SearchPaletteShowMore"/> button.</summary>
	public int Shown => Hits.Count(hit => hit.Target is not SearchPaletteShowMore);

	/// <summary>The group's count column: the shown hits, or "shown of total" when more qualified than are shown.</summary>
	public string Count => Total <= Shown ? $"{Shown:N0}" : $"{Shown:N0} of {Total:N0}";

	/// <summary>The group's label in the column header: its <see cref="Title"/> over its count.</summary>
	public string Header => Title + " · " + Count;
};
