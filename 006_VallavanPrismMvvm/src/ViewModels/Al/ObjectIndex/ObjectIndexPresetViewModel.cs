/*
 * Presents one fixed order of grouping levels as a preset, naming it from that order and reporting
 * whether the settings currently group by exactly that order.
 */
using System.Collections.Immutable;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public sealed class ObjectIndexPresetViewModel : ViewModel {
  public ObjectIndexPresetViewModel(
      ObjectIndexViewSettingsViewModel settings,
      ImmutableArray<ObjectIndexLevel> levels) {
    this.settings = settings;
    this.levels = levels;
  }

  public ImmutableArray<ObjectIndexLevel> Levels => levels;

  public string Name => String.Join(" › ", levels);

  public string AutomationId => $"ObjectIndexSettings_Preset{String.Concat(levels)}";

  /// <summary>
  /// Compares in order, so the same levels arranged differently do not count as active.
  /// </summary>
  public bool IsActive => settings.GroupingLevels.SequenceEqual(levels);

  private ObjectIndexViewSettingsViewModel settings;
  private ImmutableArray<ObjectIndexLevel> levels;
}
