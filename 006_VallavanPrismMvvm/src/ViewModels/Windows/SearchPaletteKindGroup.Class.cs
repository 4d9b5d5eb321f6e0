using System.Collections.ObjectModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>A section of the palette's kind checkboxes, with the name of the kind above it.</summary>
public sealed class SearchPaletteKindGroup(string title, ReadOnlyObservableCollection<SearchPaletteKindViewModel> kinds) {
    /// <summary>The kind's name, above its checkboxes.</summary>
    public string Title => title;

    /// <summary>The checkboxes of the kind.</summary>
    public ReadOnlyObservableCollection<SearchPaletteKindViewModel> Kinds => kinds;
}
