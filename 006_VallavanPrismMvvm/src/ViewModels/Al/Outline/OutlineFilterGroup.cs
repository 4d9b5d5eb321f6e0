using System.Collections.ObjectModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Outline;

/// <summary>
/// Represents a labeled group of filter items in the outline filter flyout.
/// </summary>
public sealed record OutlineFilterGroup(
  string Name,
  ReadOnlyObservableCollection<OutlineFilterItemViewModel> Items
);
